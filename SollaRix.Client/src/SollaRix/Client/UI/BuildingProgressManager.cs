/*
 * Keeps one progress widget for each building under construction on the player's own map, keyed by
 * ClientId. It first waits for the player map to load. After that it listens to building data
 * updates and to later map reloads, and each of these rescans BuildingsManager.Progress. Widgets
 * are cloned from a template, parented to this object and anchored to their tile. When a build
 * finishes, its widget is hidden and kept in the dictionary for reuse instead of being destroyed.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using SollaRix.Client.CityBuilder;
using SollaRix.Client.Extensions;
using EqualityComparers = SollaRix.Client.Extensions.EqualityComparers;
using SollaRix.Client.GameMap;
using SollaRix.Client.GameMap.MapLoaders.PlayerCastle;
using SollaRix.Client.Network.Scenarios;
using SollaRix.Services.Containers.TowerBuildings.Develop;
using UnityEngine;

#endregion

namespace SollaRix.Client.UI
{
    public class BuildingProgressManager : MonoBehaviour
    {
#pragma warning disable 108,114

        #region Fields

        /// <summary>
        /// Template that is cloned for every new building widget.
        /// </summary>
        [SerializeField] public BuildingProgressController InstanceBuildingProgressController;

        #endregion

#pragma warning restore 108,114

        #region Fields

        /// <summary>
        /// Keyed by building ClientId. Entries are never removed, so a widget is reused if the same
        /// building starts another build.
        /// </summary>
        private readonly Dictionary<int, BuildingProgressController> _buildingProgressControllers =
            new Dictionary<int, BuildingProgressController>(
                EqualityComparers.Int32EqualityComparer.Instance);

        #endregion

        #region Unity Events

        /// <summary>
        /// Only the first-load handler is attached here. Data updates are subscribed later because
        /// OnUpdated needs the loaded map's tiles.
        /// </summary>
        private void Awake()
        {
            CityBuilderController.Instance.PlayerMapLoadComplete += OnPlayerMapLoadComplete;
        }

        private void OnDestroy()
        {
            CityBuilderController.Instance.PlayerMapLoadComplete -= OnPlayerMapLoadComplete;
            CityBuilderController.Instance.PlayerMapLoadComplete -= OnPlayerMapReloadComplete;
            BuildingsManager.Instance.DataUpdated -= OnUpdated;
        }

        #endregion

        #region Methods

        private void OnUpdated()
        {
            // Until the map container exists, there is no tile to anchor a widget to.
            if (PlayerMapLoader.Instance == null || PlayerMapLoader.Instance.MapContainer == null)
                return;

            foreach (var tbDevContainer in BuildingsManager.Instance.Progress)
            {
                var tileComponent = PlayerMapLoader.Instance.MapContainer.TileComponent(tbDevContainer.ClientId);
                // Skips buildings whose tile is not on the currently loaded map.
                if (tileComponent == null)
                    continue;

                var catalogItem = ReferenceDataScenario.Instance.GetCatalogItem(tbDevContainer.TowerBuildingId);
                // Castles, modules, walls and traps never get a progress widget, and neither do
                // buildings missing from the catalog.
                if ((catalogItem == null)
                    || (catalogItem.TowerBuildingType == Services.Enums.TowerBuildings.TbTypes.Castle)
                    || (catalogItem.TowerBuildingType == Services.Enums.TowerBuildings.TbTypes.Module)
                    || (catalogItem.TowerBuildingType == Services.Enums.TowerBuildings.TbTypes.Wall)
                    || (catalogItem.TowerBuildingType == Services.Enums.TowerBuildings.TbTypes.Trap))
                    continue;
                // A zero build time means the build is instant, so no widget is shown.
                if (catalogItem.BuildTime > TimeSpan.Zero)
                {
                    OnTileBuildingStarted(tileComponent, tbDevContainer);
                }
            }
        }

        private void OnTileBuildingStarted(TileComponent tileComponent, TBDevContainer devContainer)
        {
            // An unseen ClientId gets a new clone. A known one reuses its existing widget.
            if (!_buildingProgressControllers.ContainsKey(devContainer.ClientId))
            {
                var buildingProgressController = (BuildingProgressController) Instantiate(InstanceBuildingProgressController);
                // Initialize subscribes the widget to data updates before its container is
                // assigned.
                buildingProgressController.Initialize();
                // Local transform values are reset after parenting so the widget's placement comes
                // only from its anchors.
                buildingProgressController.transform.parent = transform;
                buildingProgressController.transform.localPosition = Vector3.zero;
                buildingProgressController.transform.localRotation = Quaternion.identity;
                buildingProgressController.transform.localScale = Vector3.one;
                buildingProgressController.DevContainer = devContainer;
                buildingProgressController.gameObject.SetActive(true);

                // Replaces the widget's default no-op callback so a finished build hides the
                // widget here.
                buildingProgressController.BuildingFinished = OnTileBuildingFinished;
                SetAnchorsToTransform(buildingProgressController, tileComponent.transform);
                _buildingProgressControllers[devContainer.ClientId] = buildingProgressController;
            }
            else
            {
                var buildingProgressController = _buildingProgressControllers[devContainer.ClientId];
                // Each rescan assigns the container again, which reloads the timer from current
                // data. The start sound replays only if the previous build was finalized.
                buildingProgressController.DevContainer = devContainer;
                buildingProgressController.gameObject.SetActive(true);
                SetAnchorsToTransform(buildingProgressController, tileComponent.transform);
            }
        }

        /// <summary>
        /// Clears the anchors and hides the widget but keeps its entry for reuse.
        /// </summary>
        private void OnTileBuildingFinished(TBDevContainer devContainer)
        {
            if (_buildingProgressControllers.ContainsKey(devContainer.ClientId))
            {
                var buildingProgressController = _buildingProgressControllers[devContainer.ClientId];
                SetAnchorsToTransform(buildingProgressController, null);
                buildingProgressController.gameObject.SetActive(false);
            }
            else
            {
                Debug.LogError("No key found");
            }
        }

        /// <summary>
        /// Runs once. It swaps itself for the reload handler, so data updates are subscribed only
        /// one time while every later map load just triggers a rescan.
        /// </summary>
        private void OnPlayerMapLoadComplete()
        {
            CityBuilderController.Instance.PlayerMapLoadComplete -= OnPlayerMapLoadComplete;
            BuildingsManager.Instance.DataUpdated += OnUpdated;
            OnUpdated();
            CityBuilderController.Instance.PlayerMapLoadComplete += OnPlayerMapReloadComplete;
        }

        private void OnPlayerMapReloadComplete()
        {
            OnUpdated();
        }

        /// <summary>
        /// Points all four anchors at the same target and resets them, so the widget follows the
        /// tile. A null target detaches it.
        /// </summary>
        private void SetAnchorsToTransform(BuildingProgressController buildingProgressController, Transform target)
        {
            var uiWidget = buildingProgressController.GetComponent<UIWidget>();
            uiWidget.topAnchor.target = target;
            uiWidget.bottomAnchor.target = target;
            uiWidget.leftAnchor.target = target;
            uiWidget.rightAnchor.target = target;
            uiWidget.ResetAnchors();
        }

        #endregion
    }
}
