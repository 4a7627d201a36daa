// Stand-in for Unity IAP (UnityEngine.Purchasing): the types the store listener and its callers use.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    /// <summary>
    /// Only NonConsumable is defined here; Unity IAP's ProductType also has Consumable and
    /// Subscription.
    /// </summary>
    public enum ProductType
    {
        NonConsumable,
    }

    public enum PurchaseProcessingResult
    {
        Complete,
        Pending,
    }

    public enum PurchaseFailureReason
    {
        PurchasingUnavailable,
        ExistingPurchasePending,
        ProductUnavailable,
        SignatureInvalid,
        UserCancelled,
        PaymentDeclined,
        DuplicateTransaction,
        Unknown,
    }

    /// <summary>
    /// Only NoProductsAvailable exists here; Unity IAP also defines PurchasingUnavailable and
    /// AppNotKnown.
    /// </summary>
    public enum InitializationFailureReason
    {
        NoProductsAvailable,
    }

    public interface IPurchasingModule
    {
    }

    public class StandardPurchasingModule : IPurchasingModule
    {
        private static StandardPurchasingModule s_Instance;

        public static StandardPurchasingModule Instance()
        {
            if (s_Instance == null)
                s_Instance = new StandardPurchasingModule();
            return s_Instance;
        }
    }

    public class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> m_Products = new List<ProductDefinition>();

        private ConfigurationBuilder()
        {
        }

        /// <summary>
        /// Both module arguments are ignored in this stub, while Unity IAP builds the configuration
        /// from the purchasing module it is given.
        /// </summary>
        public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest)
        {
            return new ConfigurationBuilder();
        }

        /// <summary>Adds a product; an ID already added is left as it was.</summary>
        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            if (m_Products.Find(p => p.storeSpecificId == id) == null)
                m_Products.Add(new ProductDefinition(id, type));
            return this;
        }
    }

    public class ProductDefinition
    {
        public string storeSpecificId { get; private set; }
        public ProductType type { get; private set; }

        internal ProductDefinition(string id, ProductType type)
        {
            storeSpecificId = id;
            this.type = type;
        }
    }

    public class Product
    {
        public ProductDefinition definition { get; private set; }
        public bool availableToPurchase { get; internal set; }
        /// <summary>The unified receipt JSON of the last purchase, or null.</summary>
        public string receipt { get; internal set; }
        public bool hasReceipt { get { return !string.IsNullOrEmpty(receipt); } }

        internal Product(ProductDefinition definition)
        {
            this.definition = definition;
        }
    }

    public class ProductCollection
    {
        private readonly Product[] m_All;

        internal ProductCollection(Product[] all)
        {
            m_All = all;
        }

        public Product[] all { get { return m_All; } }

        /// <summary>The product with that ID, or null when it was not added.</summary>
        public Product WithID(string id)
        {
            return Array.Find(m_All, p => p.definition.storeSpecificId == id);
        }
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct { get; private set; }

        internal PurchaseEventArgs(Product purchasedProduct)
        {
            this.purchasedProduct = purchasedProduct;
        }
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
        void ConfirmPendingPurchase(Product product);
    }

    public interface IStoreExtension
    {
    }

    public interface IExtensionProvider
    {
        T GetExtension<T>() where T : IStoreExtension;
    }

    public interface IAmazonExtensions : IStoreExtension
    {
        string amazonUserId { get; }
    }

    public interface IAppleExtensions : IStoreExtension
    {
        void RestoreTransactions(Action<bool> callback);
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product i, PurchaseFailureReason p);
    }
}
