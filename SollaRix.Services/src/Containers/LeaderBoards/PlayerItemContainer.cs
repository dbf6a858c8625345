using System;
using ProtoBuf;
using SollaRix.Services.Enums.Network;
using SollaRix.Services.Interfaces;

namespace SollaRix.Services.Containers.LeaderBoards
{
    /// <summary>
    /// AllPublic tags follow alphabetical order (ClanName 1 through Rating 9), so a new or renamed
    /// member shifts the tags after it.
    /// </summary>
    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class PlayerItemContainer : IContainer
    {
        public string ClanName { get; set; }
        public string DebugMessage { get; set; }
        public int Id { get; set; }
        public int Level { get; set; }
        public string Nickname { get; set; }
        public OperationResult OpResult { get; set; }
        public int Rank { get; set; }
        public int RankDelta { get; set; }
        public int Rating { get; set; }
    }
}
