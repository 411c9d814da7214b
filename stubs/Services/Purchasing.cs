// Plain stand-in for Unity IAP (the store). Initialize hands the listener a controller with the
// builder's products. Every purchase answers unpaid (purchase failed); only a test's own call to
// SetPaidForTest marks the store paid. IAPButton is the codeless purchase button.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable, NonConsumable, Subscription }
    public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }
    public enum PurchaseProcessingResult { Complete, Pending }
    public enum PurchaseFailureReason { PurchasingUnavailable, ProductUnavailable, UserCancelled, PaymentDeclined, Unknown }

    public class ProductMetadata
    {
        public string localizedTitle { get; internal set; }
        public string localizedDescription { get; internal set; }
        public string localizedPriceString { get; internal set; }
    }

    public class Product
    {
        internal Product(string id, ProductType type)
        {
            // Title and description come from the id and there is no price, where Unity IAP takes
            // metadata from the store.
            metadata = new ProductMetadata { localizedTitle = id, localizedDescription = type + " product " + id, localizedPriceString = "n/a" };
        }

        public ProductMetadata metadata { get; }
    }

    public class ProductCollection
    {
        internal ProductCollection(Product[] all) { this.all = all; }
        public Product[] all { get; }
    }

    public class PurchaseEventArgs
    {
    }

    public interface IStoreController { ProductCollection products { get; } }
    public interface IExtensionProvider { }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product i, PurchaseFailureReason p);
    }

    public class StandardPurchasingModule
    {
        public static StandardPurchasingModule Instance() => new StandardPurchasingModule();
    }

    public class ConfigurationBuilder
    {
        internal readonly List<Product> products = new List<Product>();

        /// <summary>
        /// The module argument is ignored.
        /// </summary>
        public static ConfigurationBuilder Instance(StandardPurchasingModule first) => new ConfigurationBuilder();

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            products.Add(new Product(id, type));
            return this;
        }
    }

    public static class UnityPurchasing
    {
        static bool paid;

        sealed class Store : IStoreController, IExtensionProvider
        {
            public ProductCollection products { get; set; }
        }

        /// <summary>For tests only: whether the store answers purchases as paid.</summary>
        public static void SetPaidForTest(bool value) => paid = value;

        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            var store = new Store { products = new ProductCollection(builder.products.ToArray()) };
            Debug.Log("UnityPurchasing.Initialize: " + builder.products.Count + " product(s)");
            // Always succeeds at once with the builder's products and never calls
            // OnInitializeFailed; Unity IAP initializes asynchronously and can fail.
            listener.OnInitialized(store, store);
        }

        internal static bool Purchase(string productId)
        {
            Debug.Log("Store: purchase " + productId + (paid ? " paid" : " failed, unpaid"));
            return paid;
        }
    }

    public class IAPButton : MonoBehaviour
    {
        public string productId;
        public UnityEvent<Product> onPurchaseComplete = new UnityEvent<Product>();
        public UnityEvent<Product, PurchaseFailureReason> onPurchaseFailed = new UnityEvent<Product, PurchaseFailureReason>();

        /// <summary>What pressing the button does: asks the store, then raises the matching event.</summary>
        public void PurchaseProduct()
        {
            var product = new Product(productId, ProductType.NonConsumable);
            // The listener's ProcessPurchase is never called, and a refused purchase always
            // reports PaymentDeclined.
            if (UnityPurchasing.Purchase(productId)) onPurchaseComplete.Invoke(product);
            else onPurchaseFailed.Invoke(product, PurchaseFailureReason.PaymentDeclined);
        }
    }
}
