/*
 * Unity component that keeps one live instance, initializes a single market once, records whether
 * each market is ready in a dictionary, and hands out the payment object for the selected market.
 * StartInit may run before the component is enabled; in that case the market id is parked in a
 * static field and OnEnable replays it through doInit. doInit sets _initDone before doing any
 * work, so later calls do nothing even when the first attempt failed. GetCurrentPayment reuses a
 * payment that is still in progress and otherwise builds a new one only if the selected market is
 * marked ready. The On* handlers route market results to that payment through notify.
 */
using dalbelix.data;
using System.Collections.Generic;
using UnityEngine;
using dalbelix.data.payment;

namespace dalbelix.payment
{
    public class PaymentListener : MonoBehaviour
    {
        /// <summary>
        /// Market id requested before any instance existed, with -1 meaning none is pending. It is
        /// static so it survives until OnEnable picks it up, and it is not cleared afterwards, so
        /// every later enable replays it; _initDone makes those replays return at once.
        /// </summary>
        private static int initMarketType = -1;
        /// <summary>
        /// Set in OnEnable and cleared in OnDisable. _initMarket and doInit dereference it, so they
        /// assume an enabled instance exists.
        /// </summary>
        public static PaymentListener instance = null;
        /// <summary>
        /// Current payment. GetCurrentPayment keeps returning it until its state is Finished or
        /// Failed, then replaces it.
        /// </summary>
        AbstractPaymentCallback payment = null;

        /// <summary>
        /// Maps a market id to readiness: true after a successful init or InitOk, false after a
        /// failed one. ShowPaymentForm and GetCurrentPayment treat a missing key the same as false.
        /// </summary>
        Dictionary<int, bool> markets = new Dictionary<int, bool>();
        bool _initDone = false;
        /// <summary>
        /// Fixed by the first doInit call and used by ShowPaymentForm and GetCurrentPayment. It
        /// stays -1 until then, and -1 is never a key, so both treat the market as not ready.
        /// </summary>
        int selectedMarketType = -1;

        /// <summary>
        /// For GOOGLE, ONESTORE and UNITY, it marks the market ready, touches the IAP manager
        /// singleton and returns true. Any other id only logs a warning and returns false, leaving
        /// the dictionary for doInit to fill with false.
        /// </summary>
        static bool _initMarket(int marketType)
        {
            switch (marketType)
            {
                case GameState.GOOGLE:
                case GameState.ONESTORE:
                case GameState.UNITY:
                    instance.markets.Add(marketType, true);
                    synelix.MyIAPManager.instance();
                    return true;
                default:
                    Debug.LogWarning("No any market initialization called!");
                    return false;
            }
        }

        /// <summary>
        /// When the selected market has no entry or is marked false, it reports Failed to the
        /// current payment. With no current payment, it returns without doing anything.
        /// </summary>
        public void ShowPaymentForm(string param1)
        {
            if (null == payment)
                return;

            if (!markets.ContainsKey(selectedMarketType) || markets[selectedMarketType] == false)
            {
                if (!markets.ContainsKey(selectedMarketType) || markets[selectedMarketType] == false)
                    payment.notify(PaymentState.Failed, null);
                return;
            }
        }

        /// <summary>
        /// Registers this component as the instance and completes any init that StartInit deferred.
        /// For example, StartInit(GOOGLE) before enable stores GOOGLE, then enabling runs
        /// doInit(GOOGLE).
        /// </summary>
        void OnEnable()
        {
            instance = this;
            if (initMarketType != -1)
            {
                doInit(initMarketType);
            }

        }
        void OnDisable()
        {
            instance = null;
        }

        /// <summary>
        /// With no instance yet, it only stores the id for OnEnable; otherwise it initializes
        /// immediately.
        /// </summary>
        public static void StartInit(int marketType)
        {
            if (null == instance)
            {
                initMarketType = marketType;
                return;
            }

            instance.doInit(marketType);
        }

        /// <summary>
        /// One-shot initializer. It fixes selectedMarketType, loads the price list and then tries
        /// the market. Both a false result and an exception record the market as false, unless an
        /// entry is already present, so an earlier entry is never overwritten.
        /// </summary>
        void doInit(int marketType)
        {
            if (instance._initDone)
                return;
            instance._initDone = true;
            instance.selectedMarketType = marketType;
            dalbelix.data.payment.PriceListNew.loadPositionsFromStatic();

            try
            {
                if (!_initMarket(marketType))
                {
                    if (!instance.markets.ContainsKey(marketType))
                        instance.markets.Add(marketType, false);
                    synelix.Log.e(string.Format("Can't init PaymentListener for market id: {0}", marketType));
                }
            }
            catch
            {
                if (!instance.markets.ContainsKey(marketType))
                    instance.markets.Add(marketType, false);
                synelix.Log.e(string.Format("Failed to init PaymentListener for market id: {0}", marketType));
            }
        }
        /// <summary>
        /// Returns the current payment while its state is neither Finished nor Failed. Otherwise,
        /// if the selected market is ready, it builds a fresh payment: UnityIAPPayment for GOOGLE
        /// and UNITY, UnityXsollaPayment for the three XSOLLA ids, and null for VKONTAKTE,
        /// IAPPSTORE, ODNOKLASSNIKI and FACEBOOK. Any other id logs a warning and returns the
        /// payment field unchanged, which may be null or a finished payment.
        /// </summary>
        public PaymentCallback GetCurrentPayment()
        {
            if (null != payment && payment.getState() != PaymentState.Finished && payment.getState() != PaymentState.Failed)
                return payment;

            if (!markets.ContainsKey(selectedMarketType) || markets[selectedMarketType] == false)
                return null;

            switch (selectedMarketType)
            {
                default:
                    synelix.Log.w(string.Format("PaymentListener: Cant BeginNewPayment. Market type {0} is not supported", GameState.marketType));
                    break;
                case GameState.GOOGLE:
                case GameState.UNITY:
                    payment = new UnityIAPPayment(this);
                    break;
                case GameState.VKONTAKTE:
                case GameState.IAPPSTORE:
                case GameState.ODNOKLASSNIKI:
                case GameState.FACEBOOK:
                    return null;
                case GameState.XSOLLA:
                case GameState.XSOLLA_FB:
                case GameState.XSOLLA_OK:
                    payment = new UnityXsollaPayment(this);
                    break;
            }

            return payment;
        }

        /// <summary>
        /// Adds the market as ready only if it has no entry yet, so an earlier false is kept.
        /// </summary>
        void InitOk(int marketType)
        {
            if (!markets.ContainsKey(marketType))
                markets.Add(marketType, true);
        }
        /// <summary>
        /// Adds the market as failed only if it has no entry yet, so an earlier true is kept.
        /// </summary>
        void InitFailed(int marketType)
        {
            if (!markets.ContainsKey(marketType))
                markets.Add(marketType, false);
        }

        /// <summary>
        /// Only ODNOKLASSNIKI completes the payment here, marking it Finished as soon as the form
        /// is shown; every other id does nothing.
        /// </summary>
        void OnPaymentShow(int marketType)
        {
            switch (marketType)
            {
                case GameState.ODNOKLASSNIKI:
                    payment.notify(PaymentState.Finished, null);
                    break;
                case GameState.VKONTAKTE:
                    break;
                case GameState.FACEBOOK:
                    break;
                case GameState.IAPPSTORE:
                    break;
                case GameState.XSOLLA:
                    break;
                case GameState.XSOLLA_FB:
                    break;
                case GameState.XSOLLA_OK:
                    break;
            }
        }
        /// <summary>
        /// Marks the current payment Finished for each listed market except ODNOKLASSNIKI, which
        /// OnPaymentShow completes instead. Unlisted ids are ignored.
        /// </summary>
        void OnPaymentOk(int marketType)
        {
            switch (marketType)
            {
                case GameState.ODNOKLASSNIKI:
                    break;
                case GameState.VKONTAKTE:
                    payment.notify(PaymentState.Finished, null);
                    break;
                case GameState.FACEBOOK:
                    payment.notify(PaymentState.Finished, null);
                    break;
                case GameState.IAPPSTORE:
                    payment.notify(PaymentState.Finished, null);
                    break;
                case GameState.XSOLLA:
                    payment.notify(PaymentState.Finished, null);
                    break;
                case GameState.XSOLLA_FB:
                    payment.notify(PaymentState.Finished, null);
                    break;
                case GameState.XSOLLA_OK:
                    payment.notify(PaymentState.Finished, null);
                    break;
            }
        }
        /// <summary>
        /// Same routing as OnPaymentOk, but reports Failed.
        /// </summary>
        void OnPaymentFailed(int marketType)
        {
            switch (marketType)
            {
                case GameState.ODNOKLASSNIKI:
                    break;
                case GameState.VKONTAKTE:
                    payment.notify(PaymentState.Failed, null);
                    break;
                case GameState.FACEBOOK:
                    payment.notify(PaymentState.Failed, null);
                    break;
                case GameState.IAPPSTORE:
                    payment.notify(PaymentState.Failed, null);
                    break;
                case GameState.XSOLLA:
                    payment.notify(PaymentState.Failed, null);
                    break;
                case GameState.XSOLLA_FB:
                    payment.notify(PaymentState.Failed, null);
                    break;
                case GameState.XSOLLA_OK:
                    payment.notify(PaymentState.Failed, null);
                    break;
            }
        }
        /// <summary>
        /// For these markets a cancel is reported as Finished, not Failed. ODNOKLASSNIKI and
        /// unlisted ids are ignored.
        /// </summary>
        void OnPaymentCancel(int marketType)
        {
            switch (marketType)
            {
                case GameState.ODNOKLASSNIKI:
                    break;
                case GameState.VKONTAKTE:
                    payment.notify(PaymentState.Finished, null);
                    break;
                case GameState.FACEBOOK:
                    payment.notify(PaymentState.Finished, null);
                    break;
                case GameState.IAPPSTORE:
                    payment.notify(PaymentState.Finished, null);
                    break;
                case GameState.XSOLLA:
                    payment.notify(PaymentState.Finished, null);
                    break;
                case GameState.XSOLLA_FB:
                    payment.notify(PaymentState.Finished, null);
                    break;
                case GameState.XSOLLA_OK:
                    payment.notify(PaymentState.Finished, null);
                    break;
            }
        }
    }
}
