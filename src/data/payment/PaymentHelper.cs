/*
 * Static entry points for in-app purchasing, plus the per-market price lists that the bank screens
 * read. PaymentHelper holds the session's marketType, which InitMarket sets. It forwards
 * purchases, promo fetches and store receipts as WrapperHelper requests, and BuyForReal drives the
 * PaymentListener's current payment until OnStateCallback opens the payment form. PriceListNew
 * keeps one list of five bank positions per market type in PLS, all built in its static
 * constructor from MARKET_DEFAULT_SKU. loadPositionsFromStatic has to fill allKnownSKUs before
 * loadPromoWithJso or the Position getters can accept any articul; updatePriceAtTime then resets
 * every list to its defaults and swaps in articuls from active bank promos.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using System.Linq;

using dalbelix.integration;
using dalbelix.ui.app;
using dalbelix.ui.bank;
using dalbelix.communication;

using synelix;
using dalbelix.data.payment.markets;
using dalbelix.quest;
using dalbelix.components;

using QuestConstant = dalbelix.quest.Constant;
using GameEventConstant = dalbelix.gameevent.Constant;
using UnityEngine.SceneManagement;

namespace dalbelix.data.payment
{
    /// <summary>
    /// Unity component whose Start registers the scene instance used by the coroutine and link
    /// helpers; every other member is static.
    /// </summary>
    class PaymentHelper : MonoBehaviour
    {
        /// <summary>
        /// Set only in Start, so changeSuperPromos and OpenDirectPaymentForm do nothing until a
        /// PaymentHelper has started; a later component's Start replaces it.
        /// </summary>
        private static PaymentHelper _instance;

		/// <summary>
		/// Market ids double as keys into PriceListNew.PLS and MARKET_DEFAULT_SKU and are sent as
		/// strings in wrapper requests; PARTNER_TYPE_GOOGLE_PLAY (104) has an entry in neither
		/// table, so getCurrentPricelist falls back to the stub list for it.
		/// </summary>
		public const int MARKET_TYPE_STUB = -1;
		public const int PARTNER_TYPE_GOOGLE = 0;
		public const int PARTNER_TYPE_ODNOKLASSNIKI = 1;
		public const int PARTNER_TYPE_MOIMIR = 2;

		public const int PARTNER_TYPE_GOOGLE_PLAY =104;
        public const int PARTNER_TYPE_VKONTAKTE = 105;
        public const int PARTNER_TYPE_WEB = 106;
        public const int PARTNER_TYPE_IOS = 107;
        public const int PARTNER_TYPE_FACEBOOK = 108;
        public const int MARKET_TYPE_BAZAAR = 109;
        public const int MARKET_TYPE_WEB_UE = 1060;
        public const int MARKET_TYPE_WEB_US = 1061;
        /// <summary>
        /// Values of Promo.promo_type as read from the promo JSON; in this code only
        /// PROMO_TYPE_BANK changes bank positions, in updatePriceAtTime.
        /// </summary>
        public const int PROMO_TYPE_BANK = 1;
        public const int PROMO_TYPE_ONE_TIME_POCKET_NON_PAY = 2;
        public const int PROMO_TYPE_ONE_TIME_POCKET_PAY = 3;
		public const int PROMO_TYPE_LONG_TIME_POCKET = 4;
		public const int PROMO_TYPE_SUPER_POCKET = 5;
        public const int PROMO_TYPE_SUPER_POCKET_NEW = 6;
        public const int PROMO_TYPE_HYPER_POCKET = 7;
        public const int PROMO_TYPE_BUNDLE_POCKET = 8;
        public const int PROMO_TYPE_BUNDLE_POCKET_CONSUMABLE = 9;

        public static List<PriceListNew.Promo> queuePromos;

        /// <summary>
        /// Written by InitMarket and read by price-list lookups, wrapper requests and Start's
        /// switch, so InitMarket has to run before them; until then it is 0, the
        /// PARTNER_TYPE_GOOGLE id.
        /// </summary>
        public static int marketType = 0;
        public static int payType    = 0;

        public const bool sandboxPayment = false;

        public static bool mappingPromoEnabled = false;
        public static bool wasMappedForPromo = false;

        public static bool x2promoEnabled = false;

        public static bool superDealGetPrice = false;
        /// <summary>
        /// Cleared by showSuperDealInfoWindowOnStart and never set back to true here, so it stays
        /// false for the rest of the run.
        /// </summary>
        public static bool superDealOnStart = true;
        public static PriceListNew.Promo superDealPromo = null;

        public static dalbelix.data.payment.markets.Markets markets;

        public static Dictionary<string, string> PurchaseDictionary = new Dictionary<string, string>(); 

		/// <summary>
		/// Returns null until some PaymentHelper has run Start.
		/// </summary>
		public static PaymentHelper getInstance()
		{
			return _instance;
		}

		void Start () 
		{
            _instance = this;

			UnityEngine.Debug.Log("[PAYMENT HELPER] marketType: "+marketType);

            // Only the two Google ids and iOS obtain MyIAPManager here; every other market type
            // skips it.
            switch (marketType)
            {
                case PaymentHelper.PARTNER_TYPE_GOOGLE_PLAY:
                case PaymentHelper.PARTNER_TYPE_IOS:
				case PaymentHelper.PARTNER_TYPE_GOOGLE:
                    MyIAPManager myIAPm = MyIAPManager.instance();
                break;
            }//switch
        }//Start

        void Awake () 
		{
        }//Awake
	
        public static void showSuperDealInfoWindowOnStart()
        {
            QuestEventHandler.getNeededGameState(0, 0, "ShowSuperDealOnStart");
            superDealOnStart = false;
        }//showSuperDealInfoWindowOnStart

		/// <summary>
		/// Collects promos type by type in a fixed priority order and opens the bank detail control
		/// for the first one. Each group arrives sorted by id descending, so promos[0] is the
		/// highest-id super pocket if there is one, otherwise the highest-id promo of the next type
		/// that has any. PLS is indexed directly, so a market with no price list, such as 104,
		/// throws KeyNotFoundException.
		/// </summary>
		public static void showSuperDeal()
		{
			PriceListNew pl = PriceListNew.PLS[marketType];
			List<PriceListNew.Promo> promos = pl.getAllActivePromosByType(PaymentHelper.PROMO_TYPE_SUPER_POCKET);
            promos.AddRange(pl.getAllActivePromosByType(PaymentHelper.PROMO_TYPE_BUNDLE_POCKET_CONSUMABLE));

            promos.AddRange(pl.getAllActivePromosByType(PaymentHelper.PROMO_TYPE_SUPER_POCKET_NEW));
            promos.AddRange(pl.getAllActivePromosByType(PaymentHelper.PROMO_TYPE_HYPER_POCKET));
            promos.AddRange(pl.getAllActivePromosByType(PaymentHelper.PROMO_TYPE_BUNDLE_POCKET));
            promos.AddRange(pl.getAllActivePromosByType(PaymentHelper.PROMO_TYPE_SUPER_POCKET_NEW));


			// No matching promo: no control is fetched or shown.
			if (promos.Count == 0)
			{
				return;
			}//if

			BankDetailControl bdc = Controls.get<BankDetailControl>((GameObject)null);
			bdc.SetPromo(promos[0]).SetParentControl(null).ShowControl();
		}//showSuperDeal

        /// <summary>
        /// Waits promoEndTime seconds of scaled game time and then asks the server for promos
        /// again, so a timeScale of 0 holds the refresh back.
        /// </summary>
        private IEnumerator changeSuperPromosDelayed(float promoEndTime)
		{
			yield return new WaitForSeconds(promoEndTime);

			PaymentHelper.getPromo();
		}//changeSuperPromosDelayed

		/// <summary>
		/// Runs on the scene instance because a static class member can't start a coroutine itself.
		/// </summary>
		public static void changeSuperPromos(float promoEndTime)
		{
			if (_instance != null)
				_instance.StartCoroutine(_instance.changeSuperPromosDelayed(promoEndTime));
		}//changeSuperPromos

		/// <summary>
		/// Replaces the Markets object, stores the market type, then hands what markets.init
		/// returns for that type to PaymentListener.StartInit; marketType is assigned before init
		/// is called.
		/// </summary>
		public static void InitMarket(int sessionMarketType)
		{
			markets = new Markets ();
			marketType = sessionMarketType;
			dalbelix.payment.PaymentListener.StartInit(markets.init (sessionMarketType));
		}//InitMarket

        public static void getPromo()
        {
            // Request 3002 carries the user's global id, tutorial-finish flag and market type as
            // strings; nothing is returned to the caller.
            WrapperHelper.wrapperRequest(3002, GameState.selfUser.GlobalId.ToString(), GameState.selfUser.TutorialFinish.ToString(), marketType.ToString());
        }//getPromo

        public static int webglPayment(dalbelix.payment.PurchasableInfo item)
        {
            // Request 36 carries market type, user id, current server time cast to int (the
            // fraction is dropped), the item's string form and the bundle version; the wrapper's
            // request code is passed back.
            int requestCode = WrapperHelper.wrapperRequest(36,
                                                           marketType.ToString(),
                                                           GameState.selfUser.GlobalId.ToString(),
                                                           ((int)GameState.currentServerTime).ToString(),
                                                           item.ToString(),
                                                           CurrentBundleVersion.version.ToString());
            return requestCode;
        }//webglPayment

        /// <summary>
        /// Reports a Google purchase id and its JSON with request 39.
        /// </summary>
        public static void googlePlayPayment(string payGlobalId, string payJson)
        {
            int correctPayType = marketType;

            // A session started as PARTNER_TYPE_GOOGLE (0) is reported as PARTNER_TYPE_GOOGLE_PLAY
            // (104); any other market type is sent unchanged.
            if (correctPayType == PaymentHelper.PARTNER_TYPE_GOOGLE)
            {
                correctPayType = PaymentHelper.PARTNER_TYPE_GOOGLE_PLAY;
            }//if

            WrapperHelper.wrapperRequest(39,
                                         GameState.selfUser.GlobalId.ToString(),
                                         correctPayType.ToString(),
                                         ((int)GameState.currentServerTime).ToString(),
                                         payGlobalId,
                                         payJson);
        }//googlePlayPayment

        public static void iosPayment(int tranId, string payJson)
        {
            // Request 392 sends only the transaction id and the receipt JSON, without user id or
            // market type.
            WrapperHelper.wrapperRequest(392, tranId.ToString(), payJson);
        }//iosPayment

        /// <summary>
        /// Listener that BuyForReal installs: it logs every transition, and only the move to
        /// Registered opens the payment form.
        /// </summary>
        private static void OnStateCallback(dalbelix.payment.PaymentCallback payment, dalbelix.payment.PaymentState newState, dalbelix.payment.PaymentState previousState)
        {
            Log.d(String.Format("purchasing of {0} state changed. {1} => {2}", payment.getItem().skuName, previousState, newState));
            if (newState == dalbelix.payment.PaymentState.Registered) {
                    payment.showPaymentForm();
                }//if
        }//OnStateCallback

        public static void OpenDirectPaymentForm(string link)
        {
            if (_instance != null) 
            { 
                // Needs a Link component on the same GameObject as the helper.
                _instance.gameObject.GetComponent<Link>().OpenLink(link);
            }//if
        }//OpenDirectPaymentForm

        /// <summary>
        /// Starts a real-money purchase by wrapping the arguments in a PurchasableInfo and
        /// registering it on the PaymentListener's current payment. With no listener, no current
        /// payment or a failed registration it logs an error and returns.
        /// </summary>
        public static void BuyForReal(string articul, string skuName, int quantity, string price, float UEPrice, float CurPrice)
        {
            dalbelix.payment.PurchasableInfo item = new dalbelix.payment.PurchasableInfo(articul, skuName, quantity, price, UEPrice, CurPrice);

            if (null == dalbelix.payment.PaymentListener.instance)
            {
                Log.e("IBuyForRealClick", "no PaymentListener.instance");
                return;
            }//if

            dalbelix.payment.PaymentCallback payment = dalbelix.payment.PaymentListener.instance.GetCurrentPayment();
            if (payment == null)
            {
                Log.e("IBuyForRealClick", "cant start any payment");
                return;
            }

            
            // A payment past New is left alone, so a second click during a running
            // purchase does nothing.
            if (dalbelix.payment.PaymentState.New == payment.getState())
            {
                // The listener is set before registering so the move to Registered, which opens
                // the payment form, reaches OnStateCallback.
                payment.setStateListener(OnStateCallback);
                if (payment.registerNewPayment(item) == false)
                {
                    Log.e("IBuyForRealClick", "registerNewPayment payment failed");
                    return;
                }//if
                
                Log.d("purchase initiate" + item.skuName);
            }//if
        }//BuyForReal


        /// <summary>
        /// Market types with no price list, for example 104, get the stub list stored under
        /// MARKET_TYPE_STUB (-1).
        /// </summary>
        public static PriceListNew getCurrentPricelist()
        {
            if (!PriceListNew.PLS.ContainsKey(marketType))
            {
                return PriceListNew.PLS[PaymentHelper.MARKET_TYPE_STUB];
            }//if

            return PriceListNew.PLS[marketType];
        }//getCurrentPricelist
        
    }//class PaymentHelper

    /// <summary>
    /// Bank price list for one market: five numbered Positions whose articuls can be swapped by
    /// promos, plus the shared static tables of lists, default SKUs, known SKUs and promos.
    /// </summary>
    public class PriceListNew
    {
        /// <summary>
        /// One list per market type, filled once in the static constructor and keyed by the
        /// PaymentHelper market ids.
        /// </summary>
        public static readonly Dictionary<int, PriceListNew> PLS;

        /// <summary>
        /// Five default articuls per market; bank position i uses index i-1, so every market in PLS
        /// needs at least five names here or its constructor throws.
        /// </summary>
        public static readonly Dictionary<int, string[]> MARKET_DEFAULT_SKU;

        /// <summary>
        /// Keyed by PurchasePositions.Code and filled only by loadPositionsFromStatic;
        /// Position.active and promo parsing both reject articuls missing here.
        /// </summary>
        public static Dictionary<string, model.PurchasePositions> allKnownSKUs = new Dictionary<string, model.PurchasePositions>();

        /// <summary>
        /// One server promo; when its details name a single known articul, pocketPosition holds a
        /// Position for it.
        /// </summary>
        public class Promo
        {
			public int id = 0;
			public int marketType = 0;
			public int promo_type = 0;
            public int var_prem_id = 0;
			public long dateBegin = 0;
			public long dateEnd = 0;
            public string detail = null;
			public string promoShortName = null;
			public string promoLongName = null;
			public string promoDescription = null;
            public string bankTextLeft = null;
            public string bankTextRight = null;
			public Position pocketPosition = null;
			public bool showPromoInfoWindow = false;

			public Promo()
			{
			}//Promo

			/// <summary>
			/// Compares only dateEnd with time, inclusive; dateBegin is not checked. A promo loaded
			/// without date_end has dateEnd long.MaxValue, so it stays active.
			/// </summary>
			public bool isPromoActive(long time)
			{
				return dateEnd >= time ? true : false;
			}//isPromoActive

			/// <summary>
			/// Positive while the promo has yet to begin.
			/// </summary>
			public long getPromoStartDelay(long time)
			{
				return dateBegin - time;
			}//getPromoStartDelay
        }//class Promo

		/// <summary>
		/// Static, so every PriceListNew's CurrentPromos is this same list, which loadPromoWithJso
		/// clears and refills.
		/// </summary>
		private static List<Promo> currentPromos = new List<Promo>();

		public List<PriceListNew.Promo> CurrentPromos {
			get { return PriceListNew.currentPromos; }
		}//CurrentPromos

		/// <summary>
		/// Returns the last promo of that type in list order, or null; neither market nor date is
		/// checked.
		/// </summary>
		public Promo getActivePromoByType(int type) {
			Promo targetPromo = null;
			foreach (Promo p in PriceListNew.currentPromos) 
            {
                if (p.promo_type == type)
                {
                    targetPromo = p;
                }//if
			}

			return targetPromo;
		}//getActivePromoByType

		/// <summary>
		/// Filters only by promo_type, with no market or date check, and returns a new list sorted
		/// by id descending, so callers can append to it as showSuperDeal does.
		/// </summary>
		public List<Promo> getAllActivePromosByType(int type) {
			List<Promo> targetPromos = new List<Promo>();
            foreach (Promo p in PriceListNew.currentPromos) 
            {
                if (p.promo_type == type)
                {
                    targetPromos.Add(p);
                }//if
            }//foreach

            return targetPromos.OrderByDescending(x => x.id).ToList();
		}//getAllActivePromosByType

        public List<Promo> getAllActivePromos()
        {
            List<Promo> targetPromos = new List<Promo>();

            // Hands out the shared list itself, so any change a caller makes affects the promos of
            // every price list.
            return PriceListNew.currentPromos;
        }//getAllActivePromos


		/// <summary>
		/// One bank slot: currentArticul names the SKU it sells, and priceList supplies the market
		/// prices for it.
		/// </summary>
		public class Position
		{
			private PriceListNew priceList;

			public string currentArticul;

            /// <summary>
            /// Categories taken from the premium item's Code2 by getPositionPromoType; these are
            /// separate from PaymentHelper's PROMO_TYPE values.
            /// </summary>
            public const int PROMO_TYPE_DEFAULT =  0;
            public const int PROMO_TYPE_DEVELOPMENT =  1;
            public const int PROMO_TYPE_WAR =  2;
            public const int PROMO_TYPE_CRAFT = 3;
            public const int PROMO_TYPE_COMPLEX = 4;

            public Position(PriceListNew pl, string defaultArticul)
			{
				priceList = pl;
				currentArticul = defaultArticul;
			}//Position public

			/// <summary>
			/// A position is usable only when its articul is in allKnownSKUs and the list has a
			/// Market; on false it logs which check failed.
			/// </summary>
			public bool active
			{
				get
				{
					if (!allKnownSKUs.ContainsKey(this.currentArticul))
					{
						Log.w(String.Format("!active {0} reason 1", this.currentArticul));
						return false;
					}//if

					if (priceList.Market == null)
					{
						Log.w(String.Format("!active {0} reason 3", this.currentArticul));
						return false;
					}//if

					return true;
				}//get
			}//active

            /// <summary>
            /// Goes through skuPremiumItemId, so an articul missing from allKnownSKUs throws here.
            /// </summary>
            public model.PremiumItems getSkuPremiumItem()
            {
                return model.PremiumItemHelper.getPremiumItemById(skuPremiumItemId);
            }//getSkuPremiumItem

			/// <summary>
			/// Returns 0 when inactive; skuAddQuantity does the same.
			/// </summary>
			public int skuBaseQuantity
			{
				get
				{
					if (!active) return 0;

					return allKnownSKUs[currentArticul].BaseQuantity;
				}//get
			}//skuBaseQuantity

			public int skuAddQuantity
			{
				get
				{
					if (!active) return 0;

                    return allKnownSKUs[currentArticul].AddQuantity;
				}//get
			}//skuAddQuantity
            /// <summary>
            /// This getter and the five after it index allKnownSKUs without checking active, so an
            /// unknown articul throws KeyNotFoundException instead of returning a fallback.
            /// </summary>
            public float skuNewPrice
            {
                get
                {
                    return allKnownSKUs[currentArticul].NewPrice;
                }//get
            }//skuNewPrice

            public float skuOldPrice
            {
                get
                {
                    return allKnownSKUs[currentArticul].OldPrice;
                }//get
            }//skuOldPrice

            public int skuNewCrystalPrice
            {
                get
                {
                    return allKnownSKUs[currentArticul].NewCrystalPrice;
                }//get
            }//skuNewCrystalPrice

            public int skuOldCrystalPrice
            {
                get
                {
                    return allKnownSKUs[currentArticul].OldCrystalPrice;
                }//get
            }//skuOldCrystalPrice

            public int skuPremiumItemId
            {
                get
                {
                    return allKnownSKUs[currentArticul].PremiumId;
                }//get
            }//skuPremiumItemId

            public string skuRibbon
            {
                get
                {
                    return allKnownSKUs[currentArticul].Ribbon;
                }//get
            }//skuRibbon

			/// <summary>
			/// Gives "n/active" for an inactive position and "n/price" when the market has no price
			/// for the articul.
			/// </summary>
			public string Price {
				get {
					if (!active) {
						return "n/active";
					}

					string p = priceList.Market.getPrice (currentArticul);
					return p != null ? p : "n/price";
				}
			}//Price

			public float UEPrice {
				get
				{
					return active ? priceList.Market.getUEPrice(currentArticul) : 0.0f;
				}//UEPrice
			}//UEPrice

            public string marketSkuName
            {
                get
                {
                    if (!active)
                    {
                        return "n/a";
                    }
                    return priceList.Market.getMarketSKUbyAppSKU(currentArticul);
                }
            }//marketSkuName

			/// <summary>
			/// Gives -1 when inactive, so callers can tell a missing price from a real one.
			/// </summary>
			public float CurPrice {
				get
				{
					if (!active)
						return -1.0f;

					return priceList.Market.getCurPrice(currentArticul);
				}//CurPrice

			}//CurPrice

            /// <summary>
            /// Rewrites the market price text for another amount. Price "12,50 X" with skuNewPrice
            /// 5 and price 3 gives 12.5 / 5 * 3 = 7.5, shown as "8 X" on the round-to-integer
            /// markets and "7.5 X" elsewhere.
            /// </summary>
            public string getNativeConvertPrice(float price)
            {
                System.Text.RegularExpressions.Regex rgx = new System.Text.RegularExpressions.Regex("-?\\d+[\\.,]*\\d*");
                string OperatorMask = rgx.Match(Price).Value;
                // Price text with no digits, such as "n/active", falls back to a dollar sign in
                // front of the raw amount.
                if (string.Empty == OperatorMask)
                {
                    return "$" + (price);
                }

                // The comma is replaced so decimal-comma prices parse under the invariant culture.
                float priceFloat = ((float.Parse(OperatorMask.Trim().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture) / skuNewPrice) * price);

                // These four markets show whole numbers; every other market is floored to two
                // decimals, so 7.519 becomes 7.51.
                if (PaymentHelper.marketType == PaymentHelper.PARTNER_TYPE_ODNOKLASSNIKI || PaymentHelper.marketType == PaymentHelper.PARTNER_TYPE_VKONTAKTE || PaymentHelper.marketType == PaymentHelper.PARTNER_TYPE_MOIMIR || PaymentHelper.marketType == PaymentHelper.PARTNER_TYPE_WEB)
                {
                    // Regex.Replace changes every numeric run in the text, not only the first one.
                    return rgx.Replace(Price, Math.Round(priceFloat).ToString());
                }

                return rgx.Replace(Price, "" + Math.Floor(priceFloat * 100) / 100.0);
            }//getNativeConvertPrice

            /// <summary>
            /// Unknown or other Code2 values map to PROMO_TYPE_DEFAULT.
            /// </summary>
            public int getPositionPromoType()
            {
                switch (getSkuPremiumItem().Code2)
                {
                    case "development":
                        return PriceListNew.Position.PROMO_TYPE_DEVELOPMENT;
                    
                    case "war":
                        return PriceListNew.Position.PROMO_TYPE_WAR;
                    
                    case "craft":
                        return PriceListNew.Position.PROMO_TYPE_CRAFT;

                    case "complex":
                        return PriceListNew.Position.PROMO_TYPE_COMPLEX;

                    default:
                        return PriceListNew.Position.PROMO_TYPE_DEFAULT;
                }//switch
            }//getPositionPromoType

            /// <summary>
            /// War gives 3, craft gives 15, and everything else gives 2; getPositionPromoType only
            /// returns 0 to 4, so the final return is reached by none of them.
            /// </summary>
            public int getPromoPanelItemsType()
            {
                switch (getPositionPromoType())
                {                
                    case PriceListNew.Position.PROMO_TYPE_WAR:
                        return 3;

                    case PriceListNew.Position.PROMO_TYPE_CRAFT:
                        return 15;

                    case PriceListNew.Position.PROMO_TYPE_DEFAULT:
                    case PriceListNew.Position.PROMO_TYPE_DEVELOPMENT:
                    case PriceListNew.Position.PROMO_TYPE_COMPLEX:
                        return 2;
                }//switch

                return 2;
            }//getPromoPanelItemsType

		}//class Position

        /// <summary>
        /// Only the static constructor creates lists. The price field initializer runs before this
        /// body, and MARKET_DEFAULT_SKU has to hold this market's names already.
        /// </summary>
        private PriceListNew (int marketType)
        {
            this.marketType = marketType;
            for (int i = 1; i <= OPEN_BANK_MAX_CONTROL_NUMBER; i++) {
                price.Add(i, new Position(this, MARKET_DEFAULT_SKU[marketType][i-1]));
            }
        }

		/// <summary>
		/// Bank positions are numbered 1 to 5, and these bounds are the keys of price.
		/// </summary>
		public const int OPEN_BANK_MIN_CONTROL_NUMBER = 1;
		public const int OPEN_BANK_MAX_CONTROL_NUMBER = 5;

        public Dictionary<int, Position> price = new Dictionary<int, Position>();
	    /// <summary>
	    /// While null, every position is inactive and updatePriceAtTime skips the market refresh.
	    /// </summary>
	    public IMarketPrice Market;

	    /// <summary>
	    /// Dates of the last bank promo that replaced a position; updatePriceAtTime doesn't reset
	    /// them, so they keep old values when no promo applies.
	    /// </summary>
	    public long promoDateBegin;
	    public long promoDateEnd;
	    public readonly int marketType;

	    /// <summary>
	    /// Highest multiplier found in the current articuls: 1 by default, 2 for "x2" and 3 for
	    /// "x3". Articuls "a", "bx2" and "cx3" give 3, and an articul containing both counts only
	    /// as 2 because "x2" is tested first.
	    /// </summary>
	    public int priceListCoeff
	    {
		    get {
			    int res = 1;

			    foreach (Position pos in price.Values) {
				    if (pos.currentArticul.Contains("x2")) {
					    if (res < 2) {
						    res = 2;
					    }
				    } else if (pos.currentArticul.Contains("x3") ) {
					    if (res < 3) {
						    res = 3;
					    }
				    }
			    }

			    return res;
		    }
	    }

        /// <summary>
        /// Builds a fresh copy of the defaults on each call, so callers can't alter
        /// MARKET_DEFAULT_SKU through it.
        /// </summary>
        public Dictionary<int, string> ListForMarket
        {
            get
            {
                Dictionary<int, string> list = new Dictionary<int, string>();
                for (int i = OPEN_BANK_MIN_CONTROL_NUMBER; i <= OPEN_BANK_MAX_CONTROL_NUMBER; i++)
                {
                    list.Add(i, MARKET_DEFAULT_SKU[marketType][i - 1]);
                }
                return list;
            }
        }

        /// <summary>
        /// MARKET_DEFAULT_SKU is filled before PLS because each PriceListNew constructor reads it.
        /// </summary>
        static PriceListNew() {
            MARKET_DEFAULT_SKU = new Dictionary<int, string[]>();
            MARKET_DEFAULT_SKU.Add(PaymentHelper.MARKET_TYPE_STUB, new [] {"crystal50", "crystal110", "crystal180", "crystal650", "crystal1390"});
            MARKET_DEFAULT_SKU.Add(PaymentHelper.PARTNER_TYPE_GOOGLE, new [] {"crystal50", "crystal110", "crystal180", "crystal650", "crystal1390"});
            MARKET_DEFAULT_SKU.Add(PaymentHelper.PARTNER_TYPE_ODNOKLASSNIKI, new [] {"crystal50", "crystal110", "crystal180", "crystal650", "crystal1390"});
            MARKET_DEFAULT_SKU.Add(PaymentHelper.PARTNER_TYPE_VKONTAKTE, new [] {"crystal50", "crystal110", "crystal180", "crystal650", "crystal1390"});
            MARKET_DEFAULT_SKU.Add(PaymentHelper.PARTNER_TYPE_MOIMIR, new [] {"crystal50", "crystal110", "crystal180", "crystal650", "crystal1390"});
            MARKET_DEFAULT_SKU.Add(PaymentHelper.PARTNER_TYPE_WEB, new [] {"crystal50", "crystal110", "crystal180", "crystal650", "crystal1390"});
            MARKET_DEFAULT_SKU.Add(PaymentHelper.MARKET_TYPE_WEB_UE, new [] {"crystal50w", "crystal110w", "crystal180w", "crystal650w", "crystal1390w"});
            MARKET_DEFAULT_SKU.Add(PaymentHelper.PARTNER_TYPE_IOS, new [] {"crystal50", "crystal110", "crystal180", "crystal650", "crystal1390"});

            MARKET_DEFAULT_SKU.Add(PaymentHelper.PARTNER_TYPE_FACEBOOK, new[] { "crystal50", "crystal110", "crystal180", "crystal650", "crystal1390" });

            MARKET_DEFAULT_SKU.Add(PaymentHelper.MARKET_TYPE_WEB_US, new [] {"crystal50a", "crystal110a", "crystal180a", "crystal650a", "crystal1390a"});
            MARKET_DEFAULT_SKU.Add(PaymentHelper.MARKET_TYPE_BAZAAR, new[] { "crystal50_me", "crystal110_me", "crystal180_me", "crystal650_me", "crystal1390_me" });

			PLS = new Dictionary<int, PriceListNew>();
			PLS.Add(PaymentHelper.MARKET_TYPE_STUB, new PriceListNew(PaymentHelper.MARKET_TYPE_STUB));
			PLS.Add(PaymentHelper.PARTNER_TYPE_GOOGLE, new PriceListNew(PaymentHelper.PARTNER_TYPE_GOOGLE));
			PLS.Add(PaymentHelper.PARTNER_TYPE_ODNOKLASSNIKI, new PriceListNew(PaymentHelper.PARTNER_TYPE_ODNOKLASSNIKI));
			PLS.Add(PaymentHelper.PARTNER_TYPE_VKONTAKTE, new PriceListNew(PaymentHelper.PARTNER_TYPE_VKONTAKTE));
			PLS.Add(PaymentHelper.PARTNER_TYPE_MOIMIR, new PriceListNew(PaymentHelper.PARTNER_TYPE_MOIMIR));
			PLS.Add(PaymentHelper.PARTNER_TYPE_WEB, new PriceListNew(PaymentHelper.PARTNER_TYPE_WEB));
			PLS.Add(PaymentHelper.MARKET_TYPE_WEB_UE, new PriceListNew(PaymentHelper.MARKET_TYPE_WEB_UE));
			PLS.Add(PaymentHelper.PARTNER_TYPE_IOS, new PriceListNew(PaymentHelper.PARTNER_TYPE_IOS));
            
            PLS.Add(PaymentHelper.PARTNER_TYPE_FACEBOOK, new PriceListNew(PaymentHelper.PARTNER_TYPE_FACEBOOK));

            PLS.Add(PaymentHelper.MARKET_TYPE_WEB_US, new PriceListNew(PaymentHelper.MARKET_TYPE_WEB_US));
            PLS.Add(PaymentHelper.MARKET_TYPE_BAZAAR, new PriceListNew(PaymentHelper.MARKET_TYPE_BAZAAR));
        }//PriceListNew static

        /// <summary>
        /// Returns false and leaves allKnownSKUs untouched when the static dictionary is null or
        /// empty. Otherwise it rebuilds the table by Code, and for duplicate codes the first one
        /// wins.
        /// </summary>
        public static bool loadPositionsFromStatic()
        {
            if ((GameStateStatic.purchasePositionsDict == null) || (GameStateStatic.purchasePositionsDict.Count < 1))
            {
                return false;
            }//if

            allKnownSKUs.Clear();

            foreach (model.PurchasePositions p in GameStateStatic.purchasePositionsDict.Values)
            {
                if (!allKnownSKUs.ContainsKey(p.Code))
                {
                    allKnownSKUs.Add(p.Code, p);
                }//if
            }//for

            return true;
        }//loadPositionsFromStatic

		/// <summary>
		/// Returns false, keeping the old promos, when "promos" is absent; otherwise the old list
		/// is replaced even if every entry then fails.
		/// </summary>
		public static bool loadPromoWithJso(com.synelix.json.JSONObject jso)
		{
			if (!jso.has("promos")) {
				return false;
			}//if

			com.synelix.json.JSONArray promos = jso.getJSONArray("promos");
			currentPromos.Clear ();

			for (int i = 0; i < promos.length(); i++)
			{
				com.synelix.json.JSONObject jPromo = promos.getObject(i);
				Promo promo = new Promo();
                // Missing integer fields become -1, which matches no market list or promo type
                // constant.
                promo.id = jPromo.has("id") ? jPromo.getInt("id") : -1;
                promo.var_prem_id = jPromo.has("var_prem_id") ? jPromo.getInt("var_prem_id") : -1;
				promo.marketType = jPromo.has("market_type") ? jPromo.getInt("market_type") : -1;
				promo.promo_type = jPromo.has("promo_type") ? jPromo.getInt("promo_type") : -1;

                promo.dateBegin = jPromo.has("date_begin") ? jPromo.getLong("date_begin") : 0;
                promo.dateEnd = jPromo.has("date_end") ? jPromo.getLong("date_end") : 0;

                // A date of 0 or less, or a missing one, makes that side open-ended: begin
                // long.MinValue, end long.MaxValue.
                promo.dateBegin = promo.dateBegin > 0 ? promo.dateBegin : long.MinValue;
                promo.dateEnd = promo.dateEnd > 0 ? promo.dateEnd : long.MaxValue;

				promo.showPromoInfoWindow = jPromo.has("showPromoInfoWindow") ? jPromo.getBoolean("showPromoInfoWindow") : false;

				// Promos without "details" are skipped without any log.
				if (jPromo.has("details"))
				{
					try {
						com.synelix.json.JSONObject jDetails = jPromo.getJSONObject("details");
						promo.detail = jDetails.getString("articuls");
						promo.pocketPosition = null;

						string[] sArticuls = promo.detail.Split(";"[0]);

						// A pocket Position is made only for exactly one known articul;
						// "skuA;skuB" leaves pocketPosition null, but the promo is still added.
						if (sArticuls.Length == 1 && string.Empty != sArticuls[0] && allKnownSKUs.ContainsKey(sArticuls[0]))
						{
							// An unknown market_type throws here and the promo is dropped by
							// the catch below.
							PriceListNew purchasePositions = PriceListNew.PLS[promo.marketType];
							promo.pocketPosition = new Position(purchasePositions, sArticuls[0]);
							promo.pocketPosition.currentArticul = sArticuls[0];
						}//if

						currentPromos.Add(promo);
					} catch {
						Log.e("Promo has errors - not added!");
					}//try-catch
				}//jPromo.has("details")
			}//for

			return true;
		}//loadPromoWithJso

		/// <summary>
		/// Short form that always refreshes market prices afterwards.
		/// </summary>
		public static void updatePriceAtTime(long currentTime)
		{
            Log.d(String.Format("need updatePriceAtTime(long {0})", currentTime));
            updatePriceAtTime(currentTime, true);
		}//updatePriceAtTime

        /// <summary>
        /// For every market list, restores the default articuls and then applies that market's
        /// active bank promos; the Market refresh comes last, so it sees the final articuls.
        /// </summary>
        public static void updatePriceAtTime(long currentTime, bool doMarketPriceUpdate)
        {
            Log.d(String.Format("updatePriceAtTime(long {0}, bool {1})", currentTime, doMarketPriceUpdate));

            foreach (int marketId in PriceListNew.PLS.Keys)
            {
                PriceListNew pl = PriceListNew.PLS[marketId];
                Dictionary<int, string> defaultArticuls = pl.ListForMarket;
                for (int positionIndex = OPEN_BANK_MIN_CONTROL_NUMBER; positionIndex <= OPEN_BANK_MAX_CONTROL_NUMBER; positionIndex++)
                {
                    // Resetting first means an expired promo's articul doesn't linger in a
                    // position.
                    pl.price[positionIndex].currentArticul = defaultArticuls[positionIndex];
                }

                // Promos are applied in list order, so a later promo overwrites an earlier one on
                // the same position.
                foreach (Promo p in currentPromos)
                {
                    if (p.marketType != pl.marketType) continue;
                    if (!p.isPromoActive(currentTime)) continue;
                    
                    switch (p.promo_type)
                    {
                        case PaymentHelper.PROMO_TYPE_BANK:

                            // Entry i goes to position i+1, and only the first five entries count.
                            // With defaults "d1".."d5", the detail "d1;;skuX" keeps position 1,
                            // skips the empty entry for 2 and puts a known skuX into position 3.
                            string[] articuls = p.detail.Split(";"[0]);
                            for (int positionIndex = 0; positionIndex < articuls.Length; positionIndex++)
                            {
                                if ((positionIndex + 1) > PriceListNew.OPEN_BANK_MAX_CONTROL_NUMBER) break;

                                if (string.Empty == articuls[positionIndex]) continue;
                                if (!allKnownSKUs.ContainsKey(articuls[positionIndex])) continue;
                                if (articuls[positionIndex] == defaultArticuls[(positionIndex + 1)]) continue;

                                Position positionForPriceOpenBank = pl.price[positionIndex + 1];
                                positionForPriceOpenBank.currentArticul = articuls[positionIndex];

                                // Dates are recorded only when a position actually changes.
                                pl.promoDateBegin = p.dateBegin;
                                pl.promoDateEnd = p.dateEnd;
                                
                                continue;
                            }
                            break;
                    }//switch
                }
                
                if (pl.Market != null && doMarketPriceUpdate) pl.Market.updateMarketPrice();
            }
        }//updatePriceAtTime
    }//class PriceList
}
