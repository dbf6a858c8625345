using UnityEngine;

namespace SollaRix.Client.Collections.Syncronized.Providers
{
    /// <summary>
    /// Loads the prefab of an asset type for a prefab mode; null when there is none.
    /// </summary>
    public interface IPrefabProvider
    {
        GameObject GetPrefab(string type, PrefabMode mode);
    }
}
