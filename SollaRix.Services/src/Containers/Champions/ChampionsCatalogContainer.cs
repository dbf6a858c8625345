/*
 * Bundles two catalogs in one message: the champion entries and the ultimate data entries. Each
 * array sits in a private field that AllFields serializes, and each is exposed through a plain
 * property.
 */
using System;
using ProtoBuf;
using SollaRix.Services.Containers.Ultimates;
using SollaRix.Services.Enums.Network;
using SollaRix.Services.Interfaces;

namespace SollaRix.Services.Containers.Champions
{
    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllFields)]
    public sealed class ChampionsCatalogContainer : IContainer
    {
        private ChampionsCatalogEntryContainer[] _entries;
        /// <summary>
        /// Not tied to Entries; the ultimate array can be sent or left null on its own.
        /// </summary>
        private UltimatesDataCatalogEntryContainer[] _ultimateEntries;

        public ChampionsCatalogEntryContainer[] Entries
        {
            get => _entries;
            set => _entries = value;
        }

        public UltimatesDataCatalogEntryContainer[] UltimateEntries
        {
            get => _ultimateEntries;
            set => _ultimateEntries = value;
        }
        
        public string DebugMessage { get; set; }
        public OperationResult OpResult { get; set; }
    }
}
