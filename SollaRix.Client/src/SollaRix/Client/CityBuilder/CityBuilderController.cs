/*
 * Runs the city-builder mode of the game as one activity driven by GameLogic. On start it either
 * sets up the developer-mode editor or hooks map-manager, player-identity and edit-controller
 * events and starts the in-game building managers. When the player's map becomes available, it is
 * converted from the building scenario's data and loaded through MapManager. Listeners hear
 * PlayerMapLoadBegin first and PlayerMapLoadComplete one frame after the castle load completes,
 * while loading a raid, preview or replay map raises PlayerMapUnload. Touch handlers split input
 * between dragging objects in edit mode and moving the camera, and refresh CameraCenterCell as the
 * view moves.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using SollaRix.Client.Camera;
using SollaRix.Client.CityBuilder.Controllers;
using SollaRix.Client.CityBuilder.Controllers.Edit;
using SollaRix.Client.CityBuilder.DevelopmentEditor;
using SollaRix.Client.Extensions;
using SollaRix.Client.GameMap;
using SollaRix.Client.GameMap.MapLoaders.PlayerCastle;
using SollaRix.Client.Mechanics.Buildings;
using SollaRix.Client.Mechanics.Buildings.Boost;
using SollaRix.Client.Mechanics.Buildings.Builders;
using SollaRix.Client.Mechanics.Buildings.MagicForges;
using SollaRix.Client.Mechanics.Buildings.Resources.Production;
using SollaRix.Client.Mechanics.Buildings.Resources.Storage;
using SollaRix.Client.Mechanics.Buildings.RuinedBuildings;
using SollaRix.Client.Mechanics.Buildings.Taverns;
using SollaRix.Client.Mechanics.ChampionGraves;
using SollaRix.Client.Mechanics.Energy;
using SollaRix.Client.Mechanics.Inbox;
using SollaRix.Client.Mechanics.Shield;
using SollaRix.Client.Network.Scenarios;
using SollaRix.Services;
using SollaRix.Services.Containers.Champions;
using SollaRix.Services.Containers.Raid.Maps;
using SollaRix.Services.MapFormats.v4;
using UnityEngine;

namespace SollaRix.Client.CityBuilder
{
    /// <summary>
    /// GameLogic calls Start and Stop through the interface; Update is empty, so all work here
    /// happens in event handlers and touch callbacks.
    /// </summary>
    public sealed class CityBuilderController : IGameLogicActivity
    {
        private CityBuilderController()
        {
        }

        /// <summary>
        /// Created eagerly; once Stop sets it to null, the getter below builds a new instance, so
        /// references taken before Stop still point at the old, unhooked one.
        /// </summary>
        private static CityBuilderController _instance = new CityBuilderController();

        public static CityBuilderController Instance
        {
            get { return _instance ?? (_instance = new CityBuilderController()); }
        }

        /// <summary>
        /// The grid cell at the centre of the view, recomputed by UpdateCameraCell in Initialize
        /// and after every single- or multi-touch move.
        /// </summary>
        public IntVector2 CameraCenterCell { get; private set; }

        public GameObject MapGameObject
        {
            get { return GridLinesMeshGenerator.Instance.gameObject; }
        }

        /// <summary>
        /// Read only in Start, so it has to be set, for example through Initialize, before
        /// GameLogic starts this activity.
        /// </summary>
        public bool DeveloperModeEnabled;
        /// <summary>
        /// Gates dragging and tap handling; when false, taps do nothing and single touches only
        /// move the camera.
        /// </summary>
        public bool EditModeEnabled = true;
        /// <summary>
        /// Cleared in developer mode and set again whenever a player map load begins.
        /// </summary>
        public bool IsPlayerMap = true;
        public event Action PlayerMapLoadComplete;
        public event Action PlayerMapLoadBegin;
        public event Action PlayerMapUnload;

        void IGameLogicActivity.Start()
        {
            // Developer mode skips the game managers and server map events, starting only the
            // roadblocks manager and attaching the editor component to the grid object.
            if (DeveloperModeEnabled)
            {
                IsPlayerMap = false;
                GameLogic.Instance.StartActivity(RoadblocksManager.Instance);
                GridLinesMeshGenerator.Instance.gameObject.AddComponent<CityEditorComponent>();
            }
            else
            {
                // The editor's component loads the asset collections in developer mode; the game
                // loads them here, before the player's map arrives.
                Collections.Syncronized.SyncAssetCollections.LoadFromAssets();

                // Each of these loads replaces the player's castle on screen, so each one raises
                // PlayerMapUnload.
                MapManager.Instance.PreviewMapLoadStart += OnPreviewMapLoadStart;
                MapManager.Instance.RaidMapLoadStart += OnRaidMapLoadStart;
                MapManager.Instance.ReplayMapLoadStart += OnReplayMapLoadStart;

                PlayerIdentityScenario.Instance.PlayerMapAvailable += OnPlayerMapAvailable;

                EditController.Instance.Deactivated += EditControllerDeactivated;

                GameLogic logic = GameLogic.Instance;
                logic.StartActivity(ObjectsSequenceManager.Instance);
                logic.StartActivity(RoadblocksManager.Instance);
                logic.StartActivity(ResourceStorageManager.Instance);
                logic.StartActivity(ResourceProductionManager.Instance);
                logic.StartActivity(MagicForgesManager.Instance);
                logic.StartActivity(TavernsManager.Instance);
                logic.StartActivity(BuildersManager.Instance);
                logic.StartActivity(BoostManager.Instance);
                logic.StartActivity(RiggersManager.Instance);
                logic.StartActivity(ShieldManager.Instance);
                logic.StartActivity(ChampionsAvailabilityManager.Instance);
                logic.StartActivity(InboxMessageManager.Instance);
                logic.StartActivity(RuinedBuildingsRestoreController.Instance);
                logic.StartActivity(ChampionGravesManager.Instance);
                logic.StartActivity(PlayerBuildingsProcessActivity.Instance);
                logic.StartActivity(PlayerEnergyRestoreActivity.Instance);
            }

            // Attached in both modes, so a delete action destroys the tile's GameObject in the
            // editor as well as in the game.
            EditController.Instance.ProcessEditAction += OnProcessDeleteAction;
        }

        void IGameLogicActivity.Update()
        {
        }

        void IGameLogicActivity.Stop()
        {
            // After this, Instance builds a fresh controller on next access instead of reusing
            // this one.
            _instance = null;

            // Dropping every outside subscriber means a restarted controller begins with no
            // listeners attached.
            PlayerMapLoadBegin = null;
            PlayerMapLoadComplete = null;
            PlayerMapUnload = null;

            MapManager.Instance.PreviewMapLoadStart -= OnPreviewMapLoadStart;
            MapManager.Instance.RaidMapLoadStart -= OnRaidMapLoadStart;
            MapManager.Instance.ReplayMapLoadStart -= OnReplayMapLoadStart;
            PlayerIdentityScenario.Instance.PlayerMapAvailable -= OnPlayerMapAvailable;
            EditController.Instance.Deactivated -= EditControllerDeactivated;
            EditController.Instance.ProcessEditAction -= OnProcessDeleteAction;
            EditController.Instance.Clear();
            ObjectsDragController.Instance.Clear();
        }

        /// <summary>
        /// Turns on camera position limits for both movement controllers, switches to the
        /// city-builder camera and computes the first centre cell; the camera must be ready before
        /// this runs.
        /// </summary>
        public void Initialize(bool developerMode)
        {
            OrthographicMovementController.Instance.LimitsCameraPosition = true;
            PerspectiveMovementController.Instance.LimitsCameraPosition = true;

            CameraController.Instance.RequestCityBuilderCamera();
            UpdateCameraCell();

            DeveloperModeEnabled = developerMode;
        }

        /// <summary>
        /// Raid, preview and replay loads all unload the player's map the same way; the replay
        /// container is not used.
        /// </summary>
        private void OnRaidMapLoadStart()
        {
            PlayerMapUnload.SafeInvoke();
        }

        private void OnPreviewMapLoadStart()
        {
            PlayerMapUnload.SafeInvoke();
        }

        private void OnReplayMapLoadStart(ReplayRaidMapContainer container)
        {
            PlayerMapUnload.SafeInvoke();
        }

        public void UpdateCameraCell()
        {
            GridController controller = GridController.Instance;
            UnityEngine.Camera camera = CameraController.Camera;
            // The ray runs from the camera along its forward direction, so the projected point is
            // the grid spot at the screen centre, not the point directly below the camera.
            Vector3 mapPosition = controller.ProjectToGrid(new Ray(camera.transform.position, camera.transform.forward));
            CameraCenterCell = GameMath.MapPosition(mapPosition);
        }

        public void LoadPlayerMap()
        {
            var finished = BuildingProcessScenario.Instance.Finished;
            var progress = BuildingProcessScenario.Instance.Progress;
            var damaged = BuildingProcessScenario.Instance.Damaged;
            var champiomGraveContainers = PlayerIdentityScenario.Instance.ChampionGraves;
            // Built from the finished and in-progress building lists; the damaged list and the
            // champion graves go only to the loader below.
            Map map = MapConverter.Convert(finished, progress);
            // A missing map ends the load early with no events raised and IsPlayerMap left
            // unchanged.
            if (map == null)
            {
                Debug.LogError("Player map is not loaded from server");
                return;
            }
            IsPlayerMap = true;
            PlayerMapLoadBegin.SafeInvoke();
            ResourceProductionManager.DispenceResourceDevider = 2;
            MapManager.Instance.LoadPlayerCastleMap(map, finished, progress, damaged, champiomGraveContainers);
            // The completion handler removes itself on its first call, so it fires once for each
            // load request.
            MapManager.Instance.PlayerCastleMapLoadComplete += OnPlayerMapLoadComplete;
        }

        /// <summary>
        /// The map passed in is ignored; LoadPlayerMap reads the data again from the scenarios.
        /// </summary>
        private void OnPlayerMapAvailable(Map map)
        {
            LoadPlayerMap();
        }

        private void OnPlayerMapLoadComplete()
        {
            MapManager.Instance.PlayerCastleMapLoadComplete -= OnPlayerMapLoadComplete;
            // The camera centres at once, but listeners of PlayerMapLoadComplete run only on the
            // following frame through ExecuteNextFrame.
            GameLogic.Instance.AddCoroutine(ExecuteNextFrame(InvokePlayerMapLoadComplete));
            CameraController.Instance.CenterCameraOverGrid(GameConst.PlayerDefaultMapSize);
        }

        private void InvokePlayerMapLoadComplete()
        {
            // Builds a map from the loader's container and hands it to MapManager just before the
            // completion event goes out.
            MapManager.Instance.LoadMapChanged(MapConverter.Convert(PlayerMapLoader.Instance.MapContainer));
            PlayerMapLoadComplete.SafeInvoke();
        }

        /// <summary>
        /// _serverSyncPaused tracks the current pause state; _haveChangesToSync marks edits waiting
        /// to be flushed when the pause ends.
        /// </summary>
        private bool _serverSyncPaused;
        private bool _haveChangesToSync;

        /// <summary>
        /// Repeating the current state does nothing; leaving the pause with pending changes runs
        /// the deactivation handler without revert, then clears the pending flag.
        /// </summary>
        public void PauseServerSync(bool isPaused)
        {
            if (_serverSyncPaused == isPaused) return;

            _serverSyncPaused = isPaused;

            if (!_serverSyncPaused && _haveChangesToSync)
            {
                EditControllerDeactivated(EditController.Instance, false);
                _haveChangesToSync = false;
            }
        }

        private void EditControllerDeactivated(EditController editController, bool revertChanges)
        {
        }

        /// <summary>
        /// Only DeleteObject actions matter here. In the Unity editor the object is removed at once
        /// with DestroyImmediate; at runtime Destroy removes it at the end of the frame.
        /// </summary>
        private static void OnProcessDeleteAction(Controllers.Edit.Tracing.EditActionBase action)
        {
            var deleteAction = action as Controllers.Edit.Tracing.DeleteObject;
            if (deleteAction == null) return;
            if (Application.isEditor)
                GameObject.DestroyImmediate(deleteAction.TileComponent.gameObject);
            else
                GameObject.Destroy(deleteAction.TileComponent.gameObject);
        }

        /// <summary>
        /// Acts only in edit mode: ends any drag, may send a conflicting object back to where it
        /// was, then harvests a resource sack or collects from a champion grave under the tap.
        /// </summary>
        public void OnSimpleTap(Vector2 screenPosition)
        {
            EditController editController = EditController.Instance;
            if (EditModeEnabled)
            {
                {
                    ObjectsDragController objectsDragController = ObjectsDragController.Instance;
                    if (objectsDragController.SelectedComponent != null) objectsDragController.StopDrag();

                    TileComponent conflictedContainer = editController.ConflictedComponent;
                    TileComponent selectedContainer = objectsDragController.SeekSelectedContainer(screenPosition);

                    // Reverts when the edit controller is active and its conflicted component
                    // still conflicts, unless that component is new and flagged as a new-object
                    // conflict. The revert also needs the tap to miss that same component, so
                    // tapping elsewhere while a moved building overlaps another sends it back.
                    if (editController.Active && conflictedContainer != null &&
                        editController.HaveConflicts(conflictedContainer))
                    {
                        if (!editController.IsNew(conflictedContainer) || !editController.NewObjectConflict)
                        {
                            if (selectedContainer == null || selectedContainer != conflictedContainer)
                            {
                                editController.RevertConflictedContainer();
                            }
                        }
                    }

                    // Taps on empty ground stop here, after any revert above.
                    if (selectedContainer == null) return;
                    if (selectedContainer.TileType == TileType.ResourceSack)
                    {
                        var sackComponent = selectedContainer.gameObject.GetComponent<ResourceSackComponent>();
                        if (sackComponent != null && sackComponent.Owner != null)
                        {
                            ResourceStorageManager.Instance.Harvest(sackComponent.Owner);
                        }
                    }

                    if (selectedContainer.TileType == TileType.ChampionGrave)
                    {
                        var graveComponent = selectedContainer.GetComponent<ChampionGraveComponent>();
                        if (graveComponent != null)
                        {
                            graveComponent.CollectResources();
                        }
                    }
                }
            }
        }

        public void OnTouchStartSingle(Vector2 screenPosition)
        {
            ObjectsDragController objectsDragController = ObjectsDragController.Instance;
            // Starts a drag only in edit mode and only if the drag controller accepts the
            // position; otherwise the touch starts a camera move.
            if (EditModeEnabled && objectsDragController.CanStartDrag(screenPosition))
                objectsDragController.StartDrag();
            else
                CameraController.Instance.CityBuilder.MovementController.OnSingleTouchStart(screenPosition);
        }

        public void OnTouchDownSingle(Vector2 screenPosition)
        {
            ObjectsDragController objectsDragController = ObjectsDragController.Instance;
            CameraController cameraController = CameraController.Instance;
            if (EditModeEnabled && objectsDragController.IsDragging)
                objectsDragController.UpdateDrag(screenPosition);
            // The camera always gets the touch, but the second argument is false while dragging,
            // so a dragged object does not pan the view.
            cameraController.CityBuilder.MovementController.OnSingleTouchDown(screenPosition,
                !objectsDragController.IsDragging);
            UpdateCameraCell();
        }

        public void OnTouchUpSingle(Vector2 screenPosition)
        {
            // The camera sees the touch end before any drag is stopped.
            CameraController.Instance.CityBuilder.MovementController.OnSingleTouchUp(screenPosition);
            ObjectsDragController objectsDragController = ObjectsDragController.Instance;
            if (objectsDragController.IsDragging)
                objectsDragController.StopDrag();
        }

        /// <summary>
        /// Multi-touch only drives the camera; it never starts or moves a drag.
        /// </summary>
        public void OnTouchStartMulti(Vector2[] screenPositions)
        {
            CameraController.Instance.CityBuilder.MovementController.OnMultiTouchStart(screenPositions);
        }

        public void OnTouchDownMulti(Vector2[] screenPositions)
        {
            CameraController.Instance.CityBuilder.MovementController.OnMultiTouchDown(screenPositions);
            UpdateCameraCell();
        }

        public void OnTouchUpMulti(Vector2[] screenPositions)
        {
            CameraController.Instance.CityBuilder.MovementController.OnMultiTouchUp(screenPositions);
        }

        // Методы, необходимые для кооректного добавления глобальных id для построек

        public static UInt16 GetNextId(Map map)
        {
            // Returns one more than the largest Id across tiles, traps and buildings, skipping
            // null arrays. For example, Ids 3, 7 and 5 give 8, and an empty map gives 1. The map
            // itself must not be null, and a maximum of 65535 wraps to 0 unless overflow checking
            // is on.
            UInt16 maxId = 0;

            if (map.Tiles != null) for (int i = 0, count = map.Tiles.Length; i < count; i++) maxId = Math.Max(map.Tiles[i].Id, maxId);
            if (map.Traps != null) for (int i = 0, count = map.Traps.Length; i < count; i++) maxId = Math.Max(map.Traps[i].Id, maxId);
            if (map.Buildings != null) for (int i = 0, count = map.Buildings.Length; i < count; i++) maxId = Math.Max(map.Buildings[i].Id, maxId);

            maxId++;

            return maxId;
        }

        /// <summary>
        /// The first step yields null, so the action runs on the enumerator's second step, which
        /// comes one frame later when it runs as a coroutine.
        /// </summary>
        private static IEnumerator ExecuteNextFrame(Action action)
        {
            yield return null;
            action();
        }
    }
}
