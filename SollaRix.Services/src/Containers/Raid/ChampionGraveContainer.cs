using System;
using ProtoBuf;
using SollaRix.Services.Enums.Network;
using SollaRix.Services.Interfaces;

namespace SollaRix.Services.Containers.Raid
{
    /// <summary>
    /// A grave that a champion left in the raided castle, reported with the raid's result.
    /// </summary>
    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public sealed class ChampionGraveContainer : IContainer
    {
        public int ChampionsCatalogId { get; set; }
        public string DebugMessage { get; set; }
        public int Id { get; set; }
        public OperationResult OpResult { get; set; }
        public IntVector2 Position { get; set; }
        public byte Rotation { get; set; }
    }
}
