/*
 * Handles shield purchases and IsEnded messages. Purchase sends the shield id in a container under
 * the Shield category. OperationResponse deserializes both Purchase and IsEnded replies as
 * ShieldProcessContainer, validates the result and raises PurchaseResponse or EndedResponse.
 * Unlike the other handlers, there is no try/catch here, so deserialization, validation or
 * subscriber exceptions propagate to whoever invoked OperationResponse.
 */
namespace SollaRix.Client.Network.Handlers
{
    using System;
    using SollaRix.Client.Extensions;
    using SollaRix.Client.Network;
    using SollaRix.Services.Containers.Shield;
    using Lidgren.Network;
    using SollaRix.Services.Enums.Shield;

    public sealed class ShieldHandler : INetworkHandler
    {
        #region INetworkHandler

        SollaRix.Services.Enums.Network.OperationTypes INetworkHandler.OperationType 
        { get { return SollaRix.Services.Enums.Network.OperationTypes.Shield; } }

        void INetworkHandler.OperationResponse(NetIncomingMessage inc)
        {
            // The byte is cast without a range check; values with no case reach the default
            // branch, which only logs.
            ShieldOpTypes OpType = (ShieldOpTypes) inc.ReadByte();
            switch (OpType)
            {
                case ShieldOpTypes.Purchase:
                    ShieldProcessContainer purchaseResponse = NetworkLogic.GetObject<ShieldProcessContainer>(inc);
                    // Validation runs before the event, so if it throws, PurchaseResponse is not
                    // raised for this message.
                    NetworkLog.ValidateOpResult(purchaseResponse, OpType);

                    PurchaseResponse.SafeInvoke(purchaseResponse);
                    break;
                // IsEnded arrives without a matching request method in this class.
                case ShieldOpTypes.IsEnded:
                    ShieldProcessContainer endedResponse = NetworkLogic.GetObject<ShieldProcessContainer>(inc);
                    NetworkLog.ValidateOpResult(endedResponse, OpType);

                    EndedResponse.SafeInvoke(endedResponse);
                    break;
                default:
                    UnityEngine.Debug.LogError("Unhadled ShieldOpTypes." + OpType);
                    break;
            }
        }

        #endregion
        
        #region Events
        /// <summary>
        /// Handler for result of shield purchase.
        /// </summary>
        public event Action<ShieldProcessContainer> PurchaseResponse;
        /// <summary>
        /// Raised for IsEnded messages, which share the container type with purchase replies.
        /// </summary>
        public event Action<ShieldProcessContainer> EndedResponse;
        #endregion

        #region Methods
        /// <summary>
        /// Request for shield purchase.
        /// </summary>
        /// <param name="shieldId">Shield ID.</param>
        public void Purchase(int shieldId)
        {
            // Only Id is set on the request container; every other field keeps its default value.
            NetworkLogic.SendToServer(NetDeliveryMethod.ReliableOrdered, (byte)SollaRix.Services.Enums.Network.OperationTypes.Shield, (byte)ShieldOpTypes.Purchase, 
                new ShieldProcessContainer { Id = shieldId });
        }
        #endregion
    }
}
