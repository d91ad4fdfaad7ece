/*
 * Price-update callback that ignores the SKU list and always returns true.
 */
using System.Collections.Generic;
using UnityEngine;

namespace dalbelix.data.payment.markets
{
    public class UpdateMarketPriceVK : IUpdateCallback
    {
        public UpdateMarketPriceVK()
        {

        }


        public bool execute(List<string> a)
        {
            return true;
        }
    }//UpdateMarketPriceVK
}
