/*
 * One entry of a Packet, pairing an IContainer payload with an OperationTypes value and a control
 * byte, plus its own debug and result fields.
 */
using System;
using ProtoBuf;
using SollaRix.Services.Enums.Network;
using SollaRix.Services.Interfaces;

namespace SollaRix.Services.Containers
{
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic), Serializable]
    public class PacketCmdItem : IContainer
    {
        /// <summary>
        /// Because this member is declared as the interface, protobuf-net can round-trip it only
        /// for container types registered with it as subtypes.
        /// </summary>
        private IContainer m_container;

        private OperationTypes m_operationType;

        private byte m_controlByte;

        private string m_debugMessage;

        private OperationResult m_opResult;

        public IContainer Container { get => m_container; set => m_container = value; }
        public OperationTypes OperationType { get => m_operationType; set => m_operationType = value; }
        public byte ControlByte { get => m_controlByte; set => m_controlByte = value; }
        public string DebugMessage { get => m_debugMessage; set => m_debugMessage = value; }
        public OperationResult OpResult { get => m_opResult; set => m_opResult = value; }
    }
}
