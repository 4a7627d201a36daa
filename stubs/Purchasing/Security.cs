// Stand-in for Unity IAP's local receipt validation (UnityEngine.Purchasing.Security): no store keys, so nothing validates.
using System;
using System.Text.Json;

namespace UnityEngine.Purchasing.Security
{
    public class IAPSecurityException : Exception
    {
        public IAPSecurityException(string message) : base(message)
        {
        }
    }

    public interface IPurchaseReceipt
    {
        string productID { get; }
        DateTime purchaseDate { get; }
        string transactionID { get; }
    }

    public class CrossPlatformValidator
    {
        private readonly string m_AppId;

        // The keys are the project's hidden store keys (empty here); nothing checks with them.
        public CrossPlatformValidator(byte[] googlePublicKey, byte[] appleRootCert, string appId)
        {
            m_AppId = appId;
        }

        /// <summary>
        /// The store keys are not here, so no receipt can be checked: always throws
        /// IAPSecurityException, saying why for the receipt given.
        /// </summary>
        public IPurchaseReceipt[] Validate(string unityIAPReceipt)
        {
            string store = null;
            try
            {
                using (JsonDocument doc = JsonDocument.Parse(unityIAPReceipt ?? string.Empty))
                {
                    JsonElement value;
                    if (doc.RootElement.ValueKind == JsonValueKind.Object && doc.RootElement.TryGetProperty("Store", out value))
                        store = value.ToString();
                }
            }
            catch (JsonException)
            {
            }

            if (store == null)
                throw new IAPSecurityException("Invalid receipt data");
            if (store == "GooglePlay" || store == "AppleAppStore" || store == "MacAppStore")
                throw new IAPSecurityException("Cannot validate the " + store + " receipt of " + m_AppId + ": no store key to check it with");
            throw new IAPSecurityException("Store not supported: " + store);
        }
    }
}
