using System;
using Lidgren.Network;
using SollaRix.Client.Extensions;
using SollaRix.Services.Containers.OpponentElection;
using SollaRix.Services.Containers.Raid.Maps;
using SollaRix.Services.Enums.Network;
using SollaRix.Services.Enums.OpponentsElection;
using UnityEngine;

namespace SollaRix.Client.Network.Handlers
{
    /// <summary>
    /// Обработчик операций, связанных с выдаваемой клиенту картой других игроков для PVP рейдов
    /// </summary>
    public sealed class OpponentElectionHandler : INetworkHandler
    {
        OperationTypes INetworkHandler.OperationType { get { return OperationTypes.OpponentElection; } }
        void INetworkHandler.OperationResponse(NetIncomingMessage inc)
        {
            // The operation byte is read outside the try, so a read failure here escapes the
            // handler.
            OpElectTypes operationType = (OpElectTypes)inc.ReadByte();
            try
            {
                switch (operationType)
                {
                    case OpElectTypes.GetRandomOpp:
                        var getRandomOpponentResponse = NetworkLogic.GetObject<PlayerRaidMapContainer>(inc);
                        // Validation only logs. Both opponent events are raised even on a failed
                        // result.
                        NetworkLog.ValidateOpResult(getRandomOpponentResponse, operationType);
                        GetRandomOpponentResponse.SafeInvoke(getRandomOpponentResponse);
                        break;
                    case OpElectTypes.GetRandomOppFromRange:
                        var getOpponentFromRatingResponse = NetworkLogic.GetObject<PlayerRaidMapContainer>(inc);
                        NetworkLog.ValidateOpResult(getOpponentFromRatingResponse, operationType);
                        GetRandomOpponentFromRatingRangeResponse.SafeInvoke(getOpponentFromRatingResponse);
                        break;
                    // The unlock reply carries no body that is read here, and no event is raised
                    // for it. Callers of UnlockOpponent get no completion notification.
                    case OpElectTypes.UnlockOpponent:
                        Debug.Log("Sent: Unlock previous opponent" );
                        break;
                    default:
                        Debug.LogError(string.Format("{0}.{1}: {2}", typeof(OpElectTypes).Name, operationType.ToString(), "Unhandled operation"));
                        break;
                }
            }
            catch (Exception ex)
            {
                NetworkLog.HandlerException(operationType,ex);
            }
        }

        #region Delegates
        /// <summary>
        /// Ответ на запрос нового случайного соперника
        /// </summary>
        public event Action<PlayerRaidMapContainer> GetRandomOpponentResponse;

        /// <summary>
        /// Ответ на запрос нового случайного соперника из определённого диапазона рейтинга
        /// </summary>
        public event Action<PlayerRaidMapContainer> GetRandomOpponentFromRatingRangeResponse;
        #endregion

        #region Methods
        /// <summary>
        /// Запросить случайного соперника
        /// </summary>
        /// <param name="replenishMissingResources">Дополнить ресурсы текущего игрока до значения на найденнной карте</param>
        public void GetRandomOpponent(bool replenishMissingResources = false)
        {
            // With ReplenishResources set, the request asks the server to top up the current
            // player's resources to the amount on the found map.
            var request = new OpponentQueryContainer()
                              {
                                  ReplenishResources = replenishMissingResources
                              };
            NetworkLogic.SendToServer(NetDeliveryMethod.ReliableOrdered, (byte)OperationTypes.OpponentElection,
                (byte)OpElectTypes.GetRandomOpp,
                request,
                Channels.World);
        }

        /// <summary>
        /// Запросить случайного соперника из определённого диапазона рейтинга
        /// </summary>
        /// <param name="replenishMissingResources">Дополнить ресурсы текущего игрока до значения на найденнной карте</param>
        public void GetRandomOpponentFromRatingRange(bool replenishMissingResources = false)
        {
            var request = new OpponentQueryContainer()
                              {
                                  ReplenishResources = replenishMissingResources
                              };
            // This is the same request shape as GetRandomOpponent, and only the operation code
            // differs.
            NetworkLogic.SendToServer(NetDeliveryMethod.ReliableOrdered, (byte)OperationTypes.OpponentElection,
                (byte)OpElectTypes.GetRandomOppFromRange,
                request,
                Channels.World);
        }

        /// <summary>
        /// Отменить проведенный ранее рейд на полученной на клиенте карте других игроков и вернуть захваченные ресурсы
        /// </summary>
        public void UnlockOpponent()
        {
            // The operation byte alone is sent. The server decides which previously issued
            // opponent is being unlocked.
            NetworkLogic.SendToServer(NetDeliveryMethod.ReliableOrdered, (byte)OperationTypes.OpponentElection,
                (byte)OpElectTypes.UnlockOpponent,
                Channels.World);
        }

        #endregion
    }
}
