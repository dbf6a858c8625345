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
    /// Handles every building-development sub-operation under OperationTypes.TbDevelopProccess,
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
            get { return OperationTypes.TbDevelopProccess; }
        }

        void INetworkHandler.OperationResponse(Lidgren.Network.NetIncomingMessage inc)
        {
            // The outer catch covers a failure to read the sub-operation byte, which the inner
            // catch cannot report because the type is not yet known.
            try
            {
            var mineDevelopOperationType = (TbDevelopOpTypes)inc.ReadByte();
                try
                {
                    switch (mineDevelopOperationType)
                    {
                        
                        case TbDevelopOpTypes.GetProgress:
                            // The list and single-item helpers already log a non-Ok OpResult
                            // before ValidateOpResult runs.
                            var getProgressResponse = GetDevelopListContainer(inc, mineDevelopOperationType);
                            NetworkLogic.Proxy.Pull(OperationTypes.TbDevelopProccess, (byte) TbDevelopOpTypes.GetProgress);
                            NetworkLog.ValidateOpResult(getProgressResponse, mineDevelopOperationType);
                            GetProgressResponse.SafeInvoke(getProgressResponse);
                            break;
                        case TbDevelopOpTypes.GetFinished:
                            var getFinishedResponse = GetBuiltListContainer(inc, mineDevelopOperationType);
                            NetworkLogic.Proxy.Pull(OperationTypes.TbDevelopProccess, (byte)TbDevelopOpTypes.GetFinished);
                            NetworkLog.ValidateOpResult(getFinishedResponse, mineDevelopOperationType);
                            GetFinishedResponse.SafeInvoke(getFinishedResponse);
                            break;
                        case TbDevelopOpTypes.Finish:
                            var buildFinishResponse = GetDevelopProcessContainer(inc, mineDevelopOperationType);
                            // Matched with InstantComparison, the same rule used when it was
                            // pushed, so Instant must match as well as the ids.
                            NetworkLogic.Proxy.Pull(OperationTypes.TbDevelopProccess, (byte) TbDevelopOpTypes.Finish, buildFinishResponse, InstantComparison);
                            NetworkLog.ValidateOpResult(buildFinishResponse, mineDevelopOperationType);
                            BuildFinishResponse.SafeInvoke(buildFinishResponse);
                            break;
                        case TbDevelopOpTypes.Harvest:
                            var harvestResponse = GetDevContainer(inc, mineDevelopOperationType);
                            NetworkLogic.Proxy.Pull(OperationTypes.TbDevelopProccess, (byte) TbDevelopOpTypes.Harvest, harvestResponse, HarvestComparison);
                            NetworkLog.ValidateOpResult(harvestResponse, mineDevelopOperationType);
                            HarvestResponse.SafeInvoke(harvestResponse);
                            break;
                        case TbDevelopOpTypes.UpgradeBuilding:
                            var response = GetDevelopProcessContainer(inc, mineDevelopOperationType);
                            NetworkLog.ValidateOpResult(response, mineDevelopOperationType);
                            // Here the entry is released after validation, unlike the other cases;
                            // if validation throws, the pending upgrade stays in the proxy and
                            // AwaitingResponseForUpgrade keeps reporting true.
                            NetworkLogic.Proxy.Pull(OperationTypes.TbDevelopProccess, (byte) TbDevelopOpTypes.UpgradeBuilding, response, UpgradeComparison);
                            BuildStartResponse.SafeInvoke(response);
                            break;
                        case TbDevelopOpTypes.MultiUpgradeBuilding:
                            // Multi-upgrade sends are not pushed to the proxy, so nothing is
                            // released here.
                            var multiResponse = NetworkLogic.GetObject<TbMultiDevProcessContainer>(inc);
                            NetworkLog.ValidateOpResult(multiResponse, mineDevelopOperationType);
                            MultiBuildStartResponse.SafeInvoke(multiResponse);
                            break;

                        case TbDevelopOpTypes.CancelUpgrade:
                            var cancelUpgradeResponse = NetworkLogic.GetObject<TBDevProccesContainer>(inc);
                            NetworkLog.ValidateOpResult(cancelUpgradeResponse, mineDevelopOperationType);
                            // Uses UpgradeComparison, which matches on ClientId only, so it
                            // releases the cancel entry for that client whatever the catalog id.
                            NetworkLogic.Proxy.Pull(OperationTypes.TbDevelopProccess, (byte)TbDevelopOpTypes.CancelUpgrade, cancelUpgradeResponse, UpgradeComparison);
                            CancelUpgradeResponse.SafeInvoke(cancelUpgradeResponse);
                            break;

                        case TbDevelopOpTypes.GetDamagedBuildings:
                            var getDamageBuildingsComplete = NetworkLogic.GetObject<StructuresDamageListContainer>(inc);
                            NetworkLog.ValidateOpResult(getDamageBuildingsComplete, mineDevelopOperationType);
                            GetDamagedBuildingsComplete.SafeInvoke(getDamageBuildingsComplete);
                            break;

                        case TbDevelopOpTypes.NotifyDamagedBuildingsReceived:
                            var notifyDamagedBuildingsReceivedComplete = NetworkLogic.GetObject<EmptyContainer>(inc);
                            NetworkLog.ValidateOpResult(notifyDamagedBuildingsReceivedComplete, mineDevelopOperationType);
                            NotifyDamagedBuildingsReceivedComplete.SafeInvoke(notifyDamagedBuildingsReceivedComplete);
                            break;

                        default:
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

        /// <summary>
        /// Sent without a proxy check, so repeated calls are not deduplicated.
        /// </summary>
        public void Build (TbMultiDevProcessContainer container)
        {
            NetworkLogic.SendToServer(NetDeliveryMethod.ReliableOrdered, OperationTypes.TbDevelopProccess, (byte) TbDevelopOpTypes.MultiUpgradeBuilding, container);
        }

        public void GetBuildProcess()
        {
            if (NetworkLogic.Proxy.Push(OperationTypes.TbDevelopProccess, (byte)TbDevelopOpTypes.GetProgress))
            {
                NetworkLogic.SendToServer(NetDeliveryMethod.ReliableOrdered, OperationTypes.TbDevelopProccess, (byte)TbDevelopOpTypes.GetProgress);
            }
        }

        public void GetBuildFinished()
        {
            if (NetworkLogic.Proxy.Push(OperationTypes.TbDevelopProccess, (byte)TbDevelopOpTypes.GetFinished))
            {
                NetworkLogic.SendToServer(NetDeliveryMethod.ReliableOrdered, OperationTypes.TbDevelopProccess, (byte)TbDevelopOpTypes.GetFinished);
            }
        }

        /// <summary>
        /// Pending entries are recorded under UpgradeBuilding, but the request goes out as
        /// StartUpgrade; the reply is handled in the UpgradeBuilding case.
        /// </summary>
        public void Upgrade(int catalogId, int clientId, bool replenish=false)
        {
            var request = new TBDevProccesContainer()
            {
                TowerBuildingCatalogId = catalogId,
                ClientId = clientId,
                ReplenishResources = replenish
            };

            // Deduplication is by ClientId alone, so a second upgrade for the same client is
            // dropped even with a different catalog id or replenish flag.
            if (NetworkLogic.Proxy.Push(OperationTypes.TbDevelopProccess, (byte) TbDevelopOpTypes.UpgradeBuilding, request, UpgradeComparison))
            {
                NetworkLogic.SendToServer(NetDeliveryMethod.ReliableOrdered, OperationTypes.TbDevelopProccess,
                    (byte)TbDevelopOpTypes.StartUpgrade, request);
            }
        }

        /// <summary>
        /// The pending entry is a TBDevContainer keyed by TowerBuildingId and ClientId, while the
        /// server receives a TBDevProccesContainer with the same two values.
        /// </summary>
        public void HarvestMine(int catalogId, int clientId)
        {
            var request = new TBDevContainer()
            {
                TowerBuildingId = catalogId,
                ClientId = clientId
            };

            if (NetworkLogic.Proxy.Push(OperationTypes.TbDevelopProccess, (byte)TbDevelopOpTypes.Harvest, request, HarvestComparison))
            {
                NetworkLogic.SendToServer(NetDeliveryMethod.ReliableOrdered, OperationTypes.TbDevelopProccess, (byte)TbDevelopOpTypes.Harvest,
                    new TBDevProccesContainer()
                    {
                        TowerBuildingCatalogId = catalogId,
                        ClientId = clientId
                    });
            }
        }

        /// <summary>
        /// Instant is set to true so that InstantComparison matches this request against the Finish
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

            if (NetworkLogic.Proxy.Push(OperationTypes.TbDevelopProccess, (byte) TbDevelopOpTypes.Finish, request, InstantComparison))
            {
                NetworkLogic.SendToServer(NetDeliveryMethod.ReliableOrdered, OperationTypes.TbDevelopProccess, (byte)TbDevelopOpTypes.Finish, request);
            }
        }


        public void CancelUpgrade(int catalogId, int clientId)
        {

            var request = new TBDevProccesContainer()
            {
                TowerBuildingCatalogId = catalogId,
                ClientId = clientId
            };

            if (NetworkLogic.Proxy.Push(OperationTypes.TbDevelopProccess, (byte) TbDevelopOpTypes.CancelUpgrade, request, UpgradeComparison))
            {
                NetworkLogic.SendToServer(NetDeliveryMethod.ReliableOrdered, OperationTypes.TbDevelopProccess,
                    (byte)TbDevelopOpTypes.CancelUpgrade, request);
            }
        }

        /// <summary>
        /// Neither damaged-building call goes through the proxy, so duplicates are sent.
        /// </summary>
        public void GetDamagedBuildings()
        {
            NetworkLogic.SendToServer(NetDeliveryMethod.ReliableOrdered, OperationTypes.TbDevelopProccess,
                (byte) TbDevelopOpTypes.GetDamagedBuildings);
        }

        public void NotifyDamagedBuildingsReceived()
        {
            NetworkLogic.SendToServer(NetDeliveryMethod.ReliableOrdered, OperationTypes.TbDevelopProccess,
                (byte)TbDevelopOpTypes.NotifyDamagedBuildingsReceived);
        }

        /// <summary>
        /// Probes the proxy with a container holding only ClientId; this works because
        /// UpgradeComparison compares nothing else.
        /// </summary>
        public bool AwaitingResponseForUpgrade(int clientId)
        {
            return NetworkLogic.Proxy.Contains(
                OperationTypes.TbDevelopProccess,
                (byte) TbDevelopOpTypes.UpgradeBuilding,
                new TBDevProccesContainer() { ClientId = clientId },
                UpgradeComparison);
        }

        /// <summary>
        /// Treats any two upgrade or cancel requests for the same client as the same request.
        /// </summary>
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
            return c1.TowerBuildingCatalogId == c2.TowerBuildingCatalogId && c1.ClientId == c2.ClientId && c1.Instant == c2.Instant;
        }

        /// <summary>
        /// Deserialises the reply and logs its DebugMessage when OpResult is not Ok; the container
        /// is returned either way so callers still release the proxy entry and raise events.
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
            var container = NetworkLogic.GetObject<TBDevListContainer>(inc);

            if (container.OpResult != OperationResult.Ok)
            {
                UnityEngine.Debug.LogError(string.Format("TbDevelopOpTypes.{0}: {1}", mineDevelopOperationType, container.DebugMessage));
            }

            return container;
        }

        /// <summary>
        /// The error log here also includes the OpResult value along with the debug message.
        /// </summary>
        private static TBBuiltListContainer GetBuiltListContainer(NetIncomingMessage inc, TbDevelopOpTypes mineDevelopOperationType)
        {
            var container = NetworkLogic.GetObject<TBBuiltListContainer>(inc);

            if (container.OpResult != OperationResult.Ok)
            {
                UnityEngine.Debug.LogError(string.Format("TbDevelopOpTypes.{0}: OpResult: {2} {1}", mineDevelopOperationType, container.DebugMessage, container.OpResult));
            }

            return container;
        }

        private static TBDevContainer GetDevContainer(NetIncomingMessage inc, TbDevelopOpTypes mineDevelopOperationType)
        {
            var container = NetworkLogic.GetObject<TBDevContainer>(inc);

            if (container.OpResult != OperationResult.Ok)
            {
                UnityEngine.Debug.LogError(string.Format("TbDevelopOpTypes.{0}: OpResult: {2} {1}", mineDevelopOperationType, container.DebugMessage, container.OpResult));
            }

            return container;
        }
    }
}
