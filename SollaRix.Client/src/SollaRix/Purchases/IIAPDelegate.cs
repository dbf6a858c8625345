using System;

namespace SollaRix.Purchases
{
    /// <summary>
    /// The store side of in-app purchases: reads the products' prices and buys a product, raising
    /// PurchaseSucceded only for a purchase whose verification passed.
    /// </summary>
    public interface IIAPDelegate
    {
        event Action<ProductData[]> ProductInfoUpdated;
        event Action<string> ProductInfoUpdateFailed;
        event Action<string> PurchaseSucceded;
        event Action<string> PurchaseFailed;

        /// <summary>
        /// Connects to the store and asks it for the given products.
        /// </summary>
        void Initialize(string[] productIds);

        void Purchase(string id);

        /// <summary>
        /// Undoes Initialize.
        /// </summary>
        void Free();
    }
}
