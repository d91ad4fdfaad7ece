using System.Collections.Generic;
using UnityEngine.Purchasing;
using dalbelix.data.payment;
using dalbelix.data.payment.markets;
using dalbelix.payment;

namespace synelix
{
	/// <summary>
	/// Unity IAP side of the GOOGLE, UNITY and ONESTORE purchase flow. instance() opens the store with the
	/// Google SKUs of the current price list until it has opened; each product the store knows
	/// goes into PaymentHelper.PurchaseDictionary with the store's price text. A purchase runs with the
	/// server's transaction id as payload; the store's answer is handed to the current payment of
	/// PaymentListener: Failed when the store refuses, Finished once a paid receipt went to the server.
	/// </summary>
	public class MyIAPManager : IStoreListener
	{
		private static MyIAPManager _instance;
		private IStoreController controller;
		private readonly Dictionary<string, string> tranIds = new Dictionary<string, string>();

		public static MyIAPManager instance()
		{
			if (_instance == null)
				_instance = new MyIAPManager();
			// A store that opened before a market was chosen had no products: it opens again with the market's.
			if (_instance.controller == null)
				_instance.initStore();
			return _instance;
		}

		private void initStore()
		{
			List<string> productIds = new List<string>();
			MPgooglePlay market = PaymentHelper.getCurrentPricelist().Market as MPgooglePlay;
			if (market != null)
				productIds.AddRange(market.getGoogleSku().Keys);
			UnityPurchasing.Initialize(this, productIds);
		}

		public void OnInitialized(IStoreController storeController)
		{
			controller = storeController;
			foreach (Product product in controller.products)
				PaymentHelper.PurchaseDictionary[product.id] = product.localizedPriceString;
			Log.i("MyIAPManager", string.Format("store ready, {0} products", controller.products.Length));
		}

		public void OnInitializeFailed(InitializationFailureReason error)
		{
			Log.e("MyIAPManager", "store initialisation failed: " + error);
		}

		/// <summary>
		/// Without a ready store the purchase fails at once.
		/// </summary>
		public void initiatePurchase(string skuName, string tranId)
		{
			if (controller == null)
			{
				Log.e("MyIAPManager", "store not ready, can't buy " + skuName);
				notifyPayment(PaymentState.Failed);
				return;
			}
			tranIds[skuName] = tranId;
			controller.InitiatePurchase(skuName, tranId);
		}

		/// <summary>
		/// Paid: the receipt goes to the server under the transaction id the server gave.
		/// </summary>
		public void ProcessPurchase(Product product)
		{
			string tranId;
			tranIds.TryGetValue(product.id, out tranId);
			tranIds.Remove(product.id);
			Log.i("MyIAPManager", string.Format("purchase of {0} paid, transaction {1}", product.id, product.transactionID));
			PaymentHelper.googlePlayPayment(tranId, product.receipt);
			notifyPayment(PaymentState.Finished);
		}

		public void OnPurchaseFailed(Product product, PurchaseFailureReason reason)
		{
			tranIds.Remove(product.id);
			Log.e("MyIAPManager", string.Format("purchase of {0} failed: {1}", product.id, reason));
			notifyPayment(PaymentState.Failed);
		}

		private static void notifyPayment(PaymentState state)
		{
			PaymentCallback payment = PaymentListener.instance != null ? PaymentListener.instance.GetCurrentPayment() : null;
			if (payment != null)
				payment.notify(state, null);
		}
	}
}
