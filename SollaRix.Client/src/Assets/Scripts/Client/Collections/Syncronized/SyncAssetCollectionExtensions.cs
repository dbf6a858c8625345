/*
 * Returns a uniformly random SyncAsset from the collection. On an empty collection Range(0, 0)
 * returns 0 and the indexer throws.
 */
using SollaRix.Client.Collections.Syncronized;
using UnityEngine;

namespace Assets.Scripts.Client.Collections.Syncronized
{
    public static class SyncAssetCollectionExtensions
    {
        public static SyncAsset Random(this SyncAssetCollection collection)
        {
            var index = UnityEngine.Random.Range(0, collection.Count);
            return collection[index];
        }    
    }

}
