/*
 * Translates app product names into iOS purchase codes and a float price, and holds per-instance
 * display price strings keyed by purchase code. A static table built once by the type initializer
 * and shared by all instances backs every lookup: app SKU → SkuPosition → purchase code. The
 * constructor binds numbered control slots to app SKUs in activePrice and seeds fixed ruble
 * strings for slots 1 to 5. getPrice and getCurPrice read priceValue, and updatePriceValue
 * overwrites it. updateMarketPrice hands the bound purchase codes that have no stored price to a
 * callback, which must first be set through UpdateCallback.
 */
using System.Collections.Generic;
using synelix;

namespace dalbelix.data.payment.markets {
	/// <summary>
	/// Implements IMarketPrice for iOS. Instance state is only the slot bindings, the price strings
	/// and the callback. The SKU table is static.
	/// </summary>
	public class MPios: IMarketPrice {
		/// <summary>
		/// Each entry maps a control slot number to an app SKU name. Entries whose name is absent
		/// from IosSKU are skipped without error.
		/// </summary>
		public MPios(Dictionary<int, string> appSKUs) {
			foreach (int controlN in appSKUs.Keys) {
				string appSKU = appSKUs[controlN];
				// setAppSKUforControl both checks that the name exists and records the slot's
				// purchase code in activePrice. It must run before the lookup below, which would
				// otherwise return null for unknown names.
				if (setAppSKUforControl(controlN, appSKU)) {
					string marketSKU = getMarketSKUbyAppSKU(appSKU);
					// This braceless if governs the whole switch, so a fixed string is only seeded
					// for a purchase code that has no price yet. Slot numbers outside 1 to 5 seed
					// nothing. For example, {2: "g2x1"} stores "300руб." under
					// "crystal_pack_100_x1".
					if (!priceValue.ContainsKey(marketSKU))
					switch (controlN) {
					case 1:
						// If two slots resolve to the same market code, for example two app SKUs
						// that both map to "1500", the first slot's price is kept.
						priceValue.Add(marketSKU, "150руб.");
						break;
					case 2:
						priceValue.Add(marketSKU, "300руб.");
						break;
					case 3:
						priceValue.Add(marketSKU, "450руб.");
						break;
					case 4:
						priceValue.Add(marketSKU, "1500руб.");
						break;
					case 5:
						priceValue.Add(marketSKU, "3000руб.");
						break;
					}
				}
			}
		}

		public bool hasMarketSKUforAppSKU(string appSKUName) {
			// Dictionary.ContainsKey throws ArgumentNullException on a null key, so null is
			// answered here as not found.
			if (appSKUName == null) {
				return false;
			}
			return IosSKU.ContainsKey(appSKUName);
		}
		
		/// <summary>
		/// Returns null for an unknown or null name, and otherwise the purchase code, which many
		/// names share. For example, "crystal110fix1" and "pocket3546super" both give "1500".
		/// </summary>
		public string getMarketSKUbyAppSKU(string appSKUName) {
			return hasMarketSKUforAppSKU(appSKUName) ? IosSKU[appSKUName].purchaseCode : null;
		}
		
		/// <summary>
		/// Returns false and leaves the slot unchanged when the name is unknown. On success it
		/// replaces any previous binding of that slot.
		/// </summary>
		public bool setAppSKUforControl(int controlNumber, string appSKUName) {
			if (!hasMarketSKUforAppSKU(appSKUName)) {
				return false;
			}
			// Dictionary.Add throws on an existing key, so the old binding is removed first to
			// make rebinding a slot an overwrite.
			if (activePrice.ContainsKey(controlNumber)) {
				activePrice.Remove(controlNumber);
			}
			activePrice.Add(controlNumber, getMarketSKUbyAppSKU(appSKUName));
			return true;
		}

		/// <summary>
		/// Builds a fresh list on each read, so callers can change it without touching activePrice.
		/// Two slots bound to the same purchase code give that code twice, and order follows
		/// dictionary enumeration.
		/// </summary>
		public List<string> MarketSKUs {
			get {
				List<string> res = new List<string>();
				foreach (string id in activePrice.Values) {
					res.Add(id);
				}
				return res;
			}
		}

		/// <summary>
		/// Purchase code → display price string. It is filled by the constructor and
		/// updatePriceValue and read by getPrice and updateMarketPrice.
		/// </summary>
		private Dictionary<string, string> priceValue = new Dictionary<string, string>();
		/// <summary>
		/// Control slot number → purchase code, holding one code per slot, written only by
		/// setAppSKUforControl.
		/// </summary>
		private Dictionary<int, string> activePrice = new Dictionary<int, string>();

		/// <summary>
		/// Returns null for an unknown name. Otherwise it returns the stored string for the name's
		/// purchase code, or a formatted fallback when none is stored.
		/// </summary>
		public string getPrice(string appSKUName) {
			if (!hasMarketSKUforAppSKU(appSKUName)) {
				return null;
			}

            string marketSKUName = getMarketSKUbyAppSKU(appSKUName);

            if (priceValue.ContainsKey(marketSKUName)) {
				return priceValue[marketSKUName];
			}
			// The fallback embeds the purchase code, not an amount. For example, an unpriced
			// "crystal50" gives "crystal50 руб", and any name sharing "1500" gives "1500 руб".
			return string.Format("{0} руб", marketSKUName);
		}
		
		/// <summary>
		/// Reads the float straight from the static table and gives 0 for an unknown or null name.
		/// For example, "g3x1" → 19.99.
		/// </summary>
		public float getUEPrice(string appSKUName) {
			return hasMarketSKUforAppSKU(appSKUName) ? IosSKU[appSKUName].ueprice : 0;
		}
		
		/// <summary>
		/// Gives 0 whenever the price string is not a plain number under the current culture. That
		/// covers the seeded strings such as "150руб.", the "руб" fallback and a null from an
		/// unknown name. A string like "4.99" stored through updatePriceValue parses to 4.99 where
		/// "." is the decimal separator.
		/// </summary>
		public float getCurPrice(string appSKUName) {
			float val;
			bool parseRes = float.TryParse(getPrice(appSKUName), out val);
			return parseRes ? val : 0;
		}
		
		/// <summary>
		/// Inserts or replaces the price string for one purchase code, and reports true on every
		/// path that returns. A null code makes ContainsKey throw. The new string is seen by
		/// getPrice and excludes the code from later updateMarketPrice requests.
		/// </summary>
		public bool updatePriceValue(string marketSKUName, string priceAsString) {
			if (priceValue.ContainsKey(marketSKUName)) {
				priceValue.Remove(marketSKUName);
			}
			priceValue.Add(marketSKUName, priceAsString);
			return true;
		}
		
		/// <summary>
		/// Write-only. The stored callback is the one updateMarketPrice calls, and while it is
		/// unset, that method does nothing.
		/// </summary>
		public IUpdateCallback UpdateCallback {
			set {
				this.callback = value;
			}
		}
		
		/// <summary>
		/// Pairs a store purchase code with the float returned by getUEPrice. Both fields are
		/// public and mutable.
		/// </summary>
		public class SkuPosition {
			public string purchaseCode;
			public float ueprice;
			public SkuPosition(string _purchaseCode, float _ueprice) {
				purchaseCode = _purchaseCode;
				ueprice = _ueprice;
			}
		}

		/// <summary>
		/// Shared by every instance and filled once by the static constructor. Keys are app SKU
		/// names and must be unique.
		/// </summary>
		static private Dictionary<string, SkuPosition> IosSKU = new Dictionary<string, SkuPosition>();

		/// <summary>
		/// Dictionary.Add throws on a repeated key, and an exception here makes the type unusable,
		/// so any new entry needs a name not already listed. Several purchase codes appear under
		/// more than one name, and many names point to "1500". Through priceValue, those names all
		/// read the same price string.
		/// </summary>
		static MPios() {
			IosSKU.Add("test_inapp", new SkuPosition("test_inapp", 0.99f));
			
			IosSKU.Add("g1x1", new SkuPosition("crystal_pack_50_x1", 4.99f));
			IosSKU.Add("g2x1", new SkuPosition("crystal_pack_100_x1", 9.99f));
			IosSKU.Add("g3x1", new SkuPosition("crystal_pack_240_x1", 19.99f));
			IosSKU.Add("g4x1", new SkuPosition("crystal_pack_375_x1", 29.99f));
			IosSKU.Add("g5x1", new SkuPosition("crystal_pack_665_x1", 49.99f));
			IosSKU.Add("g6x1", new SkuPosition("crystal_pack_1600_x1", 99.99f));
			
			IosSKU.Add("g1x2", new SkuPosition(string.Empty, 4.99f));
			IosSKU.Add("g2x2", new SkuPosition(string.Empty, 9.99f));
			IosSKU.Add("g3x2", new SkuPosition(string.Empty, 19.99f));
			IosSKU.Add("g4x2", new SkuPosition(string.Empty, 29.99f));
			IosSKU.Add("g5x2", new SkuPosition(string.Empty, 49.99f));
			IosSKU.Add("g6x2", new SkuPosition(string.Empty, 99.99f));
			
			IosSKU.Add("g1x3", new SkuPosition("crystal_pack_150_x3", 4.99f));
			IosSKU.Add("g2x3", new SkuPosition("crystal_pack_300_x3", 9.99f));
			IosSKU.Add("g3x3", new SkuPosition("crystal_pack_720_x3", 19.99f));
			IosSKU.Add("g4x3", new SkuPosition("crystal_pack_1125_x3", 29.99f));
			IosSKU.Add("g5x3", new SkuPosition("crystal_pack_1995_x3", 49.99f));
			IosSKU.Add("g6x3", new SkuPosition("crystal_pack_4800_x3", 99.99f));

            IosSKU.Add("crystal50ios", new SkuPosition("crystal50ios", 4.99f));
            IosSKU.Add("crystal50", new SkuPosition("crystal50", 4.99f));
			IosSKU.Add("crystal110", new SkuPosition("crystal110", 9.99f));
			IosSKU.Add("crystal180", new SkuPosition("crystal180", 14.99f));
			IosSKU.Add("crystal650", new SkuPosition("crystal650", 49.99f));
			IosSKU.Add("crystal1390", new SkuPosition("crystal1390", 99.99f));
			// From here on, every entry uses purchase code "1500". getPrice therefore gives them
			// one shared string, while getUEPrice still returns each entry's own float.
			IosSKU.Add("crystal110fix1",new SkuPosition("1500", 0.99f));
			IosSKU.Add("crystal110fix10",new SkuPosition("1500", 9.99f));
			IosSKU.Add("crystal110fix5",new SkuPosition("1500", 4.99f));
			IosSKU.Add("crystal110sale50",new SkuPosition("1500", 4.99f));
			IosSKU.Add("crystal110sale70",new SkuPosition("1500", 2.99f));
			IosSKU.Add("crystal1390fix1",new SkuPosition("1500", 0.99f));
			IosSKU.Add("crystal1390fix10",new SkuPosition("1500", 9.99f));
			IosSKU.Add("crystal1390fix5",new SkuPosition("1500", 4.99f));
			IosSKU.Add("crystal1390sale50",new SkuPosition("1500", 49.99f));
			IosSKU.Add("crystal1390sale70",new SkuPosition("1500", 29.99f));
			IosSKU.Add("crystal150x3",new SkuPosition("1500", 4.99f));
			IosSKU.Add("crystal180fix1",new SkuPosition("1500", 0.99f));
			IosSKU.Add("crystal180fix10",new SkuPosition("1500", 9.99f));
			IosSKU.Add("crystal180fix5",new SkuPosition("1500", 4.99f));
			IosSKU.Add("crystal180sale50",new SkuPosition("1500", 7.49f));
			IosSKU.Add("crystal180sale70",new SkuPosition("1500", 4.49f));
			IosSKU.Add("crystal1950x3",new SkuPosition("1500", 49.99f));
			IosSKU.Add("crystal220x1х5",new SkuPosition("1500", 9.99f));
			IosSKU.Add("crystal2600x1х5",new SkuPosition("1500", 49.99f));
			IosSKU.Add("crystal330x3",new SkuPosition("1500", 9.99f));
			IosSKU.Add("crystal4170x3",new SkuPosition("1500", 99.99f));
			IosSKU.Add("crystal50fix1",new SkuPosition("1500", 0.99f));
			IosSKU.Add("crystal50fix10",new SkuPosition("1500", 9.99f));
			IosSKU.Add("crystal50fix5",new SkuPosition("1500", 4.99f));
			IosSKU.Add("crystal50sale50",new SkuPosition("1500", 2.49f));
			IosSKU.Add("crystal50sale70",new SkuPosition("1500", 1.49f));
			IosSKU.Add("crystal50x1х5",new SkuPosition("1500", 4.99f));
			IosSKU.Add("crystal540x1х5",new SkuPosition("1500", 14.99f));
			IosSKU.Add("crystal540x3",new SkuPosition("1500", 14.99f));
			IosSKU.Add("crystal650fix1",new SkuPosition("1500", 0.99f));
			IosSKU.Add("crystal650fix10",new SkuPosition("1500", 9.99f));
			IosSKU.Add("crystal650fix5",new SkuPosition("1500", 4.99f));
			IosSKU.Add("crystal650sale50",new SkuPosition("1500", 24.99f));
			IosSKU.Add("crystal650sale70",new SkuPosition("1500", 14.99f));
			IosSKU.Add("crystal6950x1х5",new SkuPosition("1500", 99.99f));
			
			IosSKU.Add("pocket1148oneTimeNonPay", new SkuPosition("1500", 2.99f));
			IosSKU.Add("pocket1149oneTimeNonPay", new SkuPosition("1500", 2.99f));
			IosSKU.Add("pocket1150oneTimeNonPay", new SkuPosition("1500", 2.99f));
			IosSKU.Add("pocket1151oneTimeNonPay", new SkuPosition("1500", 3.99f));
			IosSKU.Add("pocket1152oneTimeNonPay", new SkuPosition("1500", 2.99f));
			IosSKU.Add("pocket1153oneTimeNonPay", new SkuPosition("1500", 1.99f));
			IosSKU.Add("pocket1154oneTimeNonPay", new SkuPosition("1500", 1.99f));
			IosSKU.Add("pocket1155oneTimeNonPay", new SkuPosition("1500", 1.99f));
			IosSKU.Add("pocket1156oneTimeNonPay", new SkuPosition("1500", 1.99f));
			IosSKU.Add("pocket1157oneTimeNonPay", new SkuPosition("1500", 2.99f));
			IosSKU.Add("pocket1158oneTimeNonPay", new SkuPosition("1500", 1.99f));
			IosSKU.Add("pocket1159oneTimeNonPay", new SkuPosition("1500", 2.99f));
			IosSKU.Add("pocket1160oneTimeNonPay", new SkuPosition("1500", 1.99f));
			IosSKU.Add("pocket1161oneTimeNonPay", new SkuPosition("1500", 2.99f));
			IosSKU.Add("pocket1162oneTimeNonPay", new SkuPosition("1500", 2.99f));
			IosSKU.Add("pocket1163oneTimeNonPay", new SkuPosition("1500", 2.99f));
			IosSKU.Add("pocket1164oneTimeNonPay", new SkuPosition("1500", 2.99f));
			IosSKU.Add("pocket1165oneTimeNonPay", new SkuPosition("1500", 2.99f));
			IosSKU.Add("pocket1166oneTimeNonPay", new SkuPosition("1500", 2.99f));
			IosSKU.Add("pocket1167oneTimeNonPay", new SkuPosition("1500", 2.99f));
			IosSKU.Add("pocket1168oneTimeNonPay", new SkuPosition("1500", 2.99f));
			IosSKU.Add("pocket1169oneTimeNonPay", new SkuPosition("1500", 2.99f));
			IosSKU.Add("pocket1170oneTimeNonPay", new SkuPosition("1500", 2.99f));
			IosSKU.Add("pocket1171oneTimeNonPay", new SkuPosition("1500", 2.99f));
			IosSKU.Add("pocket1172oneTimeNonPay", new SkuPosition("1500", 2.99f));
			IosSKU.Add("pocket1173oneTimeNonPay", new SkuPosition("1500", 2.99f));
			IosSKU.Add("pocket1174oneTimeNonPay", new SkuPosition("1500", 2.99f));
			IosSKU.Add("pocket1175oneTimeNonPay", new SkuPosition("1500", 2.99f));
			IosSKU.Add("pocket1176oneTimeNonPay", new SkuPosition("1500", 2.99f));
			IosSKU.Add("pocket1177oneTimeNonPay", new SkuPosition("1500", 2.99f));	
			
			IosSKU.Add("pocket1210longTime", new SkuPosition("1500", 7.99f));
			IosSKU.Add("pocket1211longTime", new SkuPosition("1500", 7.99f));
			IosSKU.Add("pocket1212longTime", new SkuPosition("1500", 7.99f));
			IosSKU.Add("pocket1213longTime", new SkuPosition("1500", 7.99f));
			IosSKU.Add("pocket1214longTime", new SkuPosition("1500", 7.99f));
			IosSKU.Add("pocket1215longTime", new SkuPosition("1500", 7.99f));
			IosSKU.Add("pocket1216longTime", new SkuPosition("1500", 7.99f));
			IosSKU.Add("pocket1217longTime", new SkuPosition("1500", 7.99f));
			IosSKU.Add("pocket1218longTime", new SkuPosition("1500", 7.99f));
			IosSKU.Add("pocket1219longTime", new SkuPosition("1500", 7.99f));
			IosSKU.Add("pocket1220longTime", new SkuPosition("1500", 7.99f));
			IosSKU.Add("pocket1221longTime", new SkuPosition("1500", 7.99f));
			IosSKU.Add("pocket1222longTime", new SkuPosition("1500", 7.99f));
			IosSKU.Add("pocket1223longTime", new SkuPosition("1500", 7.99f));
			IosSKU.Add("pocket1224longTime", new SkuPosition("1500", 7.99f));
			
			IosSKU.Add("pocket2248super", new SkuPosition("1500", 34.99f));
			IosSKU.Add("pocket2249super", new SkuPosition("1500", 34.99f));
			IosSKU.Add("pocket2250super", new SkuPosition("1500", 34.99f));
			IosSKU.Add("pocket2502super", new SkuPosition("1500", 19.99f));
			IosSKU.Add("pocket2503super", new SkuPosition("1500", 19.99f));
			IosSKU.Add("pocket2504super", new SkuPosition("1500", 19.99f));
			IosSKU.Add("pocket3546super", new SkuPosition("1500", 4.99f));
			IosSKU.Add("pocket3553super", new SkuPosition("1500", 4.99f));
			IosSKU.Add("pocket3560super", new SkuPosition("1500", 4.99f));
			IosSKU.Add("pocket3567super", new SkuPosition("1500", 4.99f));
			IosSKU.Add("pocket3547super", new SkuPosition("1500", 9.99f));
			IosSKU.Add("pocket3554super", new SkuPosition("1500", 9.99f));
			IosSKU.Add("pocket3561super", new SkuPosition("1500", 9.99f));
			IosSKU.Add("pocket3568super", new SkuPosition("1500", 9.99f));
			IosSKU.Add("pocket3548super", new SkuPosition("1500", 17.5f));
			IosSKU.Add("pocket3549super", new SkuPosition("1500", 17.5f));
			IosSKU.Add("pocket3555super", new SkuPosition("1500", 17.5f));
			IosSKU.Add("pocket3556super", new SkuPosition("1500", 17.5f));
			IosSKU.Add("pocket3562super", new SkuPosition("1500", 17.5f));
			IosSKU.Add("pocket3563super", new SkuPosition("1500", 17.5f));
			IosSKU.Add("pocket3569super", new SkuPosition("1500", 17.5f));
			IosSKU.Add("pocket3570super", new SkuPosition("1500", 17.5f));
			IosSKU.Add("pocket3550super", new SkuPosition("1500", 37.5f));
			IosSKU.Add("pocket3551super", new SkuPosition("1500", 37.5f));
			IosSKU.Add("pocket3557super", new SkuPosition("1500", 37.5f));
			IosSKU.Add("pocket3558super", new SkuPosition("1500", 37.5f));
			IosSKU.Add("pocket3564super", new SkuPosition("1500", 37.5f));
			IosSKU.Add("pocket3565super", new SkuPosition("1500", 37.5f));
			IosSKU.Add("pocket3571super", new SkuPosition("1500", 37.5f));
			IosSKU.Add("pocket3572super", new SkuPosition("1500", 37.5f));
			IosSKU.Add("pocket3552super", new SkuPosition("1500", 74.99f));
			IosSKU.Add("pocket3559super", new SkuPosition("1500", 74.99f));
			IosSKU.Add("pocket3566super", new SkuPosition("1500", 74.99f));
			IosSKU.Add("pocket3573super", new SkuPosition("1500", 74.99f));
			IosSKU.Add("pocket3586super", new SkuPosition("1500", 2.50f));
			IosSKU.Add("pocketHyperGroup1", new SkuPosition("1500", 4.99f));
			IosSKU.Add("pocketHyperGroup2", new SkuPosition("1500", 9.99f));
			IosSKU.Add("pocketHyperGroup3", new SkuPosition("1500", 17.5f));
			IosSKU.Add("pocketHyperGroup4", new SkuPosition("1500", 37.5f));
			IosSKU.Add("pocketHyperGroup5", new SkuPosition("1500", 74.99f));
			
			IosSKU.Add("pocket3546superg", new SkuPosition("1500", 4.99f));
			IosSKU.Add("pocket3553superg", new SkuPosition("1500", 4.99f));
			IosSKU.Add("pocket3560superg", new SkuPosition("1500", 4.99f));
			IosSKU.Add("pocket3567superg", new SkuPosition("1500", 4.99f));
			IosSKU.Add("pocket3547superg", new SkuPosition("1500", 9.99f));
			IosSKU.Add("pocket3554superg", new SkuPosition("1500", 9.99f));
			IosSKU.Add("pocket3561superg", new SkuPosition("1500", 9.99f));
			IosSKU.Add("pocket3568superg", new SkuPosition("1500", 9.99f));
			IosSKU.Add("pocket3548superg", new SkuPosition("1500", 24.99f));
			IosSKU.Add("pocket3549superg", new SkuPosition("1500", 24.99f));
			IosSKU.Add("pocket3555superg", new SkuPosition("1500", 24.99f));
			IosSKU.Add("pocket3556superg", new SkuPosition("1500", 24.99f));
			IosSKU.Add("pocket3562superg", new SkuPosition("1500", 24.99f));
			IosSKU.Add("pocket3563superg", new SkuPosition("1500", 24.99f));
			IosSKU.Add("pocket3569superg", new SkuPosition("1500", 24.99f));
			IosSKU.Add("pocket3570superg", new SkuPosition("1500", 24.99f));
			IosSKU.Add("pocket3550superg", new SkuPosition("1500", 49.99f));
			IosSKU.Add("pocket3551superg", new SkuPosition("1500", 49.99f));
			IosSKU.Add("pocket3557superg", new SkuPosition("1500", 49.99f));
			IosSKU.Add("pocket3558superg", new SkuPosition("1500", 49.99f));
			IosSKU.Add("pocket3564superg", new SkuPosition("1500", 49.99f));
			IosSKU.Add("pocket3565superg", new SkuPosition("1500", 49.99f));
			IosSKU.Add("pocket3571superg", new SkuPosition("1500", 49.99f));
			IosSKU.Add("pocket3572superg", new SkuPosition("1500", 49.99f));
			IosSKU.Add("pocket3552superg", new SkuPosition("1500", 99.99f));
			IosSKU.Add("pocket3559superg", new SkuPosition("1500", 99.99f));
			IosSKU.Add("pocket3566superg", new SkuPosition("1500", 99.99f));
			IosSKU.Add("pocket3573superg", new SkuPosition("1500", 99.99f));
			IosSKU.Add("pocket3586superg", new SkuPosition("1500", 2.50f));
			IosSKU.Add("pocketHyperGroup1g", new SkuPosition("1500", 4.99f));
			IosSKU.Add("pocketHyperGroup2g", new SkuPosition("1500", 9.99f));
			IosSKU.Add("pocketHyperGroup3g", new SkuPosition("1500", 24.99f));
			IosSKU.Add("pocketHyperGroup4g", new SkuPosition("1500", 49.99f));
			IosSKU.Add("pocketHyperGroup5g", new SkuPosition("1500", 99.99f));
		}
		/// <summary>
		/// Returns the shared static dictionary itself, so changes made by a caller affect lookups
		/// in every instance.
		/// </summary>
		public Dictionary<string, SkuPosition> getIosSKU() {
			return IosSKU;
		}

		private IUpdateCallback callback;
		/// <summary>
		/// Sends a request only for codes bound to a slot whose price string is missing. Because
		/// the constructor seeds slots 1 to 5, after construction with {1: "g1x1", 7: "crystal50"}
		/// the request holds just "crystal50".
		/// </summary>
		public void updateMarketPrice() {
			Log.i("bor.MPgooglePlay", "asked to updateMarketPrice()");
			// With no callback set, the call only logs and returns, so UpdateCallback must be
			// assigned beforehand.
			if (callback == null) {
				return;
			}

			Log.i("bor.MPgooglePlay", "prepare to execute");
			List<string> marketSKUs = new List<string>();
			// Codes shared by several slots are not deduplicated, so the same code can appear more
			// than once in the request.
			foreach (string id in activePrice.Values) {
				if (!priceValue.ContainsKey(id)) {
					marketSKUs.Add(id);
				}
			}
			// The callback is never invoked with an empty list.
			if (marketSKUs.Count > 0) {
				callback.execute(marketSKUs);
			}
		}
	}
}
