/*
 * Protobuf-net message types that return arrays of player champion and champion building entries,
 * each with a debug message and an operation result.
 */
using System;
using ProtoBuf;
using SollaRix.Services.Enums.Network;
using SollaRix.Services.Interfaces;


namespace SollaRix.Services.Containers.Champions
{
    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class PlayerChampionsBuildingsContainer : IContainer
    {
        /// <summary>
        /// ImplicitFields.AllPublic numbers fields by the alphabetical order of public member
        /// names, so renaming or adding a property shifts the tags on the wire.
        /// </summary>
        public PlayerChampionBuildingContainer[] TbChars { get; set; }
        public string DebugMessage { get; set; }
        public OperationResult OpResult { get; set; }
    }

    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public sealed class PlayerChampionsContainer : IContainer
    {
        public PlayerChampionContainer[] Champions { get; set; }
        public string DebugMessage { get; set; }
        public OperationResult OpResult { get; set; }
    }
}
