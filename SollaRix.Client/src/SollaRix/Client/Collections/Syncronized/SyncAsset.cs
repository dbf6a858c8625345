/*
 * Holds a named asset and lazily loads its runner and city prefabs through an IPrefabProvider.
 * Each prefab is cached separately. Handlers registered on AssetsManager clear these caches so the
 * next read reloads through the provider.
 */
using System;
using SollaRix.Client.Collections.Syncronized.Providers;
using UnityEngine;

namespace SollaRix.Client.Collections.Syncronized
{
    /// <summary>
    /// Синхроннизированный ассет определяющий:
    /// Geometry префаб.
    /// </summary>
    [Serializable]
    public sealed class SyncAsset
    {
        public string Type;

		private readonly IPrefabProvider _provider;
		
		private GameObject _runnerPrefab;
        private GameObject _cityPrefab;
        
		/// <summary>
		/// Leaves _provider null and registers no handlers. A getter read then throws unless that
		/// prefab was assigned through its setter first.
		/// </summary>
		public SyncAsset()
		{
		}

        public SyncAsset(string type, IPrefabProvider provider)
        {
            Type = type;
            _provider = provider;
            
            // Raising these AssetsManager callbacks nulls the matching cached prefab.
            AssetsManager.EraseRunnerLinks += this.OnEraseRunnerLinks;
            AssetsManager.EraseCitybuilderLinks += this.OnEraseCitybuilderLinks;
        }

        public GameObject RunnerPrefab
        {
            // A null result is not cached, so every later read asks the provider again until a
            // prefab is found.
            get { return _runnerPrefab ?? (_runnerPrefab = _provider.GetPrefab(Type, PrefabMode.Runner)); }
            set { _runnerPrefab = value; }
        }

        public GameObject CityPrefab
        {
            get { return _cityPrefab ?? (_cityPrefab = _provider.GetPrefab(Type, PrefabMode.CityBuilder)); }
            set { _cityPrefab = value; }
        }
        
        private void OnEraseRunnerLinks()
        {
            this._runnerPrefab = null;
        }
        
        private void OnEraseCitybuilderLinks()
        {
            this._cityPrefab = null;
        }
    }
}
