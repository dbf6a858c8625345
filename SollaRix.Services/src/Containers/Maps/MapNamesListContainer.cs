/*
 * Carries an array of map summaries with the shared debug message and operation result in a single
 * message.
 */
using System;
using ProtoBuf;
using SollaRix.Services.Enums.Network;
using SollaRix.Services.Interfaces;

namespace SollaRix.Services.Containers.Maps
{
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic), Serializable]
    public class MapNamesListContainer : IContainer
    {
        /// <summary>
        /// Each entry is a full MapGeneralInfoContainer summary, not just a name string.
        /// </summary>
        private MapGeneralInfoContainer[] m_mapNames;

        private string m_debugMessage;

        private OperationResult m_opResult;

        public MapGeneralInfoContainer[] MapNames { get => m_mapNames; set => m_mapNames = value; }
        public string DebugMessage { get => m_debugMessage; set => m_debugMessage = value; }
        public OperationResult OpResult { get => m_opResult; set => m_opResult = value; }
    }
}
