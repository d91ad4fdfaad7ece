// Stand-in for the Unity IAP store (a billing service), the members synelix.MyIAPManager calls. It
// initialises with the products it is given (no prices: no store is reached) and answers every
// purchase as failed (PurchasingUnavailable); only a test's own call to SetTestPays makes it pay.
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
	public enum InitializationFailureReason
	{
		PurchasingUnavailable,
		NoProductsAvailable
	}

	public enum PurchaseFailureReason
	{
		PurchasingUnavailable,
		ProductUnavailable
	}

	public class Product
	{
		public string id { get; private set; }
		/// <summary>The store's price text; null while the store has given none.</summary>
		public string localizedPriceString { get; internal set; }
		public string transactionID { get; internal set; }
		public string receipt { get; internal set; }

		internal Product(string productId)
		{
			id = productId;
		}
	}

	public interface IStoreController
	{
		Product[] products { get; }
		void InitiatePurchase(string productId, string payload);
	}

	public interface IStoreListener
	{
		void OnInitialized(IStoreController controller);
		void OnInitializeFailed(InitializationFailureReason error);
		void ProcessPurchase(Product product);
		void OnPurchaseFailed(Product product, PurchaseFailureReason reason);
	}

	public static class UnityPurchasing
	{
		static bool testPays;

		/// <summary>Only a test calls this: purchases after it are paid.</summary>
		public static void SetTestPays(bool pays)
		{
			testPays = pays;
		}

		public static void Initialize(IStoreListener listener, IEnumerable<string> productIds)
		{
			List<Product> products = new List<Product>();
			foreach (string productId in productIds)
				products.Add(new Product(productId));
			if (products.Count == 0)
				listener.OnInitializeFailed(InitializationFailureReason.NoProductsAvailable);
			else
				listener.OnInitialized(new StoreController(listener, products.ToArray()));
		}

		class StoreController : IStoreController
		{
			readonly IStoreListener listener;
			int transactions;

			public Product[] products { get; private set; }

			public StoreController(IStoreListener listener, Product[] products)
			{
				this.listener = listener;
				this.products = products;
			}

			public void InitiatePurchase(string productId, string payload)
			{
				Product product = System.Array.Find(products, p => p.id == productId);
				if (product == null)
				{
					listener.OnPurchaseFailed(new Product(productId), PurchaseFailureReason.ProductUnavailable);
					return;
				}
				if (!testPays)
				{
					listener.OnPurchaseFailed(product, PurchaseFailureReason.PurchasingUnavailable);
					return;
				}
				transactions++;
				product.transactionID = "test-" + transactions;
				product.receipt = Newtonsoft.Json.JsonConvert.SerializeObject(new Dictionary<string, string> {
					{ "Store", "test" }, { "TransactionID", product.transactionID }, { "Payload", payload } });
				listener.ProcessPurchase(product);
			}
		}
	}
}
