/*
 * Wraps a list of PlayerItemContainer entries with the shared debug message and operation result,
 * so a whole player list travels as one message.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using SollaRix.Services.Enums.Network;
using SollaRix.Services.Interfaces;

namespace SollaRix.Services.Containers.LeaderBoards
{
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic), Serializable]
    public class PlayersListContainer : IContainer
    {
        private List<PlayerItemContainer> m_playerItemContainers;

        private string m_debugMessage;

        private OperationResult m_opResult;

        /// <summary>
        /// protobuf-net writes no entries for an empty list, so a receiver may get null where the
        /// sender set an empty list.
        /// </summary>
        public List<PlayerItemContainer> PlayerItemContainers { get => m_playerItemContainers; set => m_playerItemContainers = value; }
        public string DebugMessage { get => m_debugMessage; set => m_debugMessage = value; }
        public OperationResult OpResult { get => m_opResult; set => m_opResult = value; }
    }
}
