/*
 * A plain field record describing a champion taking part in a raid, whose equality is defined by
 * Class and Type only.
 */
using System;

namespace SollaRix.Client.Mechanics.Raid.Champions
{
    public sealed class RaidChampionDescription : IEquatable<RaidChampionDescription>
    {
        public string Class;
        public string Type;
        public bool Used;
        public bool Dead;
        public int TavernId;
        public int ChampionCatalogId;
        public int CurrentChampionHealth;
        public float EnergyBurnSpeed;

        #region IEquatable<RaidChampionDescription>

        /// <summary>
        /// Descriptions with the same class and type compare equal even if their TavernId or health
        /// differ. Equals(object) and GetHashCode are not overridden, so hash-based collections
        /// still compare by reference.
        /// </summary>
        public bool Equals(RaidChampionDescription other)
        {
            return this.Class == other.Class && this.Type == other.Type;
        }

        #endregion
    }
}
