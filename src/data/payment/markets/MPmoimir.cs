/*
 * Maps the game's app SKU names to a fixed table of market purchase codes and reference prices. It
 * also keeps per-instance state: which code each control shows and what price text each code has.
 * A static table, filled once in the static constructor, answers every lookup. setAppSKUforControl
 * binds a control number to a purchase code, and MarketSKUs and updateMarketPrice read those
 * bindings. updateMarketPrice passes the bound codes that still lack price text to the callback
 * set through UpdateCallback, and updatePriceValue stores the text that getPrice later returns;
 * the callback must be assigned before updateMarketPrice does anything.
 */
using System.Collections.Generic;
using synelix;

namespace dalbelix.data.payment.markets
{
    public class MPmoimir : IMarketPrice
    {
        /// <summary>
        /// Keyed by app SKU name; each entry holds the purchase code used with the market and a
        /// float reference price. Several keys share one code, e.g. crystal50, crystal150x3 and
        /// crystal50x1x5 all map to "199", so any state kept per code below is shared between them.
        /// </summary>
        private static Dictionary<string, SkuPosition> MoimirSKU = new Dictionary<string, SkuPosition>();

        /// <summary>
        /// Runs once, before the class is first used. Dictionary.Add throws on a repeated key, so
        /// adding a name that already exists would make this constructor fail and leave the type
        /// unusable; every key must stay unique.
        /// </summary>
        static MPmoimir()
        {
            MoimirSKU.Add("crystal50", new SkuPosition("199", 4.99f));
            MoimirSKU.Add("crystal110", new SkuPosition("399", 9.99f));
            MoimirSKU.Add("crystal180", new SkuPosition("599", 14.99f));
            MoimirSKU.Add("crystal650", new SkuPosition("1999", 49.99f));
            MoimirSKU.Add("crystal1390", new SkuPosition("3999", 99.99f));

            MoimirSKU.Add("crystal150x3", new SkuPosition("199", 4.99f));
            MoimirSKU.Add("crystal330x3", new SkuPosition("399", 9.99f));
            MoimirSKU.Add("crystal540x3", new SkuPosition("599", 14.99f));
            MoimirSKU.Add("crystal1950x3", new SkuPosition("1999", 49.99f));
            MoimirSKU.Add("crystal4170x3", new SkuPosition("3999", 99.99f));


            MoimirSKU.Add("crystal50x1x5", new SkuPosition("199", 4.99f));
            MoimirSKU.Add("crystal220x1x5", new SkuPosition("399", 9.99f));
            MoimirSKU.Add("crystal540x1x5", new SkuPosition("599", 14.99f));
            MoimirSKU.Add("crystal2600x1x5", new SkuPosition("1999", 49.99f));
            MoimirSKU.Add("crystal6950x1x5", new SkuPosition("3999", 99.99f));


            // In each fix group every crystal size maps to the same code and price, so the code
            // alone cannot tell these SKUs apart.
            MoimirSKU.Add("crystal50fix1", new SkuPosition("39", 0.99f));
            MoimirSKU.Add("crystal110fix1", new SkuPosition("39", 0.99f));
            MoimirSKU.Add("crystal180fix1", new SkuPosition("39", 0.99f));
            MoimirSKU.Add("crystal650fix1", new SkuPosition("39", 0.99f));
            MoimirSKU.Add("crystal1390fix1", new SkuPosition("39", 0.99f));

            MoimirSKU.Add("crystal50fix5", new SkuPosition("199", 4.99f));
            MoimirSKU.Add("crystal110fix5", new SkuPosition("199", 4.99f));
            MoimirSKU.Add("crystal180fix5", new SkuPosition("199", 4.99f));
            MoimirSKU.Add("crystal650fix5", new SkuPosition("199", 4.99f));
            MoimirSKU.Add("crystal1390fix5", new SkuPosition("199", 4.99f));

            MoimirSKU.Add("crystal50fix10", new SkuPosition("399", 9.99f));
            MoimirSKU.Add("crystal110fix10", new SkuPosition("399", 9.99f));
            MoimirSKU.Add("crystal180fix10", new SkuPosition("399", 9.99f));
            MoimirSKU.Add("crystal650fix10", new SkuPosition("399", 9.99f));
            MoimirSKU.Add("crystal1390fix10", new SkuPosition("399", 9.99f));




            // The sale50 rows carry half the reference price of the matching base row, e.g. 4.99
            // for crystal50 gives 2.49 here. The sale70 rows carry about thirty percent, e.g. 4.99
            // gives 1.49 and 99.99 gives 29.99.
            MoimirSKU.Add("crystal50sale50", new SkuPosition("99", 2.49f));
            MoimirSKU.Add("crystal110sale50", new SkuPosition("199", 4.99f));
            MoimirSKU.Add("crystal180sale50", new SkuPosition("299", 7.49f));
            MoimirSKU.Add("crystal650sale50", new SkuPosition("999", 24.99f));
            MoimirSKU.Add("crystal1390sale50", new SkuPosition("1999", 49.99f));

            MoimirSKU.Add("crystal50sale70", new SkuPosition("59", 1.49f));
            MoimirSKU.Add("crystal110sale70", new SkuPosition("119", 2.99f));
            MoimirSKU.Add("crystal180sale70", new SkuPosition("179", 4.49f));
            MoimirSKU.Add("crystal650sale70", new SkuPosition("599", 14.99f));
            MoimirSKU.Add("crystal1390sale70", new SkuPosition("1199", 29.99f));



            // кошельки 2 этапа
            MoimirSKU.Add("pocket1148oneTimeNonPay", new SkuPosition("60", 2.99f));
            MoimirSKU.Add("pocket1149oneTimeNonPay", new SkuPosition("60", 2.99f));
            MoimirSKU.Add("pocket1150oneTimeNonPay", new SkuPosition("60", 2.99f));
            MoimirSKU.Add("pocket1151oneTimeNonPay", new SkuPosition("80", 3.99f));
            MoimirSKU.Add("pocket1152oneTimeNonPay", new SkuPosition("60", 2.99f));
            MoimirSKU.Add("pocket1153oneTimeNonPay", new SkuPosition("40", 1.99f));
            MoimirSKU.Add("pocket1154oneTimeNonPay", new SkuPosition("40", 1.99f));
            MoimirSKU.Add("pocket1155oneTimeNonPay", new SkuPosition("40", 1.99f));
            MoimirSKU.Add("pocket1156oneTimeNonPay", new SkuPosition("40", 1.99f));
            MoimirSKU.Add("pocket1157oneTimeNonPay", new SkuPosition("60", 2.99f));
            MoimirSKU.Add("pocket1158oneTimeNonPay", new SkuPosition("40", 1.99f));
            MoimirSKU.Add("pocket1159oneTimeNonPay", new SkuPosition("60", 2.99f));
            MoimirSKU.Add("pocket1160oneTimeNonPay", new SkuPosition("40", 1.99f));
            MoimirSKU.Add("pocket1161oneTimeNonPay", new SkuPosition("60", 2.99f));
            MoimirSKU.Add("pocket1162oneTimeNonPay", new SkuPosition("60", 2.99f));
            MoimirSKU.Add("pocket1163oneTimeNonPay", new SkuPosition("60", 2.99f));
            MoimirSKU.Add("pocket1164oneTimeNonPay", new SkuPosition("60", 2.99f));
            MoimirSKU.Add("pocket1165oneTimeNonPay", new SkuPosition("60", 2.99f));
            MoimirSKU.Add("pocket1166oneTimeNonPay", new SkuPosition("60", 2.99f));
            MoimirSKU.Add("pocket1167oneTimeNonPay", new SkuPosition("60", 2.99f));
            MoimirSKU.Add("pocket1168oneTimeNonPay", new SkuPosition("60", 2.99f));
            MoimirSKU.Add("pocket1169oneTimeNonPay", new SkuPosition("60", 2.99f));
            MoimirSKU.Add("pocket1170oneTimeNonPay", new SkuPosition("60", 2.99f));
            MoimirSKU.Add("pocket1171oneTimeNonPay", new SkuPosition("60", 2.99f));
            MoimirSKU.Add("pocket1172oneTimeNonPay", new SkuPosition("60", 2.99f));
            MoimirSKU.Add("pocket1173oneTimeNonPay", new SkuPosition("60", 2.99f));
            MoimirSKU.Add("pocket1174oneTimeNonPay", new SkuPosition("60", 2.99f));
            MoimirSKU.Add("pocket1175oneTimeNonPay", new SkuPosition("60", 2.99f));
            MoimirSKU.Add("pocket1176oneTimeNonPay", new SkuPosition("60", 2.99f));
            MoimirSKU.Add("pocket1177oneTimeNonPay", new SkuPosition("60", 2.99f));

            MoimirSKU.Add("pocket1210longTime", new SkuPosition("160", 7.99f));
            MoimirSKU.Add("pocket1211longTime", new SkuPosition("160", 7.99f));
            MoimirSKU.Add("pocket1212longTime", new SkuPosition("160", 7.99f));
            MoimirSKU.Add("pocket1213longTime", new SkuPosition("160", 7.99f));
            MoimirSKU.Add("pocket1214longTime", new SkuPosition("160", 7.99f));
            MoimirSKU.Add("pocket1215longTime", new SkuPosition("160", 7.99f));
            MoimirSKU.Add("pocket1216longTime", new SkuPosition("160", 7.99f));
            MoimirSKU.Add("pocket1217longTime", new SkuPosition("160", 7.99f));
            MoimirSKU.Add("pocket1218longTime", new SkuPosition("160", 7.99f));
            MoimirSKU.Add("pocket1219longTime", new SkuPosition("160", 7.99f));
            MoimirSKU.Add("pocket1220longTime", new SkuPosition("160", 7.99f));
            MoimirSKU.Add("pocket1221longTime", new SkuPosition("160", 7.99f));
            MoimirSKU.Add("pocket1222longTime", new SkuPosition("160", 7.99f));
            MoimirSKU.Add("pocket1223longTime", new SkuPosition("160", 7.99f));
            MoimirSKU.Add("pocket1224longTime", new SkuPosition("160", 7.99f));


            MoimirSKU.Add("pocket2248super", new SkuPosition("933", 34.99f));
            MoimirSKU.Add("pocket2249super", new SkuPosition("933", 34.99f));
            MoimirSKU.Add("pocket2250super", new SkuPosition("933", 34.99f));

            MoimirSKU.Add("pocket2502super", new SkuPosition("533", 19.99f));
            MoimirSKU.Add("pocket2503super", new SkuPosition("533", 19.99f));
            MoimirSKU.Add("pocket2504super", new SkuPosition("533", 19.99f));


            /* Big Wallets */
            MoimirSKU.Add("pocket3546super", new SkuPosition("130", 4.99f));
            MoimirSKU.Add("pocket3553super", new SkuPosition("130", 4.99f));
            MoimirSKU.Add("pocket3560super", new SkuPosition("130", 4.99f));
            MoimirSKU.Add("pocket3567super", new SkuPosition("130", 4.99f));

            MoimirSKU.Add("pocket3547super", new SkuPosition("260", 9.99f));
            MoimirSKU.Add("pocket3554super", new SkuPosition("260", 9.99f));
            MoimirSKU.Add("pocket3561super", new SkuPosition("260", 9.99f));
            MoimirSKU.Add("pocket3568super", new SkuPosition("260", 9.99f));

            MoimirSKU.Add("pocket3548super", new SkuPosition("470", 17.50f));
            MoimirSKU.Add("pocket3549super", new SkuPosition("470", 17.50f));
            MoimirSKU.Add("pocket3555super", new SkuPosition("470", 17.50f));
            MoimirSKU.Add("pocket3556super", new SkuPosition("470", 17.50f));
            MoimirSKU.Add("pocket3562super", new SkuPosition("470", 17.50f));
            MoimirSKU.Add("pocket3563super", new SkuPosition("470", 17.50f));
            MoimirSKU.Add("pocket3569super", new SkuPosition("470", 17.50f));
            MoimirSKU.Add("pocket3570super", new SkuPosition("470", 17.50f));

            MoimirSKU.Add("pocket3550super", new SkuPosition("1000", 37.50f));
            MoimirSKU.Add("pocket3551super", new SkuPosition("1000", 37.50f));
            MoimirSKU.Add("pocket3557super", new SkuPosition("1000", 37.50f));
            MoimirSKU.Add("pocket3558super", new SkuPosition("1000", 37.50f));
            MoimirSKU.Add("pocket3564super", new SkuPosition("1000", 37.50f));
            MoimirSKU.Add("pocket3565super", new SkuPosition("1000", 37.50f));
            MoimirSKU.Add("pocket3571super", new SkuPosition("1000", 37.50f));
            MoimirSKU.Add("pocket3572super", new SkuPosition("1000", 37.50f));

            MoimirSKU.Add("pocket3552super", new SkuPosition("2000", 74.99f));
            MoimirSKU.Add("pocket3559super", new SkuPosition("2000", 74.99f));
            MoimirSKU.Add("pocket3566super", new SkuPosition("2000", 74.99f));
            MoimirSKU.Add("pocket3573super", new SkuPosition("2000", 74.99f));



            MoimirSKU.Add("pocket3586super", new SkuPosition("65", 2.50f));

            // The HyperGroup entries carry the same codes and prices as pocket4837super to
            // pocket4841super below.
            MoimirSKU.Add("pocketHyperGroup1", new SkuPosition("140", 4.99f));
            MoimirSKU.Add("pocketHyperGroup2", new SkuPosition("285", 9.99f));
            MoimirSKU.Add("pocketHyperGroup3", new SkuPosition("515", 17.50f));
            MoimirSKU.Add("pocketHyperGroup4", new SkuPosition("1100", 37.50f));
            MoimirSKU.Add("pocketHyperGroup5", new SkuPosition("2200", 74.99f));


            MoimirSKU.Add("pocket4837super", new SkuPosition("140", 4.99f));
            MoimirSKU.Add("pocket4838super", new SkuPosition("285", 9.99f));
            MoimirSKU.Add("pocket4839super", new SkuPosition("515", 17.50f));
            MoimirSKU.Add("pocket4840super", new SkuPosition("1100", 37.50f));
            MoimirSKU.Add("pocket4841super", new SkuPosition("2200", 74.99f));
        }

        // active list
        private Dictionary<string, string> priceValue = new Dictionary<string, string>();
        /// <summary>
        /// activePrice maps a control number to the purchase code shown there; priceValue, above,
        /// maps a purchase code to price text. Both start empty for each instance.
        /// </summary>
        private Dictionary<int, string> activePrice = new Dictionary<int, string>();

        public MPmoimir(Dictionary<int, string> appSKUs)
        {
        }

        public bool hasMarketSKUforAppSKU(string appSKUName)
        {
            // Dictionary.ContainsKey throws on a null key, so null is answered with false here.
            // The other lookups go through this check and therefore also accept null.
            if (appSKUName == null)
                return false;
            return MoimirSKU.ContainsKey(appSKUName);
        }

        public string getMarketSKUbyAppSKU(string appSKUName)
        {
            // Returns the purchase code, e.g. "crystal110" gives "399", or null for an unknown or
            // null name.
            return hasMarketSKUforAppSKU(appSKUName) ? MoimirSKU[appSKUName].purchaseCode : null;
        }

        public bool setAppSKUforControl(int controlNumber, string appSKUName)
        {
            if (!hasMarketSKUforAppSKU(appSKUName))
                return false;

            // Removing first lets Add replace an earlier binding of the same control instead of
            // throwing on the duplicate key. An unknown name has already returned false above and
            // left any earlier binding in place.
            if (activePrice.ContainsKey(controlNumber))
                activePrice.Remove(controlNumber);
            activePrice.Add(controlNumber, getMarketSKUbyAppSKU(appSKUName));
            return true;
        }

        public List<string> MarketSKUs
        {
            get
            {
                // Builds a fresh list from the bound codes, so callers can change it without
                // touching activePrice. Two controls bound to SKUs with the same code yield that
                // code twice.
                List<string> names = new List<string>();
                foreach (string name in activePrice.Values)
                    names.Add(name);
                return names;
            }
        }

        public string getPrice(string appSKUName)
        {
            if (!hasMarketSKUforAppSKU(appSKUName))
                return null;

            // Price text is looked up by purchase code, not by app SKU name.
            string MarketSKUName = getMarketSKUbyAppSKU(appSKUName);

            // Until updatePriceValue has stored text for the code, this falls back to the code
            // followed by a fixed word. For example, crystal50 gives "199" plus the suffix; once
            // text for "199" is stored, every SKU with that code returns it.
            return priceValue.ContainsKey(MarketSKUName) ? priceValue[MarketSKUName] : string.Format("{0} мэйликов", MarketSKUName);
        }

        public float getUEPrice(string appSKUName)
        {
            // Unknown or null names give 0 rather than an error.
            return hasMarketSKUforAppSKU(appSKUName) ? MoimirSKU[appSKUName].ueprice : 0.0f;
        }

        public float getCurPrice(string appSKUName)
        {
            // The purchase codes in the table are whole numbers written as text, so the code
            // itself serves as the numeric price here, e.g. "crystal650" gives "1999" and so
            // 1999f.
            string MarketSKUName = getMarketSKUbyAppSKU(appSKUName);

            try
            {
                // For an unknown name the code is null, so float.Parse throws; the catch swallows
                // the exception and -1 is returned, as it is for any text that does not parse.
                return float.Parse(MarketSKUName);
            }
            catch (System.Exception)
            {
            }
            return -1f;
        }

        public bool updatePriceValue(string marketSKUName, string priceAsString)
        {
            // Remove followed by Add overwrites earlier text for the same code, and the result is
            // always true. A null marketSKUName makes the dictionary throw.
            if (priceValue.ContainsKey(marketSKUName))
                priceValue.Remove(marketSKUName);

            priceValue.Add(marketSKUName, priceAsString);
            return true;
        }

        /// <summary>
        /// One table entry: the purchase code used with the market and the reference price that
        /// getUEPrice returns.
        /// </summary>
        private class SkuPosition
        {
            // цена MD сборки ("все") в Майл Ру
            public string purchaseCode;
            public float ueprice;

            public SkuPosition(string _purchaseCode, float _ueprice)
            {
                purchaseCode = _purchaseCode;
                ueprice = _ueprice;
            }

            public string getSKUName()
            {
                // Returns the localized text when Localization has an entry keyed by the code;
                // otherwise it returns the code itself.
                return (Localization.Exists(purchaseCode)) ? Localization.Get(purchaseCode) : purchaseCode;
            }
        }

        /// <summary>
        /// Set only through UpdateCallback. It stays null until assigned, and while it is null
        /// updateMarketPrice does nothing beyond logging.
        /// </summary>
        private IUpdateCallback callback;

        public IUpdateCallback UpdateCallback
        {
            set { 
                callback = value;
            }
        }

        public void updateMarketPrice(){
            Log.i("bor.MPmoimir", "asked to updateMarketPrice()");
            // Without a callback there is nothing to ask for prices, so the call returns after the
            // first log line.
            if (callback == null)
                return;
            Log.i("bor.MPmoimir", "prepare to execute");

            List<string> marketSKU = new List<string>();
            // Only bound codes with no stored price text are requested. Once updatePriceValue has
            // filled them, a repeated call sends nothing. A code bound to two controls is listed
            // twice.
            foreach (string s in activePrice.Values)
                if (!priceValue.ContainsKey(s))
                    marketSKU.Add(s);

            if (marketSKU.Count > 0) // no sense if we don't need update
                callback.execute(marketSKU);
        }

    }
}
