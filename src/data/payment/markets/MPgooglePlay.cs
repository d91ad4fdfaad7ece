/*
 * Supplies Google Play prices for purchase SKUs. A static table maps app SKU names to a purchase
 * code and a ueprice. Each instance records which market SKU each control number shows, and keeps
 * a price string per market SKU. setAppSKUforControl fills the control mapping and
 * updatePriceValue stores prices. updateMarketPrice passes the market SKUs that still lack a price
 * to the assigned callback.
 */
using System.Collections.Generic;
using System;
using dalbelix.fb;
using UnityEngine;
using Assets.Scripts.UI;
using Assets.Scripts.UI._2.Payment;

namespace dalbelix.data.payment.markets {
    public class MPgooglePlay : IMarketPrice {
        /// <summary>
        /// One entry of the static table: the market purchase code and the float price that
        /// getUEPrice returns.
        /// </summary>
        public class SkuPosition {

            public string purchaseCode;
            public float  ueprice;

            public SkuPosition(string _purchaseCode, float _ueprice) {
                purchaseCode = _purchaseCode;
                ueprice = _ueprice;
            }

        }

        /// <summary>
        /// Shared by all instances and filled once by the static constructor; Add throws on a
        /// repeated key, so each app SKU may appear only once.
        /// </summary>
        private static Dictionary<string, SkuPosition> GoogleSKU = new Dictionary<string, SkuPosition>();

        static MPgooglePlay() {
            GoogleSKU.Add("pocket4141spr19_a", new SkuPosition(string.Empty, (float)4.99));
            GoogleSKU.Add("pocket4142spr19_a", new SkuPosition(string.Empty, (float)9.99));
            GoogleSKU.Add("pocket4143spr19_a", new SkuPosition(string.Empty, (float)24.99));
            GoogleSKU.Add("pocket4144spr19_a", new SkuPosition(string.Empty, (float)49.99));
            GoogleSKU.Add("pocket4145spr19_a", new SkuPosition(string.Empty, (float)99.99));

            GoogleSKU.Add("pocket4082shall_a", new SkuPosition(string.Empty, (float)4.99));
            GoogleSKU.Add("pocket4083shall_a", new SkuPosition(string.Empty, (float)9.99));
            GoogleSKU.Add("pocket4084shall_a", new SkuPosition(string.Empty, (float)24.99));
            GoogleSKU.Add("pocket4085shall_a", new SkuPosition(string.Empty, (float)49.99));
            GoogleSKU.Add("pocket4086shall_a", new SkuPosition(string.Empty, (float)99.99));

        }

        /// <summary>
        /// Содержит цену для каждого market_sku, вернувшуюся с сервера.
        /// </summary>
        private Dictionary<string , string> priceValue  = new Dictionary<string, string>();
        /// <summary>
        /// Содержит актуальные market_sku для каждого control number.
        /// </summary>
        private Dictionary<int, string> activePrice = new Dictionary<int, string>();
        /// <summary>
        /// Maps each control number with a known app SKU to its market SKU and gives controls 1 to
        /// 5 a placeholder price; other control numbers get none. If two controls resolve to the
        /// same market SKU, the first control's price is kept.
        /// </summary>
        public MPgooglePlay(Dictionary<int, string> appSKUs) {
            // Only app SKUs found in the static table reach the price step; setAppSKUforControl
            // returns false for the rest, and those controls stay unmapped.
            foreach (int i in appSKUs.Keys) {
                string tAppSKU = appSKUs[i];
                if(this.setAppSKUforControl(i, tAppSKU)){
                    string tMarketSKU = this.getMarketSKUbyAppSKU(tAppSKU);
                    if (!this.priceValue.ContainsKey(tMarketSKU))
                    switch(i)
                    {
                    case 1:
                        this.priceValue.Add(tMarketSKU, "150руб.");
                        break;
                    case 2:
                        this.priceValue.Add(tMarketSKU, "300руб.");
                        break;
                    case 3:
                        this.priceValue.Add(tMarketSKU, "450руб.");
                        break;
                    case 4:
                        this.priceValue.Add(tMarketSKU, "1500руб.");
                        break;
                    case 5:
                        this.priceValue.Add(tMarketSKU, "3000руб.");
                        break;
                    } 
                }       
            }
        }

        public bool hasMarketSKUforAppSKU(string appSKUName) {
            // A null name is rejected here because Dictionary.ContainsKey throws on a null key;
            // getMarketSKUbyAppSKU, setAppSKUforControl and getUEPrice rely on this check.
            if (appSKUName == null) {
                return false;
            }
            return GoogleSKU.ContainsKey(appSKUName);
        }

        public string getMarketSKUbyAppSKU(string appSKUName) {
            if (this.hasMarketSKUforAppSKU(appSKUName))
            {
                return GoogleSKU[appSKUName].purchaseCode;
            }
            else
            {
                // Unknown and null names both give null here.
                return null;
            }
        }

        public bool setAppSKUforControl(int controlNumber, string appSKUName) {
            if (!this.hasMarketSKUforAppSKU(appSKUName))
            {
                return false;
            }
            // Remove followed by Add replaces an existing mapping, so a control holds the SKU from
            // its latest successful call.
            if (this.activePrice.ContainsKey(controlNumber)) {
                this.activePrice.Remove(controlNumber);
            }
            this.activePrice.Add(controlNumber, this.getMarketSKUbyAppSKU(appSKUName));
            return true;
        }

        public System.Collections.Generic.List<string> MarketSKUs {
            get{
                List<string> ret = new List<string>();
                // A new list is built on each read, so changing it does not touch activePrice; a
                // market SKU shared by several controls appears once per control.
                foreach (string s in this.activePrice.Values) {
                    ret.Add(s);
                }
                return ret;
            }
        }


        public string getPrice(string appSKUName) {
            // Reads the shared PaymentHelper.PurchaseDictionary, not this instance's priceValue,
            // so prices stored by updatePriceValue are not returned here.
            if (PaymentHelper.PurchaseDictionary.ContainsKey(appSKUName))
            return PaymentHelper.PurchaseDictionary [appSKUName];
            return null;
        }

        public float getUEPrice(string appSKUName) {
            return this.hasMarketSKUforAppSKU(appSKUName) ? GoogleSKU[appSKUName].ueprice : 0;
        }

        public float getCurPrice(string appSKUName) {
            float tDone;
            // A missing price passes null, which TryParse rejects, so both a missing price and an
            // unparsable one give 0.
            bool tParsed = float.TryParse(this.getPrice(appSKUName), out tDone);
            return tParsed ? tDone : 0;
        }

        public bool updatePriceValue(string marketSKUName, string priceAsString) {
            // Always returns true; any existing price for the SKU is overwritten.
            if (this.priceValue.ContainsKey(marketSKUName)) {
                this.priceValue.Remove(marketSKUName);
            }
            this.priceValue.Add(marketSKUName, priceAsString);
            return true;
        }

        /// <summary>
        /// Stays null until UpdateCallback is set, and updateMarketPrice does nothing while it is
        /// null.
        /// </summary>
        IUpdateCallback callback;
        public IUpdateCallback UpdateCallback {
            set {
                callback = value;
            }
        }

        /// <summary>
        /// Returns the static table itself, so any change made through it affects every instance.
        /// </summary>
        public Dictionary<string, SkuPosition> getGoogleSku() {
            return GoogleSKU;
        }

        public void updateMarketPrice() {
            Debug.Log("MPgooglePlay asked to updateMarketPrice()");
            if (null == callback) {
                return;
            }
            Debug.Log("MPgooglePlay prepare to execute");
            List<string> tNoPriceSkuList = new List<string>();
            // A market SKU shared by several controls is listed once per control.
            foreach (string curSKU in this.activePrice.Values) {
                if (!this.priceValue.ContainsKey(curSKU)) {
                    tNoPriceSkuList.Add(curSKU);
                }
            }
            // The callback is skipped when every active SKU already has a price.
            if(0 < tNoPriceSkuList.Count)
                this.callback.execute(tNoPriceSkuList);
        }
    }
}
