/*
 * Read-only list of SyncAssets copied from an IAssetsProvider. It supports lookup by index or by
 * Type name, enumeration, and key listing.
 */
using System.Collections.Generic;
using SollaRix.Client.Collections.Syncronized.Providers.Assets;

namespace SollaRix.Client.Collections.Syncronized
{
    public sealed class SyncAssetCollection : IEnumerable<SyncAsset>
    {
	    private readonly List<SyncAsset> _assets;

	    private SyncAssetCollection(List<SyncAsset> assets)
	    {
		    _assets = assets;
	    }

	    /// <summary>
	    /// Copies the provider's array into a new list, so later changes to that array do not
	    /// affect this collection. A null array throws.
	    /// </summary>
	    public SyncAssetCollection(IAssetsProvider provider)
            : this(new List<SyncAsset>(provider.Assets))
        {
        }

        IEnumerator<SyncAsset> IEnumerable<SyncAsset>.GetEnumerator()
        {
            return _assets.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return _assets.GetEnumerator();
        }

        public int Count
        {
            get { return _assets.Count; }
        }

        public SyncAsset First
        {
            // Null when the collection is empty, unlike the indexer, which throws.
            get { return Count > 0 ? _assets[0] : null; }
        }

        public bool Contains(string type)
        {
            return FindAsset(type, _assets) != null;
        }

        public SyncAsset this[int index]
        {
            // Throws ArgumentOutOfRangeException outside 0 to Count - 1.
            get { return _assets[index]; }
        }

        /// <summary>
        /// Возвращает ассет из коллекции.
        /// </summary>
        public SyncAsset GetItem(string type)
        {
            // Returns null when nothing matches.
            return FindAsset(type, _assets);
        }

        public string[] GetKeys()
        {
            var keys = new string[_assets.Count];
            for (int i = 0, count = _assets.Count; i < count; i++)
            {
                // Keys come back in list order, and duplicates are kept.
                keys[i] = _assets[i].Type;
            }

            return keys;
        }

        /// <summary>
        /// Linear search by case-sensitive string equality that returns the first match. A null
        /// type matches an asset whose Type is null.
        /// </summary>
        private static SyncAsset FindAsset(string type, IList<SyncAsset> list)
        {
            for (int i = 0, count = list.Count; i < count; i++)
            {
                var item = list[i];
                if (item.Type == type)
                    return item;
            }

            return null;
        }
    }
}
