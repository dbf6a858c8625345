/*
 * Wraps an array of per-frame command batches so a raid's whole command stream serializes as one
 * protobuf message.
 */
using ProtoBuf;
using System;
using SollaRix.Services.Enums.Network;
using SollaRix.Services.Interfaces;

/// <summary>
/// Пачка кадров рейда
/// </summary>
namespace SollaRix.Services.Containers.Raid.Replay
{
    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
	public sealed class ReplayCommandFramesListContainer : IContainer
    {
        /// <summary>
        /// protobuf-net writes nothing for an empty array, so an empty Items can come back null
        /// after a round trip.
        /// </summary>
        public ReplayCommandsFrameContainer[] Items;

        #region IContainer реализация

        public string DebugMessage { get; set; }
        public OperationResult OpResult { get; set; }

        #endregion
    }
}
