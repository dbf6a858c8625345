/*
 * Fetches the player's own map, and the PVE maps by name, from the server and hands each reply to
 * an event. Request methods send the Map operation byte plus a MapOpTypes byte on the World
 * channel, and include a MapContainer only when a map name is needed. OperationResponse reads that
 * byte back and picks the container type to deserialize. Replies whose OpResult is not Ok are
 * logged with their DebugMessage but are still passed to subscribers.
 */
using System;
using Lidgren.Network;
using SollaRix.Client.Extensions;
using SollaRix.Services.Containers.Maps;
using SollaRix.Services.Containers.Raid.Maps;
using SollaRix.Services.Enums.Map;
using SollaRix.Services.Enums.Network;
using UnityEngine;

namespace SollaRix.Client.Network.Handlers
{
    /// <summary>
    /// Обработчик операций, связанных с картами уровней игроков
    /// </summary>
    public sealed class MapHandler : INetworkHandler
    {
        OperationTypes INetworkHandler.OperationType { get { return OperationTypes.Map; } }
        void INetworkHandler.OperationResponse(NetIncomingMessage inc)
        {
            // There are two nested handlers. The outer one catches a failure reading the op byte,
            // when no op type is known yet. The inner one reports later failures, with the op
            // type, through HandlerException.
            try
            {
                var opType = (MapOpTypes)inc.ReadByte();
                try
                {
                    switch (opType)
                    {
                        case MapOpTypes.Get:
                            MapContainer getMapContainer;
                            // The Get reply has its own guard. If deserializing fails, the
                            // exception goes to Unity's log and the method returns at once, so
                            // GetPlayerMapResponse is not raised and HandlerException is not
                            // called.
                            try
                            {
                                getMapContainer = NetworkLogic.GetObject<MapContainer>(inc);
                            }
                            catch (Exception ex)
                            {
                                Debug.LogException(ex);
                                return;
                            }
                            // This handler does not call ValidateOpResult. A non-Ok result is only
                            // logged, and the event below still fires with the container.
                            if (getMapContainer.OpResult != OperationResult.Ok)
                                NetworkLog.Log("MapOperationType.{0}: {1}", opType, getMapContainer.DebugMessage);
                            GetPlayerMapResponse.SafeInvoke(getMapContainer);
                            break;
                        case MapOpTypes.Update:
                            // Update replies carry a MapContainer like Get, but a deserialization
                            // failure here falls through to the inner catch instead of returning.
                            var saveMapContainer = NetworkLogic.GetObject<MapContainer>(inc);
                            if (saveMapContainer.OpResult != OperationResult.Ok)
                                NetworkLog.Log("MapOperationType.{0}: {1}", opType, saveMapContainer.DebugMessage);
                            SavePlayereMapResponse.SafeInvoke(saveMapContainer);
                            break;
                        case MapOpTypes.GetPveMapsNamesNew:
                            // The PVE names list comes back as a MapNamesListContainer. The
                            // request for it sends no container, only the op byte.
                            var getPveMapsNamesResponse = NetworkLogic.GetObject<MapNamesListContainer>(inc);
                            if (getPveMapsNamesResponse.OpResult != OperationResult.Ok)
                                NetworkLog.Log("MapOperationType.{0}: {1}", opType, getPveMapsNamesResponse.DebugMessage);
                            GetPveMapsNamesResponse.SafeInvoke(getPveMapsNamesResponse);
                            break;
                        case MapOpTypes.GetPveMapByNameNew:
                            var getPveMapByNameResponse = NetworkLogic.GetObject<PveRaidMapContainer>(inc);
                            if (getPveMapByNameResponse.OpResult != OperationResult.Ok)
                                NetworkLog.Log("MapOperationType.{0}: {1}", opType, getPveMapByNameResponse.DebugMessage);
                            GetPveMapByNameResponse.SafeInvoke(getPveMapByNameResponse);
                            break;
                        default:
                            // Unknown op bytes are logged through NetworkLog rather than as Unity
                            // errors, unlike the raid and in-app handlers.
                            NetworkLog.Log("Unhandled MapOperationType: " + opType);
                            break;
                    }
                }
                catch (Exception ex)
                {
                    NetworkLog.HandlerException(opType, ex);
                }
            }
            catch (Exception ex)
            {
                NetworkLog.Log(ex);
            }
        }

        #region Delegates

        /// <summary>
        /// Ответ на запрос карты текущего игрока
        /// </summary>
        public event Action<MapContainer> GetPlayerMapResponse;
        /// <summary>
        /// Ответ на запрос сохранения карты текущего игрока
        /// </summary>
        public event Action<MapContainer> SavePlayereMapResponse;

        /// <summary>
        /// Получить список всех имён карт для режима PVE от сервера
        /// </summary>
        public event Action<MapNamesListContainer> GetPveMapsNamesResponse;

        /// <summary>
        /// Получить карту PVE по имени от сервера
        /// </summary>
        public event Action<PveRaidMapContainer> GetPveMapByNameResponse;

        #endregion

        #region Methods

        /// <summary>
        /// Запросить карту текущего игрока
        /// </summary>
        public void GetPlayerMap()
        {
            // No container is sent: the op byte alone asks for the current player's map, and the
            // reply goes to GetPlayerMapResponse.
            NetworkLogic.SendToServer(
                NetDeliveryMethod.ReliableOrdered,
                (byte)OperationTypes.Map,
                (byte)MapOpTypes.Get, //operation
                Channels.World);
        }

        /// <summary>
        /// Получить список всех имён карт для режима PVE от сервера
        /// </summary>
        public void GetPveMapsNames()
        {
            NetworkLogic.SendToServer(
                NetDeliveryMethod.ReliableOrdered,
                (byte)OperationTypes.Map,
                (byte)MapOpTypes.GetPveMapsNamesNew, //operation
                Channels.World);
        }

        /// <summary>
        /// Запросить карту PVE по имени
        /// </summary>
        public void GetPveMapByName(string name)
        {
            // The name travels in a MapContainer's MapName field. The reply is read as a
            // PveRaidMapContainer and raised on GetPveMapByNameResponse.
            NetworkLogic.SendToServer(
                NetDeliveryMethod.ReliableOrdered,
                (byte)OperationTypes.Map,
                (byte)MapOpTypes.GetPveMapByNameNew, //operation
                new MapContainer () {MapName = name},
                Channels.World);
        }
        #endregion
    }
}
