/*
 * Links a player's building, identified by server and client-side ids, with a catalog id and a
 * CharId, along with the usual debug message and operation result.
 */
using System;
using ProtoBuf;
using SollaRix.Services.Enums.Network;
using SollaRix.Services.Interfaces;

namespace SollaRix.Services.Containers.Champions
{
    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllFields)]
    public class PlayerChampionBuildingContainer : IContainer
    {
        public int PlayerTbId { get; set; }
        public int PlayerTbClientId { get; set; }
        
        public int TbCatalogId { get; set; }
        public int CharId { get; set; }
        
        public string DebugMessage { get; set; }
        public OperationResult OpResult { get; set; }
    }
}
