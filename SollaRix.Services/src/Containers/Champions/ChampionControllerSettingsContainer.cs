/*
 * Settings for the champion controller: health split into chunks of a fixed capacity, the
 * invincibility duration, movement speeds and acceleration, an ultimate id, a base level offset,
 * and an array of catalog entries.
 */
using System;
using ProtoBuf;
using SollaRix.Services.Enums.Network;
using SollaRix.Services.Interfaces;

namespace SollaRix.Services.Containers.Champions
{
    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllFields)]
    public sealed class ChampionControllerSettingsContainer : IContainer
    {
        public int HealthChunks;
        public int HealthChunkCapacity;
        
        // Invincibility settings

        public float InvincibilityDuration;

        // Movement settings

        public float CommonSpeed;
        public float MaxSpeed;
        public float Acceleration;
        
        public string UltimateId;

        public float BaseLevelOffset;

        /// <summary>
        /// ImplicitFields.AllFields serializes this private field; the Entries property only reads
        /// and writes it, so the array is not stored twice.
        /// </summary>
        private ChampionsCatalogEntryContainer[] _entries;

        public ChampionsCatalogEntryContainer[] Entries
        {
            get => _entries;
            set => _entries = value;
        }
        
        public string DebugMessage { get; set; }
        public OperationResult OpResult { get; set; }
    }
}
