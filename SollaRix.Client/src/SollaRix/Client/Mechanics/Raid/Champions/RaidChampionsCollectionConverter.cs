namespace SollaRix.Client.Mechanics.Raid.Champions
{
    public static class RaidChampionsCollectionConverter
    {
        /// <summary>
        /// The catalog ids of every champion taken on the raid, in palette order.
        /// </summary>
        public static int[] GetAvailableChampions(RaidChampionsCollection collection)
        {
            var ids = new int[collection.Count];
            for (int i = 0; i < ids.Length; i++)
            {
                ids[i] = collection[i].ChampionCatalogId;
            }
            return ids;
        }
    }
}
