/*
 * Price-update callback that ignores the SKU list and always returns false.
 */
using System.Collections.Generic;
using UnityEngine;

namespace dalbelix.data.payment.markets
{
    public class UpdateMarketPriceMM : IUpdateCallback
    {
        public UpdateMarketPriceMM()
        {

        }


        public bool execute(List<string> a)
        {
            return false;
        }
    }//UpdateMarketPriceMM
}
