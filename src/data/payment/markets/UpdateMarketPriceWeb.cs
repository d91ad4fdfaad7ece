/*
 * Web price-update callback, internal to this assembly, that ignores the SKU list and always
 * returns true.
 */
using System.Collections.Generic;
using UnityEngine;

namespace dalbelix.data.payment.markets
{
    internal class UpdateMarketPriceWeb : IUpdateCallback
    {
        public UpdateMarketPriceWeb()
        {

        }//UpdateMarketPriceWeb

        public bool execute(List<string> a)
        {
            return true;
        }//execute
    }//UpdateMarketPriceWeb
}
