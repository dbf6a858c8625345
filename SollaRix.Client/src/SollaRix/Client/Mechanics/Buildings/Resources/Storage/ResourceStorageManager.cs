/*
 * Keeps the list of resource storage buildings in the player's city current and has each one
 * reload its state whenever buildings data, player data, the map or edit mode changes. Storages
 * enter the list through Manage, either called directly or when an edit places a new object
 * carrying a storage component, and leave it through Remove or Clear. Harvest moves a producer's
 * stock into free storage capacity, capped by what fits, and reports it to the server. The
 * event-driven reloads only happen after Start. Stop detaches those handlers and drops the
 * singleton, so the next Instance access builds a fresh, empty manager.
 */
using System;
using System.Collections.Generic;
using SollaRix.Client.CityBuilder;
using SollaRix.Client.CityBuilder.Controllers;
using SollaRix.Client.CityBuilder.Controllers.Edit.Tracing;
using SollaRix.Client.Extensions;
using SollaRix.Client.GameMap;
using SollaRix.Client.GameMap.MapLoaders.PlayerCastle;
using SollaRix.Client.Mechanics.Buildings.Resources.Production;
using SollaRix.Client.Network;
using SollaRix.Client.Network.Scenarios;
using SollaRix.Services.Enums;
using UnityEngine;

namespace SollaRix.Client.Mechanics.Buildings.Resources.Storage
{
    public sealed class ResourceStorageManager:IGameLogicActivity
    {
        /// <summary>
        /// Created eagerly; after Stop sets it to null, Instance rebuilds it lazily on the next
        /// access.
        /// </summary>
        private static ResourceStorageManager _instance = new ResourceStorageManager();
        /// <summary>
        /// Хранилища в городе...
        /// </summary>
        public readonly List<ResourceStorageBuildingComponent> Storages = new List<ResourceStorageBuildingComponent>();

        private ResourceStorageManager()
        {
        }

        /// <summary>
        /// Raised with the whole list rather than the changed item, after Manage adds a new storage
        /// and after each buildings data update; Remove and Clear do not raise it.
        /// </summary>
        public event Action<IEnumerable<ResourceStorageBuildingComponent>> StoragesUpdated;

        void IGameLogicActivity.Start()
        {
            // Each handler added here is removed in Stop from the same event, so the two lists of
            // subscriptions must be kept in step.
            PlayerIdentityScenario.Instance.PlayerUpdate += OnPlayerUpdate;
            EditController.Instance.ProcessEditAction += OnProcessEditAction;
            EditController.Instance.Deactivated += EditOnDeactivated;
            CityBuilderController.Instance.PlayerMapLoadComplete += OnPlayerMapLoadComplete;
            BuildingsManager.Instance.DataUpdated += OnBuildingsDataUpdated;
        }

        void IGameLogicActivity.Update()
        {
        }

        void IGameLogicActivity.Stop()
        {
            // The list is cleared as well, so code still holding this object sees no storages,
            // while Instance afterwards returns a new manager.
            _instance = null;
            Storages.Clear();
            PlayerIdentityScenario.Instance.PlayerUpdate -= OnPlayerUpdate;
            EditController.Instance.ProcessEditAction -= OnProcessEditAction;
            EditController.Instance.Deactivated -= EditOnDeactivated;
            CityBuilderController.Instance.PlayerMapLoadComplete -= OnPlayerMapLoadComplete;
            BuildingsManager.Instance.DataUpdated -= OnBuildingsDataUpdated;
        }

        /// <summary>
        /// Экземпляр.
        /// </summary>
        public static ResourceStorageManager Instance { get { return _instance ?? (_instance = new ResourceStorageManager()); } }
        /// <summary>
        /// Учёт хранилища.
        /// </summary>
        /// <param name="storage"></param>
        public void Manage(ResourceStorageBuildingComponent storage)
        {
            // A null storage is logged and ignored rather than added.
            if (storage == null)
            {
                Debug.LogError("Manage null storage");
                return;
            }
            // Adding is idempotent: a storage already listed causes no second entry and no event.
            if (!Storages.Contains(storage))
            {
                Storages.Add(storage);
                StoragesUpdated.SafeInvoke(Storages);
            }
        }
        /// <summary>
        /// Сняить с учёта...
        /// </summary>
        /// <param name="storage"></param>
        public void Remove(ResourceStorageBuildingComponent storage)
        {
            if (storage != null)
            {
                Storages.Remove(storage);
            }
        }

        /// <summary>
        /// Сбросить учёт.
        /// </summary>
        public void Clear()
        {
            // Each pass removes exactly one entry, so the loop ends once the list is empty; taking
            // the last item keeps removal at the end of the list.
            while (Storages.Count > 0)
            {
                ResourceStorageBuildingComponent storage = Storages[Storages.Count-1];
                if (storage != null)
                {
                    Remove(storage);
                }
                else
                {
                    // Remove skips null, so a null entry has to be dropped by index here or the
                    // loop would never shrink the list.
                    Storages.RemoveAt(Storages.Count - 1);
                }
            }
        }
        /// <summary>
        /// Сбор сырья из шахты.
        /// </summary>
        /// <param name="producer"></param>
        /// <returns></returns>
        public int Harvest(ResourceProductionBuildingComponent producer)
        {
            // Free space for this resource type comes from the building process scenario, not from
            // the Storages list.
            var freeCapacity = BuildingProcessScenario.Instance.GetFreeCapacity((ResourceTypes)producer.ResourceType);
            // The amount taken is the smaller of free space and the producer's stock: free 30 with
            // stock 50 gives 30, free 80 with stock 50 gives 50.
            var cap = freeCapacity >= producer.ResourceAmount ? producer.ResourceAmount : freeCapacity;

            // With no room or an empty producer nothing changes, nothing is sent to the server and
            // 0 is returned.
            if (cap <= 0) return 0;

            // Local state changes first (producer stock, storage contents, player bill, cell
            // engagement), then the server is told by ids, and the harvested amount goes back to
            // the caller.
            producer.Harvest(cap);
            BuildingProcessScenario.Instance.DispenceResources((ResourceTypes)producer.ResourceType, cap);
            PlayerIdentityScenario.Instance.UpdatePlayerBill();
            ResourceProductionManager.Instance.EngageCells(PlayerMapLoader.Instance.MapContainer,false,false);
            NetworkLogic.Instance.Buildings.HarvestMine(producer.ServerId, producer.ClientId);

            return cap;
        }

        private void LoadActualState()
        {
            foreach (var storage in Storages)
            {
                storage.LoadActualState();
            }
        }

        private void OnBuildingsDataUpdated()
        {
            LoadActualState();
            StoragesUpdated.SafeInvoke(Storages);
        }

        private void EditOnDeactivated(EditController editController, bool b)
        {
            LoadActualState();
        }

        private void OnProcessEditAction(EditActionBase editActionBase)
        {
            // Only actions that place a new object can bring a storage into the city; other edit
            // actions are ignored here.
            var pushAction = editActionBase as NewObject;
            if (pushAction == null) return;

            var storage = pushAction.TileComponent.GetComponent<ResourceStorageBuildingComponent>();
            // The storage component may sit on the placed tile itself or on one of its children.
            if (storage == null) storage = pushAction.TileComponent.GetComponentInChildren<ResourceStorageBuildingComponent>();
            if (storage != null)
            {
                Manage(storage);
                LoadActualState();
            }
        }

        private void OnPlayerUpdate(Services.Containers.Credentials.PlayerContainer playerContainer)
        {
            // A null player update is logged and does not trigger a reload.
            if (playerContainer == null)
            {
                Debug.LogError("playerContainer is null");
                return;
            }
            LoadActualState();
        }

        private void OnPlayerMapLoadComplete()
        {
            LoadActualState();
        }
    }
}
