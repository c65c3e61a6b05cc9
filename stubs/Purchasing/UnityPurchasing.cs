// Stand-in for Unity IAP: a store of the configured products that declines every payment unless a test approves.
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public enum ProductType
    {
        Consumable,
        NonConsumable
    }

    public enum InitializationFailureReason
    {
        PurchasingUnavailable
    }

    public enum PurchaseFailureReason
    {
        PaymentDeclined,
        ProductUnavailable
    }

    public enum PurchaseProcessingResult
    {
        Complete,
        Pending
    }

    public interface IPurchasingModule
    {
    }

    public class StandardPurchasingModule : IPurchasingModule
    {
        StandardPurchasingModule()
        {
        }

        public static StandardPurchasingModule Instance()
        {
            return new StandardPurchasingModule();
        }
    }

    public class ConfigurationBuilder
    {
        internal readonly List<Product> products = new List<Product>();

        ConfigurationBuilder()
        {
        }

        public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest)
        {
            return new ConfigurationBuilder();
        }

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            if (products.Find(p => p.definition.id == id) == null)
                products.Add(new Product(new ProductDefinition(id, type)));
            return this;
        }
    }

    public class ProductDefinition
    {
        internal readonly ProductType type;

        internal ProductDefinition(string id, ProductType type)
        {
            this.id = id;
            this.type = type;
        }

        public string id { get; private set; }
    }

    public class Product
    {
        internal Product(ProductDefinition definition)
        {
            this.definition = definition;
        }

        public ProductDefinition definition { get; private set; }

        public bool availableToPurchase
        {
            // Every configured product reports itself available here; in Unity IAP a product the
            // store does not know reports false.
            get { return true; }
        }
    }

    public class ProductCollection
    {
        readonly List<Product> all;

        internal ProductCollection(List<Product> all)
        {
            this.all = all;
        }

        /// <summary>The product of that id, or null.</summary>
        public Product WithID(string id)
        {
            return all.Find(p => p.definition.id == id);
        }
    }

    public class PurchaseEventArgs
    {
        internal PurchaseEventArgs(Product purchasedProduct)
        {
            this.purchasedProduct = purchasedProduct;
        }

        public Product purchasedProduct { get; private set; }
    }

    public interface IExtensionProvider
    {
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason);
    }

    public static class UnityPurchasing
    {
        /// <summary>Only a test sets this, to have purchases approved; otherwise every payment is declined.</summary>
        public static bool ApproveForTest;

        /// <summary>Calls listener.OnInitialized at once with a store holding the builder's products.</summary>
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            // Initialization here never fails and finishes during this call; Unity IAP finishes
            // later and can call OnInitializeFailed instead.
            listener.OnInitialized(new Store(listener, new ProductCollection(new List<Product>(builder.products))), new NoExtensions());
        }

        class NoExtensions : IExtensionProvider
        {
        }

        class Store : IStoreController
        {
            readonly IStoreListener listener;

            public Store(IStoreListener listener, ProductCollection products)
            {
                this.listener = listener;
                this.products = products;
            }

            public ProductCollection products { get; private set; }

            /// <summary>Prints the purchase and its outcome, then tells the listener.</summary>
            public void InitiatePurchase(Product product)
            {
                if (product == null)
                {
                    Debug.Log("Purchase failed: no such product");
                    listener.OnPurchaseFailed(null, PurchaseFailureReason.ProductUnavailable);
                }
                else if (ApproveForTest)
                {
                    Debug.Log("Purchase " + product.definition.id + " (" + product.definition.type + "): approved");
                    // The result of ProcessPurchase is dropped here, so Pending has no effect;
                    // Unity IAP keeps a pending purchase and delivers it again on a later start.
                    listener.ProcessPurchase(new PurchaseEventArgs(product));
                }
                else
                {
                    Debug.Log("Purchase " + product.definition.id + " (" + product.definition.type + "): payment declined");
                    listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
                }
            }
        }
    }
}
