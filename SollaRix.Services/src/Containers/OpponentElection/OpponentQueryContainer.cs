/*
 * A query message carrying one flag, ReplenishResources, plus the shared debug message and
 * operation result, serialized through public properties.
 */
using System;
using ProtoBuf;
using SollaRix.Services.Enums.Network;
using SollaRix.Services.Interfaces;

namespace SollaRix.Services.Containers.OpponentElection
{
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic), Serializable]
    public class OpponentQueryContainer : IContainer
    {
        /// <summary>
        /// Defaults to false, and protobuf-net omits default values on the wire.
        /// </summary>
        private bool m_replenishResources;

        private string m_debugMessage;

        private OperationResult m_opResult;

        public bool ReplenishResources { get => m_replenishResources; set => m_replenishResources = value; }
        public string DebugMessage { get => m_debugMessage; set => m_debugMessage = value; }
        public OperationResult OpResult { get => m_opResult; set => m_opResult = value; }
    }
}
