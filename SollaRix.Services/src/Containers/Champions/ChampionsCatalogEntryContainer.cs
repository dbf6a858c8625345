using System;
using ProtoBuf;
using SollaRix.Services.Enums.Network;
using SollaRix.Services.Interfaces;

namespace SollaRix.Services.Containers.Champions
{
    /// <summary>
    /// One champion of the catalog. Tags follow the alphabetical order of the public members.
    /// </summary>
    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public sealed class ChampionsCatalogEntryContainer : IContainer
    {
        /// <summary>
        /// Example: a new member named Attack would take tag 1 and move BigIcon and every later
        /// member up by one. Data written before the change would then be read into the wrong
        /// members.
        /// </summary>
        public string BigIcon { get; set; }
        public string Class { get; set; }
        public string DebugMessage { get; set; }
        public string Description { get; set; }
        public float Energy { get; set; }
        public float EnergyBurnSpeed { get; set; }
        public float EnergyRestoreSpeed { get; set; }
        public GameResources GraveLoot { get; set; }
        public float Health { get; set; }
        public string Icon { get; set; }
        public int Id { get; set; }
        public int Level { get; set; }
        public float MinEnergyToRaid { get; set; }
        public string Name { get; set; }
        public int NextId { get; set; }
        public OperationResult OpResult { get; set; }
        public float PreparationPrice { get; set; }
        public TimeSpan PreparationTime { get; set; }
        public string Type { get; set; }
        public int UltimateId { get; set; }
        public float UpgradePrice { get; set; }
        public TimeSpan UpgradeTime { get; set; }
    }
}
