/*
 * Wraps each catalog pair in a SyncAsset, in list order. All the assets share one
 * DefaultPrefabProvider built from the same list.
 */
using System.Collections.Generic;
using SollaRix.Client.Collections.Catalogs;

namespace SollaRix.Client.Collections.Syncronized.Providers.Assets
{
    public sealed class PairedCatalogAssetsProvider : IAssetsProvider
    {
        private readonly SyncAsset[] _assets;

        public PairedCatalogAssetsProvider(IList<AssetCatalogPair> pairs)
        {
            // A null list throws ArgumentNullException here, from the provider constructor, before
            // pairs.Count is read.
            var provider = new DefaultPrefabProvider(pairs);

            _assets = new SyncAsset[pairs.Count];
            for (int i = 0, count = pairs.Count; i < count; i++)
            {
                _assets[i] = new SyncAsset(pairs[i].Name, provider);
            }
        }

        SyncAsset[] IAssetsProvider.Assets
        {
            get { return _assets; }
        }
    }
}
