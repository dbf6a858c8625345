/*
 * Owns the current map's root object, skybox and Map data, and switches between raid, replay,
 * preview and player castle maps. Each public Load method fires its start event, prepares a
 * loader, then passes the map and a completion delegate to LoadMapCoroutine, which runs on
 * GameLogic. The coroutine unloads the previous loader, destroys the old root, waits a frame,
 * builds a new root under ParentTransform and lets the loader fill it. The delegate then loads the
 * skybox, restores buildings or resource sacks and fires the complete event, so complete events
 * arrive only after the scene is built.
 */
using System;
using System.Collections;
using SollaRix.Client.Collections;
using SollaRix.Client.Collections.Syncronized;
using SollaRix.Client.Extensions;
using SollaRix.Client.GameMap.MapLoaders;
using SollaRix.Client.GameMap.MapLoaders.PlayerCastle;
using SollaRix.Client.GameMap.MapLoaders.Raid;
using SollaRix.Client.Mechanics.Buildings.Resources.Production;
using SollaRix.Client.Mechanics.ChampionGraves;
using SollaRix.Client.Network.Scenarios;
using SollaRix.Services.Containers.Raid.Maps;
using SollaRix.Services.Containers.TowerBuildings.Completed;
using SollaRix.Services.MapFormats.v4;
using UnityEngine;
using SollaRix.Client.Mechanics.Buildings.Resources.Storage;
using SollaRix.Services.Containers.Maps;
using System.Collections.Generic;
using SollaRix.Client.Mechanics.Buildings.RuinedStructures;
using SollaRix.Services.Containers.Champions;
using SollaRix.Services.Containers.TowerBuildings.Develop;
using SollaRix.Client.CityBuilder;
using Assets.Scripts.Client.Mechanics.DefenceRating;
using SollaRix.Services.Containers.Credentials;

namespace SollaRix.Client.GameMap
{
    public sealed class MapManager
    {
        private MapManager()
        {
        }

        public static readonly MapManager Instance = new MapManager();

        /// <summary>
        /// Set by the coroutine just before the loader runs and replaced by LoadMapChanged. The
        /// player preview replaces it again from the loader's container.
        /// </summary>
        public Map Map { get; private set; }

        /// <summary>
        /// Parent of each new map root. It is assigned from outside this class.
        /// </summary>
        public Transform ParentTransform;
        public GameObject MapGameObject { get; private set; }

        public Transform MapTransform { get; private set; }

        public GameObject SkyboxGameObject { get; private set; }

        /// <summary>
        /// The loader that built the current map. The coroutine unloads it before the next map is
        /// built.
        /// </summary>
        private IMapLoader _mapLoader;

        public event Action RaidMapLoadStart;
        public event Action RaidMapLoadComplete;
        public event Action PreviewMapLoadStart;
        public event Action PreviewMapLoadComplete;
        public event Action PlayerCastleMapLoadStart;
		public event Action PlayerCastleMapLoadComplete;
        public event Action<ReplayRaidMapContainer> ReplayMapLoadStart;
        public event Action<ReplayRaidMapContainer> ReplayMapLoadComplete;
        public event Action<Map> EditorMapLoadStart;
        public event Action<Map> EditorMapLoadComplete;

        /// <summary>
        /// generateResourceLayout chooses between freshly generated random resource sacks and an
        /// empty set. Road block tiles located by RoadblocksManager are handed to the raid loader
        /// before the load starts.
        /// </summary>
        public void LoadRaidMap(Map map, bool generateResourceLayout)
        {
            RaidMapLoadStart.SafeInvoke();

            RaidMapLoader mapLoader = RaidMapLoader.Instance;

            RoadblocksManager.Instance.LocateCityRoadBlocks();
			mapLoader.RoadBlocks = RoadblocksManager.Instance.GetRoadBlockTiles();

			if (generateResourceLayout)
			{
				mapLoader.GenerateResourceSacks();
			}
			else
			{
				mapLoader.ClearResourceSacks();
			}

            LoadMap(map, mapLoader, delegate
                                    {
                                        // The runner skybox is used. Spawning sacks, rearming
                                        // traps and forcing the area at the start position all
                                        // need the area manager the loader has just built.
                                        LoadSkybox(map.SkyboxType, true);
                                        mapLoader.LoadResourceSacks(mapLoader.ResourceSacks);
                                        mapLoader.RearmTraps();
                                        mapLoader.ForceActiveArea(map.StartPosition);

                                        RaidMapLoadComplete.SafeInvoke();
                                    });
        }

        public void LoadReplayMap(ReplayRaidMapContainer container)
        {
            ReplayMapLoadStart.SafeInvoke(container);

			RaidMapLoader raidMapLoader = RaidMapLoader.Instance;
			// A replay takes road blocks and resource sacks from the recorded container instead of
			// locating or generating them.
			raidMapLoader.RoadBlocks = container.RoadblockTiles;

            CommonMapContainer mapContainer = container.CommonMap;
            Map map = MapConverter.Convert(mapContainer);
            LoadMap(map, raidMapLoader, delegate()
                                        {
                                            LoadSkybox(map.SkyboxType, true);
                                            RaidMapLoader.Instance.LoadResourceSacks(RaidResourceSacksCollection.GetResourceSacks(container.Resources));
                                            raidMapLoader.RearmTraps();
                                            raidMapLoader.ForceActiveArea(map.StartPosition);
                                            // Buildings state is restored from the container's
                                            // built and developing lists, with no damage states or
                                            // graves.
                                            BuildingsManager.Instance.UpdateData(mapContainer.BuiltBuildings, mapContainer.DevBuildings, null, null);

                                            ReplayMapLoadComplete.SafeInvoke(container);
                                        });
        }

        public void LoadPreviewMap(PveRaidMapContainer mapContainer)
        {
            PreviewMapLoadStart.SafeInvoke();

            Map map = mapContainer.Map;
            LoadMap(map, PlayerMapLoader.Instance, delegate()
                                                    {
                                                        LoadSkybox(map.SkyboxType, false);

                                                        RoadblocksManager.Instance.LocateCityRoadBlocks();
                                                        // Each list is null when the container has none.
                                                        var finished = mapContainer.BuiltList != null ? mapContainer.BuiltList.TbBuiltContainers : null;
                                                        var progress = mapContainer.DevList != null ? mapContainer.DevList.TbDevContainers : null;
                                                        // Town hall gold and mana come from the container
                                                        // and feed the town hall bonus a raid loader reads.
                                                        BuildingsManager.Instance.TownHallGold = mapContainer.MapGold;
                                                        BuildingsManager.Instance.TownHallMana = mapContainer.MapMana;
                                                        BuildingsManager.Instance.UpdateData(finished, progress, null, null);

                                                        PreviewMapLoadComplete.SafeInvoke();
                                                    });
        }

        public void LoadPreviewMap(PlayerRaidMapContainer container)
        {
            PreviewMapLoadStart.SafeInvoke();

            CommonMapContainer mapContainer = container.CommonMap;
            Map map = MapConverter.Convert(mapContainer);
            LoadMap(map, PlayerMapLoader.Instance, delegate()
                                                    {
                                                        LoadSkybox(mapContainer.SkyboxType, false);
                                                    
                                                        RoadblocksManager.Instance.LocateCityRoadBlocks();
                                                        // After loading, Map is replaced by a conversion of
                                                        // the PlayerMapLoader's own container.
                                                        Map = MapConverter.Convert(PlayerMapLoader.Instance.MapContainer);

                                                        BuildingsManager.Instance.TownHallGold = container.MapGold;
                                                        BuildingsManager.Instance.TownHallMana = container.MapMana;
                                                        BuildingsManager.Instance.UpdateData(mapContainer.BuiltBuildings, mapContainer.DevBuildings, null, null);

                                                        PreviewMapLoadComplete.SafeInvoke();
                                                    });
        }

        public void LoadPlayerCastleMap(Map map, IEnumerable<TbBuiltContainer> finished, IEnumerable<TBDevContainer> progress, IEnumerable<StructureDamageState> damaged, IEnumerable<ChampionGraveLocationContainer> graves)
        {
            PlayerCastleMapLoadStart.SafeInvoke();

            LoadMap(map, PlayerMapLoader.Instance, delegate()
                                                        {
                                                            LoadSkybox(map.SkyboxType, false);

                                                            RoadblocksManager.Instance.LocateCityRoadBlocks();

                                                            // Town hall amounts come from the logged-in player.
                                                            // Damage states and graves are passed on, and
                                                            // champion graves are located after the buildings
                                                            // update.
                                                            PlayerContainer player = PlayerIdentityScenario.Instance.Player;
                                                            BuildingsManager.Instance.TownHallGold = player.Gold;
                                                            BuildingsManager.Instance.TownHallMana = player.Mana;

                                                            BuildingsManager.Instance.UpdateData(finished, progress, damaged, graves);
                                                            ChampionGravesManager.Instance.LocateCityChampionGraves();

                                                            PlayerCastleMapLoadComplete.SafeInvoke();
                                                        });
        }

        /// <summary>
        /// An empty type falls back to the first skybox and is written into Map, so Map must
        /// already be set. Any previous skybox is destroyed, and runnerSkybox chooses between the
        /// runner and city prefabs. The skybox is placed at the grid centre under the map root, so
        /// destroying the root also removes it.
        /// </summary>
        public void LoadSkybox(string skyboxType, bool runnerSkybox = false)
        {
            SyncAssetCollection skyboxes = SyncAssetCollections.Skyboxes;
            if (string.IsNullOrEmpty(skyboxType))
            {
                skyboxType = skyboxes.First.Type;
                Map.SkyboxType = skyboxType;
            }

            if (SkyboxGameObject != null)
            {
                SkyboxGameObject.Destroy();
            }

            SyncAsset item = skyboxes.GetItem(skyboxType);
            var prefab = (runnerSkybox ? item.RunnerPrefab : item.CityPrefab);

            Vector3 position = GridLinesMeshGenerator.Instance.GridCenter;
            Quaternion orientation = Quaternion.identity;

            SkyboxGameObject = (GameObject) UnityEngine.Object.Instantiate(prefab, position, orientation);
            SkyboxGameObject.transform.parent = MapTransform;
        }

        /// <summary>
        /// Replaces the Map data without rebuilding any scene objects, then recomputes the defence
        /// rating. A null map throws.
        /// </summary>
        public void LoadMapChanged(Map map)
        {
            if (map == null) throw new ArgumentNullException("map");
            Map = map;
			DefenceRatingManager.CalculateDefenceRating(map);
        }

        /// <summary>
        /// Drops the references and removes every subscriber of the raid, preview, castle and
        /// replay events. No scene objects are destroyed here.
        /// </summary>
        public void Clear()
        {
            Map = null;
            MapGameObject = null;
            MapTransform = null;
            SkyboxGameObject = null;
            _mapLoader = null;
            RaidMapLoadStart = null;
            RaidMapLoadComplete = null;
            PreviewMapLoadStart = null;
            PreviewMapLoadComplete = null;
            PlayerCastleMapLoadStart = null;
            PlayerCastleMapLoadComplete = null;
            ReplayMapLoadStart = null;
            ReplayMapLoadComplete = null;
        }

        private void LoadMap(Map map, IMapLoader mapLoader, Action finished)
        {
            // Code before the coroutine's first yield runs during this call, so the previous map
            // is torn down immediately.
            GameLogic.Instance.StartCoroutine(LoadMapCoroutine(map, mapLoader, finished));
        }

        private IEnumerator LoadMapCoroutine(Map map, IMapLoader mapLoader, Action finished)
        {
            // A null map or loader is logged and stops the load before anything is torn down.
            if (map == null)
            {
                Debug.LogError("map is null");
                yield break;
            }
            if (mapLoader == null)
            {
                Debug.LogError("mapLoader is null");
                yield break;
            }

            GameObject oldGameObject = MapGameObject;

            // The storage and production managers are cleared and the previous loader is unloaded
            // before the old root object is destroyed.
            ResourceStorageManager.Instance.Clear();
            ResourceProductionManager.Instance.Clear();

            if (_mapLoader != null)
            {
                _mapLoader.UnloadMap();
            }
            oldGameObject.Destroy();

            // Collecting garbage and unloading assets, then waiting one frame, lets the old map's
            // resources go before the new map is instantiated.
            GC.Collect();
            AssetsManager.UnloadAllResources();
            yield return null;

            string mapGameObjectName = "Map";
            if (Application.isEditor)
            {
                // In the editor the root gets a descriptive name, for example "Raid map: "
                // followed by the map name.
                mapGameObjectName = string.Format("{0} map: {1}", mapLoader.Name, map.Name);
            }

            Map = map;
            MapGameObject = new GameObject(mapGameObjectName);
            MapTransform = MapGameObject.transform;
            MapTransform.parent = ParentTransform;
            // MapTransform is set before the loader runs, so the loader's objects and the later
            // skybox share this root.
            mapLoader.LoadMap(map, MapTransform);

            _mapLoader = mapLoader;

            // The completion delegate runs after the loader has finished. A second cleanup pass
            // then follows.
            finished.SafeInvoke();

            GC.Collect();
            AssetsManager.UnloadAllResources();
        }
    }
}
