/*
 * Describes a Pve raid map: its id, name, gold and mana, the layout as a v4-format Map, and
 * buildings split into a built list and a dev list. Unlike PlayerRaidMapContainer, it carries the
 * Map and the list containers directly instead of a CommonMapContainer, so both shapes must be
 * handled separately.
 */
using ProtoBuf;
using SollaRix.Services.Containers.TowerBuildings.Completed;
using SollaRix.Services.Containers.TowerBuildings.Develop;
using SollaRix.Services.Enums.Network;
using SollaRix.Services.Interfaces;
using SollaRix.Services.MapFormats.v4;
using System;

namespace SollaRix.Services.Containers.Raid.Maps
{
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic), Serializable]
    public sealed class PveRaidMapContainer : IContainer
    {
        private int m_mapId;

        private string m_mapName;

        private int m_mapGold;

        private int m_mapMana;

        /// <summary>
        /// Uses the same v4 Map type as the obsolete MapContainer.
        /// </summary>
        private Map m_map;

        private TBBuiltListContainer m_builtList;

        private TBDevListContainer m_devList;

        private string m_debugMessage;

        private OperationResult m_opResult;

        public int MapId { get => m_mapId; set => m_mapId = value; }
        public string MapName { get => m_mapName; set => m_mapName = value; }
        public int MapGold { get => m_mapGold; set => m_mapGold = value; }
        public int MapMana { get => m_mapMana; set => m_mapMana = value; }
        public Map Map { get => m_map; set => m_map = value; }
        public TBBuiltListContainer BuiltList { get => m_builtList; set => m_builtList = value; }
        public TBDevListContainer DevList { get => m_devList; set => m_devList = value; }
        public string DebugMessage { get => m_debugMessage; set => m_debugMessage = value; }
        public OperationResult OpResult { get => m_opResult; set => m_opResult = value; }
    }
}
