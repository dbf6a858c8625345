/*
 * An older map message marked [Obsolete]. It carries a whole v4-format Map with its name, a Pve
 * player id and a free tiles count, plus debug and result fields. MapListContainer still holds
 * arrays of it, so removing this type would break that one.
 */
using System;
using ProtoBuf;
using SollaRix.Services.Enums.Network;
using SollaRix.Services.Interfaces;
using SollaRix.Services.MapFormats.v4;

namespace SollaRix.Services.Containers.Maps
{
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic), Serializable, Obsolete]
    public class MapContainer : IContainer
    {
        private string m_debugMessage;

        private OperationResult m_opResult;

        private Map m_map;

        private string m_mapName;

        private int m_pvePlayerId;

        private int m_freeTilesQuantity;

        public string DebugMessage { get => m_debugMessage; set => m_debugMessage = value; }
        public OperationResult OpResult { get => m_opResult; set => m_opResult = value; }
        public Map Map { get => m_map; set => m_map = value; }
        public string MapName { get => m_mapName; set => m_mapName = value; }
        public int PvePlayerId { get => m_pvePlayerId; set => m_pvePlayerId = value; }
        public int FreeTilesQuantity { get => m_freeTilesQuantity; set => m_freeTilesQuantity = value; }
    }
}
