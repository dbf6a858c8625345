/*
 * Describes storage robbery limits per town hall level: one entry type, and a list type that wraps
 * an array of entries with the usual debug message and operation result.
 */
namespace SollaRix.Services.Containers.References.Raid
{
    using System;
	using Interfaces;
	using ProtoBuf;

    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public sealed class StorageRobberyLimitEntryContainer : IContainer
    {
        public int TownHallLevel { get; set; }
        public float AmountMul { get; set; }
        public int MaxResourceCount { get; set; }
        public string DebugMessage { get; set; }
        public Enums.Network.OperationResult OpResult { get; set; }
    }

    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public sealed class StorageRobberyLimitListContainer : IContainer
    {	
        /// <summary>
        /// This public field is still picked up by ImplicitFields.AllPublic; a null or empty array
        /// writes no protobuf data, so a reader cannot tell the two apart.
        /// </summary>
        public StorageRobberyLimitEntryContainer[] Entries;
        public string DebugMessage { get; set; }        
        public Enums.Network.OperationResult OpResult { get; set; }
	}
}
