/*
 * Shows a "Full!" status icon over the player's resource storage buildings while gold or mana has
 * reached total capacity. It listens to map load and unload, edit mode, selection and player
 * updates. Each of these events either hides every icon through PushAll or reruns
 * OnStoragesUpdated over the current storages. Storage change events are subscribed only between
 * map load complete and map unload. Icons are taken from and returned to the pooled Icons
 * dictionary of the base class, and refreshes after a map load or a data update are deferred to
 * the end of the frame by a coroutine.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using SollaRix.Client.CityBuilder;
using SollaRix.Client.CityBuilder.Controllers;
using SollaRix.Client.GameMap;
using SollaRix.Client.GameMap.MapLoaders.PlayerCastle;
using SollaRix.Client.Mechanics.Buildings.Resources.Storage;
using SollaRix.Client.Network.Scenarios;
using SollaRix.Services.Containers.Credentials;
using SollaRix.Services.Enums;
using UnityEngine;
using Object = UnityEngine.Object;

namespace SollaRix.UIScreens.Builder.Buildings.StatusIcons.StatusControllers
{
    public sealed class UIStoragesStatusController : UIBuildingStatusIconsControllerBase
    {
        //--------------------------------------
        // Serialized Fields
        //--------------------------------------

        public string FullText = "Full!";
        /// <summary>
        /// GoldFullText and ElixirFullText can be set in the inspector, but the refresh code below
        /// puts FullText on every icon, the Town Hall's included. Gold and mana are told apart by
        /// the resource sprite, not by the text.
        /// </summary>
        public string GoldFullText = "Gold full!";
        public string ElixirFullText = "Elixir full!";


        //--------------------------------------
        // Methods
        //--------------------------------------

        private void OnEnable()
        {
            // Map load and unload decide whether storage change events are handled at all; the
            // storage subscription itself is added in OnPlayerMapLoadComplete, not here.
            CityBuilderController.Instance.PlayerMapLoadComplete += OnPlayerMapLoadComplete;
            CityBuilderController.Instance.PlayerMapUnload += OnPlayerMapUnload;

            EditController.Instance.Activated += EditOnActivated;
            EditController.Instance.Deactivated += EditOnDeactivated;

            ObjectsDragController.Instance.SelectedContainerChanged += OnSelectedContainerChanged;

            PlayerIdentityScenario.Instance.PlayerUpdate += InstanceOnPlayerUpdate;
        }

        private void OnDisable()
        {
            CityBuilderController.Instance.PlayerMapLoadComplete -= OnPlayerMapLoadComplete;
            CityBuilderController.Instance.PlayerMapUnload -= OnPlayerMapUnload;

            EditController.Instance.Activated -= EditOnActivated;
            EditController.Instance.Deactivated -= EditOnDeactivated;

            ObjectsDragController.Instance.SelectedContainerChanged -= OnSelectedContainerChanged;

            PlayerIdentityScenario.Instance.PlayerUpdate -= InstanceOnPlayerUpdate;

            BuildingsManager.Instance.DataUpdated -= OnDataUpdated;
            ResourceStorageManager.Instance.StoragesUpdated -= OnStoragesUpdated;

            // Returns every shown icon to the pool, so no icon stays anchored to a tile while this
            // controller is disabled.
            PushAll();
        }

        private void EditOnDeactivated(EditController editController, bool b)
        {
            // Leaving edit mode reruns the full refresh, which restores the icons that
            // EditOnActivated hid.
            OnStoragesUpdated(ResourceStorageManager.Instance.Storages);
        }

        private void EditOnActivated(EditController editController, MapContainer mapContainer)
        {
            // All icons stay hidden for as long as edit mode is active.
            PushAll();
        }

        private void OnSelectedContainerChanged(ObjectsDragController objectsDragController, TileComponent tileComponent)
        {
            // During edit mode the icons are already hidden, so a selection change must not bring
            // them back.
            if (!EditController.Instance.Active)
            {
                OnStoragesUpdated(ResourceStorageManager.Instance.Storages);
            }
        }

        private void OnDataUpdated()
        {
            if (CityBuilderController.Instance.IsPlayerMap)
            {
                // Only the player's own map shows these icons, and the refresh waits until the end
                // of the frame through AfterFrame.
                StartCoroutine(AfterFrame(ResourceStorageManager.Instance.Storages));
            }
        }

        private void OnPlayerMapLoadComplete()
        {
            // Subscribing here, paired with the unsubscribe in OnPlayerMapUnload, limits storage
            // change handling to the time a player map is loaded.
            ResourceStorageManager.Instance.StoragesUpdated += OnStoragesUpdated;

            // First refresh for the newly loaded map, deferred to the end of the frame like the
            // one in OnDataUpdated.
            StartCoroutine(AfterFrame(ResourceStorageManager.Instance.Storages));
        }

        private void OnPlayerMapUnload()
        {
            ResourceStorageManager.Instance.StoragesUpdated -= OnStoragesUpdated;

            PushAll();
        }

        private void InstanceOnPlayerUpdate(PlayerContainer playerContainer)
        {
            OnStoragesUpdated(ResourceStorageManager.Instance.Storages);
        }

        private void OnStoragesUpdated(IEnumerable<ResourceStorageBuildingComponent> storages)
        {
            // This check also guards the direct calls from the edit, selection and player
            // handlers, which don't check the map themselves.
            if (!CityBuilderController.Instance.IsPlayerMap)
            {
                return;
            }

            var process = BuildingProcessScenario.Instance;

            // A resource counts as full once the stored amount reaches or passes total capacity:
            // with a capacity of 5000, 5000 stored is full and 4999 is not.
            bool goldIsFull = process.GetTotalCapacity(ResourceTypes.Gold) <= process.GetResourceAmount(ResourceTypes.Gold);
            bool elixirIsFull = process.GetTotalCapacity(ResourceTypes.Mana) <= process.GetResourceAmount(ResourceTypes.Mana);

            // When nothing is full, only the icons of the given storages are removed and the loop
            // below is skipped.
            if (!goldIsFull && !elixirIsFull)
            {
                RemoveStorageIcons(storages);
                return;
            }

            foreach (var storage in storages)
            {
                var tileComponent = storage.TileComponent;

                var isTownHall = storage is TownHallStorageComponent;
                var process1 = BuildingsManager.Instance.GetProcess(storage.ClientId);

                if (tileComponent == ObjectsDragController.Instance.SelectedComponent || process1 != null)
                {
                    //The building is selected for res removal or performing some process now
                    //We just hide the status icon
                    Push(tileComponent);
                }
                else if (isTownHall)
                {
                    //As a Town Hall stores both resources and we already know that
                    //at least one of resources is full, we can update the status without any
                    //additional checks
                    var icon = GetIconForTile(storage);
                    // If both resources are full, the icon shows text with no sprite. If only gold
                    // is full, it shows the gold sprite. Otherwise mana must be the full one,
                    // since at least one resource is known to be full, so the mana sprite is
                    // shown.
                    if (goldIsFull && elixirIsFull)
                    {
                        icon.Text = FullText;
                        icon.HideResourceIcon();
                    }
                    else if (goldIsFull)
                    {
                        icon.Text = FullText;
                        icon.ShowResourceIcon(ResourceTypes.Gold);
                    }
                    else
                    {
                        icon.Text = FullText;
                        icon.ShowResourceIcon(ResourceTypes.Mana);
                    }
                }
                else//We know that the building in not selected and not in process In this case we want to
                {
                    //process the building that stores the resource that is full
                    var resType = (ResourceTypes)storage.ResourceType;

                    // A storage gets the icon only when its own resource is full. For example,
                    // with gold full and mana not, a mana storage falls to the else branch and
                    // loses its icon.
                    if ((goldIsFull && resType == ResourceTypes.Gold) || (elixirIsFull && resType == ResourceTypes.Mana))
                    {
                        var icon = GetIconForTile(storage);
                        icon.Text = FullText;
                        icon.HideResourceIcon();
                    }
                    else//And we want to remove status icon for buildings that store
                    {
                        //a resource that is not full
                        Push(tileComponent);
                    }
                }
            }
        }

        private UIBuildingStatusIconControl GetIconForTile(ResourceStorageBuildingComponent storage)
        {
            var containsKey = Icons.ContainsKey(storage.ClientId);
            // Reuses the icon already tracked for this storage. If there is none, Pull takes one
            // from the pool, registers it and anchors it above the tile.
            return !containsKey ? Pull(storage.TileComponent) : Icons[storage.ClientId];
        }

        /// <summary>
        /// Hides icons and drops them from Icons. With no argument every tracked icon goes; with a
        /// list, only the icons of the listed storages go.
        /// </summary>
        private void RemoveStorageIcons(IEnumerable<ResourceStorageBuildingComponent> storages = null)
        {
            if (storages == null)
            {
                // Iterates over a copy, because removing keys from a Dictionary while enumerating
                // it throws an InvalidOperationException.
                foreach (var icon in new List<KeyValuePair<int, UIBuildingStatusIconControl>>(Icons))
                {
                    Icons.Remove(icon.Key);
                    Push(icon.Value);
                }
            }
            else
            {
                foreach (var strorage in storages)
                {
                    UIBuildingStatusIconControl control;
                    var hasIcon = Icons.TryGetValue(strorage.ClientId, out control);

                    //There is no icon for this storage - going further
                    if (!hasIcon) continue;

                    Icons.Remove(strorage.ClientId);
                    Push(control);
                }
            }
        }

        private IEnumerator AfterFrame(IEnumerable<ResourceStorageBuildingComponent> storages)
        {
            // Resumes after the current frame has rendered, then runs the normal refresh over the
            // storages sequence passed in.
            yield return new WaitForEndOfFrame();

            OnStoragesUpdated(storages);
        }
    }
}
