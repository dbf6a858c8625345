using System;
using ProtoBuf;
using SollaRix.Services.Enums.Network;
using SollaRix.Services.Interfaces;

namespace SollaRix.Services.Containers.Champions
{
    /// <summary>
    /// AllPublic tags follow alphabetical order, so a new or renamed member can shift the tags of
    /// TypeId and the others.
    /// </summary>
    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class ChampionTypeContainer : IContainer
    {
        public string DebugMessage { get; set; }
        public OperationResult OpResult { get; set; }
        public string Title { get; set; }
        public int TypeId { get; set; }
    }
}
