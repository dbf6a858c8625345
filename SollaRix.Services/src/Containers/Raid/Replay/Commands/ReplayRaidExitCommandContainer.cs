/*
 * Replay command subtype with no payload of its own; its include tag 11 on the base is the whole
 * message.
 */
using System;
using ProtoBuf;

/// <summary>
/// Команда завершения сражения
/// </summary>
namespace SollaRix.Services.Containers.Raid.Replay.Commands
{
    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public sealed class ReplayRaidExitCommandContainer : ReplayRaidCommandContainerBase
    {
    }
}
