/*
 * Adapts OpenIAB's static billing events to the IIAPDelegate events used by the game. Initialize
 * subscribes to OpenIABEventManager, maps each product id to itself for both stores and starts the
 * library. Once billing is reported as supported, the stored ids are queried once and the
 * inventory is turned into ProductData. A purchase records its id, and on success or an
 * already-owned result the receipt goes to the verificator. Its result raises PurchaseSucceded or
 * PurchaseFailed, then consumes the purchase and clears lastProductId. Free detaches every handler
 * and unbinds the service.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using OnePF;
using SollaRix.Client.Extensions;
using UnityEngine;

namespace SollaRix.Purchases
{
    public sealed class OpenIABIAPDelegate : IIAPDelegate
    {
        /// <summary>
        /// Failure code for which the already-owned purchase is verified instead of reporting
        /// failure.
        /// </summary>
        private const int PurchaseAlreadyExistsCode = 7;
        public event Action<ProductData[]> ProductInfoUpdated;
        public event Action<string> ProductInfoUpdateFailed;
        public event Action<string> PurchaseSucceded;
        public event Action<string> PurchaseFailed;

        /// <summary>
        /// Held by reference, so Free clears the caller's dictionary as well.
        /// </summary>
        private readonly IDictionary<string, string> storeKeys;
        private readonly IInAppPurchaseVerificator verificator;
        private string[] ids;
        /// <summary>
        /// Set by the inventory query; recording, recovering and consuming purchases depend on it
        /// and log a warning or skip work while it is null.
        /// </summary>
        private Inventory inventory;
        /// <summary>
        /// Product of the purchase in flight; used to find the purchase when the store reports it
        /// as already owned, and reset to empty after verification.
        /// </summary>
        private string lastProductId = String.Empty;

        public OpenIABIAPDelegate(IDictionary<string, string> storeKeys, IInAppPurchaseVerificator verificator)
        {
            this.storeKeys = storeKeys;
            this.verificator = verificator;
        }

        void IIAPDelegate.Initialize(string[] ids)
        {
            this.ids = ids;
            // Library debug logging follows Unity's debug-build flag.
            OpenIAB.enableDebugLogging(Debug.isDebugBuild);
            OpenIABEventManager.billingSupportedEvent += OnBillingSupported;
            OpenIABEventManager.billingNotSupportedEvent += OnBillingNotSupported;
            OpenIABEventManager.queryInventorySucceededEvent += OnQueryInventorySucceeded;
            OpenIABEventManager.queryInventoryFailedEvent += OnQueryInventoryFailed;
            OpenIABEventManager.purchaseSucceededEvent += OnPurchaseSucceeded;
            OpenIABEventManager.purchaseFailedEvent += OnPurchaseFailed;
            OpenIABEventManager.consumePurchaseSucceededEvent += OnConsumeSucceeded;
            OpenIABEventManager.consumePurchaseFailedEvent += OnConsumeFailed;
            foreach (var id in ids)
            {
                // Each id serves as the same SKU name on both stores.
                OpenIAB.mapSku(id, OpenIAB_iOS.STORE, id);
                OpenIAB.mapSku(id, OpenIAB_Android.STORE_GOOGLE, id);
            }
            // The library's own receipt check is set to VERIFY_SKIP; receipts are checked only
            // through verificator.
            var options = new Options
                {
                    checkInventory = false,
                    verifyMode = OptionsVerifyMode.VERIFY_SKIP,
                    availableStoreNames = new[] {OpenIAB_Android.STORE_GOOGLE, OpenIAB_iOS.STORE},
                    prefferedStoreNames = new[] {OpenIAB_Android.STORE_GOOGLE},
                    storeSearchStrategy = SearchStrategy.INSTALLER_THEN_BEST_FIT
                };
            foreach (var storeKey in storeKeys)
            {
                options.storeKeys.Add(storeKey.Key, storeKey.Value);
            }
            OpenIAB.init(options);
        }

        void IIAPDelegate.Free()
        {
            storeKeys.Clear();
            // Clearing ids means a later billing-supported event issues no query.
            ids = null;
            lastProductId = String.Empty;
            if (verificator != null)
            {
                verificator.VerificationSucceed -= OnVerifySuccess;
                verificator.VerificationFailed -= OnVerifyFail;
            }
            OpenIABEventManager.billingSupportedEvent -= OnBillingSupported;
            OpenIABEventManager.billingNotSupportedEvent -= OnBillingNotSupported;
            OpenIABEventManager.queryInventorySucceededEvent -= OnQueryInventorySucceeded;
            OpenIABEventManager.queryInventoryFailedEvent -= OnQueryInventoryFailed;
            OpenIABEventManager.purchaseSucceededEvent -= OnPurchaseSucceeded;
            OpenIABEventManager.purchaseFailedEvent -= OnPurchaseFailed;
            OpenIABEventManager.consumePurchaseSucceededEvent -= OnConsumeSucceeded;
            OpenIABEventManager.consumePurchaseFailedEvent -= OnConsumeFailed;
            OpenIAB.unbindService();
        }

        void IIAPDelegate.Purchase(string id)
        {
            Debug.Log(string.Format("Trying to buy product {0}...", id));
            lastProductId = id;
            OpenIAB.purchaseProduct(id, string.Empty);
        }

        private void OnBillingSupported()
        {
            Debug.Log("Billing is supported. Getting products...");
            // ids is nulled after the query so a repeated billing-supported event does not query
            // again.
            if (ids != null)
            {
                OpenIAB.queryInventory(ids);
                ids = null;
            }
        }

        private void OnBillingNotSupported(string error)
        {
            ids = null;
            Debug.LogWarning(String.Format("Billing is not supported:{0}", error));
        }

        private void OnQueryInventorySucceeded(Inventory i)
        {
            this.inventory = i;
            Debug.Log("Query inventory succeeded: " + this.inventory);
            // PriceValue fills Price, and the store's Price string fills FormattedPrice.
            var products = inventory.GetAllAvailableSkus()
                .Select(p => new ProductData
                    {
                        ProductId = p.Sku,
                        Price = p.PriceValue,
                        FormattedPrice = p.Price,
                        CurrencyCode = p.CurrencyCode
                    })
                .ToArray();

            // Raised with every available SKU, possibly as an empty array.
            ProductInfoUpdated.SafeInvoke(products);
        }

        private void OnQueryInventoryFailed(string error)
        {
            Debug.LogError(String.Format("Query inventory failed:{0}", error));

            ProductInfoUpdateFailed.SafeInvoke(error);
        }

        private void OnPurchaseSucceeded(Purchase purchase)
        {
            Debug.Log(String.Format("Purchase succeded: {0}", purchase));

            if (inventory != null)
            {
                // Adding the purchase lets OnVerify find and consume it by product id later.
                inventory.AddPurchase(purchase);
            }
            else
            {
                Debug.LogWarning("Inventory not found!");
            }

            Verify(purchase);
        }

        private void OnPurchaseFailed(int code, string error)
        {
            Debug.LogError(String.Format("Purchase failed: {0}. Code = {1}", error, code));

            switch (code)
            {
                case PurchaseAlreadyExistsCode:
                    // Looks up the owned purchase by the last requested id; if none is found,
                    // Verify returns without raising any event.
                    var p = inventory != null ? inventory.GetPurchase(lastProductId) : null;
                    Verify(p);
                    break;

                default:
                    // Any other code reports the library's error text directly, without
                    // verification.
                    PurchaseFailed.SafeInvoke(error);
                    break;
            }
        }

        private void OnVerifySuccess(string id)
        {
            Debug.Log(string.Format("Verification success: {0}", id));
            if (verificator != null)
            {
                // Both handlers are detached after the first result, so each Verify call yields at
                // most one outcome.
                verificator.VerificationSucceed -= OnVerifySuccess;
                verificator.VerificationFailed -= OnVerifyFail;
            }
            else
            {
                Debug.LogError("No purchase verificator found.");
            }
            
            // The success event is raised before the purchase is consumed.
            PurchaseSucceded.SafeInvoke(id);

            OnVerify(id);
        }

        private void OnVerifyFail(string id)
        {
            string error = string.Format("Verification failed: {0}", id);
            Debug.LogWarning(error);
            
            if (verificator != null)
            {
                verificator.VerificationSucceed -= OnVerifySuccess;
                verificator.VerificationFailed -= OnVerifyFail;
            }
            else
            {
                Debug.LogError("No purchase verificator found.");
            }

            PurchaseFailed.SafeInvoke(error);
            
            // A failed verification still consumes the purchase and clears lastProductId.
            OnVerify(id);
        }

        private void OnConsumeSucceeded(Purchase purchase)
        {
            Debug.Log(String.Format("Consume succeeded:{0}", purchase));
        }

        private void OnConsumeFailed(string error)
        {
            Debug.LogError(String.Format("Consume failed:{0}", error));
        }

        private void OnVerify(string id)
        {
            if (inventory != null)
            {
                Purchase purchase;
                // Prefers the purchase matching the verified id and falls back to lastProductId;
                // ErasePurchase still uses the verified id.
                if (inventory.HasPurchase(id))
                {
                    purchase = inventory.GetPurchase(id);
                }
                else
                {
                    purchase = inventory.GetPurchase(lastProductId);
                }
                if (purchase != null)
                {
                    OpenIAB.consumeProduct(purchase);
                    inventory.ErasePurchase(id);
                }
            }
            else
            {
                Debug.LogWarning("Inventory not found!");
            }
            
            lastProductId = string.Empty;
        }

        private void Verify(Purchase purchase)
        {
            if (purchase != null)
            {
                Verify(purchase.Sku, purchase.Receipt, purchase.Signature, purchase.OriginalJson);
            }
        }

        private void Verify(string productId, string receipt, string signature, string data)
        {
            Debug.Log(string.Format("Verification started: product ID={0}, receipt={1}, signature={2}, data={3}",
                productId, receipt, signature, data));

            if (verificator != null)
            {
                // Removing before adding leaves one subscription of each handler even when Verify
                // runs again before a result arrives.
                verificator.VerificationSucceed -= OnVerifySuccess;
                verificator.VerificationFailed -= OnVerifyFail;

                verificator.VerificationSucceed += OnVerifySuccess;
                verificator.VerificationFailed += OnVerifyFail;

                verificator.Verify(productId, receipt, signature, data);
            }
            else
            {
                Debug.LogError("No purchase verificator found.");
            }
        }
    }
}
