/*
 * Defines the contract shared by ultimate-ability containers: each reports its UltimateType and a
 * cooldown as a TimeSpan, and both are kept out of protobuf serialization.
 */
using System;
using SollaRix.Services.Interfaces;
using ProtoBuf;

namespace SollaRix.Services.Containers.Ultimates
{
	[ProtoContractAttribute(ImplicitFields = ImplicitFields.AllPublic)]
    public interface IUltimateDataContainer: IContainer
    {
	    [ProtoIgnore]
	    UltimateType UltimateType { get; }

        [ProtoIgnore]
        TimeSpan CooldownTime { get; }
    }

    public enum UltimateType
    {
        /// <summary>
        /// Numbering starts at 1, so a default 0 names no ultimate.
        /// </summary>
        Bomb = 1,
        Dash = 2,
        DestructiveLeap = 3,
        DisruptingRoar = 4,
        Flight = 5,
        Invisibility = 6,
        Rage = 7,
        ShieldBlock = 8,
        ShieldRush = 9,
        SnowBall = 10,
        TimeDilation = 11
    }
}
