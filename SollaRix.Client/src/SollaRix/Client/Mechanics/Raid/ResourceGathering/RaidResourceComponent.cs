using System;
using System.Collections.Generic;
using SollaRix.Client.Extensions;
using SollaRix.Services.Enums;
using UnityEngine;

namespace SollaRix.Client.Mechanics.Raid.ResourceGathering
{
    /// <summary>
    /// A pile of raid loot: the first champion to touch it collects its resources for the raid and
    /// the pile goes away.
    /// </summary>
    public sealed class RaidResourceComponent : MonoBehaviour
    {
        public event Action Collected;

        /// <summary>
        /// Set for the loot lying on a storage or the town hall, whose amounts are subject to the
        /// storage robbery limit; clear for loot sacks.
        /// </summary>
        public bool IsStorageResource;

        internal int OwnerClientId;

        private readonly Dictionary<ResourceTypes, int> _resources = new Dictionary<ResourceTypes, int>();
        private bool _collected;

        public IDictionary<ResourceTypes, int> Resources
        {
            get { return _resources; }
        }

        private void OnTriggerEnter(Collider enteredCollider)
        {
            if (_collected || enteredCollider.GetComponent<UnitController>() == null)
                return;

            _collected = true;

            foreach (KeyValuePair<ResourceTypes, int> resource in _resources)
            {
                if (IsStorageResource)
                    RaidController.Instance.CollectStorageResource(resource.Key, resource.Value, OwnerClientId);
                else
                    RaidController.Instance.CollectResource(resource.Key, resource.Value, OwnerClientId);
            }

            Collected.SafeInvoke();
            Destroy(gameObject);
        }
    }
}
