/*
 * A batch message holding an array of PacketCmdItem entries, each with its own container and
 * operation type, so several operations travel in one send. The packet also keeps its own debug
 * message and operation result.
 */
using System;
using ProtoBuf;
using SollaRix.Services.Enums.Network;
using SollaRix.Services.Interfaces;

namespace SollaRix.Services.Containers
{
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic), Serializable]
    public class Packet : IContainer
    {
        private PacketCmdItem[] m_packetCmdItems;

        private string m_debugMessage;

        private OperationResult m_opResult;

        public PacketCmdItem[] PacketCmdItems { get => m_packetCmdItems; set => m_packetCmdItems = value; }
        public string DebugMessage { get => m_debugMessage; set => m_debugMessage = value; }
        public OperationResult OpResult { get => m_opResult; set => m_opResult = value; }
    }
}
