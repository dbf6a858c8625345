/*
 * Describes one map as a single message: name, Pve player id, skybox string, size, built and dev
 * building arrays, ids of damaged buildings, and champion grave locations, plus debug and result
 * fields. It has no behavior, since every property just wraps its private field.
 * PlayerRaidMapContainer embeds it whole as its CommonMap.
 */
using System;
using ProtoBuf;
using SollaRix.Services.Containers.Champions;
using SollaRix.Services.Containers.TowerBuildings.Completed;
using SollaRix.Services.Containers.TowerBuildings.Develop;
using SollaRix.Services.Enums.Network;
using SollaRix.Services.Interfaces;

namespace SollaRix.Services.Containers.Maps
{
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic), Serializable]
    public sealed class CommonMapContainer : IContainer
    {
        private string m_mapName;

        private int m_pvePlayerId;

        private string m_skyboxType;

        private IntVector2 m_size;

        private TbBuiltContainer[] m_builtBuildings;

        private TBDevContainer[] m_devBuildings;

        /// <summary>
        /// Holds plain int client ids rather than building containers.
        /// </summary>
        private int[] m_damagedBuildingsClientIds;

        private ChampionGraveLocationContainer[] m_championGraves;

        private string m_debugMessage;

        private OperationResult m_opResult;

        /// <summary>
        /// protobuf-net's implicit mode numbers these public properties in alphabetical order of
        /// their names. Adding or renaming one therefore shifts tags and breaks data written
        /// before.
        /// </summary>
        public string MapName { get => m_mapName; set => m_mapName = value; }
        public int PvePlayerId { get => m_pvePlayerId; set => m_pvePlayerId = value; }
        public string SkyboxType { get => m_skyboxType; set => m_skyboxType = value; }
        public IntVector2 Size { get => m_size; set => m_size = value; }
        public TbBuiltContainer[] BuiltBuildings { get => m_builtBuildings; set => m_builtBuildings = value; }
        public TBDevContainer[] DevBuildings { get => m_devBuildings; set => m_devBuildings = value; }
        public int[] DamagedBuildingsClientIds { get => m_damagedBuildingsClientIds; set => m_damagedBuildingsClientIds = value; }
        public ChampionGraveLocationContainer[] ChampionGraves { get => m_championGraves; set => m_championGraves = value; }
        public string DebugMessage { get => m_debugMessage; set => m_debugMessage = value; }
        public OperationResult OpResult { get => m_opResult; set => m_opResult = value; }
    }
}
