/*
 * Wraps an array of replay resource items so the set serializes as a single protobuf message.
 */
using ProtoBuf;
using System;
using SollaRix.Services.Enums.Network;
using SollaRix.Services.Interfaces;

namespace SollaRix.Services.Containers.Raid.Replay
{
    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
	public sealed class ReplayResourcesListContainer : IContainer
    {
        /// <summary>
        /// Implicit tags: DebugMessage 1, Items 2, OpResult 3; renaming Items to sort before
        /// DebugMessage would change the wire layout.
        /// </summary>
        public ReplayResourcesItemContainer[] Items;

        #region IContainer реализация

        public string DebugMessage { get; set; }
        public OperationResult OpResult { get; set; }

        #endregion
    }
}
