/*
 * Replay command subtype carrying a champion type string and a start-run flag, sent as include tag
 * 13 of the command base.
 */
using System;
using ProtoBuf;
using SollaRix.Services.Containers.Raid.Replay.Commands;

/// <summary>
/// Команда смены чемпиона
/// </summary>
namespace SollaRix.Services.Containers.Raid.Replay.Commands
{
    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public sealed class ReplayRaidChangeChampionCommandContainer : ReplayRaidCommandContainerBase
    {
        /// <summary>
        /// These are public fields, not properties, and AllPublic serializes them all the same.
        /// </summary>
        public string ChampionType;
        public bool StartRun;
    }
}
