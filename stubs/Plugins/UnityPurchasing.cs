// Stand-in for Unity IAP (UnityEngine.Purchasing): products are registered at init with empty price
// strings; no store is reached, so every purchase is answered through OnPurchaseFailed as not paid.
using System.Collections.Generic;

namespace UnityEngine.Purchasing {

	public enum ProductType { Consumable, NonConsumable }
	public enum PurchaseProcessingResult { Complete }
	public enum PurchaseFailureReason { PaymentDeclined }
	public enum InitializationFailureReason { NoProductsAvailable }

	public interface IStoreListener {
		void OnInitialized(IStoreController controller);
		void OnInitializeFailed(InitializationFailureReason error);
		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
		void OnPurchaseFailed(Product product, PurchaseFailureReason reason);
	}

	public interface IStoreController {
		ProductCollection products { get; }
		void InitiatePurchase(Product product);
	}

	public class ProductDefinition {
		public string id { get; private set; }
		public ProductDefinition(string id) { this.id = id; }
	}

	public class ProductMetadata {
		public string localizedPriceString { get { return ""; } }
		/// <summary>
		/// Always 0 in this stub, and isoCurrencyCode always empty; Unity IAP fills both from the
		/// store's product data.
		/// </summary>
		public decimal localizedPrice { get { return 0m; } }
		public string isoCurrencyCode { get { return ""; } }
	}

	public class Product {
		public ProductDefinition definition { get; private set; }
		public ProductMetadata metadata { get; private set; }
		public Product(ProductDefinition definition) { this.definition = definition; metadata = new ProductMetadata(); }
	}

	public class ProductCollection {
		private readonly Product[] all;
		public ProductCollection(Product[] all) { this.all = all; }
		public Product WithID(string id) { return System.Array.Find(all, p => p.definition.id == id); }
	}

	public class PurchaseEventArgs {
		public Product purchasedProduct { get; private set; }
		public PurchaseEventArgs(Product purchasedProduct) { this.purchasedProduct = purchasedProduct; }
	}

	public class StandardPurchasingModule {
		public static StandardPurchasingModule Instance() { return new StandardPurchasingModule(); }
	}

	public class ConfigurationBuilder {
		internal readonly List<ProductDefinition> products = new List<ProductDefinition>();

		public static ConfigurationBuilder Instance(StandardPurchasingModule module) { return new ConfigurationBuilder(); }

		public ConfigurationBuilder AddProduct(string id, ProductType type) {
			products.Add(new ProductDefinition(id));
			return this;
		}
	}

	public static class UnityPurchasing {

		class Controller : IStoreController {
			public ProductCollection products { get; set; }
			public IStoreListener listener;

			public void InitiatePurchase(Product product) {
				listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
			}
		}

		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder) {
			if (builder.products.Count == 0) {
				listener.OnInitializeFailed(InitializationFailureReason.NoProductsAvailable);
				return;
			}
			// OnInitialized is called before Initialize returns in this stub, while Unity IAP
			// calls it later, once the store has answered.
			listener.OnInitialized(new Controller { listener = listener, products = new ProductCollection(builder.products.ConvertAll(d => new Product(d)).ToArray()) });
		}
	}
}
