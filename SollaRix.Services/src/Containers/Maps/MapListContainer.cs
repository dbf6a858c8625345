/*
 * Wraps an array of the obsolete MapContainer messages with the shared debug and result fields, so
 * several full maps travel in one message.
 */
using System;
using ProtoBuf;
using SollaRix.Services.Enums.Network;
using SollaRix.Services.Interfaces;

namespace SollaRix.Services.Containers.Maps
{
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic), Serializable]
    public class MapListContainer : IContainer
    {
        private MapContainer[] m_maps;

        private string m_debugMessage;

        private OperationResult m_opResult;

        public MapContainer[] Maps { get => m_maps; set => m_maps = value; }
        public string DebugMessage { get => m_debugMessage; set => m_debugMessage = value; }
        public OperationResult OpResult { get => m_opResult; set => m_opResult = value; }
    }
}
