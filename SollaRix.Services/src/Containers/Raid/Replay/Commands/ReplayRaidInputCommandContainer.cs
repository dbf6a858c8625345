/*
 * Replay command subtype holding one integer command type, encoded under include tag 12 of the
 * command base.
 */
using System;
using ProtoBuf;
using SollaRix.Services.Containers.Raid.Replay.Commands;

/// <summary>
/// Команда захвата-отпускания экрана
/// </summary>
namespace SollaRix.Services.Containers.Raid.Replay.Commands
{
    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public sealed class ReplayRaidInputCommandContainer : ReplayRaidCommandContainerBase
    {
        /// <summary>
        /// A raw int, so no range of values is checked here.
        /// </summary>
        public int CommandType;
    }
}
