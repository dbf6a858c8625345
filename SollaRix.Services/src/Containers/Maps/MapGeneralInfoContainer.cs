/*
 * Summarizes one map without its layout: id, name, gold, mana, CompaignOrder and a star count,
 * plus debug and result fields. MapNamesListContainer carries arrays of these summaries.
 */
using System;
using ProtoBuf;
using SollaRix.Services.Enums.Network;
using SollaRix.Services.Interfaces;

namespace SollaRix.Services.Containers.Maps
{
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic), Serializable]
    public sealed class MapGeneralInfoContainer : IContainer
    {
        /// <summary>
        /// These public fields and the properties below are all serialized, interleaved by name
        /// when implicit tags are assigned.
        /// </summary>
        public int MapId;

        public string MapName;

        public int Gold;

        public int Mana;

        private int m_compaignOrder;

        private int m_starsAmount;

        private string m_debugMessage;

        private OperationResult m_opResult;

        public int CompaignOrder { get => m_compaignOrder; set => m_compaignOrder = value; }
        public int StarsAmount { get => m_starsAmount; set => m_starsAmount = value; }
        public string DebugMessage { get => m_debugMessage; set => m_debugMessage = value; }
        public OperationResult OpResult { get => m_opResult; set => m_opResult = value; }
    }
}
