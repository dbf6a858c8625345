/*
 * Carries one building development step: the catalog entry, the building's current and new client
 * ids, the Instant and ReplenishResources flags, a TbDevelopResultType outcome, and the placement
 * position and rotation, plus debug message and operation result.
 */
using ProtoBuf;

using SollaRix.Services.Containers;
using SollaRix.Services.Enums.Network;
using SollaRix.Services.Enums.TowerBuildings;

using System;


namespace SollaRix.Services.Containers.TowerBuildings.Develop
{
    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class TBDevProccesContainer : SollaRix.Services.Interfaces.IContainer
    {
        public TBDevProccesContainer()
        { }

        public string DebugMessage { get; set; }

        public OperationResult OpResult { get; set; }

        public int TowerBuildingCatalogId { get; set; }
        public int ClientId { get; set; }
        public int NewClientId { get; set; }//LocalStoreContainer

        /// <summary>
        /// Both flags are false unless they are set or received.
        /// </summary>
        public bool Instant { get; set; }
        public bool ReplenishResources { get; set; }

        public TbDevelopResultTypes TbDevelopResultType { get; set; }
        public IntVector2 Position { get; set; }

        public byte Rotation { get; set; }
    }
}
