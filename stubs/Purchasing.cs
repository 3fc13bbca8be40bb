// Stand-in for Unity IAP (UnityEngine.Purchasing), the members CompleteProject.Purchaser calls. The store
// acts as Google Play, where the game's market:// links point. It knows the configured products but
// takes no payment: every purchase ends in OnPurchaseFailed, and nothing here calls ProcessPurchase.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine.Purchasing.Security { }

namespace UnityEngine.Purchasing
{
	public enum ProductType { Consumable, NonConsumable, Subscription }
	public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }
	public enum PurchaseProcessingResult { Complete, Pending }
	public enum PurchaseFailureReason { PurchasingUnavailable, ProductUnavailable, PaymentDeclined, UserCancelled, Unknown }

	public static class AppleAppStore
	{
		public const string Name = "AppleAppStore";
	}

	public static class GooglePlay
	{
		public const string Name = "GooglePlay";
	}

	// A product's store-specific IDs, by store name.
	public class IDs : IEnumerable
	{
		internal readonly Dictionary<string, string> byStore = new Dictionary<string, string>();

		public void Add(string id, params string[] stores)
		{
			foreach (string store in stores)
			{
				byStore[store] = id;
			}
		}

		public IEnumerator GetEnumerator()
		{
			return byStore.GetEnumerator();
		}
	}

	public class ProductDefinition
	{
		public string id;
		public string storeSpecificId;
		public ProductType type;
	}

	public class Product
	{
		public ProductDefinition definition;
		public bool availableToPurchase;
	}

	public class ProductCollection
	{
		internal readonly List<Product> all = new List<Product>();

		public Product WithID(string id)
		{
			return all.Find(product => product.definition.id == id);
		}
	}

	public class PurchaseEventArgs
	{
		public Product purchasedProduct;
	}

	public interface IStoreListener
	{
		void OnInitialized(IStoreController controller, IExtensionProvider extensions);
		void OnInitializeFailed(InitializationFailureReason error);
		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args);
		void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason);
	}

	public interface IStoreController
	{
		ProductCollection products { get; }
		void InitiatePurchase(Product product);
	}

	public interface IStoreExtension
	{
	}

	public interface IAppleExtensions : IStoreExtension
	{
		void RestoreTransactions(Action<bool> callback);
	}

	public interface IExtensionProvider
	{
		T GetExtension<T>() where T : IStoreExtension;
	}

	public class StandardPurchasingModule
	{
		public static StandardPurchasingModule Instance()
		{
			return new StandardPurchasingModule();
		}
	}

	public class ConfigurationBuilder
	{
		internal readonly List<ProductDefinition> products = new List<ProductDefinition>();

		public static ConfigurationBuilder Instance(StandardPurchasingModule module)
		{
			return new ConfigurationBuilder();
		}

		public ConfigurationBuilder AddProduct(string id, ProductType type)
		{
			return AddProduct(id, type, new IDs());
		}

		public ConfigurationBuilder AddProduct(string id, ProductType type, IDs storeIDs)
		{
			string storeSpecificId;
			if (!storeIDs.byStore.TryGetValue(GooglePlay.Name, out storeSpecificId))
			{
				storeSpecificId = id;
			}
			products.Add(new ProductDefinition { id = id, storeSpecificId = storeSpecificId, type = type });
			return this;
		}
	}

	public static class UnityPurchasing
	{
		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			Store store = new Store(listener);
			foreach (ProductDefinition definition in builder.products)
			{
				store.products.all.Add(new Product { definition = definition, availableToPurchase = true });
			}
			// Unity IAP finishes initializing later, asynchronously. Here OnInitialized is called
			// before Initialize returns, with every configured product available to purchase.
			listener.OnInitialized(store, store);
		}
	}

	class Store : IStoreController, IExtensionProvider, IAppleExtensions
	{
		readonly IStoreListener listener;

		public Store(IStoreListener listener)
		{
			this.listener = listener;
		}

		public ProductCollection products { get; } = new ProductCollection();

		public void InitiatePurchase(Product product)
		{
			// Unity IAP opens the store's payment flow. Here every purchase fails at once with
			// PaymentDeclined.
			Debug.Log("Store: no payment for " + product.definition.storeSpecificId);
			listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
		}

		public T GetExtension<T>() where T : IStoreExtension
		{
			return (T)(object)this;
		}

		// Nothing was ever paid for here, so there is nothing to restore.
		public void RestoreTransactions(Action<bool> callback)
		{
			callback(true);
		}
	}
}
