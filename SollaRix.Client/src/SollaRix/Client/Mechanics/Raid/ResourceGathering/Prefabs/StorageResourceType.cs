namespace SollaRix.Client.Mechanics.Raid.ResourceGathering.Prefabs
{
    /// <summary>
    /// The loot lying on a storage building; Star is the town hall's, which holds both resources.
    /// </summary>
    public enum StorageResourceType
    {
        Unknown,
        Star,
        Gold,
        Mana
    }
}
