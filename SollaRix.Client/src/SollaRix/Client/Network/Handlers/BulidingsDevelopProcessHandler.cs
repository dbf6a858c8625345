/*
 * Sends building-development requests to the server and dispatches the replies that arrive under
 * OperationTypes.BuildProcess to typed events. Most requests are gated by NetworkLogic.Proxy.Push
 * and released in the reply case by Proxy.Pull. Pull uses the same sub-operation byte and
 * comparison method as Push, so a request and its reply must agree on both. Multi-build, damage
 * listing and the repair notification bypass that gate. Reply bodies are read either through
 * helpers that log a non-Ok OpResult or directly with NetworkLogic.GetObject, then checked by
 * NetworkLog.ValidateOpResult and raised to subscribers.
 */
using System;
using System.Diagnostics;
using System.Linq;
using Lidgren.Network;
using SollaRix.Services;
using SollaRix.Services.Containers;
using SollaRix.Services.Containers.TowerBuildings.Completed;
using SollaRix.Services.Containers.TowerBuildings.Develop;
using SollaRix.Services.Containers.TowerBuildings.Damage;
using SollaRix.Services.Enums;
using SollaRix.Services.Enums.Network;
using SollaRix.Client.Extensions;
using SollaRix.Client.Network.Proxy;
using SollaRix.Services.Enums.TowerBuildings;

namespace SollaRix.Client.Network.Handlers
{
    /// <summary>
    /// Handles every building-development sub-operation under OperationTypes.BuildProcess,
    /// keyed by the leading sub-operation byte.
    /// </summary>
    public sealed class BulidingsDevelopProcessHandler : INetworkHandler
    {
        public event Action<TBDevProccesContainer> BuildStartResponse;
        public event Action<TBDevProccesContainer> BuildFinishResponse;
        public event Action<TBDevListContainer> GetProgressResponse;
        public event Action<TBBuiltListContainer> GetFinishedResponse;
        public event Action<TBDevContainer> HarvestResponse;
        public event Action<TbMultiDevProcessContainer> MultiBuildStartResponse; 
        public event Action<TBDevProccesContainer> CancelUpgradeResponse;
        public event Action<StructuresDamageListContainer> GetDamagedBuildingsComplete;
        public event Action<EmptyContainer> NotifyDamagedBuildingsReceivedComplete;
        

        OperationTypes INetworkHandler.OperationType
        {
            get { return OperationTypes.BuildProcess; }
        }

        void INetworkHandler.OperationResponse(Lidgren.Network.NetIncomingMessage inc)
        {
            // The outer try covers reading the sub-operation byte, before its type is known, and
            // anything thrown from the inner catch. It logs only the bare exception.
            try
            {
            var mineDevelopOperationType = (TbDevelopOpTypes)inc.ReadByte();
                // The inner try reports failures together with the decoded sub-operation through
                // NetworkLog.HandlerException.
                try
                {
                    switch (mineDevelopOperationType)
                    {
                        
                        case TbDevelopOpTypes.GetProcesses:
                            // The helper logs a non-Ok result but still returns the container, so
                            // the Pull, the validation and the event all run either way.
                            var getProgressResponse = GetDevelopListContainer(inc, mineDevelopOperationType);
                            NetworkLogic.Proxy.Pull(OperationTypes.BuildProcess, (byte) TbDevelopOpTypes.GetProcesses);
                            NetworkLog.ValidateOpResult(getProgressResponse, mineDevelopOperationType);
                            GetProgressResponse.SafeInvoke(getProgressResponse);
                            break;
                        case TbDevelopOpTypes.GetListOfBuilt:
                            var getFinishedResponse = GetBuiltListContainer(inc, mineDevelopOperationType);
                            NetworkLogic.Proxy.Pull(OperationTypes.BuildProcess, (byte)TbDevelopOpTypes.GetListOfBuilt);
                            NetworkLog.ValidateOpResult(getFinishedResponse, mineDevelopOperationType);
                            GetFinishedResponse.SafeInvoke(getFinishedResponse);
                            break;
                        case TbDevelopOpTypes.FinishBuild:
                            var buildFinishResponse = GetDevelopProcessContainer(inc, mineDevelopOperationType);
                            // InstantComparison also compares Instant. This reply therefore
                            // releases the entry pushed by InstantFinishBuilding only when it
                            // carries Instant set to true, along with the same catalog and client
                            // ids.
                            NetworkLogic.Proxy.Pull(OperationTypes.BuildProcess, (byte) TbDevelopOpTypes.FinishBuild, buildFinishResponse, InstantComparison);
                            NetworkLog.ValidateOpResult(buildFinishResponse, mineDevelopOperationType);
                            BuildFinishResponse.SafeInvoke(buildFinishResponse);
                            break;
                        case TbDevelopOpTypes.Harvest:
                            var harvestResponse = GetDevContainer(inc, mineDevelopOperationType);
                            // The reply is read as a TBDevContainer and matched on TowerBuildingId
                            // and ClientId against the TBDevContainer that HarvestMine pushed, not
                            // against the TBDevProccesContainer it sent.
                            NetworkLogic.Proxy.Pull(OperationTypes.BuildProcess, (byte) TbDevelopOpTypes.Harvest, harvestResponse, HarvestComparison);
                            NetworkLog.ValidateOpResult(harvestResponse, mineDevelopOperationType);
                            HarvestResponse.SafeInvoke(harvestResponse);
                            break;
                        case TbDevelopOpTypes.Upgrade:
                            var response = GetDevelopProcessContainer(inc, mineDevelopOperationType);
                            NetworkLog.ValidateOpResult(response, mineDevelopOperationType);
                            // UpgradeComparison looks only at ClientId, so this reply releases a
                            // pending upgrade for that client whatever catalog id either side
                            // carries.
                            NetworkLogic.Proxy.Pull(OperationTypes.BuildProcess, (byte) TbDevelopOpTypes.Upgrade, response, UpgradeComparison);
                            // An Upgrade reply is reported through BuildStartResponse; there is no
                            // separate upgrade event.
                            BuildStartResponse.SafeInvoke(response);
                            break;
                        case TbDevelopOpTypes.StartMultiBuild:
                            var multiResponse = NetworkLogic.GetObject<TbMultiDevProcessContainer>(inc);
                            NetworkLog.ValidateOpResult(multiResponse, mineDevelopOperationType);
                            // There is no Pull here because Build sends StartMultiBuild without a
                            // Push.
                            MultiBuildStartResponse.SafeInvoke(multiResponse);
                            break;

                        case TbDevelopOpTypes.Cancel:
                            // Cancel reads the body directly with GetObject, so a non-Ok result is
                            // not logged before ValidateOpResult.
                            var cancelUpgradeResponse = NetworkLogic.GetObject<TBDevProccesContainer>(inc);
                            NetworkLog.ValidateOpResult(cancelUpgradeResponse, mineDevelopOperationType);
                            // Pull is given the Cancel byte, the same one CancelUpgrade pushed
                            // with, and matches on ClientId alone through UpgradeComparison.
                            NetworkLogic.Proxy.Pull(OperationTypes.BuildProcess, (byte)TbDevelopOpTypes.Cancel, cancelUpgradeResponse, UpgradeComparison);
                            CancelUpgradeResponse.SafeInvoke(cancelUpgradeResponse);
                            break;

                        case TbDevelopOpTypes.GetDamagedBuildings:
                            var getDamageBuildingsComplete = NetworkLogic.GetObject<StructuresDamageListContainer>(inc);
                            NetworkLog.ValidateOpResult(getDamageBuildingsComplete, mineDevelopOperationType);
                            GetDamagedBuildingsComplete.SafeInvoke(getDamageBuildingsComplete);
                            break;

                        case TbDevelopOpTypes.RepairAllBuildings:
                            // RepairAllBuildings is the sub-operation that
                            // NotifyDamagedBuildingsReceived sends, and its reply is read as an
                            // EmptyContainer.
                            var notifyDamagedBuildingsReceivedComplete = NetworkLogic.GetObject<EmptyContainer>(inc);
                            NetworkLog.ValidateOpResult(notifyDamagedBuildingsReceivedComplete, mineDevelopOperationType);
                            NotifyDamagedBuildingsReceivedComplete.SafeInvoke(notifyDamagedBuildingsReceivedComplete);
                            break;

                        default:
                            // Unknown sub-operations are only logged, and the rest of the message
                            // is left unread.
                            NetworkLog.Log("Unhandled TbDevelopOpTypes: " + mineDevelopOperationType);
                            break;
                    }
                }
                catch (Exception e)
                {
                    NetworkLog.HandlerException(mineDevelopOperationType, e);
                }
            }
            catch (Exception e)
            {
                NetworkLog.Log(e);   
            }
        }

        public void Build (TbMultiDevProcessContainer container)
        {
            // The container is sent directly without Push, so each call sends a request and no
            // pending entry is recorded for the reply.
            NetworkLogic.SendToServer(NetDeliveryMethod.ReliableOrdered, OperationTypes.BuildProcess, (byte) TbDevelopOpTypes.StartMultiBuild, container);
        }

        public void GetBuildProcess()
        {
            // When Push returns false, the list request is not sent.
            if (NetworkLogic.Proxy.Push(OperationTypes.BuildProcess, (byte)TbDevelopOpTypes.GetProcesses))
            {
                NetworkLogic.SendToServer(NetDeliveryMethod.ReliableOrdered, OperationTypes.BuildProcess, (byte)TbDevelopOpTypes.GetProcesses);
            }
        }

        public void GetBuildFinished()
        {
            if (NetworkLogic.Proxy.Push(OperationTypes.BuildProcess, (byte)TbDevelopOpTypes.GetListOfBuilt))
            {
                NetworkLogic.SendToServer(NetDeliveryMethod.ReliableOrdered, OperationTypes.BuildProcess, (byte)TbDevelopOpTypes.GetListOfBuilt);
            }
        }

        /// <summary>
        /// The pending entry, the request and the reply all use Upgrade, so the reply handled in
        /// the Upgrade case releases the entry.
        /// </summary>
        public void Upgrade(int catalogId, int clientId, bool replenish=false)
        {
            var request = new TBDevProccesContainer()
            {
                TowerBuildingCatalogId = catalogId,
                ClientId = clientId,
                ReplenishResources = replenish
            };

            // When Push returns false, the request is dropped without any event.
            // AwaitingResponseForUpgrade queries the same Upgrade entry.
            if (NetworkLogic.Proxy.Push(OperationTypes.BuildProcess, (byte) TbDevelopOpTypes.Upgrade, request, UpgradeComparison))
            {
                NetworkLogic.SendToServer(NetDeliveryMethod.ReliableOrdered, OperationTypes.BuildProcess,
                    (byte)TbDevelopOpTypes.Upgrade, request);
            }
        }

        public void HarvestMine(int catalogId, int clientId)
        {
            // This TBDevContainer is only the key passed to Push. It stores the catalog id in
            // TowerBuildingId so HarvestComparison can match the reply's TowerBuildingId and
            // ClientId.
            var request = new TBDevContainer()
            {
                TowerBuildingId = catalogId,
                ClientId = clientId
            };

            if (NetworkLogic.Proxy.Push(OperationTypes.BuildProcess, (byte)TbDevelopOpTypes.Harvest, request, HarvestComparison))
            {
                // The payload actually sent is a separate TBDevProccesContainer with the same two
                // ids, not the pushed key.
                NetworkLogic.SendToServer(NetDeliveryMethod.ReliableOrdered, OperationTypes.BuildProcess, (byte)TbDevelopOpTypes.Harvest,
                    new TBDevProccesContainer()
                    {
                        TowerBuildingCatalogId = catalogId,
                        ClientId = clientId
                    });
            }
        }

        /// <summary>
        /// Instant is set to true so that InstantComparison matches this request against the FinishBuild
        /// reply.
        /// </summary>
        public void InstantFinishBuilding(int catalogId, int clientId)
        {
            var request = new TBDevProccesContainer()
            {
                TowerBuildingCatalogId = catalogId,
                ClientId = clientId,
                Instant = true
            };

            if (NetworkLogic.Proxy.Push(OperationTypes.BuildProcess, (byte) TbDevelopOpTypes.FinishBuild, request, InstantComparison))
            {
                NetworkLogic.SendToServer(NetDeliveryMethod.ReliableOrdered, OperationTypes.BuildProcess, (byte)TbDevelopOpTypes.FinishBuild, request);
            }
        }


        public void CancelUpgrade(int catalogId, int clientId)
        {

            var request = new TBDevProccesContainer()
            {
                TowerBuildingCatalogId = catalogId,
                ClientId = clientId
            };

            // Because of UpgradeComparison, this entry matches any Cancel reply for the same
            // client id, regardless of catalog id.
            if (NetworkLogic.Proxy.Push(OperationTypes.BuildProcess, (byte) TbDevelopOpTypes.Cancel, request, UpgradeComparison))
            {
                NetworkLogic.SendToServer(NetDeliveryMethod.ReliableOrdered, OperationTypes.BuildProcess,
                    (byte)TbDevelopOpTypes.Cancel, request);
            }
        }

        public void GetDamagedBuildings()
        {
            // This call is not gated by Push, and its reply raises GetDamagedBuildingsComplete
            // without a Pull.
            NetworkLogic.SendToServer(NetDeliveryMethod.ReliableOrdered, OperationTypes.BuildProcess,
                (byte) TbDevelopOpTypes.GetDamagedBuildings);
        }

        public void NotifyDamagedBuildingsReceived()
        {
            // This sends the RepairAllBuildings sub-operation with no payload. Its reply raises
            // NotifyDamagedBuildingsReceivedComplete.
            NetworkLogic.SendToServer(NetDeliveryMethod.ReliableOrdered, OperationTypes.BuildProcess,
                (byte)TbDevelopOpTypes.RepairAllBuildings);
        }

        public bool AwaitingResponseForUpgrade(int clientId)
        {
            // The probe sets only ClientId, which is enough because UpgradeComparison ignores
            // every other field. For example, after Upgrade(3, 7) and before its reply, Contains
            // with client 7 finds the entry.
            return NetworkLogic.Proxy.Contains(
                OperationTypes.BuildProcess,
                (byte) TbDevelopOpTypes.Upgrade,
                new TBDevProccesContainer() { ClientId = clientId },
                UpgradeComparison);
        }

        private static bool UpgradeComparison(TBDevProccesContainer c1, TBDevProccesContainer c2)
        {
            return c1.ClientId == c2.ClientId;
        }

        private static bool HarvestComparison(TBDevContainer c1, TBDevContainer c2)
        {
            return c1.TowerBuildingId.Equals(c2.TowerBuildingId) && c1.ClientId.Equals(c2.ClientId);
        }

        private static bool InstantComparison(TBDevProccesContainer c1, TBDevProccesContainer c2)
        {
            // All three fields must match, so a container with the same ids but Instant false is
            // treated as different.
            return c1.TowerBuildingCatalogId == c2.TowerBuildingCatalogId && c1.ClientId == c2.ClientId && c1.Instant == c2.Instant;
        }

        /// <summary>
        /// Shared by the FinishBuild and Upgrade replies. A non-Ok OpResult is logged with the
        /// server's DebugMessage, but the container is still returned.
        /// </summary>
        private static TBDevProccesContainer GetDevelopProcessContainer(NetIncomingMessage inc, TbDevelopOpTypes mineDevelopOperationType)
        {
            var container = NetworkLogic.GetObject<TBDevProccesContainer>(inc);

            if (container.OpResult != OperationResult.Ok)
            {
                UnityEngine.Debug.LogError(string.Format("TbDevelopOpTypes.{0}: {1}", mineDevelopOperationType, container.DebugMessage));
            }

            return container;
        }

        private static TBDevListContainer GetDevelopListContainer(NetIncomingMessage inc, TbDevelopOpTypes mineDevelopOperationType)
        {
            // This follows the same log-and-return pattern for the GetProcesses list reply.
            var container = NetworkLogic.GetObject<TBDevListContainer>(inc);

            if (container.OpResult != OperationResult.Ok)
            {
                UnityEngine.Debug.LogError(string.Format("TbDevelopOpTypes.{0}: {1}", mineDevelopOperationType, container.DebugMessage));
            }

            return container;
        }

        private static TBBuiltListContainer GetBuiltListContainer(NetIncomingMessage inc, TbDevelopOpTypes mineDevelopOperationType)
        {
            var container = NetworkLogic.GetObject<TBBuiltListContainer>(inc);

            if (container.OpResult != OperationResult.Ok)
            {
                // The format places OpResult ({2}) before DebugMessage ({1}), so the line reads as
                // type, result, then message.
                UnityEngine.Debug.LogError(string.Format("TbDevelopOpTypes.{0}: OpResult: {2} {1}", mineDevelopOperationType, container.DebugMessage, container.OpResult));
            }

            return container;
        }

        private static TBDevContainer GetDevContainer(NetIncomingMessage inc, TbDevelopOpTypes mineDevelopOperationType)
        {
            // Used only by the Harvest case, this helper logs OpResult as well as DebugMessage on
            // a non-Ok reply.
            var container = NetworkLogic.GetObject<TBDevContainer>(inc);

            if (container.OpResult != OperationResult.Ok)
            {
                UnityEngine.Debug.LogError(string.Format("TbDevelopOpTypes.{0}: OpResult: {2} {1}", mineDevelopOperationType, container.DebugMessage, container.OpResult));
            }

            return container;
        }
    }
}
