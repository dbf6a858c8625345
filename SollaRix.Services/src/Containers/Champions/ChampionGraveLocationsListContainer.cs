using System;
using System.Collections.Generic;
using ProtoBuf;
using SollaRix.Services.Enums.Network;
using SollaRix.Services.Interfaces;

namespace SollaRix.Services.Containers.Champions
{
    /// <summary>
    /// AllPublic numbers public members in alphabetical order (DebugMessage 1, Items 2, OpResult
    /// 3), so adding or renaming one can shift the tags of stored data.
    /// </summary>
    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public sealed class ChampionGraveLocationsListContainer : IContainer
    {
        public string DebugMessage { get; set; }
        public List<ChampionGraveLocationContainer> Items { get; set; }
        public OperationResult OpResult { get; set; }
    }
}
