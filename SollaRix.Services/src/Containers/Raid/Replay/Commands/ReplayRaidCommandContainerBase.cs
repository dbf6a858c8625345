/*
 * Root of the replay command hierarchy: the ProtoInclude tags 11, 12 and 13 let protobuf-net write
 * and restore exit, input and champion-change commands through a base-typed reference.
 */
using System;
using ProtoBuf;
using SollaRix.Services.Enums.Network;
using SollaRix.Services.Interfaces;

namespace SollaRix.Services.Containers.Raid.Replay.Commands
{
    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    [ProtoInclude(11, typeof(ReplayRaidExitCommandContainer))]
    [ProtoInclude(12, typeof(ReplayRaidInputCommandContainer))]
    [ProtoInclude(13, typeof(ReplayRaidChangeChampionCommandContainer))]
    public class ReplayRaidCommandContainerBase : IContainer
    {
        #region IContainer реализация

        public string DebugMessage { get; set; }
        public OperationResult OpResult { get; set; }

        #endregion
    }
}
