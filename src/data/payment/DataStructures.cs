/*
 * Declares contracts for mapping app SKUs to market SKUs and prices, and a callback interface that
 * receives a list of strings and reports success as a bool.
 */
using System.Collections.Generic;

namespace dalbelix.data.payment
{
    public interface IMarketPrice
    {
        bool hasMarketSKUforAppSKU(string appSKUName);
        string getMarketSKUbyAppSKU(string appSKUName);

        string getPrice(string appSKUName);

        /// <summary>
        /// Two float prices per app SKU, alongside the string form from getPrice.
        /// </summary>
        float getUEPrice(string appSKUName);
        float getCurPrice(string appSKUName);
        bool setAppSKUforControl(int controlNumber, string appSKUName);

        List<string> MarketSKUs { get; }
        bool updatePriceValue(string marketSKUName, string priceAsString);
        void updateMarketPrice();
    }

    namespace markets
    {
        public interface IUpdateCallback
        {
            bool execute(List<string> updatedPrices);
        }
    }
}
