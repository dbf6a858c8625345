/*
 * Holds a single player id together with a debug message and an operation result. protobuf-net
 * reads and writes it through its public properties.
 */
using ProtoBuf;
using SollaRix.Services.Enums.Network;
using SollaRix.Services.Interfaces;
using System;

namespace SollaRix.Services.Containers.LeaderBoards
{
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic), Serializable]
    public class PlayerToViewRequestContainer : IContainer
    {
        private int m_playerId;

        private string m_debugMessage;

        private OperationResult m_opResult;

        /// <summary>
        /// The property is what protobuf-net serializes; m_playerId is only its storage.
        /// </summary>
        public int PlayerId { get => m_playerId; set => m_playerId = value; }
        public string DebugMessage { get => m_debugMessage; set => m_debugMessage = value; }
        public OperationResult OpResult { get => m_opResult; set => m_opResult = value; }
    }
}
