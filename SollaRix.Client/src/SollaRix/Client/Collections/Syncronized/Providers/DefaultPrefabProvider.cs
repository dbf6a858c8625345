/*
 * Resolves a prefab by name and mode from catalog pairs. It picks CityPath or RunPath and loads
 * the prefab from Resources on every call. SyncAsset caches the result.
 */
using System;
using SollaRix.Client.Collections.Catalogs;
using System.Collections.Generic;
using UnityEngine;

namespace SollaRix.Client.Collections.Syncronized.Providers
{
    public sealed class DefaultPrefabProvider : IPrefabProvider
    {
        private readonly Dictionary<string, AssetCatalogPair> _pairs;

        public DefaultPrefabProvider(IList<AssetCatalogPair> pairs)
        {
            if (pairs == null)
                throw new ArgumentNullException("pairs");

            _pairs = new Dictionary<string, AssetCatalogPair>(pairs.Count);
            for (int i = 0, count = pairs.Count; i < count; i++)
            {
                var pair = pairs[i];
                // The indexer assignment lets a later duplicate name replace an earlier one
                // instead of throwing. A null Name throws.
                _pairs[pair.Name] = pair;
            }
        }

        GameObject IPrefabProvider.GetPrefab(string type, PrefabMode mode)
        {
            AssetCatalogPair pair;
            // Unknown names return null without logging.
            if (_pairs.TryGetValue(type, out pair))
            {

                string path;
                switch (mode)
                {
                    case PrefabMode.CityBuilder:
                        path = pair.CityPath;
                        break;
                    case PrefabMode.Runner:
                        path = pair.RunPath;
                        break;
                    default:
                        // Any mode other than CityBuilder or Runner is logged and gives null.
                        Debug.LogError(String.Format("Prefab mode {0} is not implemented!", mode));
                        return null;
                }

                return Resources.Load<GameObject>(path);
            }

            return null;
        }
    }
}
