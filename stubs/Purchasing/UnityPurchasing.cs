// Stand-in for Unity IAP's store (UnityPurchasing): a store that answers every purchase unpaid unless a test says otherwise.
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace UnityEngine.Purchasing
{
    public static class UnityPurchasing
    {
        /// <summary>
        /// Answers on the next frame: OnInitialized with a controller holding the products the
        /// builder added (none with a receipt), or OnInitializeFailed(NoProductsAvailable) when it
        /// added none.
        /// </summary>
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            List<Product> products = new List<Product>();
            foreach (ProductDefinition definition in builder.m_Products)
                products.Add(new Product(definition) { availableToPurchase = true });

            StandIn.Host.Defer(() =>
            {
                if (products.Count == 0)
                {
                    listener.OnInitializeFailed(InitializationFailureReason.NoProductsAvailable);
                    return;
                }
                StandInStore store = new StandInStore(listener, new ProductCollection(products.ToArray()));
                listener.OnInitialized(store, store);
            });
        }
    }

    /// <summary>
    /// How the stand-in store answers purchases. It answers unpaid (PaymentDeclined) until a
    /// test's own call says otherwise, and goes back to unpaid when the world is reset.
    /// </summary>
    public static class StandInBilling
    {
        private static string s_PaidStore;
        private static PurchaseFailureReason? s_Failure;

        static StandInBilling()
        {
            StandIn.Host.OnReset += AnswerUnpaid;
        }

        /// <summary>The next purchases are paid from that store ("GooglePlay", "AmazonApps", "fake", ...).</summary>
        public static void AnswerPaid(string store)
        {
            s_PaidStore = store;
            s_Failure = null;
        }

        /// <summary>The next purchases fail for that reason.</summary>
        public static void AnswerFailure(PurchaseFailureReason reason)
        {
            s_Failure = reason;
            s_PaidStore = null;
        }

        private static void AnswerUnpaid()
        {
            s_PaidStore = null;
            s_Failure = null;
        }

        /// <summary>Null when the purchase is not paid, with the failure reason in reason.</summary>
        internal static string PaidStore(out PurchaseFailureReason reason)
        {
            reason = s_Failure ?? PurchaseFailureReason.PaymentDeclined;
            return s_Failure == null ? s_PaidStore : null;
        }
    }

    internal class StandInStore : IStoreController, IExtensionProvider, IAmazonExtensions, IAppleExtensions
    {
        private static readonly JsonSerializerOptions s_Json = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

        private readonly IStoreListener m_Listener;
        private readonly ProductCollection m_Products;
        private bool m_Purchasing;                                           // a purchase waits for its answer
        private readonly HashSet<Product> m_Pending = new HashSet<Product>(); // processed Pending, not yet confirmed

        internal StandInStore(IStoreListener listener, ProductCollection products)
        {
            m_Listener = listener;
            m_Products = products;
        }

        public ProductCollection products { get { return m_Products; } }

        /// <summary>No Amazon account is signed in on this device.</summary>
        public string amazonUserId { get { return string.Empty; } }

        public T GetExtension<T>() where T : IStoreExtension
        {
            if (this is T extension)
                return extension;
            throw new ArgumentException("No binding for type " + typeof(T));
        }

        /// <summary>Nothing was bought on this device before: answers true on the next frame, with no purchases.</summary>
        public void RestoreTransactions(Action<bool> callback)
        {
            StandIn.Host.Defer(() => callback(true));
        }

        public void InitiatePurchase(Product product)
        {
            if (product == null)
            {
                Debug.Log("Trying to purchase null Product");
                return;
            }
            if (Array.IndexOf(m_Products.all, product) < 0 || !product.availableToPurchase)
            {
                StandIn.Host.Defer(() => m_Listener.OnPurchaseFailed(product, PurchaseFailureReason.ProductUnavailable));
                return;
            }
            if (m_Purchasing || m_Pending.Contains(product))
            {
                StandIn.Host.Defer(() => m_Listener.OnPurchaseFailed(product, PurchaseFailureReason.ExistingPurchasePending));
                return;
            }

            m_Purchasing = true;
            StandIn.Host.Defer(() =>
            {
                m_Purchasing = false;
                PurchaseFailureReason reason;
                string store = StandInBilling.PaidStore(out reason);
                if (store == null)
                {
                    m_Listener.OnPurchaseFailed(product, reason);
                    return;
                }
                product.receipt = Receipt(store, product);
                if (m_Listener.ProcessPurchase(new PurchaseEventArgs(product)) == PurchaseProcessingResult.Pending)
                    m_Pending.Add(product);
            });
        }

        public void ConfirmPendingPurchase(Product product)
        {
            if (product == null)
            {
                Debug.Log("Unable to confirm purchase with null Product");
                return;
            }
            m_Pending.Remove(product);
        }

        /// <summary>Unity IAP's unified receipt: {"Store","TransactionID","Payload"}, the payload shaped as that store's.</summary>
        private static string Receipt(string store, Product product)
        {
            string transactionId;
            string payload;
            if (store == "GooglePlay")
            {
                string orderId = "GPA." + Guid.NewGuid().ToString("N").Substring(0, 20);
                transactionId = Guid.NewGuid().ToString("N");   // Google's purchase token
                string json = new JsonObject
                {
                    ["orderId"] = orderId,
                    ["packageName"] = Application.identifier,
                    ["productId"] = product.definition.storeSpecificId,
                    ["purchaseTime"] = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(),
                    ["purchaseState"] = 0,
                    ["purchaseToken"] = transactionId,
                }.ToJsonString(s_Json);
                // No store key here: the "signature" is a plain digest of the data, signed by nobody.
                string signature = Convert.ToBase64String(SHA256.HashData(Encoding.UTF8.GetBytes(json)));
                payload = new JsonObject { ["json"] = json, ["signature"] = signature }.ToJsonString(s_Json);
            }
            else if (store == "AmazonApps")
            {
                transactionId = Guid.NewGuid().ToString("N");   // Amazon's receipt ID
                payload = new JsonObject { ["receiptId"] = transactionId }.ToJsonString(s_Json);
            }
            else
            {
                transactionId = Guid.NewGuid().ToString();
                payload = "ThisIsFakeReceiptData";
            }
            return new JsonObject
            {
                ["Store"] = store,
                ["TransactionID"] = transactionId,
                ["Payload"] = payload,
            }.ToJsonString(s_Json);
        }
    }
}
