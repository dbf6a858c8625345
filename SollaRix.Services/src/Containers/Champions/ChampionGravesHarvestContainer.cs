/*
 * Carries the ids of the graves to collect, plus the usual debug message and operation result.
 */
using System;
using ProtoBuf;
using SollaRix.Services.Enums.Network;
using SollaRix.Services.Interfaces;

namespace SollaRix.Services.Containers.Champions
{
    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllFields)]
    public sealed class ChampionGravesHarvestContainer : IContainer
    {
        /// <summary>
        /// With AllFields, protobuf-net serializes this field under the field's own name rather
        /// than the property's.
        /// </summary>
        private int[] _collectTbIds;

        public int[] CollectGravesIds
        {
            get => _collectTbIds;
            set => _collectTbIds = value;
        }
        
        public string DebugMessage { get; set; }
        public OperationResult OpResult { get; set; }
    }
}
