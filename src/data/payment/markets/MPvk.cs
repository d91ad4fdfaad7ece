/*
 * Maps the app's product names to purchase codes and reference prices for one market, and tracks
 * which codes are shown on numbered UI controls. Binding a product to a control with
 * setAppSKUforControl stores its purchase code in activePrice. updateMarketPrice gathers the bound
 * codes that have no stored price string and passes them to the callback set through
 * UpdateCallback. Prices stored with updatePriceValue are keyed by purchase code and are what
 * getPrice returns from then on. Until then, getPrice builds a label from the code itself. The
 * product table is static and shared by every instance; the price and control maps belong to each
 * instance.
 */
using System;
using System.Collections.Generic;

namespace dalbelix.data.payment.markets {

	public class MPvk : IMarketPrice {

		/// <summary>
		/// Fixed catalogue from app product name to market purchase code and reference price. Many
		/// products share a code: crystal50, crystal150x3 and crystal50x1x5 all map to "29".
		/// </summary>
		private static Dictionary<string, SkuPosition> VkSKU = new Dictionary<string, SkuPosition>();
		/// <summary>
		/// Runs once, before first use of the type. Dictionary.Add throws on a repeated key, so
		/// adding a product name twice makes the type fail to initialize and the whole class
		/// unusable.
		/// </summary>
		static MPvk() {
			VkSKU.Add("crystal50", new SkuPosition("29", 4.99f));
			VkSKU.Add("crystal110", new SkuPosition("57", 9.99f));
			VkSKU.Add("crystal180", new SkuPosition("85", 14.99f));
			VkSKU.Add("crystal650", new SkuPosition("285", 49.99f));
			VkSKU.Add("crystal1390", new SkuPosition("571", 99.99f));
			VkSKU.Add("crystal150x3", new SkuPosition("29", 4.99f));
			VkSKU.Add("crystal330x3", new SkuPosition("57", 9.99f));
			VkSKU.Add("crystal540x3", new SkuPosition("85", 14.99f));
			VkSKU.Add("crystal1950x3", new SkuPosition("285", 49.99f));
			VkSKU.Add("crystal4170x3", new SkuPosition("571", 99.99f));
			VkSKU.Add("crystal50x1x5", new SkuPosition("29", 4.99f));
			VkSKU.Add("crystal220x1x5", new SkuPosition("57", 9.99f));
			VkSKU.Add("crystal540x1x5", new SkuPosition("85", 14.99f));
			VkSKU.Add("crystal2600x1x5", new SkuPosition("285", 49.99f));
			VkSKU.Add("crystal6950x1x5", new SkuPosition("571", 99.99f));
			VkSKU.Add("crystal50fix1", new SkuPosition("5", 0.99f));
			VkSKU.Add("crystal110fix1", new SkuPosition("5", 0.99f));
			VkSKU.Add("crystal180fix1", new SkuPosition("5", 0.99f));
			VkSKU.Add("crystal650fix1", new SkuPosition("5", 0.99f));
			VkSKU.Add("crystal1390fix1", new SkuPosition("5", 0.99f));
			VkSKU.Add("crystal50fix5", new SkuPosition("28", 4.99f));
			VkSKU.Add("crystal110fix5", new SkuPosition("28", 4.99f));
			VkSKU.Add("crystal180fix5", new SkuPosition("28", 4.99f));
			VkSKU.Add("crystal650fix5", new SkuPosition("28", 4.99f));
			VkSKU.Add("crystal1390fix5", new SkuPosition("28", 4.99f));
			VkSKU.Add("crystal50fix10", new SkuPosition("57", 9.99f));
			VkSKU.Add("crystal110fix10", new SkuPosition("57", 9.99f));
			VkSKU.Add("crystal180fix10", new SkuPosition("57", 9.99f));
			VkSKU.Add("crystal650fix10", new SkuPosition("57", 9.99f));
			VkSKU.Add("crystal1390fix10", new SkuPosition("57", 9.99f));
			VkSKU.Add("crystal50sale50", new SkuPosition("15", 2.49f));
			VkSKU.Add("crystal110sale50", new SkuPosition("29", 4.99f));
			VkSKU.Add("crystal180sale50", new SkuPosition("43", 7.49f));
			VkSKU.Add("crystal650sale50", new SkuPosition("142", 24.99f));
			VkSKU.Add("crystal1390sale50", new SkuPosition("285", 49.99f));
			VkSKU.Add("crystal50sale70", new SkuPosition("9", 1.49f));
			VkSKU.Add("crystal110sale70", new SkuPosition("17", 2.99f));
			VkSKU.Add("crystal180sale70", new SkuPosition("25", 4.49f));
			VkSKU.Add("crystal650sale70", new SkuPosition("85", 14.99f));
			VkSKU.Add("crystal1390sale70", new SkuPosition("171", 29.99f));
			VkSKU.Add("pocket1148oneTimeNonPay", new SkuPosition("10", 2.99f));
			VkSKU.Add("pocket1149oneTimeNonPay", new SkuPosition("10", 2.99f));
			VkSKU.Add("pocket1150oneTimeNonPay", new SkuPosition("10", 2.99f));
			VkSKU.Add("pocket1151oneTimeNonPay", new SkuPosition("15", 3.99f));
			VkSKU.Add("pocket1152oneTimeNonPay", new SkuPosition("10", 2.99f));
			VkSKU.Add("pocket1153oneTimeNonPay", new SkuPosition("5", 1.99f));
			VkSKU.Add("pocket1154oneTimeNonPay", new SkuPosition("5", 1.99f));
			VkSKU.Add("pocket1155oneTimeNonPay", new SkuPosition("5", 1.99f));
			VkSKU.Add("pocket1156oneTimeNonPay", new SkuPosition("5", 1.99f));
			VkSKU.Add("pocket1157oneTimeNonPay", new SkuPosition("10", 2.99f));
			VkSKU.Add("pocket1158oneTimeNonPay", new SkuPosition("5", 1.99f));
			VkSKU.Add("pocket1159oneTimeNonPay", new SkuPosition("10", 2.99f));
			VkSKU.Add("pocket1160oneTimeNonPay", new SkuPosition("5", 1.99f));
			VkSKU.Add("pocket1161oneTimeNonPay", new SkuPosition("10", 2.99f));
			VkSKU.Add("pocket1162oneTimeNonPay", new SkuPosition("10", 2.99f));
			VkSKU.Add("pocket1163oneTimeNonPay", new SkuPosition("10", 2.99f));
			VkSKU.Add("pocket1164oneTimeNonPay", new SkuPosition("10", 2.99f));
			VkSKU.Add("pocket1165oneTimeNonPay", new SkuPosition("10", 2.99f));
			VkSKU.Add("pocket1166oneTimeNonPay", new SkuPosition("10", 2.99f));
			VkSKU.Add("pocket1167oneTimeNonPay", new SkuPosition("10", 2.99f));
			VkSKU.Add("pocket1168oneTimeNonPay", new SkuPosition("10", 2.99f));
			VkSKU.Add("pocket1169oneTimeNonPay", new SkuPosition("10", 2.99f));
			VkSKU.Add("pocket1170oneTimeNonPay", new SkuPosition("10", 2.99f));
			VkSKU.Add("pocket1171oneTimeNonPay", new SkuPosition("10", 2.99f));
			VkSKU.Add("pocket1172oneTimeNonPay", new SkuPosition("10", 2.99f));
			VkSKU.Add("pocket1173oneTimeNonPay", new SkuPosition("10", 2.99f));
			VkSKU.Add("pocket1174oneTimeNonPay", new SkuPosition("10", 2.99f));
			VkSKU.Add("pocket1175oneTimeNonPay", new SkuPosition("10", 2.99f));
			VkSKU.Add("pocket1176oneTimeNonPay", new SkuPosition("10", 2.99f));
			VkSKU.Add("pocket1177oneTimeNonPay", new SkuPosition("10", 2.99f));
			VkSKU.Add("pocket1210longTime", new SkuPosition("25", 7.99f));
			VkSKU.Add("pocket1211longTime", new SkuPosition("25", 7.99f));
			VkSKU.Add("pocket1212longTime", new SkuPosition("25", 7.99f));
			VkSKU.Add("pocket1213longTime", new SkuPosition("25", 7.99f));
			VkSKU.Add("pocket1214longTime", new SkuPosition("25", 7.99f));
			VkSKU.Add("pocket1215longTime", new SkuPosition("25", 7.99f));
			VkSKU.Add("pocket1216longTime", new SkuPosition("25", 7.99f));
			VkSKU.Add("pocket1217longTime", new SkuPosition("25", 7.99f));
			VkSKU.Add("pocket1218longTime", new SkuPosition("25", 7.99f));
			VkSKU.Add("pocket1219longTime", new SkuPosition("25", 7.99f));
			VkSKU.Add("pocket1220longTime", new SkuPosition("25", 7.99f));
			VkSKU.Add("pocket1221longTime", new SkuPosition("25", 7.99f));
			VkSKU.Add("pocket1222longTime", new SkuPosition("25", 7.99f));
			VkSKU.Add("pocket1223longTime", new SkuPosition("25", 7.99f));
			VkSKU.Add("pocket1224longTime", new SkuPosition("25", 7.99f));
			VkSKU.Add("pocket2248super", new SkuPosition("133", 34.99f));
			VkSKU.Add("pocket2249super", new SkuPosition("133", 34.99f));
			VkSKU.Add("pocket2250super", new SkuPosition("133", 34.99f));
			VkSKU.Add("pocket2502super", new SkuPosition("79", 19.99f));
			VkSKU.Add("pocket2503super", new SkuPosition("79", 19.99f));
			VkSKU.Add("pocket2504super", new SkuPosition("79", 19.99f));
			VkSKU.Add("pocket3546super", new SkuPosition("19", 4.99f));
			VkSKU.Add("pocket3553super", new SkuPosition("19", 4.99f));
			VkSKU.Add("pocket3560super", new SkuPosition("19", 4.99f));
			VkSKU.Add("pocket3567super", new SkuPosition("19", 4.99f));
			VkSKU.Add("pocket3547super", new SkuPosition("39", 9.99f));
			VkSKU.Add("pocket3554super", new SkuPosition("39", 9.99f));
			VkSKU.Add("pocket3561super", new SkuPosition("39", 9.99f));
			VkSKU.Add("pocket3568super", new SkuPosition("39", 9.99f));
			VkSKU.Add("pocket3548super", new SkuPosition("65", 17.50f));
			VkSKU.Add("pocket3549super", new SkuPosition("65", 17.50f));
			VkSKU.Add("pocket3555super", new SkuPosition("65", 17.50f));
			VkSKU.Add("pocket3556super", new SkuPosition("65", 17.50f));
			VkSKU.Add("pocket3562super", new SkuPosition("65", 17.50f));
			VkSKU.Add("pocket3563super", new SkuPosition("65", 17.50f));
			VkSKU.Add("pocket3569super", new SkuPosition("65", 17.50f));
			VkSKU.Add("pocket3570super", new SkuPosition("65", 17.50f));
			VkSKU.Add("pocket3550super", new SkuPosition("145", 37.50f));
			VkSKU.Add("pocket3551super", new SkuPosition("145", 37.50f));
			VkSKU.Add("pocket3557super", new SkuPosition("145", 37.50f));
			VkSKU.Add("pocket3558super", new SkuPosition("145", 37.50f));
			VkSKU.Add("pocket3564super", new SkuPosition("145", 37.50f));
			VkSKU.Add("pocket3565super", new SkuPosition("145", 37.50f));
			VkSKU.Add("pocket3571super", new SkuPosition("145", 37.50f));
			VkSKU.Add("pocket3572super", new SkuPosition("145", 37.50f));
			VkSKU.Add("pocket3552super", new SkuPosition("285", 74.99f));
			VkSKU.Add("pocket3559super", new SkuPosition("285", 74.99f));
			VkSKU.Add("pocket3566super", new SkuPosition("285", 74.99f));
			VkSKU.Add("pocket3573super", new SkuPosition("285", 74.99f));
			VkSKU.Add("pocket3586super", new SkuPosition("9", 2.50f));
			VkSKU.Add("pocketHyperGroup1", new SkuPosition("20", 4.99f));
			VkSKU.Add("pocketHyperGroup2", new SkuPosition("40", 9.99f));
			VkSKU.Add("pocketHyperGroup3", new SkuPosition("75", 17.50f));
			VkSKU.Add("pocketHyperGroup4", new SkuPosition("155", 37.50f));
			VkSKU.Add("pocketHyperGroup5", new SkuPosition("315", 74.99f));
			VkSKU.Add("pocket4837super", new SkuPosition("20", 4.99f));
			VkSKU.Add("pocket4838super", new SkuPosition("40", 9.99f));
			VkSKU.Add("pocket4839super", new SkuPosition("75", 17.50f));
			VkSKU.Add("pocket4840super", new SkuPosition("155", 37.50f));
			VkSKU.Add("pocket4841super", new SkuPosition("315", 74.99f));
		}

		
		/// <summary>
		/// Price strings keyed by purchase code rather than product name, so all products sharing a
		/// code share one price. For example, storing a price for "29" changes getPrice for
		/// crystal50, crystal150x3 and crystal50x1x5 together.
		/// </summary>
		private Dictionary<string, string> priceValue = new Dictionary<string, string>();
		/// <summary>
		/// Control number to the purchase code bound to it; several controls may hold the same
		/// code.
		/// </summary>
		private Dictionary<int, string> activePrice = new Dictionary<int, string>();

		public MPvk(Dictionary<int, string> appSKUs) {
		}

		/// <summary>
		/// Checks for null first because Dictionary.ContainsKey throws on a null key; every other
		/// lookup in the class goes through this guard.
		/// </summary>
		public bool hasMarketSKUforAppSKU(string appSKUName) {
			return (appSKUName != null) && VkSKU.ContainsKey(appSKUName);
		}

		/// <summary>
		/// Returns null for a null or unknown product name, and callers below depend on that null.
		/// </summary>
		public string getMarketSKUbyAppSKU(string appSKUName) {
			return hasMarketSKUforAppSKU(appSKUName) ? VkSKU[appSKUName].purchaseCode : null;
		}

		/// <summary>
		/// Returns false and leaves the control's existing binding untouched when the product is
		/// unknown. Otherwise it stores the code, replacing any earlier binding for that control.
		/// </summary>
		public bool setAppSKUforControl(int controlNumber, string appSKUName) {
			if (!hasMarketSKUforAppSKU(appSKUName)) return false;
			// Removing first lets the Add below overwrite an existing binding without throwing on
			// a duplicate key.
			if (activePrice.ContainsKey(controlNumber)) activePrice.Remove(controlNumber);
			activePrice.Add(controlNumber, getMarketSKUbyAppSKU(appSKUName));
			return true;
		}

		/// <summary>
		/// Builds a new list on each read, so changing the returned list does not affect
		/// activePrice. Codes bound to more than one control appear more than once.
		/// </summary>
		public List<string> MarketSKUs {
			get { 
				var output = new List<string>();
				foreach(var marketSKU in activePrice.Values) output.Add(marketSKU);
				return output;
			}
		}

		/// <summary>
		/// For example, "crystal110" maps to code "57". If a price string was stored for "57", that
		/// string is returned. If not, the result is "57" followed by the fixed suffix. An unknown
		/// name returns null.
		/// </summary>
		public string getPrice(string appSKUName) {
			if (!hasMarketSKUforAppSKU(appSKUName)) return null;
			var marketSKUName = getMarketSKUbyAppSKU(appSKUName);
			if (priceValue.ContainsKey(marketSKUName)) return priceValue[marketSKUName];
			return $"{marketSKUName} Голосов";
		}

		/// <summary>
		/// Returns the table's reference price, for example 9.99 for crystal110, or 0 for a null or
		/// unknown name.
		/// </summary>
		public float getUEPrice(string appSKUName) {
			return hasMarketSKUforAppSKU(appSKUName) ? VkSKU[appSKUName].ueprice : 0;
		}

		/// <summary>
		/// Reads the purchase code itself as a number using the current culture, so "57" gives 57.
		/// An unknown name gives a null code; float.Parse throws on it, and the catch turns that
		/// into -1.
		/// </summary>
		public float getCurPrice (string appSKUName) {
			var marketSKUName = getMarketSKUbyAppSKU (appSKUName);
			try {
				return float.Parse (marketSKUName);
			} catch (Exception) {
				return -1;
			} 
		}

		/// <summary>
		/// Overwrites any earlier price for the code and always returns true. A null code makes the
		/// dictionary throw.
		/// </summary>
		public bool updatePriceValue(string marketSKUName, string priceAsString) {
			if (priceValue.ContainsKey(marketSKUName)) priceValue.Remove(marketSKUName);
			priceValue.Add(marketSKUName, priceAsString);
			return true;
		}

		/// <summary>
		/// Write-only; updateMarketPrice does nothing until a callback has been set here.
		/// </summary>
		public IUpdateCallback UpdateCallback { set { callback = value; } }

		private IUpdateCallback callback;
		/// <summary>
		/// Requests prices only for bound codes that have no stored string yet, so codes priced
		/// through updatePriceValue are skipped on later calls. Nothing happens if no controls are
		/// bound.
		/// </summary>
		public void updateMarketPrice() {
			synelix.Log.i("bor.MPodnoklassniki","asked to updateMarketPrice()");
			if (callback == null) return;
			synelix.Log.i("bor.MPodnoklassniki","prepare to execute");
			var newSKUs = new List<string>();
			// A code bound to two controls is added twice, because the list is not de-duplicated.
			foreach(var marketSKU in activePrice.Values) {
				if (!priceValue.ContainsKey(marketSKU)) newSKUs.Add(marketSKU);
			}
			// The callback is never invoked with an empty list.
			if (newSKUs.Count > 0) callback.execute(newSKUs);
		}

		/// <summary>
		/// One catalogue entry: the market purchase code and a reference price.
		/// </summary>
		private class SkuPosition {
			public string purchaseCode;
			public float ueprice;
			public SkuPosition(string _purchaseCode, float _ueprice) {
				this.purchaseCode = _purchaseCode;
				this.ueprice = _ueprice;
			}
			/// <summary>
			/// Uses the purchase code as a localization key and falls back to the raw code when no
			/// entry exists.
			/// </summary>
			public string getSKUName() {
				return Localization.Exists(purchaseCode) ? Localization.Get(purchaseCode) : purchaseCode;
			}
		}
	}
}
