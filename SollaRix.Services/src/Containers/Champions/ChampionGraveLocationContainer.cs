using System;
using ProtoBuf;
using SollaRix.Services.Enums.Network;
using SollaRix.Services.Interfaces;

namespace SollaRix.Services.Containers.Champions
{
    /// <summary>
    /// A grave left on the player's map by a champion that fell there.
    /// </summary>
    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public sealed class ChampionGraveLocationContainer : IContainer
    {
        public int ChampionCatalogId { get; set; }
        public string DebugMessage { get; set; }
        public int Id { get; set; }
        public OperationResult OpResult { get; set; }
        public IntVector2 Position { get; set; }
        public byte Rotation { get; set; }
    }
}
