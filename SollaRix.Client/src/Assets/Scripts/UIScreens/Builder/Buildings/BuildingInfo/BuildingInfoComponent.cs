/*
 * Keeps a floating building info panel in step with the tile selected in the city builder's drag
 * controller. Awake subscribes to the controller's selection-changed, drag-started and
 * drag-stopped events, and OnDestroy removes the same three handlers. Every path ends in
 * OnSelectedContainerChanged. Starting a drag passes null there, which hides the panel, and
 * stopping a drag re-reads the current selection. For a selected tile, it looks up a display name
 * in the inspector-filled Dictionary by tile type and gets the level from the catalog item.
 */
using System;
using SollaRix.Client.CityBuilder;
using SollaRix.Client.CityBuilder.Controllers;
using SollaRix.Services;
using SollaRix.Services.Enums.TowerBuildings;
using UnityEngine;

namespace Assets.Scripts.UIScreens.Builder.Buildings.BuildingInfo
{
    /// <summary>
    /// Serializable key/value pair so the lookup table can be filled as an array in the inspector.
    /// Key is matched against the tile type, and Value is the name that is shown.
    /// </summary>
    [Serializable]
    public sealed class InfoDictionaryItem
    {
        public string Key;
        public string Value;
    }

    public sealed class BuildingInfoManagerComponent : MonoBehaviour
    {
        public BuildingInfoViewComponent InfoView;
        public InfoDictionaryItem[] Dictionary;

        public void Hide()
        {
            // A null tile takes the first early return in OnSelectedContainerChanged, so hiding
            // needs no separate code path.
            OnSelectedContainerChanged(ObjectsDragController.Instance, null);
        }

        public void Show()
        {
            var dragController = ObjectsDragController.Instance;
            OnSelectedContainerChanged(dragController, dragController.SelectedComponent);
        }

        private void Awake()
        {
            if(InfoView == null)
            {
                Debug.LogError("InfoController reference missing!", this);
            }

            // ObjectsDragController.Instance is dereferenced here, so it must already exist when
            // this component wakes.
            ObjectsDragController.Instance.SelectedContainerChanged += OnSelectedContainerChanged;
            ObjectsDragController.Instance.DragStarted += OnDragStarted;
            ObjectsDragController.Instance.DragStopped += OnDragStopped;
        }

        private void OnDestroy()
        {
            ObjectsDragController.Instance.SelectedContainerChanged -= OnSelectedContainerChanged;
            ObjectsDragController.Instance.DragStarted -= OnDragStarted;
            ObjectsDragController.Instance.DragStopped -= OnDragStopped;
        }

        private void OnDragStopped(ObjectsDragController drag, TileComponent tileComponent)
        {
            OnSelectedContainerChanged(drag, drag.SelectedComponent);
        }

        private void OnDragStarted(ObjectsDragController drag, TileComponent tileComponent)
        {
            OnSelectedContainerChanged(drag, null);
        }

        private void OnSelectedContainerChanged(ObjectsDragController drag, TileComponent tileComponent)
        {
            if(tileComponent == null)
            {
                InfoView.Hide();
                return;
            }

            // While the edit controller is active, tiles it reports as new get no panel, and the
            // panel is not re-anchored to them.
            if(EditController.Instance.Active && EditController.Instance.IsNew(tileComponent))
            {
                InfoView.Hide();
                return;
            }

            var item = GetItem(tileComponent.Type);
            var catalogItem = SollaRix.Client.Network.Scenarios.ReferenceDataScenario.Instance.GetCatalogItem(tileComponent.Type);
            // The panel is shown only when both a display name and a catalog entry exist.
            // Otherwise it is hidden, but the Attach below still runs, so the tile gets its anchor
            // either way.
            if(item != null && catalogItem != null)
            {
                // Remains show only their name. Every other building type also shows its catalog
                // level.
                if(catalogItem.TowerBuildingType == TbTypes.Remains)
                {
                    InfoView.Show(item.Value);
                }
                else
                {
                    InfoView.Show(item.Value, (int) catalogItem.Level);
                }
            }
            else
            {
                InfoView.Hide();
            }
            InfoView.Attach(tileComponent);
        }

        /// <summary>
        /// Linear scan over the inspector array. With duplicate keys the first entry wins, and an
        /// unknown type yields null.
        /// </summary>
        private InfoDictionaryItem GetItem(string key)
        {
            for(int i = 0, l = Dictionary.Length; i < l; ++i)
            {
                var item = Dictionary[i];
                if(item.Key.Equals(key))
                {
                    return item;
                }
            }
            return null;
        }
    }
}
