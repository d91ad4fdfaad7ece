/*
 * Holds the price table for a market whose purchase codes are decimal amounts written as strings,
 * for example "24.99", and which shows prices with an EUR suffix. The binding, caching and
 * callback flow is the same as in the other price classes.
 */
using System.Collections.Generic;
using System.Globalization;

namespace dalbelix.data.payment.markets
{
	public class MPwebUE : IMarketPrice
	{
		/// <summary>
		/// In some entries the amount in the code differs from the reference price. For
		/// pocket4084shall_w_eu, getCurPrice returns 24.99 while getUEPrice returns 19.99.
		/// </summary>
		private static Dictionary<string, SkuPosition> WebUESKU = new Dictionary<string, SkuPosition>();
		static MPwebUE ()
		{
			// This entry's code is not numeric, so getCurPrice returns -1 for it and getPrice
			// shows "test_inapp EUR" until a price string is stored.
			WebUESKU.Add ("test_inapp", new SkuPosition ("test_inapp", 0.99f));
			WebUESKU.Add ("pocket4082shall_w_eu", new SkuPosition ("4.99", 4.99f));
			WebUESKU.Add ("pocket4083shall_w_eu", new SkuPosition ("9.99", 9.99f));
			WebUESKU.Add ("pocket4084shall_w_eu", new SkuPosition ("24.99", 19.99f));
			WebUESKU.Add ("pocket4085shall_w_eu", new SkuPosition ("49.99", 29.99f));
			WebUESKU.Add ("pocket4086shall_w_eu", new SkuPosition ("99.99", 49.99f));
			WebUESKU.Add ("pocket4141spr19_w_eu", new SkuPosition ("4.99", 4.99f));
			WebUESKU.Add ("pocket4142spr19_w_eu", new SkuPosition ("9.99", 9.99f));
			WebUESKU.Add ("pocket4143spr19_w_eu", new SkuPosition ("24.99", 19.99f));
			WebUESKU.Add ("pocket4144spr19_w_eu", new SkuPosition ("49.99", 29.99f));
			WebUESKU.Add ("pocket4145spr19_w_eu", new SkuPosition ("99.99", 49.99f));
		}

		private Dictionary<string, string> priceValue = new Dictionary<string, string>();
		private Dictionary<int, string> activePrice = new Dictionary<int, string>();

		public MPwebUE(Dictionary<int, string> appSKUs) {
		}

		public bool hasMarketSKUforAppSKU(string appSKUName) {
			return (appSKUName != null) && WebUESKU.ContainsKey(appSKUName);
		}

		public string getMarketSKUbyAppSKU(string appSKUName) {
			return hasMarketSKUforAppSKU(appSKUName) ? WebUESKU[appSKUName].purchaseCode : null;
		}

		public bool setAppSKUforControl(int controlNumber, string appSKUName) {
			if (!hasMarketSKUforAppSKU(appSKUName)) return false;
			if (activePrice.ContainsKey(controlNumber)) activePrice.Remove(controlNumber);
			activePrice.Add(controlNumber, getMarketSKUbyAppSKU(appSKUName));
			return true;
		}

		public List<string> MarketSKUs {
			get { 
				var output = new List<string>();
				foreach(var marketSKU in activePrice.Values) output.Add(marketSKU);
				return output;
			}
		}

		/// <summary>
		/// Before any price is stored, "pocket4083shall_w_eu" shows as "9.99 EUR". After
		/// updatePriceValue("9.99", s), it returns s, and so does the spr19 product that shares
		/// "9.99".
		/// </summary>
		public string getPrice(string appSKUName) {
			if (!hasMarketSKUforAppSKU(appSKUName)) return null;
			var marketSKUName = getMarketSKUbyAppSKU(appSKUName);
			if (priceValue.ContainsKey(marketSKUName)) return priceValue[marketSKUName];
			return $"{marketSKUName} EUR";
		}

		public float getUEPrice(string appSKUName) {
			return hasMarketSKUforAppSKU(appSKUName) ? WebUESKU[appSKUName].ueprice : 0;
		}

		/// <summary>
		/// The invariant culture makes the dot the decimal separator, so "49.99" parses as 49.99
		/// under any system locale. An unknown product gives a null code, which is caught and
		/// returned as -1.
		/// </summary>
		public float getCurPrice (string appSKUName) {
			var marketSKUName = getMarketSKUbyAppSKU (appSKUName);
			try {
				return float.Parse (marketSKUName, CultureInfo.InvariantCulture);
			} catch {
				return -1;
			} 
		}

		public bool updatePriceValue(string marketSKUName, string priceAsString) {
			if (priceValue.ContainsKey(marketSKUName)) priceValue.Remove(marketSKUName);
			priceValue.Add(marketSKUName, priceAsString);
			return true;
		}

		public IUpdateCallback UpdateCallback { set { callback = value; } }

		private IUpdateCallback callback;
		/// <summary>
		/// Sends the callback only the bound codes that have no stored price yet, and does nothing
		/// when no callback is set or nothing is missing.
		/// </summary>
		public void updateMarketPrice() {
			synelix.Log.i("bor.MPodnoklassniki","asked to updateMarketPrice()");
			if (callback == null) return;
			synelix.Log.i("bor.MPodnoklassniki","prepare to execute");
			var newSKUs = new List<string>();
			foreach(var marketSKU in activePrice.Values) {
				if (!priceValue.ContainsKey(marketSKU)) newSKUs.Add(marketSKU);
			}
			if (newSKUs.Count > 0) callback.execute(newSKUs);
		}

		private class SkuPosition {
			public string purchaseCode;
			public float ueprice;
			public SkuPosition(string _purchaseCode, float _ueprice) {
				this.purchaseCode = _purchaseCode;
				this.ueprice = _ueprice;
			}
			public string getSKUName() {
				return Localization.Exists(purchaseCode) ? Localization.Get(purchaseCode) : purchaseCode;
			}
		}
	}
}
