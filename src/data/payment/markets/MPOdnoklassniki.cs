/*
 * Maps the game's own SKU names to Odnoklassniki purchase codes and to a fixed ueprice figure, and
 * tracks which code each on-screen control shows along with the price text known for each code.
 * The static table is filled once and shared by every instance, while the per-control choices and
 * the price cache belong to each instance. Callers first bind controls with setAppSKUforControl,
 * then set UpdateCallback and call updateMarketPrice, which hands the callback the bound codes
 * that still lack a stored price. Stored prices arrive through updatePriceValue and are then
 * returned by getPrice in place of the placeholder text.
 */
using System.Collections.Generic;

using UnityEngine;

namespace dalbelix.data.payment.markets
{
    public class MPodnoklassniki : IMarketPrice
    {
        /// <summary>
        /// Static lookup from app SKU name to its purchase code and ueprice, shared by all
        /// instances. Keys use the default case-sensitive string comparison, so "Crystal50" does
        /// not match "crystal50".
        /// </summary>
        private static Dictionary<string, SkuPosition> OdnoklassnikiSKU;

        /// <summary>
        /// Runs once, before the class is first used. Dictionary.Add throws on a repeated key, so a
        /// duplicate entry here makes the type fail to initialise and every later use of it throws.
        /// </summary>
        static MPodnoklassniki()
        {
            OdnoklassnikiSKU = new Dictionary<string, SkuPosition>();

            // Each entry pairs a key with its purchase code and ueprice. For example "o30x1"
            // yields the code "30" and 0.88.
            OdnoklassnikiSKU.Add("o1x1", new SkuPosition("1", 0.10f));
            OdnoklassnikiSKU.Add("o30x1", new SkuPosition("30", 0.88f));
            OdnoklassnikiSKU.Add("o100x1", new SkuPosition("100", 2.92f));
            OdnoklassnikiSKU.Add("o300x1", new SkuPosition("300", 8.76f));
            OdnoklassnikiSKU.Add("o750x1", new SkuPosition("750", 21.89f));
            OdnoklassnikiSKU.Add("o1500x1", new SkuPosition("1500", 43.78f));

            // These entries have no purchase code. getCurPrice cannot parse it and returns -1 for
            // them, and they all share one key in the price cache.
            OdnoklassnikiSKU.Add("o30x2", new SkuPosition(string.Empty, 0.88f));
            OdnoklassnikiSKU.Add("o100x2", new SkuPosition(string.Empty, 2.92f));
            OdnoklassnikiSKU.Add("o300x2", new SkuPosition(string.Empty, 8.76f));
            OdnoklassnikiSKU.Add("o750x2", new SkuPosition(string.Empty, 21.89f));
            OdnoklassnikiSKU.Add("o1500x2", new SkuPosition(string.Empty, 43.78f));
            

            OdnoklassnikiSKU.Add("o30x3", new SkuPosition("30", 0.88f));
            OdnoklassnikiSKU.Add("o100x3", new SkuPosition("100", 2.92f));
            OdnoklassnikiSKU.Add("o300x3", new SkuPosition("300", 8.76f));
            OdnoklassnikiSKU.Add("o750x3", new SkuPosition("750", 21.89f));
            OdnoklassnikiSKU.Add("o1500x3", new SkuPosition("1500", 43.78f));

            // Several app SKUs share one purchase code, such as "199" for crystal50, crystal150x3,
            // crystal50x1x5 and crystal50fix5. Because prices are cached per code, they also share
            // one cached price string.
            OdnoklassnikiSKU.Add("crystal50", new SkuPosition("199", 4.99f));
            OdnoklassnikiSKU.Add("crystal110", new SkuPosition("399", 9.99f));
            OdnoklassnikiSKU.Add("crystal180", new SkuPosition("599", 14.99f));
            OdnoklassnikiSKU.Add("crystal650", new SkuPosition("1999", 49.99f));
            OdnoklassnikiSKU.Add("crystal1390", new SkuPosition("3999", 99.99f));

            OdnoklassnikiSKU.Add("crystal150x3", new SkuPosition("199", 4.99f));
            OdnoklassnikiSKU.Add("crystal330x3", new SkuPosition("399", 9.99f));
            OdnoklassnikiSKU.Add("crystal540x3", new SkuPosition("599", 14.99f));
            OdnoklassnikiSKU.Add("crystal1950x3", new SkuPosition("1999", 49.99f));
            OdnoklassnikiSKU.Add("crystal4170x3", new SkuPosition("3999", 99.99f));

            OdnoklassnikiSKU.Add("crystal50x1x5", new SkuPosition("199", 4.99f));
            OdnoklassnikiSKU.Add("crystal220x1x5", new SkuPosition("399", 9.99f));
            OdnoklassnikiSKU.Add("crystal540x1x5", new SkuPosition("599", 14.99f));
            OdnoklassnikiSKU.Add("crystal2600x1x5", new SkuPosition("1999", 49.99f));
            OdnoklassnikiSKU.Add("crystal6950x1x5", new SkuPosition("3999", 99.99f));

            // All five fix1 keys map to the same code "39" and 0.99, so the crystal amount in the
            // key does not change the purchase code.
            OdnoklassnikiSKU.Add("crystal50fix1", new SkuPosition("39", 0.99f));
            OdnoklassnikiSKU.Add("crystal110fix1", new SkuPosition("39", 0.99f));
            OdnoklassnikiSKU.Add("crystal180fix1", new SkuPosition("39", 0.99f));
            OdnoklassnikiSKU.Add("crystal650fix1", new SkuPosition("39", 0.99f));
            OdnoklassnikiSKU.Add("crystal1390fix1", new SkuPosition("39", 0.99f));

            OdnoklassnikiSKU.Add("crystal50fix5", new SkuPosition("199", 4.99f));
            OdnoklassnikiSKU.Add("crystal110fix5", new SkuPosition("199", 4.99f));
            OdnoklassnikiSKU.Add("crystal180fix5", new SkuPosition("199", 4.99f));
            OdnoklassnikiSKU.Add("crystal650fix5", new SkuPosition("199", 4.99f));
            OdnoklassnikiSKU.Add("crystal1390fix5", new SkuPosition("199", 4.99f));

            OdnoklassnikiSKU.Add("crystal50fix10", new SkuPosition("399", 9.99f));
            OdnoklassnikiSKU.Add("crystal110fix10", new SkuPosition("399", 9.99f));
            OdnoklassnikiSKU.Add("crystal180fix10", new SkuPosition("399", 9.99f));
            OdnoklassnikiSKU.Add("crystal650fix10", new SkuPosition("399", 9.99f));
            OdnoklassnikiSKU.Add("crystal1390fix10", new SkuPosition("399", 9.99f));

            OdnoklassnikiSKU.Add("crystal50sale50", new SkuPosition("99", 2.49f));
            OdnoklassnikiSKU.Add("crystal110sale50", new SkuPosition("199", 4.99f));
            OdnoklassnikiSKU.Add("crystal180sale50", new SkuPosition("299", 7.49f));
            OdnoklassnikiSKU.Add("crystal650sale50", new SkuPosition("999", 24.99f));
            OdnoklassnikiSKU.Add("crystal1390sale50", new SkuPosition("1999", 49.99f));

            OdnoklassnikiSKU.Add("crystal50sale70", new SkuPosition("59", 1.49f));
            OdnoklassnikiSKU.Add("crystal110sale70", new SkuPosition("119", 2.99f));
            OdnoklassnikiSKU.Add("crystal180sale70", new SkuPosition("179", 4.49f));
            OdnoklassnikiSKU.Add("crystal650sale70", new SkuPosition("599", 14.99f));
            OdnoklassnikiSKU.Add("crystal1390sale70", new SkuPosition("1199", 29.99f));

            // Most entries in this group use code "60" at 2.99. A few differ, such as 1151 at "80"
            // and 1153 to 1156 at "40".
            OdnoklassnikiSKU.Add("pocket1148oneTimeNonPay", new SkuPosition("60", 2.99f));
            OdnoklassnikiSKU.Add("pocket1149oneTimeNonPay", new SkuPosition("60", 2.99f));
            OdnoklassnikiSKU.Add("pocket1150oneTimeNonPay", new SkuPosition("60", 2.99f));
            OdnoklassnikiSKU.Add("pocket1151oneTimeNonPay", new SkuPosition("80", 3.99f));
            OdnoklassnikiSKU.Add("pocket1152oneTimeNonPay", new SkuPosition("60", 2.99f));
            OdnoklassnikiSKU.Add("pocket1153oneTimeNonPay", new SkuPosition("40", 1.99f));
            OdnoklassnikiSKU.Add("pocket1154oneTimeNonPay", new SkuPosition("40", 1.99f));
            OdnoklassnikiSKU.Add("pocket1155oneTimeNonPay", new SkuPosition("40", 1.99f));
            OdnoklassnikiSKU.Add("pocket1156oneTimeNonPay", new SkuPosition("40", 1.99f));
            OdnoklassnikiSKU.Add("pocket1157oneTimeNonPay", new SkuPosition("60", 2.99f));
            OdnoklassnikiSKU.Add("pocket1158oneTimeNonPay", new SkuPosition("40", 1.99f));
            OdnoklassnikiSKU.Add("pocket1159oneTimeNonPay", new SkuPosition("60", 2.99f));
            OdnoklassnikiSKU.Add("pocket1160oneTimeNonPay", new SkuPosition("40", 1.99f));
            OdnoklassnikiSKU.Add("pocket1161oneTimeNonPay", new SkuPosition("60", 2.99f));
            OdnoklassnikiSKU.Add("pocket1162oneTimeNonPay", new SkuPosition("60", 2.99f));
            OdnoklassnikiSKU.Add("pocket1163oneTimeNonPay", new SkuPosition("60", 2.99f));
            OdnoklassnikiSKU.Add("pocket1164oneTimeNonPay", new SkuPosition("60", 2.99f));
            OdnoklassnikiSKU.Add("pocket1165oneTimeNonPay", new SkuPosition("60", 2.99f));
            OdnoklassnikiSKU.Add("pocket1166oneTimeNonPay", new SkuPosition("60", 2.99f));
            OdnoklassnikiSKU.Add("pocket1167oneTimeNonPay", new SkuPosition("60", 2.99f));
            OdnoklassnikiSKU.Add("pocket1168oneTimeNonPay", new SkuPosition("60", 2.99f));
            OdnoklassnikiSKU.Add("pocket1169oneTimeNonPay", new SkuPosition("60", 2.99f));
            OdnoklassnikiSKU.Add("pocket1170oneTimeNonPay", new SkuPosition("60", 2.99f));
            OdnoklassnikiSKU.Add("pocket1171oneTimeNonPay", new SkuPosition("60", 2.99f));
            OdnoklassnikiSKU.Add("pocket1172oneTimeNonPay", new SkuPosition("60", 2.99f));
            OdnoklassnikiSKU.Add("pocket1173oneTimeNonPay", new SkuPosition("60", 2.99f));
            OdnoklassnikiSKU.Add("pocket1174oneTimeNonPay", new SkuPosition("60", 2.99f));
            OdnoklassnikiSKU.Add("pocket1175oneTimeNonPay", new SkuPosition("60", 2.99f));
            OdnoklassnikiSKU.Add("pocket1176oneTimeNonPay", new SkuPosition("60", 2.99f));
            OdnoklassnikiSKU.Add("pocket1177oneTimeNonPay", new SkuPosition("60", 2.99f));

            OdnoklassnikiSKU.Add("pocket1210longTime", new SkuPosition("160", 7.99f));
            OdnoklassnikiSKU.Add("pocket1211longTime", new SkuPosition("160", 7.99f));
            OdnoklassnikiSKU.Add("pocket1212longTime", new SkuPosition("160", 7.99f));
            OdnoklassnikiSKU.Add("pocket1213longTime", new SkuPosition("160", 7.99f));
            OdnoklassnikiSKU.Add("pocket1214longTime", new SkuPosition("160", 7.99f));
            OdnoklassnikiSKU.Add("pocket1215longTime", new SkuPosition("160", 7.99f));
            OdnoklassnikiSKU.Add("pocket1216longTime", new SkuPosition("160", 7.99f));
            OdnoklassnikiSKU.Add("pocket1217longTime", new SkuPosition("160", 7.99f));
            OdnoklassnikiSKU.Add("pocket1218longTime", new SkuPosition("160", 7.99f));
            OdnoklassnikiSKU.Add("pocket1219longTime", new SkuPosition("160", 7.99f));
            OdnoklassnikiSKU.Add("pocket1220longTime", new SkuPosition("160", 7.99f));
            OdnoklassnikiSKU.Add("pocket1221longTime", new SkuPosition("160", 7.99f));
            OdnoklassnikiSKU.Add("pocket1222longTime", new SkuPosition("160", 7.99f));
            OdnoklassnikiSKU.Add("pocket1223longTime", new SkuPosition("160", 7.99f));
            OdnoklassnikiSKU.Add("pocket1224longTime", new SkuPosition("160", 7.99f));

            OdnoklassnikiSKU.Add("pocket2248super", new SkuPosition("933", 34.99f));
            OdnoklassnikiSKU.Add("pocket2249super", new SkuPosition("933", 34.99f));
            OdnoklassnikiSKU.Add("pocket2250super", new SkuPosition("933", 34.99f));
            OdnoklassnikiSKU.Add("pocket2502super", new SkuPosition("533", 19.99f));
            OdnoklassnikiSKU.Add("pocket2503super", new SkuPosition("533", 19.99f));
            OdnoklassnikiSKU.Add("pocket2504super", new SkuPosition("533", 19.99f));

            OdnoklassnikiSKU.Add("pocket3546super", new SkuPosition("130", 4.99f));
            OdnoklassnikiSKU.Add("pocket3553super", new SkuPosition("130", 4.99f));
            OdnoklassnikiSKU.Add("pocket3560super", new SkuPosition("130", 4.99f));
            OdnoklassnikiSKU.Add("pocket3567super", new SkuPosition("130", 4.99f));
            OdnoklassnikiSKU.Add("pocket3547super", new SkuPosition("260", 9.99f));
            OdnoklassnikiSKU.Add("pocket3554super", new SkuPosition("260", 9.99f));
            OdnoklassnikiSKU.Add("pocket3561super", new SkuPosition("260", 9.99f));
            OdnoklassnikiSKU.Add("pocket3568super", new SkuPosition("260", 9.99f));
            OdnoklassnikiSKU.Add("pocket3548super", new SkuPosition("470", 17.50f));
            OdnoklassnikiSKU.Add("pocket3549super", new SkuPosition("470", 17.50f));
            OdnoklassnikiSKU.Add("pocket3555super", new SkuPosition("470", 17.50f));
            OdnoklassnikiSKU.Add("pocket3556super", new SkuPosition("470", 17.50f));
            OdnoklassnikiSKU.Add("pocket3562super", new SkuPosition("470", 17.50f));
            OdnoklassnikiSKU.Add("pocket3563super", new SkuPosition("470", 17.50f));
            OdnoklassnikiSKU.Add("pocket3569super", new SkuPosition("470", 17.50f));
            OdnoklassnikiSKU.Add("pocket3570super", new SkuPosition("470", 17.50f));
            OdnoklassnikiSKU.Add("pocket3550super", new SkuPosition("1000", 37.50f));
            OdnoklassnikiSKU.Add("pocket3551super", new SkuPosition("1000", 37.50f));
            OdnoklassnikiSKU.Add("pocket3557super", new SkuPosition("1000", 37.50f));
            OdnoklassnikiSKU.Add("pocket3558super", new SkuPosition("1000", 37.50f));
            OdnoklassnikiSKU.Add("pocket3564super", new SkuPosition("1000", 37.50f));
            OdnoklassnikiSKU.Add("pocket3565super", new SkuPosition("1000", 37.50f));
            OdnoklassnikiSKU.Add("pocket3571super", new SkuPosition("1000", 37.50f));
            OdnoklassnikiSKU.Add("pocket3572super", new SkuPosition("1000", 37.50f));
            OdnoklassnikiSKU.Add("pocket3552super", new SkuPosition("2000", 74.99f));
            OdnoklassnikiSKU.Add("pocket3559super", new SkuPosition("2000", 74.99f));
            OdnoklassnikiSKU.Add("pocket3566super", new SkuPosition("2000", 74.99f));
            OdnoklassnikiSKU.Add("pocket3573super", new SkuPosition("2000", 74.99f));

            OdnoklassnikiSKU.Add("pocket3586super", new SkuPosition("65", 2.5f));

            OdnoklassnikiSKU.Add("pocketHyperGroup1", new SkuPosition("140", 4.99f));
            OdnoklassnikiSKU.Add("pocketHyperGroup2", new SkuPosition("285", 9.99f));
            OdnoklassnikiSKU.Add("pocketHyperGroup3", new SkuPosition("515", 17.50f));
            OdnoklassnikiSKU.Add("pocketHyperGroup4", new SkuPosition("1100", 37.50f));
            OdnoklassnikiSKU.Add("pocketHyperGroup5", new SkuPosition("2200", 74.99f));

            OdnoklassnikiSKU.Add("pocket4837super", new SkuPosition("140", 4.99f));
            OdnoklassnikiSKU.Add("pocket4838super", new SkuPosition("285", 9.99f));
            OdnoklassnikiSKU.Add("pocket4839super", new SkuPosition("515", 17.50f));
            OdnoklassnikiSKU.Add("pocket4840super", new SkuPosition("1100", 37.50f));
            OdnoklassnikiSKU.Add("pocket4841super", new SkuPosition("2200", 74.99f));
        }

        /// <summary>
        /// Immutable-in-practice record holding one table row. Its fields are public but are only
        /// written by the constructor here.
        /// </summary>
        private class SkuPosition
        {
            public string purchaseCode;
            /// <summary>
            /// Numeric figure returned as-is by getUEPrice. It is separate from the purchase code
            /// that getCurPrice parses.
            /// </summary>
            public float ueprice;

            public SkuPosition(string _purchaseCode, float _ueprice)
            {
                purchaseCode = _purchaseCode;
                ueprice = _ueprice;
            }

            /// <summary>
            /// Returns the Localization text registered under the purchase code when such a key
            /// exists, otherwise the code itself unchanged.
            /// </summary>
            public string getSKUName()
            {
                return Localization.Exists(purchaseCode) ? Localization.Get(purchaseCode) : purchaseCode;
            }
        }

        /// <summary>
        /// Price text cache keyed by purchase code (not by app SKU), filled only by
        /// updatePriceValue.
        /// </summary>
        private Dictionary<string, string> priceValue = new Dictionary<string, string>();
        /// <summary>
        /// Control number to purchase code. Each control holds at most one code, but several
        /// controls may hold the same code.
        /// </summary>
        private Dictionary<int, string> activePrice = new Dictionary<int, string>();

        /// <summary>
        /// Target of updateMarketPrice. It stays null until the UpdateCallback setter is used, and
        /// while it is null no request is made.
        /// </summary>
        private IUpdateCallback callback;

        public MPodnoklassniki(Dictionary<int, string> appSKUs) {}

        /// <summary>
        /// Decides whether every other lookup in this class may proceed. getMarketSKUbyAppSKU,
        /// setAppSKUforControl, getPrice and getUEPrice all gate on it.
        /// </summary>
        public bool hasMarketSKUforAppSKU(string appSKUName)
        {
            // Needed because Dictionary.ContainsKey throws ArgumentNullException on a null key.
            // With this check, null simply reads as unknown.
            if (appSKUName == null) return false;
            return OdnoklassnikiSKU.ContainsKey(appSKUName);
        }

        /// <summary>
        /// Returns null for an unknown or null name, so callers must check before using the result
        /// as a cache key.
        /// </summary>
        public string getMarketSKUbyAppSKU(string appSKUName)
        {
            return hasMarketSKUforAppSKU(appSKUName) ? OdnoklassnikiSKU[appSKUName].purchaseCode : null;
        }

        /// <summary>
        /// Binds a control to the purchase code of an app SKU. For example, (2, "crystal50") stores
        /// "199" under 2. An unknown name returns false and leaves any existing binding for that
        /// control unchanged.
        /// </summary>
        public bool setAppSKUforControl(int controlNumber, string appSKUName)
        {
            if (!hasMarketSKUforAppSKU(appSKUName)) return false;
            // Removing first lets a control be rebound, since Add would otherwise throw on the
            // existing control number.
            if (activePrice.ContainsKey(controlNumber)) activePrice.Remove(controlNumber);
            activePrice.Add(controlNumber, getMarketSKUbyAppSKU(appSKUName));
            return true;
        }

        /// <summary>
        /// Builds a fresh list on each read, so changing it does not touch activePrice. A code
        /// bound to two controls appears twice.
        /// </summary>
        public List<string> MarketSKUs
        {
            get
            {
                List<string> list = new List<string>();
                foreach (string marketSKU in activePrice.Values)
                {
                    list.Add(marketSKU);
                }
                return list;
            }
        }

        /// <summary>
        /// Looks up cached text by the purchase code, not by the app name. For example, "crystal50"
        /// and "crystal150x3" both read the entry stored for "199".
        /// </summary>
        public string getPrice(string appSKUName)
        {
            if (!hasMarketSKUforAppSKU(appSKUName)) return null;
            string marketSKUName = getMarketSKUbyAppSKU(appSKUName);
            if (priceValue.ContainsKey(marketSKUName))
            {
                return priceValue[marketSKUName];
            }
            else
            {
                // Placeholder used until a price is stored. For "o100x1" this gives "100 OK".
                return string.Format("{0} OK", marketSKUName);
            }
        }

        /// <summary>
        /// Returns 0 for unknown or null names, which cannot be told apart from a real zero.
        /// "crystal650" gives 49.99.
        /// </summary>
        public float getUEPrice(string appSKUName)
        {
            return hasMarketSKUforAppSKU(appSKUName) ? OdnoklassnikiSKU[appSKUName].ueprice : 0;
        }

        /// <summary>
        /// Parses the purchase code itself as the price. "crystal1390" gives code "3999", which
        /// becomes 3999f.
        /// </summary>
        public float getCurPrice(string appSKUName)
        {
            string marketSKUName = getMarketSKUbyAppSKU(appSKUName);
            try
            {
                // float.Parse uses the current culture. That makes no difference for the
                // digit-only codes in the table.
                return float.Parse(marketSKUName);
            }
            catch
            {
                // Covers every failure as one result: an unknown name (null code,
                // ArgumentNullException) and a code that is not a number both end up as -1.
                return -1f;
            }
        }

        /// <summary>
        /// Stores or replaces the text for any code, including codes not in the table. It always
        /// returns true. A null code throws from ContainsKey, because nothing here catches it.
        /// </summary>
        public bool updatePriceValue(string marketSKUName, string priceAsString)
        {
            if (priceValue.ContainsKey(marketSKUName)) priceValue.Remove(marketSKUName);
            priceValue.Add(marketSKUName, priceAsString);
            return true;
        }

        /// <summary>
        /// Write-only, so the callback cannot be read back. Setting it to null makes
        /// updateMarketPrice do nothing.
        /// </summary>
        public IUpdateCallback UpdateCallback
        {
            set { callback = value; }
        }

        /// <summary>
        /// Asks the callback only for bound codes that have no stored text yet. Once
        /// updatePriceValue has filled a code, later calls leave it out.
        /// </summary>
        public void updateMarketPrice()
        {
            synelix.Log.i("bor.MPodnoklassniki", "asked to updateMarketPrice()");

            // Returns after the first log line when no callback is set, so the request is dropped
            // rather than queued.
            if (callback == null) return;

            synelix.Log.i("bor.MPodnoklassniki", "prepare to execute");

            List<string> skusToUpdate = new List<string>();
            // Duplicates are not removed. If controls 1 and 2 are both bound to "199" and no price
            // is stored for it, the list holds "199" twice.
            foreach (string sku in activePrice.Values)
            {
                if (!priceValue.ContainsKey(sku))
                {
                    skusToUpdate.Add(sku);
                }
            }

            // The callback is not invoked with an empty list. When every bound code already has a
            // price, nothing happens.
            if (skusToUpdate.Count > 0)
            {
                callback.execute(skusToUpdate);
            }
        }
    }
}
