/*
 * Buys resources with gems. PurchaseResources sends a container describing the purchase under the
 * Gems category. OperationResponse reads the sub-operation code, deserializes the reply into the
 * same container type, validates its result and raises PurchaseResourcesResponse. Exceptions
 * during that processing are caught and reported through NetworkLog.HandlerException together with
 * the code.
 */
namespace SollaRix.Client.Network.Handlers
{
    using System;
    using SollaRix.Client.Network;
    using SollaRix.Services.Containers.Gems;
    using SollaRix.Client.Extensions;
    using Lidgren.Network;
    using SollaRix.Services.Enums;
    using SollaRix.Services.Enums.Network;
    using SollaRix.Services.Enums.Gems;

    public sealed class ResourcesHandler : INetworkHandler
    {
        #region INetworkHandler

        OperationTypes INetworkHandler.OperationType 
        { get { return SollaRix.Services.Enums.Network.OperationTypes.Gems; } }

        void INetworkHandler.OperationResponse(NetIncomingMessage inc)
        {
            // Read before the try, so only the work after this byte is covered by the catch.
            GemsOpTypes opType = (GemsOpTypes)inc.ReadByte();
            try
            {
                switch (opType)
                {
                    case GemsOpTypes.PurchaseResources:
                        GemsResourcePurchaseContainer response = NetworkLogic.GetObject<GemsResourcePurchaseContainer>(inc);
                        // Validation sits between deserializing and raising the event; if it
                        // throws, the catch runs and subscribers are not called.
                        NetworkLog.ValidateOpResult(response, opType);

                        PurchaseResourcesResponse.SafeInvoke(response);
                        break;
                    default:
                        // Any code other than PurchaseResources is logged and its payload left
                        // unread.
                        UnityEngine.Debug.LogError("Unhandled GemsOpTypes." + opType);
                        break;
                }
            }
            catch (Exception e)
            {
                NetworkLog.HandlerException(opType, e);
            }
        }

        #endregion

        #region Events
        public event Action<GemsResourcePurchaseContainer> PurchaseResourcesResponse;
        #endregion

        #region Methods
        /// <summary>
        /// Send request to buy resources.
        /// </summary>
        /// <param name="resourceType">Type of resource.</param>
        /// <param name="resourceAmountPercent">Percent of resource from full resource for buy.</param>
        public void PurchaseResources(ResourceTypes resourceType, float resourceAmountPercent, int gemsAmount)
        {
            // All three values are sent exactly as given; gemsAmount is not derived from the
            // percent or checked here, and the reply reuses this same container type.
            var request = new GemsResourcePurchaseContainer { ResourceType = resourceType, ResourcePercent = resourceAmountPercent, GemsAmount = gemsAmount };
            NetworkLogic.SendToServer(NetDeliveryMethod.ReliableOrdered, (byte)OperationTypes.Gems, (byte)GemsOpTypes.PurchaseResources, request);
        }
        #endregion
    }
}
