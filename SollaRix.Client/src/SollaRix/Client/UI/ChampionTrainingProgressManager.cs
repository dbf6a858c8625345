/*
 * Keeps one training progress widget per tavern or magic forge, anchored over the building's map
 * tile. Nothing happens until the first player map load. That handler subscribes to the tavern and
 * forge list updates, refreshes both right away, and then registers the reload handler, so every
 * later map load also refreshes both. Each refresh walks the building list, finds the tile for
 * each client id, and passes an active flag to OnChampionTrainingStarted. That method creates a
 * widget for an unseen id or re-initializes and re-anchors the existing one. ShowProgress and
 * HideProgress force the flag for one forge.
 */
using System.Collections.Generic;
using SollaRix.Client.CityBuilder;
using SollaRix.Client.Extensions;
using EqualityComparers = SollaRix.Client.Extensions.EqualityComparers;
using SollaRix.Client.GameMap.MapLoaders.PlayerCastle;
using SollaRix.Client.Mechanics.Buildings;
using SollaRix.Client.Mechanics.Buildings.MagicForges;
using SollaRix.Client.Mechanics.Buildings.Taverns;
using UnityEngine;
namespace SollaRix.Client.UI
{
    /// <summary>
    /// Class that manages training progress on Magic Forge and Tavern.
    /// </summary>
    public class ChampionTrainingProgressManager : MonoBehaviour
    {
        /// <summary>
        /// <see cref="ChampionTrainingProgressController"/> instance.
        /// </summary>
        public ChampionTrainingProgressController InstanceChampionTrainingProgressController;

        /// <summary>
        /// Progress widgets by client id. Entries are added or updated but never removed until
        /// OnDestroy clears the map.
        /// </summary>
        private readonly Dictionary<int, ChampionTrainingProgressController> _championTrainingProgressControllers = new Dictionary<int, ChampionTrainingProgressController>(EqualityComparers.Int32EqualityComparer.Instance);

        /// <summary>
        /// Show progress for the concrete Magic Forge.
        /// </summary>
        /// <param name="magicForge"><see cref="MagicForgeAvatar"/> instance.</param>
        public void ShowProgress(MagicForgeAvatar magicForge)
        {
            // The widget is looked up under the tile's Id here.
            var tileComponent = PlayerMapLoader.Instance.MapContainer.TileComponent(magicForge.ClientId);
            OnChampionTrainingStarted(tileComponent,
                                      tileComponent.Id,
                                      true,
                                      magicForge);
        }

        /// <summary>
        /// Hides progress for the concrete Magic Forge.
        /// </summary>
        /// <param name="magicForge"><see cref="MagicForgeAvatar"/> instance.</param>
        public void HideProgress(MagicForgeAvatar magicForge)
        {
            var tileComponent = PlayerMapLoader.Instance.MapContainer.TileComponent(magicForge.ClientId);
            OnChampionTrainingStarted(tileComponent,
                                      tileComponent.Id,
                                      false,
                                      magicForge);
        }

        private void Awake()
        {
            CityBuilderController.Instance.PlayerMapLoadComplete += OnPlayerMapLoadComplete;
        }

        private void OnDestroy()
        {
            // Removing a handler that was never added does nothing, so all four can be removed
            // whether or not the first map load happened.
            CityBuilderController.Instance.PlayerMapLoadComplete -= OnPlayerMapLoadComplete;
            TavernsManager.Instance.TavernsListUpdated -= OnTavernsUpdated;
            MagicForgesManager.Instance.MagicForgesListUpdated -= OnMagicForgesUpdated;
            CityBuilderController.Instance.PlayerMapLoadComplete -= OnPlayerMapReloadComplete;

            _championTrainingProgressControllers.Clear();
        }

        private void OnPlayerMapLoadComplete()
        {
            // Swaps itself out for the reload handler, so this setup and its list subscriptions
            // run only once.
            CityBuilderController.Instance.PlayerMapLoadComplete -= OnPlayerMapLoadComplete;
            TavernsManager.Instance.TavernsListUpdated += OnTavernsUpdated;
            MagicForgesManager.Instance.MagicForgesListUpdated += OnMagicForgesUpdated;
            // Refreshes directly for this first load; the reload handler added next covers every
            // later load.
            OnPlayerMapReloadComplete();
            CityBuilderController.Instance.PlayerMapLoadComplete += OnPlayerMapReloadComplete;
        }

        private void OnPlayerMapReloadComplete()
        {
            OnTavernsUpdated();
            OnMagicForgesUpdated();
        }

        private void OnTavernsUpdated()
        {
            var mapContainer = PlayerMapLoader.Instance.MapContainer;
            // With no map loaded there is no tile to anchor to, so the update is ignored.
            if (mapContainer == null)
            {
                return;
            }
            var taverns = TavernsManager.Instance.Taverns;
            foreach (var tavern in taverns)
            {
                var tavernClientId = tavern.ClientId;
                var tileComponent = mapContainer.TileComponent(tavernClientId);
                // Buildings without a tile on the current map get no widget.
                if (tileComponent != null)
                {
                    // Active only while a character is being prepared and not yet finished. A
                    // tavern that is preparing with PreparationFinished true passes false, which
                    // re-initializes its widget as inactive.
                    OnChampionTrainingStarted(tileComponent,
                                              tavern.ClientId,
                                              tavern.IsPreparingCharacter && !tavern.PreparationFinished,
                                              tavern);
                }
            }
        }

        private void OnMagicForgesUpdated()
        {
            if (PlayerMapLoader.Instance.MapContainer == null)
            {
                return;
            }
            var magicForges = MagicForgesManager.Instance.MagicForges;
            foreach (var magicForge in magicForges)
            {
                var magicForgeClientId = magicForge.ClientId;
                var tileComponent = PlayerMapLoader.Instance.MapContainer.TileComponent(magicForgeClientId);
                if (tileComponent != null)
                {
                    OnChampionTrainingStarted(tileComponent,
                                              magicForge.ClientId,
                                              magicForge.IsUpgradingCharacter && !magicForge.IsCharacterUpgradeFinished,
                                              magicForge);
                }
            }
        }

        private void OnChampionTrainingStarted(TileComponent tileComponent, int clientId, bool isActive, object building)
        {
            // adding new
            if (!_championTrainingProgressControllers.ContainsKey(clientId))
            {
                // A copy of the template is parented here, with its local transform reset to
                // origin, identity rotation and unit scale, before it is initialized and anchored.
                var instantiated = (ChampionTrainingProgressController)Instantiate(InstanceChampionTrainingProgressController);
                instantiated.transform.parent = transform;
                instantiated.transform.localPosition = Vector3.zero;
                instantiated.transform.localRotation = Quaternion.identity;
                instantiated.transform.localScale = Vector3.one;
                instantiated.Initialize(isActive, building);
                SetAnchorsToTransform(instantiated, tileComponent.transform);
                _championTrainingProgressControllers[clientId] = instantiated;
            }
            // updating existed
            else
            {
                // An existing widget is reused: Initialize runs again with the new flag and
                // building, and the anchors are pointed at the tile passed in.
                var instantiated = _championTrainingProgressControllers[clientId];
                instantiated.Initialize(isActive, building);
                SetAnchorsToTransform(instantiated, tileComponent.transform);
            }
        }

        /// <summary>
        /// Points all four anchors of the widget's UIWidget at the target and then calls
        /// ResetAnchors. The widget object must carry a UIWidget.
        /// </summary>
        private void SetAnchorsToTransform(ChampionTrainingProgressController championTrainingProgressController, Transform target)
        {
            var componentUIWidget = championTrainingProgressController.GetComponent<UIWidget>();
            componentUIWidget.topAnchor.target = target;
            componentUIWidget.bottomAnchor.target = target;
            componentUIWidget.leftAnchor.target = target;
            componentUIWidget.rightAnchor.target = target;
            componentUIWidget.ResetAnchors();
        }
    }
}
