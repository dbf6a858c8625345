/*
 * Carries an energy amount as a float and a gem count as an int, with the shared debug and result
 * fields, for protobuf-net. Unlike the other containers here, it has no [Serializable] attribute,
 * so BinaryFormatter-style serialization rejects it.
 */
using ProtoBuf;
using SollaRix.Services.Enums.Network;
using SollaRix.Services.Interfaces;

namespace SollaRix.Services.Containers.Raid
{
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public sealed class InstantEnergyRestoreContainer : IContainer
    {
        private float m_energy;

        private int m_gems;

        private string m_debugMessage;

        private OperationResult m_opResult;

        public float Energy { get => m_energy; set => m_energy = value; }
        public int Gems { get => m_gems; set => m_gems = value; }
        public string DebugMessage { get => m_debugMessage; set => m_debugMessage = value; }
        public OperationResult OpResult { get => m_opResult; set => m_opResult = value; }
    }
}
