// Stand-in for the in-app purchase package: a billing service that is not rebuilt; it lists the configured products without prices and answers every purchase unpaid.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable, NonConsumable, Subscription }

    public enum PurchaseProcessingResult { Complete, Pending }

    public enum PurchaseFailureReason { PurchasingUnavailable, ExistingPurchasePending, ProductUnavailable, SignatureInvalid, UserCancelled, PaymentDeclined, DuplicateTransaction, Unknown }

    public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason);
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
    }

    public interface IStoreExtension { }

    public interface IAppleExtensions : IStoreExtension
    {
        void RestoreTransactions(Action<bool> callback);
    }

    public interface IExtensionProvider
    {
        T GetExtension<T>() where T : IStoreExtension;
    }

    public class IDs : IEnumerable
    {
        private readonly List<KeyValuePair<string, string>> ids = new List<KeyValuePair<string, string>>();

        public void Add(string id, params string[] stores)
        {
            foreach (string store in stores)
                ids.Add(new KeyValuePair<string, string>(store, id));
        }

        public IEnumerator GetEnumerator() { return ids.GetEnumerator(); }
    }

    public static class GooglePlay { public const string Name = "GooglePlay"; }

    public static class AppleAppStore { public const string Name = "AppleAppStore"; }

    public class StandardPurchasingModule
    {
        private static readonly StandardPurchasingModule instance = new StandardPurchasingModule();
        public static StandardPurchasingModule Instance() { return instance; }
    }

    public class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> products = new List<ProductDefinition>();

        public static ConfigurationBuilder Instance(StandardPurchasingModule module) { return new ConfigurationBuilder(); }

        /// <summary>
        /// The IDs argument is ignored and the store-specific id is just the product id, whereas
        /// Unity IAP uses the id listed for the store in use.
        /// </summary>
        public ConfigurationBuilder AddProduct(string id, ProductType type, IDs storeIDs)
        {
            products.Add(new ProductDefinition(id, id, type));
            return this;
        }
    }

    public class ProductDefinition
    {
        public string id { get; private set; }
        public string storeSpecificId { get; private set; }
        public ProductType type { get; private set; }

        public ProductDefinition(string id, string storeSpecificId, ProductType type)
        {
            this.id = id;
            this.storeSpecificId = storeSpecificId;
            this.type = type;
        }
    }

    public class ProductMetadata
    {
        public string localizedPriceString { get; private set; }

        public ProductMetadata(string localizedPriceString) { this.localizedPriceString = localizedPriceString; }
    }

    public class Product
    {
        public ProductDefinition definition { get; private set; }
        public ProductMetadata metadata { get; private set; }
        public bool availableToPurchase { get; private set; }

        public Product(ProductDefinition definition, ProductMetadata metadata, bool availableToPurchase)
        {
            this.definition = definition;
            this.metadata = metadata;
            this.availableToPurchase = availableToPurchase;
        }
    }

    public class ProductCollection
    {
        public Product[] all { get; private set; }

        public ProductCollection(Product[] all) { this.all = all; }

        public Product WithID(string id)
        {
            foreach (Product p in all)
                if (p.definition.id == id) return p;
            return null;
        }
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct { get; private set; }

        public PurchaseEventArgs(Product purchasedProduct) { this.purchasedProduct = purchasedProduct; }
    }

    public static class UnityPurchasing
    {
        /// <summary>
        /// This calls OnInitialized at once, before returning, with every configured product
        /// available and an empty price string, unlike Unity IAP, which initializes asynchronously
        /// and takes prices from the store.
        /// </summary>
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            var products = new List<Product>();
            foreach (ProductDefinition d in builder.products)
                products.Add(new Product(d, new ProductMetadata(""), true));
            listener.OnInitialized(new StoreController(listener, new ProductCollection(products.ToArray())), new ExtensionProvider());
        }

        private class StoreController : IStoreController
        {
            private readonly IStoreListener listener;

            public StoreController(IStoreListener listener, ProductCollection products)
            {
                this.listener = listener;
                this.products = products;
            }

            public ProductCollection products { get; private set; }

            /// <summary>
            /// Every purchase fails at once with PurchasingUnavailable and ProcessPurchase is never
            /// called, whereas Unity IAP opens the store's payment flow.
            /// </summary>
            public void InitiatePurchase(Product product)
            {
                Console.WriteLine("[store] purchase of " + product.definition.id + ": not paid");
                listener.OnPurchaseFailed(product, PurchaseFailureReason.PurchasingUnavailable);
            }
        }

        private class ExtensionProvider : IExtensionProvider
        {
            public T GetExtension<T>() where T : IStoreExtension
            {
                if (typeof(T) == typeof(IAppleExtensions)) return (T)(IStoreExtension)new AppleExtensions();
                return default(T);
            }
        }

        private class AppleExtensions : IAppleExtensions
        {
            /// <summary>
            /// This reports failure at once and restores nothing, whereas Unity IAP asks the App
            /// Store and calls back when it finishes.
            /// </summary>
            public void RestoreTransactions(Action<bool> callback) { callback(false); }
        }
    }
}
