/*
 * Requests the mine building catalog from the server and hands the returned table to subscribers.
 * The reply carries no sub-operation byte, so OperationResponse deserializes the whole message
 * straight into a TbCatalogItemListContainer.
 */
using System;
using Lidgren.Network;
using SollaRix.Client.Extensions;
using SollaRix.Services.Containers.TowerBuildings;
using SollaRix.Services.Containers.TowerBuildings.Catalog;
using SollaRix.Services.Enums.Network;
using UnityEngine;

namespace SollaRix.Client.Network.Handlers
{
    /// <summary>
    /// Обработчик операций, связанных со справочниками игровой сущности
    /// </summary>
    [Obsolete("Выпилить весь Handler, перенести к справочникам")]
    public sealed class ReferenceCatalogHandler : INetworkHandler
    {
        OperationTypes INetworkHandler.OperationType { get { return OperationTypes.GetMinesTable; } }
        void INetworkHandler.OperationResponse(NetIncomingMessage inc)
        {
            try
            {
                var result = NetworkLogic.GetObject<TbCatalogItemListContainer>(inc);
                // A non-Ok result is only logged, and the event still fires with MinesTable as
                // received.
                if (result.OpResult != OperationResult.Ok)
                    NetworkLog.Log(result.DebugMessage);
                OnGetBuildingsTableComplete(result.MinesTable);
            }
            catch (Exception ex)
            {
                NetworkLog.Log(ex);
            }
        }

        #region Delegates

        public event Action<TbCatalogItemContainer[]> GetBuildingsTableComplete;

        #endregion

        #region Methods

        public void GetCatalog()
        {
            // This overload sends only the operation type, with no sub-operation byte or
            // container, which matches the layout of the reply.
            NetworkLogic.SendToServer(OperationTypes.GetMinesTable, NetDeliveryMethod.ReliableOrdered, Channels.World);
        }


        private void OnGetBuildingsTableComplete(TbCatalogItemContainer[] mineReferences)
        {
            // Copying the event to a local before the null check means that a subscriber removed
            // between the check and the call cannot leave a null delegate to invoke.
            var evnt = GetBuildingsTableComplete;
            if (evnt != null)
            {
                evnt(mineReferences);
            }
        }

        #endregion
    }
}
