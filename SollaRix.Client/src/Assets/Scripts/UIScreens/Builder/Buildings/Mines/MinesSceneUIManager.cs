/*
 * Shows a tappable marker over each gold or mana producer that holds resource sacks, harvests on
 * tap, and hides markers whose storage is full. On map load the manager subscribes to
 * ResourceProductionManager events and to the drag controller's selection check. OnCellsEngaged
 * rebuilds every marker from the producer list, OnCellsClear destroys them, and
 * OnClearProducerCells updates the marker of one producer. A tap arrives either through the
 * marker's Click event or by selecting the building tile, and both paths harvest when there is
 * free capacity. Update recomputes each frame which resource types are full, drops remembered taps
 * for types that have room again, and sets each marker's visibility.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

using SollaRix;
using SollaRix.Client;
using SollaRix.Client.CityBuilder;
using SollaRix.Client.CityBuilder.Controllers;
using SollaRix.Client.Extensions;
using SollaRix.Client.Mechanics.Buildings.Resources.Production;
using SollaRix.Client.Mechanics.Buildings.Resources.Storage;
using SollaRix.Client.Network.Scenarios;
using SollaRix.Client.UI;
using SollaRix.Services.Enums;
using SollaRix.UIScreens.Builder.Buildings.Mines;

using UnityEngine;

namespace Assets.Scripts.UIScreens.Builder.Buildings.Mines
{
    public sealed class MinesSceneUIManager : MonoBehaviour
    {
        #region Constants and Fields

        /// <summary>
        /// Shows the storage-full message for a resource type after a tap on a blocked producer.
        /// </summary>
        public MinesResourceBlockedTextController TextContrller;
        /// <summary>
        /// Templates are cloned once per producer. Awake hides them so only clones appear, and
        /// OnCellsEngaged reactivates them briefly so the clones start active.
        /// </summary>
        public MinesSceneUIItemController GoldItemTemplate;
        public MinesSceneUIItemController ManaItemTemplate;
        /// <summary>
        /// Popup clones are parented under the template's own parent and show the amount just
        /// harvested.
        /// </summary>
        public SollaRix.UIScreens.Builder.Buildings.Mines.ResourcePopupControl GoldPopupTemplate;
        public SollaRix.UIScreens.Builder.Buildings.Mines.ResourcePopupControl ManaPopupTemplate;

        /// <summary>
        /// Holds one live marker per producer with sacks. OnCellsEngaged rebuilds it and
        /// OnCellsClear empties it.
        /// </summary>
        private readonly List<MinesSceneUIItemController> _items = new List<MinesSceneUIItemController>();
        /// <summary>
        /// Indexed by producer.ResourceType; an entry is true when GetFreeCapacity for that type is
        /// zero or less. Update refreshes the entries from Gold up to index 2, and the tap handlers
        /// set an entry early when a harvest fills storage.
        /// </summary>
        private readonly bool[] _resourceBlocked = new bool[3];
        /// <summary>
        /// Records producers tapped while their storage was full. IsClicked matches on ClientId
        /// only, so a listed producer's marker stays hidden until Update sees free capacity for its
        /// type and removes the entry.
        /// </summary>
        private readonly List<ClickedIdentifiers> _clicked = new List<ClickedIdentifiers>();
        /// <summary>
        /// Popup objects created by ItemOnClick, destroyed together by OnDisable.
        /// </summary>
        private readonly List<GameObject> _resourcePopups = new List<GameObject>();

        /// <summary>
        /// False while edit mode is active, which keeps available markers hidden in Update.
        /// </summary>
        bool _canShowItems = true;

        #endregion

        #region Message Handlers

        /// <summary>
        /// A template missing from the inspector only logs an error. Map and edit-mode events are
        /// hooked here, while ResourceProductionManager events wait until a map has loaded.
        /// </summary>
        private void Awake()
        {
            if (GoldItemTemplate != null)
                GoldItemTemplate.gameObject.SetActive(false);
            else Debug.LogError("GoldItemTemplate reference missing", this);

            if (ManaItemTemplate != null)
                ManaItemTemplate.gameObject.SetActive(false);
            else Debug.LogError("ManaItemTemplate reference missing", this);

            if (GoldPopupTemplate != null)
                GoldPopupTemplate.gameObject.SetActive(false);
            else Debug.LogError("GoldPopupTemplate reference missing", this);

            if (ManaPopupTemplate != null)
                ManaPopupTemplate.gameObject.SetActive(false);
            else Debug.LogError("ManaPopupTemplate reference missing", this);

            CityBuilderController.Instance.PlayerMapLoadComplete += OnPlayerMapLoad;
            CityBuilderController.Instance.PlayerMapUnload += OnPlayerMapUnload;
            EditController.Instance.Activated += OnActivated;
            EditController.Instance.Deactivated += OnDeactivated;
        }

        private void Update()
        {
            // For each index from Gold to 2, a type counts as blocked when its free capacity is
            // zero or negative.
            for (var b = (int) ResourceTypes.Gold; b < 3; b++)
            {
                var isBlocked = BuildingProcessScenario.Instance.GetFreeCapacity((ResourceTypes) b) <= 0;
                _resourceBlocked[b] = isBlocked;

                // если ресурса стало места больше, чем 0, 
                // то его можно из _clicked убирать,
                // чтобы потом можно было его показывать

                if (isBlocked) continue;

                // The index advances only when nothing is removed, so consecutive matches are not
                // skipped. Example: with entries [mana, gold, gold] and b equal to Gold, removing
                // at 1 leaves [mana, gold], and index 1 is checked again.
                for (var i = 0; i < _clicked.Count;)
                {
                    var id = _clicked[i];
                    if (id.ResourceType == b)
                    {
                        _clicked.RemoveAt(i);
                    }
                    else i++;
                }
            }

            for (int i = 0, n = _items.Count; i < n; i++)
            {
                var item = _items[i];
                // The marker of the tile currently selected by the drag controller is always
                // hidden.
                if (item.TileComponent == ObjectsDragController.Instance.SelectedComponent)
                {
                    item.gameObject.SetActive(false);
                    continue;
                }
                // This is an assignment inside the condition: IsAvailable is stored on the marker
                // and then tested. Available markers follow _canShowItems. Blocked markers are
                // hidden only if their producer was tapped; otherwise their visibility is left as
                // it was.
                if (item.IsAvailable = _resourceBlocked[item.Producer.ResourceType] == false)
                {
                    item.gameObject.SetActive(_canShowItems);
                }
                else if (IsClicked(item.Producer))
                {
                    item.gameObject.SetActive(false);
                }
            }
        }

        private void OnDisable()
        {
            // Popups are destroyed from a coroutine hosted on GameLogic, because coroutines on
            // this object stop when it is deactivated. The guard skips this when GameLogic is
            // gone.
            if (GameLogic.Instance != null && GameLogic.Instance.gameObject != null)
                GameLogic.Instance.StartCoroutine(Destroy(_resourcePopups));
        }

        /// <summary>
        /// Unhooks every event, including those added on map load, then destroys the remaining
        /// markers.
        /// </summary>
        private void OnDestroy()
        {
            CityBuilderController.Instance.PlayerMapLoadComplete -= OnPlayerMapLoad;
            CityBuilderController.Instance.PlayerMapUnload -= OnPlayerMapUnload;
            EditController.Instance.Activated -= OnActivated;
            EditController.Instance.Deactivated -= OnDeactivated;
            ResourceProductionManager.Instance.CellsClear -= OnCellsClear;
            ResourceProductionManager.Instance.CellsEngaged -= OnCellsEngaged;
            ResourceProductionManager.Instance.ClearProducerCells -= OnClearProducerCells;
            OnCellsClear();
        }

        #endregion

        #region Subscribers

        /// <summary>
        /// Hooks production events only once a map is present, then builds markers for the current
        /// producers.
        /// </summary>
        private void OnPlayerMapLoad()
        {
            ResourceProductionManager.Instance.CellsClear += OnCellsClear;
            ResourceProductionManager.Instance.CellsEngaged += OnCellsEngaged;
            ResourceProductionManager.Instance.ClearProducerCells += OnClearProducerCells;

            ObjectsDragController.Instance.ApproveSelectionChange += ApproveSelectionChange;

            OnCellsEngaged();
        }

        /// <summary>
        /// Leaving edit mode lets Update show available markers again.
        /// </summary>
        private void OnDeactivated(EditController arg1, bool arg2)
        {
            _canShowItems = true;
        }

        private void OnActivated(EditController arg1, SollaRix.Client.GameMap.MapLoaders.PlayerCastle.MapContainer arg2)
        {
            _canShowItems = false;
        }

        /// <summary>
        /// Runs when the drag controller asks whether tileComponent may become selected; tapping a
        /// producer tile with sacks counts as a harvest. It returns false when the tap was
        /// consumed, either by a harvest or by a refusal because storage is full. It returns true
        /// for a null tile, an unknown tile or a producer without sacks. Capacity is read again
        /// after Harvest because harvesting may fill storage. If sacks remain and there is no room
        /// left, the producer is remembered and the full message is shown.
        /// </summary>
        private bool ApproveSelectionChange(TileComponent tileComponent)
        {
            if (tileComponent == null) return true;

            var item = Find(tileComponent.Id);
            if (item != null)
            {
                var producer = item.Producer;
                if (producer.ResourceSacks.Count > 0)
                {
                    var freeCapacity = BuildingProcessScenario.Instance.GetFreeCapacity((ResourceTypes)producer.ResourceType);
                    if (freeCapacity > 0)
                    {
                        item.gameObject.SetActive(false);
                        PlayHarvestSound(producer);
                        ResourceStorageManager.Instance.Harvest(producer);

                        SollaRix.Client.UI.GameUI.PlayerCastle.ShowPlayerData();

                        if (producer.ResourceSacks.Count > 0)
                        {
                            freeCapacity = BuildingProcessScenario.Instance.GetFreeCapacity((ResourceTypes)producer.ResourceType);
                            if (freeCapacity <= 0)
                            {
                                _clicked.Add(new ClickedIdentifiers { ClientId = item.Producer.ClientId, ResourceType = item.Producer.ResourceType });
                                TextContrller.Show((ResourceTypes)item.Producer.ResourceType);
                                _resourceBlocked[producer.ResourceType] = true;
                            }
                        }
                        else
                        {
                            // The harvest emptied the producer. It is recorded in _clicked unless
                            // it is already there, in which case the selection goes through.
                            if (IsClicked(producer)) return true;
                            _clicked.Add(new ClickedIdentifiers { ClientId = item.Producer.ClientId, ResourceType = item.Producer.ResourceType });
                        }

                        return false;
                    }

                    // There was no room before harvesting. The first tap hides the marker, records
                    // the producer and shows the full message; a repeated tap on a recorded
                    // producer returns true so the selection proceeds.
                    if (IsClicked(producer)) return true;
                    item.gameObject.SetActive(false);
                    _clicked.Add(new ClickedIdentifiers { ClientId = item.Producer.ClientId, ResourceType = item.Producer.ResourceType });
                    TextContrller.Show((ResourceTypes)item.Producer.ResourceType);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Handles only the first marker bound to the component's tile. If sacks remain, the marker
        /// is hidden when storage is full; if none remain, it is removed and destroyed. Returning
        /// right after RemoveAt keeps the cached count n from running past the shortened list.
        /// </summary>
        private void OnClearProducerCells(ResourceProductionBuildingComponent component)
        {
            for (int i = 0, n = _items.Count; i < n; i++)
            {
                var item = _items[i];
                if (item.TileComponent == component.TileComponent)
                {
                    if (component.ResourceSacks.Count > 0)
                    {
                        var freeCapacity = BuildingProcessScenario.Instance.GetFreeCapacity((ResourceTypes)component.ResourceType);
                        if (freeCapacity <= 0)
                        {
                            item.gameObject.SetActive(false);
                        }
                    }
                    else
                    {
                        _items.RemoveAt(i);
                        item.gameObject.Destroy();
                    }

                    return;
                }
            }
        }

        /// <summary>
        /// Destroys the old markers, then clones one marker per gold or mana producer that has at
        /// least one sack; other resource types are skipped. Free capacity is read once per type
        /// before the loop, so every marker of a type gets the same IsAvailable.
        /// </summary>
        private void OnCellsEngaged()
        {
            OnCellsClear();

            var producers = ResourceProductionManager.Instance.Producers;

            // Clones copy the template's active state, so the templates are active during cloning
            // and switched off again afterwards.
            GoldItemTemplate.gameObject.SetActive(true);
            ManaItemTemplate.gameObject.SetActive(true);

            var manaFreeCapacity = BuildingProcessScenario.Instance.GetFreeCapacity(ResourceTypes.Mana);
            var goldFreeCapacity = BuildingProcessScenario.Instance.GetFreeCapacity(ResourceTypes.Gold);

            for (int i = 0; i < producers.Count; i++)
            {
                var producer = producers[i];
                if (producer.ResourceSacks.Count <= 0)
                {
                    continue;
                }
                var resourceType = (ResourceTypes)producer.ResourceType;
                MinesSceneUIItemController origin;
                int freeCapacity;
                switch (resourceType)
                {
                    case ResourceTypes.Gold:
                        origin = GoldItemTemplate;
                        freeCapacity = goldFreeCapacity;
                        break;
                    case ResourceTypes.Mana:
                        origin = ManaItemTemplate;
                        freeCapacity = manaFreeCapacity;
                        break;
                    default:
                        continue;
                }
                var item = (MinesSceneUIItemController)Instantiate(origin);
                item.transform.parent = transform;
                item.transform.localScale = Vector3.one;
                item.IsAvailable = freeCapacity > 0;
                item.Click += ItemOnClick;
                item.AnchorTo(producer);

                // A new marker stays active unless its tile is selected, or its type is blocked
                // and its producer was already tapped. Update refines visibility on the following
                // frames.
                if ((item.TileComponent) != ObjectsDragController.Instance.SelectedComponent)
                {
                    if (_resourceBlocked[producer.ResourceType])
                    {
                        item.gameObject.SetActive(!IsClicked(producer));
                    }
                }
                else
                {
                    item.gameObject.SetActive(false);
                }
                _items.Add(item);
            }

            GoldItemTemplate.gameObject.SetActive(false);
            ManaItemTemplate.gameObject.SetActive(false);
        }

        /// <summary>
        /// Handles a marker's Click. The producer is looked up again from the tile, and a missing
        /// producer ends the call. With free capacity, it hides the marker, harvests, shows a popup
        /// with the harvested amount if the matching template is assigned, and refreshes player
        /// data. If sacks then remain but storage is full, the producer is recorded and blocked,
        /// and the full message is shown. Without capacity, it only hides the marker, records the
        /// producer and shows the message.
        /// </summary>
        private void ItemOnClick(MinesSceneUIItemController item)
        {
            var producer = ResourceProductionManager.Instance.GetProductionBuildingComponent(item.TileComponent);
            if (producer == null) return;
            var resourceType = producer.ResourceType;

            var freeCapacity = BuildingProcessScenario.Instance.GetFreeCapacity((ResourceTypes)resourceType);
            if (freeCapacity > 0)
            {
                item.gameObject.SetActive(false);
                PlayHarvestSound(producer);
                var amount = ResourceStorageManager.Instance.Harvest(producer);
                if (resourceType == (int)ResourceTypes.Gold)
                {
                    if (GoldPopupTemplate != null)
                    {
                        var popup = (ResourcePopupControl)Instantiate(GoldPopupTemplate);
                        popup.gameObject.SetActive(true);
                        popup.transform.parent = GoldPopupTemplate.transform.parent;
                        popup.transform.localScale = Vector3.one;
                        // InvariantCulture keeps the number's format independent of the device
                        // locale.
                        popup.Text = amount.ToString(CultureInfo.InvariantCulture);
                        popup.AnchorTo(producer.TileComponent);
                        _resourcePopups.Add(popup.gameObject);
                    }
                }
                else if (resourceType == (int)ResourceTypes.Mana)
                {
                    if (ManaPopupTemplate != null)
                    {
                        var popup = (ResourcePopupControl)Instantiate(ManaPopupTemplate);
                        popup.gameObject.SetActive(true);
                        popup.transform.parent = ManaPopupTemplate.transform.parent;
                        popup.transform.localScale = Vector3.one;
                        popup.Text = amount.ToString(CultureInfo.InvariantCulture);
                        popup.AnchorTo(producer.TileComponent);
                        _resourcePopups.Add(popup.gameObject);
                    }
                }
                SollaRix.Client.UI.GameUI.PlayerCastle.ShowPlayerData();
                if (producer.ResourceSacks.Count > 0)
                {
                    freeCapacity = BuildingProcessScenario.Instance.GetFreeCapacity((ResourceTypes)producer.ResourceType);
                    if (freeCapacity <= 0)
                    {
                        _clicked.Add(new ClickedIdentifiers
                        {
                            ClientId = item.Producer.ClientId,
                            ResourceType = item.Producer.ResourceType
                        });
                        TextContrller.Show((ResourceTypes)item.Producer.ResourceType);
                        _resourceBlocked[producer.ResourceType] = true;
                    }
                }
            }
            else
            {
                item.gameObject.SetActive(false);
                _clicked.Add(new ClickedIdentifiers { ClientId = item.Producer.ClientId, ResourceType = item.Producer.ResourceType });
                TextContrller.Show((ResourceTypes)item.Producer.ResourceType);
            }
        }

        /// <summary>
        /// Destroyed Unity objects compare equal to null, so the check skips markers already gone
        /// before the list is emptied.
        /// </summary>
        private void OnCellsClear()
        {
            for (int i = 0, n = _items.Count; i < n; i++)
            {
                var item = _items[i];
                if (item != null && item.gameObject != null)
                    item.gameObject.Destroy();
            }

            _items.Clear();
        }

        /// <summary>
        /// Undoes OnPlayerMapLoad by unhooking its handlers, then destroys the markers.
        /// </summary>
        private void OnPlayerMapUnload()
        {
            ResourceProductionManager.Instance.CellsClear -= OnCellsClear;
            ResourceProductionManager.Instance.CellsEngaged -= OnCellsEngaged;
            ResourceProductionManager.Instance.ClearProducerCells -= OnClearProducerCells;
            ObjectsDragController.Instance.ApproveSelectionChange -= ApproveSelectionChange;

            OnCellsClear();
        }

        private bool IsClicked(ResourceProductionBuildingComponent producer)
        {
            for (int i = 0, n = _clicked.Count; i < n; i++)
            {
                if (_clicked[i].ClientId == producer.ClientId) return true;
            }
            return false;
        }

        /// <summary>
        /// Matches a marker by its tile's Id. Markers without a tile are skipped, and null means no
        /// marker matched.
        /// </summary>
        private MinesSceneUIItemController Find(int clientId)
        {
            for (int i = 0, n = _items.Count; i < n; i++)
            {
                var item = _items[i];
                if (item.TileComponent != null && item.TileComponent.Id == clientId)
                    return item;
            }

            return null;
        }

        /// <summary>
        /// Only Gold and Mana play a sound; the capacity types and any other value are silent.
        /// </summary>
        private void PlayHarvestSound(ResourceProductionBuildingComponent producer)
        {
            var resourceType = (ResourceTypes)producer.ResourceType;
            switch (resourceType)
            {
                case ResourceTypes.Gold:
                    MusicManager.PlayGoldCollectingSound();
                    break;
                case ResourceTypes.Mana:
                    MusicManager.PlayElexirCollectingSound();
                    break;
                case ResourceTypes.GoldCapacity:
                    break;
                case ResourceTypes.ManaCapacity:
                    break;
            }
        }

        /// <summary>
        /// Waits one frame, then destroys each object and clears the passed collection itself, so
        /// the caller's list ends up empty.
        /// </summary>
        private static IEnumerator Destroy(ICollection<GameObject> objects)
        {
            yield return null;
            foreach (var obj in objects)
            {
                obj.Destroy();
            }
            objects.Clear();
        }

        #endregion

        /// <summary>
        /// A producer remembered as tapped while blocked. Its resource type is kept so Update can
        /// release it once that type has room.
        /// </summary>
        private struct ClickedIdentifiers
        {
            public int ClientId;
            public int ResourceType;
        }
    }
}
