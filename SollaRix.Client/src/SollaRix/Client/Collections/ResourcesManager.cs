using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;

namespace SollaRix.Client.Collections
{
    /// <summary>
    /// Как нужно использовать данный класс:
    /// 1. При переходе между сценами new ResourcesManager - старый должен вызвать Dispose/UnloadAll.
    /// 2. На каждый уникальный путь новый объект никогда не создаётся. Сохранять путь строкой или сохранять объект.
    /// 3. Загружаем только предварительно сконвертированные данные.
    /// 4. В главном меню и перед стартом локации вызывать сборщик мусора (unity - GC.Collect()).
    /// 5. Ни в коем случае не использовать Resources.Load/UnloadUnusedAssets.
    /// </summary>
    public sealed class ResourcesManager<TAsset> : IDisposable
        where TAsset : UnityEngine.Object
    {
        private readonly Dictionary<string, TAsset> _assets = new Dictionary<string, TAsset>();

        /// <summary>
        /// Explicit implementation, so it is reached only through an IDisposable reference or a
        /// using block.
        /// </summary>
        void IDisposable.Dispose()
        {
            UnloadAll();
        }

        /// <summary>
        /// Caches by path, including a null result. A missing asset is looked up once and then
        /// returned as null from the cache.
        /// </summary>
        public TAsset Load(string path)
        {
            TAsset asset;
            if (_assets.TryGetValue(path, out asset))
                return asset;

            asset = Resources.Load<TAsset>(path);
            _assets[path] = asset;

            return asset;
        }

        public void Unload(string path)
        {
            TAsset asset;
            if (_assets.TryGetValue(path, out asset))
                Unload(asset);
        }

        public void Unload(UnityEngine.Object asset)
        {
			// Unity's overloaded inequality also treats destroyed objects as null, so they are
			// skipped.
			if (asset != null)
				Resources.UnloadAsset(asset);
        }

        public void UnloadAll()
        {
            // Goes through Unload, so null entries from failed loads are skipped.
            var assets = _assets.Values.ToArray();
            for (int i = 0, count = assets.Length; i < count; i++)
            {
                var asset = assets[i];
                Unload(asset);
            }
        }
    }
}
