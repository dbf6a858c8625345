/*
 * Passes purchase verification requests to the network Inapp handler and relays that handler's
 * success and failure callbacks as this class's own events. The handler is read from
 * NetworkLogic.Instance when an instance is constructed, so NetworkLogic must already exist by
 * then.
 */
using System;
using SollaRix.Client.Network;
using SollaRix.Client.Extensions;

namespace SollaRix.Purchases
{
    public sealed class NetPurchaseVerificator : IInAppPurchaseVerificator
    {
        private readonly SollaRix.Client.Network.Handlers.InappHandler handler = NetworkLogic.Instance.Inapp;

        public event Action<string> VerificationSucceed;
        public event Action<string> VerificationFailed;

        public NetPurchaseVerificator()
        {
            handler.onVerifySuccess += OnVerificationSucceed;
            handler.onVerifyFail += OnVerificationFailed;
        }

        void IInAppPurchaseVerificator.Verify(string productId, string receipt, string signature, string data)
        {
            handler.Verify(productId, receipt, signature, data);
        }

        private void OnVerificationSucceed(string id)
        {
            VerificationSucceed.SafeInvoke(id);
        }

        private void OnVerificationFailed(string error)
        {
            VerificationFailed.SafeInvoke(error);
        }
    }
}
