using System;

namespace SollaRix.Purchases
{
    /// <summary>
    /// Checks a store purchase; the answer comes later through one of the events, carrying the
    /// product id.
    /// </summary>
    public interface IInAppPurchaseVerificator
    {
        event Action<string> VerificationSucceed;
        event Action<string> VerificationFailed;

        void Verify(string productId, string receipt, string signature, string data);
    }
}
