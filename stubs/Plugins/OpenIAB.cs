// Stand-in for OpenIAB (OnePF) billing: no store, so every purchase fails as unpaid unless a test itself has marked that product paid.
using System;
using System.Collections.Generic;

namespace OnePF
{
    public enum OptionsVerifyMode { VERIFY_EVERYTHING = 0, VERIFY_SKIP = 1, VERIFY_ONLY_KNOWN = 2 }
    public enum SearchStrategy { INSTALLER = 0, BEST_FIT = 1, INSTALLER_THEN_BEST_FIT = 2 }

    public class Options
    {
        public bool checkInventory;
        public OptionsVerifyMode verifyMode;
        public SearchStrategy storeSearchStrategy;
        public string[] availableStoreNames = new string[0];
        public string[] prefferedStoreNames = new string[0];
        public Dictionary<string, string> storeKeys = new Dictionary<string, string>();
    }

    public class SkuDetails
    {
        public string Sku { get; set; }
        public string Price { get; set; }
        public string PriceValue { get; set; }
        public string CurrencyCode { get; set; }
    }

    public class Purchase
    {
        public string Sku { get; set; }
        public string Receipt { get; set; }
        public string Signature { get; set; }
        public string OriginalJson { get; set; }
        public override string ToString() => "Purchase " + Sku;
    }

    public class Inventory
    {
        readonly Dictionary<string, SkuDetails> skus = new Dictionary<string, SkuDetails>();
        readonly Dictionary<string, Purchase> purchases = new Dictionary<string, Purchase>();

        public List<SkuDetails> GetAllAvailableSkus() => new List<SkuDetails>(skus.Values);
        public bool HasPurchase(string sku) => sku != null && purchases.ContainsKey(sku);
        public Purchase GetPurchase(string sku) => sku != null && purchases.TryGetValue(sku, out var p) ? p : null;
        public void AddPurchase(Purchase purchase) => purchases[purchase.Sku] = purchase;
        public void ErasePurchase(string sku) { if (sku != null) purchases.Remove(sku); }

        internal void AddSku(SkuDetails details) => skus[details.Sku] = details;
    }

    public class OpenIAB_Android
    {
        public const string STORE_GOOGLE = "com.google.play";
    }

    public class OpenIAB_iOS
    {
        public const string STORE = "appstore";
    }

    public class OpenIABEventManager : UnityEngine.MonoBehaviour
    {
        public static event Action billingSupportedEvent;
        public static event Action<string> billingNotSupportedEvent;
        public static event Action<Inventory> queryInventorySucceededEvent;
        public static event Action<string> queryInventoryFailedEvent;
        public static event Action<Purchase> purchaseSucceededEvent;
        public static event Action<int, string> purchaseFailedEvent;
        public static event Action<Purchase> consumePurchaseSucceededEvent;
        public static event Action<string> consumePurchaseFailedEvent;

        internal static void BillingSupported() => billingSupportedEvent?.Invoke();
        internal static void QueryInventorySucceeded(Inventory i) => queryInventorySucceededEvent?.Invoke(i);
        internal static void PurchaseSucceeded(Purchase p) => purchaseSucceededEvent?.Invoke(p);
        internal static void PurchaseFailed(int code, string error) => purchaseFailedEvent?.Invoke(code, error);
        internal static void ConsumeSucceeded(Purchase p) => consumePurchaseSucceededEvent?.Invoke(p);
    }

    // Host API (tests only): AddProduct(details) lists a product in the inventory a query returns; MarkPaid(sku) lets the
    // next purchase of that product succeed once; Reset() forgets both. Every other purchase answers purchaseFailedEvent with UnpaidCode.
    // Calls are recorded in PluginLog. Events are raised inside the calls.
    public static class OpenIAB
    {
        public const int UnpaidCode = 1;

        static readonly List<SkuDetails> products = new List<SkuDetails>();
        static readonly Dictionary<string, int> paid = new Dictionary<string, int>();
        static int receipts;

        public static void AddProduct(SkuDetails details) => products.Add(details);

        public static void MarkPaid(string sku) => paid[sku] = paid.TryGetValue(sku, out var n) ? n + 1 : 1;

        public static void enableDebugLogging(bool enabled) => PluginLog.Add("OpenIAB", "enableDebugLogging", enabled);
        public static void mapSku(string sku, string storeName, string storeSku) => PluginLog.Add("OpenIAB", "mapSku", sku, storeName, storeSku);

        /// <summary>
        /// Options such as storeKeys, verifyMode and storeSearchStrategy are only logged here and
        /// change nothing.
        /// </summary>
        public static void init(Options options)
        {
            PluginLog.Add("OpenIAB", "init", options);
            OpenIABEventManager.BillingSupported();
        }

        public static void queryInventory(string[] skus)
        {
            PluginLog.Add("OpenIAB", "queryInventory", (object)skus);
            // The inventory holds only the listed product details and never a purchase, so
            // HasPurchase is false for every SKU. OpenIAB's inventory also lists the purchases the
            // user already owns.
            var inventory = new Inventory();
            foreach (var p in products)
                if (Array.IndexOf(skus, p.Sku) >= 0) inventory.AddSku(p);
            OpenIABEventManager.QueryInventorySucceeded(inventory);
        }

        public static void purchaseProduct(string sku, string developerPayload = "")
        {
            PluginLog.Add("OpenIAB", "purchaseProduct", sku, developerPayload);
            if (sku != null && paid.TryGetValue(sku, out var n) && n > 0)
            {
                if (n == 1) paid.Remove(sku); else paid[sku] = n - 1;
                receipts++;
                OpenIABEventManager.PurchaseSucceeded(new Purchase
                {
                    Sku = sku, Receipt = "test-receipt-" + receipts, Signature = "", OriginalJson = "{\"productId\":\"" + sku + "\"}"
                });
                return;
            }
            OpenIABEventManager.PurchaseFailed(UnpaidCode, "Purchase of " + sku + " was not paid.");
        }

        /// <summary>
        /// Any non-null purchase is consumed successfully, even one this stub never sold, and a
        /// null purchase raises no event. A store reports consumePurchaseFailedEvent for a purchase
        /// it does not know.
        /// </summary>
        public static void consumeProduct(Purchase purchase)
        {
            PluginLog.Add("OpenIAB", "consumeProduct", purchase?.Sku);
            if (purchase != null) OpenIABEventManager.ConsumeSucceeded(purchase);
        }

        public static void unbindService() => PluginLog.Add("OpenIAB", "unbindService");

        public static void Reset() { products.Clear(); paid.Clear(); }
    }
}
