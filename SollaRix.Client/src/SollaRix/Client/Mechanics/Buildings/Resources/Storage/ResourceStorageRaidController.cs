/*
 * Links a storage building to raids: the component adds itself to RaidController's list of
 * storages on Awake and removes itself on OnDestroy. Start copies its public fields into a
 * ResourceBuildingInfo snapshot. When a collider carrying a UnitController enters the trigger, it
 * passes that snapshot to ChampionEntered, unless the snapshot is marked visited.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using SollaRix.Client.Extensions;
using SollaRix.Client.Mechanics.Raid;


namespace SollaRix.Client.Mechanics.Buildings.Resources.Storage
{
    [RequireComponent(typeof (BoxCollider))]
    public sealed class ResourceStorageRaidController : MonoBehaviour
    {
        public StorageTypes StorageType;

        public int ClientId;

        public int CatalogId;

        private ResourceBuildingInfo _buildingInfo;
        
        /// <summary>
        /// The default handler only logs the building name and storage type. Plain assignment
        /// replaces it, while += keeps the logging.
        /// </summary>
        public Action<ResourceBuildingInfo> ChampionEntered = (s) =>
            {
                Debug.LogWarning(s.BuildingName + " " + s.StorageType );
            };
        
        public readonly IList<ResourceAmount> Resources = new List<ResourceAmount>();
        
        
        private void Awake()
        {
            RaidController.Instance.ResourceStorageRaidControllers.Add(this);
        }

        void Start ()
        {
            // Resources is copied into a new list here, so entries added to Resources after Start
            // are not in the snapshot passed to ChampionEntered.
            _buildingInfo = new ResourceBuildingInfo
                                {
                                    BuildingName=name,
                                    StorageType = StorageType,
                                    Resources = new List<ResourceAmount>(Resources),
                                    ClientId =  ClientId,
                                    CatalogId = CatalogId,
                                };
        }

        void OnDestroy()
        {
            RaidController.Instance.ResourceStorageRaidControllers.Remove(this);
        }

		void OnTriggerEnter(Collider enteredCollider)
		{
		    var c = enteredCollider.GetComponent<UnitController>();

		    // _buildingInfo is set only in Start, so this depends on Start having run before the
		    // first trigger. IsVisited is never set in this class, so the check filters only what
		    // other code marks.
		    if (c  != null && !_buildingInfo.IsVisited)
            {
                ChampionEntered.SafeInvoke(_buildingInfo);
            }
		}
        
        public enum StorageTypes
        {
            Main, Elexir, Gold
        }
    
        public sealed class ResourceBuildingInfo
        {
            public String BuildingName;
            public StorageTypes StorageType;
            public bool IsVisited;
            public IList<ResourceAmount> Resources;

            public int ClientId;

            public int CatalogId;
        }
    }
}
