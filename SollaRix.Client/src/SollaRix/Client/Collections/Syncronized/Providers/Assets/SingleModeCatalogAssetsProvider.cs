/*
 * Wraps each single-path catalog entry in a SyncAsset backed by one shared
 * SingleModePrefabProvider. That provider serves every asset for one fixed PrefabMode only.
 */
using System;
using System.Collections.Generic;
using SollaRix.Client.Collections.Catalogs;

namespace SollaRix.Client.Collections.Syncronized.Providers.Assets
{
	[Obsolete("Все коллекции ресурсов должны стать парными!")]
    public sealed class SingleModeCatalogAssetsProvider : IAssetsProvider
    {
        private readonly SyncAsset[] _assets;

        public SingleModeCatalogAssetsProvider(IList<AssetCatalogEntry> entries, PrefabMode mode, string prefabClass)
        {
            // Mode and prefabClass apply to all assets. prefabClass only labels error messages
            // when the other mode is requested.
            var provider = new SingleModePrefabProvider(entries, mode, prefabClass);

            _assets = new SyncAsset[entries.Count];
            for (int i = 0, count = entries.Count; i < count; i++)
            {
                // Each entry yields its own SyncAsset even when names repeat, although the shared
                // provider keeps only the last entry per name.
                _assets[i] = new SyncAsset(entries[i].Name, provider);
            }
        }

        SyncAsset[] IAssetsProvider.Assets
        {
            get { return _assets; }
        }
    }
}
