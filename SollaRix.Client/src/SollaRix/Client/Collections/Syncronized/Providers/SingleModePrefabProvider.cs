/*
 * Prefab provider for catalogs with a single path per name that serve one fixed mode. It loads the
 * entry's path from Resources for any requested mode.
 */
using System;
using SollaRix.Client.Collections.Catalogs;
using System.Collections.Generic;
using UnityEngine;

namespace SollaRix.Client.Collections.Syncronized.Providers
{
    [Obsolete("Все коллекции ассетов должны быть парными")]
    public sealed class SingleModePrefabProvider : IPrefabProvider
    {
        private readonly string _prefabClass;
        private readonly PrefabMode _mode;
        private readonly Dictionary<string, AssetCatalogEntry> _entries;

        /// <summary>
        /// No null check: a null list throws NullReferenceException at entries.Count. Duplicate
        /// names keep the last entry.
        /// </summary>
        public SingleModePrefabProvider(IList<AssetCatalogEntry> entries, PrefabMode mode, string prefabClass = "")
        {
            _prefabClass = prefabClass;
            _mode = mode;

            _entries = new Dictionary<string, AssetCatalogEntry>(entries.Count);
            for (int i = 0, count = entries.Count; i < count; i++)
            {
                var entry = entries[i];
                _entries[entry.Name] = entry;
            }
        }

        GameObject IPrefabProvider.GetPrefab(string type, PrefabMode mode)
        {
            // A mode mismatch only logs. The same Path is still loaded, so both modes get the same
            // prefab.
            if (mode != _mode)
            {
                Debug.LogError(String.Format("{0} prefabs are implemented for {1} only!", _prefabClass, _mode));
            }
            AssetCatalogEntry entry;
            return _entries.TryGetValue(type, out entry)
                ? Resources.Load<GameObject>(entry.Path)
                : null;
        }
    }
}
