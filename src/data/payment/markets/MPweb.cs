/*
 * Holds the price table for another market and uses the same flow as the other price classes.
 * Products are bound to numbered controls, updateMarketPrice sends the unpriced codes to the
 * callback, and updatePriceValue fills in display strings. Most product groups map to the same
 * five codes, "199" through "3999", paired with reference prices from 4.99 to 99.99. Products with
 * the same code therefore share a stored price, and duplicate product names would stop the static
 * table from initializing.
 */
using System.Collections.Generic;

namespace dalbelix.data.payment.markets
{
	public class MPweb : IMarketPrice
	{
		/// <summary>
		/// Static catalogue shared by all instances. For example, pocket4028war and pocket4043super
		/// both map to "199" at 4.99.
		/// </summary>
		private static Dictionary<string, SkuPosition> WebSKU = new Dictionary<string, SkuPosition>();
		static MPweb ()
		{
			WebSKU.Add ("pocket4023development", new SkuPosition ("199", 4.99f));
			WebSKU.Add ("pocket4024development", new SkuPosition ("399", 9.99f));
			WebSKU.Add ("pocket4025development", new SkuPosition ("999", 24.99f));
			WebSKU.Add ("pocket4026development", new SkuPosition ("1999", 49.99f));
			WebSKU.Add ("pocket4027development", new SkuPosition ("3999", 99.99f));
			WebSKU.Add ("pocket4028war", new SkuPosition ("199", 4.99f));
			WebSKU.Add ("pocket4029war", new SkuPosition ("399", 9.99f));
			WebSKU.Add ("pocket4030war", new SkuPosition ("999", 24.99f));
			WebSKU.Add ("pocket4031war", new SkuPosition ("1999", 49.99f));
			WebSKU.Add ("pocket4032war", new SkuPosition ("3999", 99.99f));
			WebSKU.Add ("pocket4033craft", new SkuPosition ("199", 4.99f));
			WebSKU.Add ("pocket4034craft", new SkuPosition ("399", 9.99f));
			WebSKU.Add ("pocket4035craft", new SkuPosition ("999", 24.99f));
			WebSKU.Add ("pocket4036craft", new SkuPosition ("1999", 49.99f));
			WebSKU.Add ("pocket4037craft", new SkuPosition ("3999", 99.99f));
			WebSKU.Add ("pocket4038complex", new SkuPosition ("199", 4.99f));
			WebSKU.Add ("pocket4039complex", new SkuPosition ("399", 9.99f));
			WebSKU.Add ("pocket4040complex", new SkuPosition ("999", 24.99f));
			WebSKU.Add ("pocket4041complex", new SkuPosition ("1999", 49.99f));
			WebSKU.Add ("pocket4042complex", new SkuPosition ("3999", 99.99f));
			WebSKU.Add ("pocket4043super", new SkuPosition ("199", 4.99f));
			WebSKU.Add ("pocket4044super",  new SkuPosition ("399", 9.99f));
			WebSKU.Add ("pocket4045super",  new SkuPosition ("999", 24.99f));
			WebSKU.Add ("pocket4046super",  new SkuPosition ("1999", 49.99f));
			WebSKU.Add ("pocket4047super",  new SkuPosition ("3999", 99.99f));
			WebSKU.Add ("pocket4082shall", new SkuPosition ("199", 4.99f));
			WebSKU.Add ("pocket4083shall",  new SkuPosition ("399", 9.99f));
			WebSKU.Add ("pocket4084shall",  new SkuPosition ("999", 24.99f));
			WebSKU.Add ("pocket4085shall",  new SkuPosition ("1999", 49.99f));
			WebSKU.Add ("pocket4086shall",  new SkuPosition ("3999", 99.99f));
			WebSKU.Add ("pocket4087NY19", new SkuPosition ("199", 4.99f));
			WebSKU.Add ("pocket4088NY19", new SkuPosition ("399", 9.99f));
			WebSKU.Add ("pocket4089NY19", new SkuPosition ("999", 24.99f));
			WebSKU.Add ("pocket4090NY19", new SkuPosition ("1999", 49.99f));
			WebSKU.Add ("pocket4091NY19", new SkuPosition ("3999", 99.99f));
			WebSKU.Add ("pocket4136VD19", new SkuPosition ("199", 4.99f));
			WebSKU.Add ("pocket4137VD19", new SkuPosition ("399", 9.99f));
			WebSKU.Add ("pocket4138VD19", new SkuPosition ("999", 24.99f));
			WebSKU.Add ("pocket4139VD19", new SkuPosition ("1999", 49.99f));
			WebSKU.Add ("pocket4140VD19", new SkuPosition ("3999", 99.99f));
			WebSKU.Add ("pocket4141spr19_w_ru", new SkuPosition ("199", 4.99f));
			WebSKU.Add ("pocket4142spr19_w_ru", new SkuPosition ("399", 9.99f));
			WebSKU.Add ("pocket4143spr19_w_ru", new SkuPosition ("999", 24.99f));
			WebSKU.Add ("pocket4144spr19_w_ru", new SkuPosition ("1999", 49.99f));
			WebSKU.Add ("pocket4145spr19_w_ru", new SkuPosition ("3999", 99.99f));
		}

		
		/// <summary>
		/// Price strings keyed by purchase code, so one update covers every product with that code.
		/// </summary>
		private Dictionary<string, string> priceValue = new Dictionary<string, string>();
		/// <summary>
		/// Control number to bound purchase code.
		/// </summary>
		private Dictionary<int, string> activePrice = new Dictionary<int, string>();

		public MPweb(Dictionary<int, string> appSKUs) {
		}

		public bool hasMarketSKUforAppSKU(string appSKUName) {
			return (appSKUName != null) && WebSKU.ContainsKey(appSKUName);
		}

		public string getMarketSKUbyAppSKU(string appSKUName) {
			return hasMarketSKUforAppSKU(appSKUName) ? WebSKU[appSKUName].purchaseCode : null;
		}

		/// <summary>
		/// Returns false for an unknown product and keeps the old binding; otherwise it overwrites
		/// the binding for the control.
		/// </summary>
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
		/// For example, "pocket4024development" maps to "399", which gives "399" plus the fixed
		/// suffix until a price string for "399" is stored. Null or unknown names return null.
		/// </summary>
		public string getPrice(string appSKUName) {
			if (!hasMarketSKUforAppSKU(appSKUName)) return null;
			var marketSKUName = getMarketSKUbyAppSKU(appSKUName);
			if (priceValue.ContainsKey(marketSKUName)) return priceValue[marketSKUName];
			return $"{marketSKUName} руб";
		}

		public float getUEPrice(string appSKUName) {
			return hasMarketSKUforAppSKU(appSKUName) ? WebSKU[appSKUName].ueprice : 0;
		}

		/// <summary>
		/// The code "999" parses to 999 in the current culture. A null code from an unknown product
		/// throws inside float.Parse, and the catch returns -1.
		/// </summary>
		public float getCurPrice (string appSKUName) {
			var marketSKUName = getMarketSKUbyAppSKU (appSKUName);
			try {
				return float.Parse (marketSKUName);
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
		/// Collects the bound codes that have no stored price, possibly with repeats, and calls the
		/// callback only when that list is non-empty and a callback is set.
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

		/// <summary>
		/// Catalogue entry; getSKUName looks up the code as a localization key and falls back to
		/// the code.
		/// </summary>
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
