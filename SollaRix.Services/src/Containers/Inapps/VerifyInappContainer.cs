/*
 * Carries in-app purchase data with the shared debug message and operation result. protobuf-net
 * serializes it in implicit mode, covering public fields and properties alike.
 */
using System;
using ProtoBuf;
using SollaRix.Services.Enums.Network;
using SollaRix.Services.Interfaces;

namespace SollaRix.Services.Containers.Inapps
{
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic), Serializable]
    public class VerifyInappContainer : IContainer
    {
        /// <summary>
        /// A public field rather than a wrapped property, yet still serialized, because implicit
        /// mode takes public fields too.
        /// </summary>
        public InappDataContainerBase InappData;

        private string m_debugMessage;

        private OperationResult m_opResult;

        public string DebugMessage { get => m_debugMessage; set => m_debugMessage = value; }
        public OperationResult OpResult { get => m_opResult; set => m_opResult = value; }
    }
}
