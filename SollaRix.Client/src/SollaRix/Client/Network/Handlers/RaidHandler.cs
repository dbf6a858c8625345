/*
 * Drives a raid's server round trips: starting it against an opponent, completing it, fetching
 * replay data, spending energy and restoring energy for gems. Each request method wraps its
 * arguments in a container and sends it with the Raid operation byte, a RaidOpTypes byte and the
 * World channel. OperationResponse reads the reply's RaidOpTypes byte, deserializes the container
 * that operation uses, passes it to ValidateOpResult and raises the matching event. The handler
 * keeps no state between a request and its reply, so results reach callers only through the
 * events.
 */
using System;
using Lidgren.Network;
using SollaRix.Client.Extensions;
using SollaRix.Services.Containers.Raid;
using SollaRix.Services.Containers.Raid.Maps;
using SollaRix.Services.Enums.Network;
using SollaRix.Services.Enums.Raid;
using UnityEngine;

namespace SollaRix.Client.Network.Handlers
{
    /// <summary>
    /// Обработчик операций, связанных с проведением рейдов на карте Роджера
    /// </summary>
    public sealed class RaidHandler : INetworkHandler
    {
        OperationTypes INetworkHandler.OperationType { get { return OperationTypes.Raid; } }
        void INetworkHandler.OperationResponse(NetIncomingMessage inc)
        {
            // The op byte is read outside the try, so a failure reading it escapes this method.
            // Failures after it are reported with the op type through HandlerException.
            var raidOpType = (RaidOpTypes)inc.ReadByte();
            try
            {
                switch (raidOpType)
                {
                    case RaidOpTypes.Complete:
                        var resultContainer = NetworkLogic.GetObject<TotalRaidContainer>(inc);
                        // The event fires whatever OpResult the reply holds, as long as
                        // ValidateOpResult returns, so subscribers decide what a failure means.
                        NetworkLog.ValidateOpResult(resultContainer, raidOpType);
                        RaidCompleteResponse.SafeInvoke(resultContainer);
                        break;
                    case RaidOpTypes.Start:
                        var startResponse = NetworkLogic.GetObject<RaidStartContainer>(inc);
                        NetworkLog.ValidateOpResult(startResponse, raidOpType);
                        RaidStartResponse.SafeInvoke(startResponse);
                        break;
                    case RaidOpTypes.GetReplayData:
                        // The replay request goes out as a RaidReplayRequestContainer holding only
                        // the raid id, but the reply is a full ReplayRaidMapContainer.
                        var replayRespponse = NetworkLogic.GetObject<ReplayRaidMapContainer>(inc);
                        NetworkLog.ValidateOpResult(replayRespponse, raidOpType);
                        GetReplayDataResponse.SafeInvoke(replayRespponse);
                        break;
                    case RaidOpTypes.EnergySpent:
                        var energyResponse = NetworkLogic.GetObject<SpentEnergyContainer>(inc);
                        NetworkLog.ValidateOpResult(energyResponse, raidOpType);
                        SpentEnergyResponse.SafeInvoke(energyResponse);
                        break;
                    case RaidOpTypes.InstantEnergyRestore:
                        var restoreEnergyResponse = NetworkLogic.GetObject<InstantEnergyRestoreContainer>(inc);
                        NetworkLog.ValidateOpResult(restoreEnergyResponse, raidOpType);
                        InstantRestoreEnergyResponse.SafeInvoke(restoreEnergyResponse);
                        break;
                    default:
                        // A byte with no matching enum member still casts, and ToString then gives
                        // its number, so a byte of 42 is logged as "RaidOpTypes.42: Unhandled
                        // operation".
                        Debug.LogError(string.Format("{0}.{1}: {2}", typeof(RaidOpTypes).Name, raidOpType.ToString(), "Unhandled operation"));
                        break;
                }
            }
            catch (Exception ex)
            {
                NetworkLog.HandlerException(raidOpType,ex);
            }
        }

        #region Delegates

        /// <summary>
        /// Получить данные рейда для воспроизведения после его завершения
        /// </summary>
        public event Action<ReplayRaidMapContainer> GetReplayDataResponse;
        /// <summary>
        /// Начать рейд
        /// </summary>
        public event Action<RaidStartContainer> RaidStartResponse;
        /// <summary>
        /// Завершить текущий рейд
        /// </summary>
        public event Action<TotalRaidContainer> RaidCompleteResponse;

        /// <summary>
        /// Ответ на запрос списания энергии (для игры в одиночество)
        /// </summary>
        public event Action<SpentEnergyContainer> SpentEnergyResponse;

        /// <summary>
        /// Ответ на запрос мгновенного восстановления энергии за гемы
        /// </summary>
        public event Action<InstantEnergyRestoreContainer> InstantRestoreEnergyResponse;

        #endregion

        #region Methods
        /// <summary>
        /// Завершить рейд
        /// </summary>
        public void RaidComplete(TotalRaidContainer raidContainer)
        {
            // The caller's container is sent as given, with no fields filled or checked here. Its
            // reply comes back as a TotalRaidContainer on RaidCompleteResponse.
            NetworkLogic.SendToServer(NetDeliveryMethod.ReliableOrdered, (byte)OperationTypes.Raid,
                                      (byte)RaidOpTypes.Complete,
                                      raidContainer,
                                      Channels.World);
        }

        /// <summary>
        /// Начать рейд
        /// </summary>
        public void RaidStart(int opponentId)
        {
            // Only OpponentId is set on the request. The reply reuses the RaidStartContainer type
            // and is raised on RaidStartResponse.
            NetworkLogic.SendToServer(NetDeliveryMethod.ReliableOrdered, (byte)OperationTypes.Raid,
                (byte)RaidOpTypes.Start,
                new RaidStartContainer()
                    {
                        OpponentId = opponentId
                    },
                Channels.World);
        }

        /// <summary>
        /// Получить данные рейда для воспроизведения
        /// </summary>
        /// <param name="raidId">Документ рейда</param>
        public void GetReplayData(int raidId)
        {
            NetworkLogic.SendToServer(NetDeliveryMethod.ReliableOrdered, (byte)OperationTypes.Raid,
                (byte)RaidOpTypes.GetReplayData,
                new RaidReplayRequestContainer()
                    {
                        RaidId = raidId
                    },
                Channels.World);
        }

        /// <summary>
        /// Петициция списания EnergyResource
        /// </summary>
        /// <param name="energy">Количество списываемой энергии</param>
        public void SpentEnergy(float energy)
        {
            // The amount is a float that is not checked for sign or range here. For example,
            // SpentEnergy(12.5f) sends Energy = 12.5, and the server's answer arrives on
            // SpentEnergyResponse.
            NetworkLogic.SendToServer(NetDeliveryMethod.ReliableOrdered, (byte)OperationTypes.Raid,
                (byte)RaidOpTypes.EnergySpent,
                new SpentEnergyContainer()
                {
                    Energy = energy
                },
                Channels.World);
        }

        /// <summary>
        /// Плтиция мгновенного восстановления EnergyResource за гемы
        /// </summary>
        /// <param name="energy">Количество восстанавливаемой энергии</param>
        /// <param name="gems">Необходимое количество гемов</param>
        public void InstantRestoreEnergy(float energy, int gems)
        {
            // Energy and gem cost are both chosen by the caller and sent together. For example,
            // InstantRestoreEnergy(100f, 20) sends Energy = 100 and Gems = 20, and nothing here
            // checks that the gem count fits the energy.
            NetworkLogic.SendToServer(NetDeliveryMethod.ReliableOrdered, (byte) OperationTypes.Raid,
                (byte) RaidOpTypes.InstantEnergyRestore,
                new InstantEnergyRestoreContainer()
                    {
                        Energy = energy,
                        Gems = gems
                    },
                Channels.World);
        }
        #endregion
    }
}
