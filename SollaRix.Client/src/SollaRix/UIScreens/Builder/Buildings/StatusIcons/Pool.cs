/*
 * Reuses Unity objects: Push queues an asset, and Pull returns the oldest queued one or, when the
 * queue is empty, instantiates a new copy of the original.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

namespace SollaRix.UIScreens.Builder.Buildings.StatusIcons
{
    public sealed class Pool<TAsset> where TAsset : UnityEngine.Object
    {
        private readonly TAsset _original;
        private readonly Queue<TAsset> _assets = new Queue<TAsset>();

        public Pool(TAsset original)
        {
            _original = original;
        }

        /// <summary>
        /// Drops the queued references without destroying the objects.
        /// </summary>
        public void Clear()
        {
            _assets.Clear();
        }

        public void Push(TAsset asset)
        {
            _assets.Enqueue(asset);
        }

        public TAsset Pull()
        {
            if (_assets.Count > 0) return _assets.Dequeue();
            return (TAsset)UnityEngine.Object.Instantiate(_original);
        }
    }
}
