/*
 * Groups the commands issued on one frame number; each element is written through the base type,
 * so its ProtoInclude tag restores the concrete command subtype.
 */
using ProtoBuf;
using System;
using SollaRix.Services.Containers.Raid.Replay.Commands;
using SollaRix.Services.Enums.Network;
using SollaRix.Services.Interfaces;

/// <summary>
///  Контейнер, содержащие команды в кадре битвы
/// </summary>
namespace SollaRix.Services.Containers.Raid.Replay
{
    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
	public sealed class ReplayCommandsFrameContainer : IContainer
    {
        public int Frame { get; set; }

        /// <summary>
        /// Implicit tags here follow name order: Commands 1, DebugMessage 2, Frame 3, OpResult 4.
        /// </summary>
        public ReplayRaidCommandContainerBase[] Commands;

        #region IContainer реализация

        public string DebugMessage { get; set; }
        public OperationResult OpResult { get; set; }

        #endregion
    }
}
