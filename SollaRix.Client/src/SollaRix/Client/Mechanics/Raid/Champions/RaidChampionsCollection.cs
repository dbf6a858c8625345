using System.Collections;
using System.Collections.Generic;

namespace SollaRix.Client.Mechanics.Raid.Champions
{
    /// <summary>
    /// The champions taken on a raid, in palette order.
    /// </summary>
    public sealed class RaidChampionsCollection : IEnumerable<RaidChampionDescription>
    {
        private readonly List<RaidChampionDescription> _champions = new List<RaidChampionDescription>();

        public int Count
        {
            get { return _champions.Count; }
        }

        /// <summary>
        /// Null for an index outside the collection.
        /// </summary>
        public RaidChampionDescription this[int index]
        {
            get { return index >= 0 && index < _champions.Count ? _champions[index] : null; }
        }

        public bool AnyChampionAlive
        {
            get { return _champions.Exists(c => !c.Dead); }
        }

        public void Add(RaidChampionDescription description)
        {
            _champions.Add(description);
        }

        /// <summary>
        /// The class of the champion at the index, or an empty string when there is none.
        /// </summary>
        public string GetClass(int index)
        {
            RaidChampionDescription description = this[index];
            return description != null ? description.Class : string.Empty;
        }

        public RaidChampionDescription GetDescriptionByClass(string championClass)
        {
            return _champions.Find(c => c.Class == championClass);
        }

        /// <summary>
        /// The first champion, in palette order, that is not dead; null when all are.
        /// </summary>
        public RaidChampionDescription GetNextAliveChampion()
        {
            return _champions.Find(c => !c.Dead);
        }

        /// <summary>
        /// A class not in the collection counts as dead.
        /// </summary>
        public bool IsDead(string championClass)
        {
            RaidChampionDescription description = GetDescriptionByClass(championClass);
            return description == null || description.Dead;
        }

        /// <summary>
        /// An index outside the collection counts as dead.
        /// </summary>
        public bool IsDead(int index)
        {
            RaidChampionDescription description = this[index];
            return description == null || description.Dead;
        }

        public int[] GetUsedChampionsCatalogIdentifiers()
        {
            return _champions.FindAll(c => c.Used).ConvertAll(c => c.ChampionCatalogId).ToArray();
        }

        public IEnumerator<RaidChampionDescription> GetEnumerator()
        {
            return _champions.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
