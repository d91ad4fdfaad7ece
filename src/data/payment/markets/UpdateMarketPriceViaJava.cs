/*
 * Google Play price-update callback: it logs each requested SKU name and adds it to a
 * GetMarketSKUsDetail builder for the GooglePlay market. It always returns true, whatever list it
 * is given.
 */
using dalbelix.integration;
using System.Collections.Generic;
using UnityEngine;

namespace dalbelix.data.payment.markets
{
    public class UpdateMarketPriceViaJava : IUpdateCallback
    {
        public UpdateMarketPriceViaJava()
        {

        }


        public bool execute(List<string> a)
        {
            UnityEngine.Debug.Log("UPDATE MARKET PRICE GOOGLE");
            

            // The builder is a local and is not used after the loop.
            GetMarketSKUsDetail.Builder builder = GetMarketSKUsDetail.newBuilder();
            builder.setMarket(dalbelix.integration.PurchaseMarket.GooglePlay);

            
            foreach (string skuName in a)
            {
                UnityEngine.Debug.Log("SKU: " + skuName);
                builder.addQuerySkuNames(skuName);
            }//foreach
            
            return true;
        }
    }//UpdateMarketPriceViaJava
}
