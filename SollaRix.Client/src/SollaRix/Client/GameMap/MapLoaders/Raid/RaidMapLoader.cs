/*
 * Builds the raid version of a map under a given root transform. LoadMap creates a Graph and an
 * area manager from the map and computes the defence rating outside replays. It then instantiates
 * tiles, road blocks, traps and buildings, adds storage raid controllers and loot bonuses to the
 * town hall and the storages, and static-batches the tiles, road blocks and buildings. The
 * singleton keeps this state in its fields between calls, so LoadResourceSacks, RearmTraps and
 * ForceActiveArea depend on an earlier LoadMap, and UnloadMap drops it again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Client.Collections.Syncronized;
using Assets.Scripts.Client.Mechanics.DefenceRating;
using SollaRix.Client.CityBuilder;
using SollaRix.Client.CityBuilder.Layouts;
using SollaRix.Client.CityBuilder.TilesRandomizer;
using SollaRix.Client.Collections;
using SollaRix.Client.Collections.Syncronized;
using SollaRix.Client.Mechanics.Buildings.Resources.Production;
using SollaRix.Client.Mechanics.Raid.ResourceGathering.Prefabs;
using SollaRix.Client.Network.Scenarios;
using SollaRix.Services;
using SollaRix.Services.Enums.TowerBuildings;
using SollaRix.Services.MapFormats.v4;
using UnityEngine;
using SollaRix.Client.Mechanics.Buildings.Resources.Storage;
using SollaRix.Client.Mechanics.TrapControllers;
using Object = UnityEngine.Object;

namespace SollaRix.Client.GameMap.MapLoaders.Raid
{
    public sealed class RaidMapLoader : IMapLoader
    {
        /// <summary>
        /// The constructor is private, so Instance is the only loader. Every field below describes
        /// the one map it has built most recently.
        /// </summary>
        private RaidMapLoader()
        {
        }

        /// <summary>
        /// The one shared loader. MapManager hands it to its load coroutine for raid and replay
        /// maps.
        /// </summary>
        public static readonly RaidMapLoader Instance = new RaidMapLoader();

        /// <summary>
        /// Created fresh in each LoadMap and set to null by UnloadMap. Tiles, traps, buildings,
        /// road blocks and resource sacks are all registered here by grid position.
        /// </summary>
        internal AreaManager CurrAreaManager;

        /// <summary>
        /// Rebuilt from the map on each LoadMap. If the Graph constructor throws, the exception is
        /// logged and the field keeps its previous value.
        /// </summary>
        internal Graph CurrentGraph;

        // ReSharper disable InconsistentNaming
        internal Transform Transform;
        // ReSharper restore InconsistentNaming
        
        public Tile[] RoadBlocks;
        /// <summary>
        /// Sacks to spawn. GenerateResourceSacks fills this, ClearResourceSacks empties it, and the
        /// caller later passes it to LoadResourceSacks once the map is built.
        /// </summary>
        public RaidResourceSack[] ResourceSacks;

        string IMapLoader.Name
        {
            // MapManager uses this name in the editor-only name of the map root object.
            get { return "Raid"; }
        }

        void IMapLoader.LoadMap(Map map, Transform transform)
        {
            if (map == null) throw new ArgumentNullException("map");
            if (transform == null) throw new ArgumentNullException("transform");

            // The root is stored so the public Create overloads and LoadResourceSacks can parent
            // new objects under it later.
            Transform = transform;

            // Each stage below has its own try block. A failure in one stage is logged, and the
            // later stages still run on whatever was built so far.
            try
            {
                CurrentGraph = new Graph(map);
            }
            catch (Exception ex)
            {
                Debug.LogException(ex);
            }

            try
            {
                CurrAreaManager = new AreaManager();
            }
            catch (Exception ex)
            {
                Debug.LogException(ex);
            }


			// The defence rating is skipped while the game screen is Replay.
			if (GameLogic.Instance.GameScreen != SollaRix.Services.Screen.Replay)
            	DefenceRatingManager.CalculateDefenceRating(map);

            // min and max start at the map's start position and grow to cover every new tile
            // position.
            IntVector2 min = map.StartPosition;
            IntVector2 max = map.StartPosition;

			// Tiles, road blocks and buildings collected in combineObjects are static-batched at
			// the end. Traps and resource sacks are never added to it.
			SyncAssetCollection tilesCollection = SyncAssetCollections.Tiles;
            List<GameObject> combineObjects = new List<GameObject>();

            try
            {
                LayoutsCollection layoutCollection = SyncAssetCollections.Layouts;
                for (int i = 0; i < map.Tiles.Length; i++)
                {
                    Structure tile = map.Tiles[i];
                    IntVector2 position = tile.Position;

                    // A tile whose type has a grid layout is registered at its position shifted by
                    // that layout's offset for the tile's rotation.
                    if (layoutCollection.Contains(tile.Type))
                    {
                        GridLayout gridLayout = layoutCollection.GetItem(tile.Type);
                        if (gridLayout != null)
                        {
                            position += gridLayout.GetOffset(tile.Rotation);
                        }
                    }

                    // A position is added to the area manager only the first time it appears.
                    // Later tiles at the same position reuse the existing entry.
                    if (!CurrAreaManager.PosContains(position))
                    {
                        CurrAreaManager.AddPos(position);
                        min = IntVector2.Min(min, position);
                        max = IntVector2.Max(max, position);
                    }

                    // A tile type with no asset is logged and skipped, but its position has
                    // already been registered above.
                    if (!tilesCollection.Contains(tile.Type))
                    {
                        Debug.LogError(String.Format("{0} not found in TilesCollection", tile.Type));
                        continue;
                    }

                    // The tile's runner prefab is created through the area manager at the shifted
                    // position and queued for batching.
                    combineObjects.Add(CurrAreaManager.Create(tilesCollection.GetItem(tile.Type).RunnerPrefab, tile, position));
                }
            }
            catch (Exception ex)
            {
                Debug.LogError("Tiles");
                Debug.LogException(ex);
            }

            try
            {
                // Road blocks come from the RoadBlocks field, not from the map. Null means no road
                // blocks are placed.
                Tile[] roadBlocks = RoadBlocks;
                SyncAssetCollection roadBlocksCollection = SyncAssetCollections.RoadBlocks;

                if (roadBlocks != null)
                {
                    for (int i = 0, j = roadBlocks.Length; i < j; i++)
                    {
                        Tile roadBlock = roadBlocks[i];

                        SyncAsset item = roadBlocksCollection.GetItem(roadBlock.Type);
                        if (item == null)
                        {
                            Debug.LogError(roadBlock.Type + " not found in Roadblocks collection!");
                            continue;
                        }

                        // Road blocks are instantiated by the static Create with this root. They
                        // are then added by hand to the object pool of their position, unlike
                        // tiles, which go through CurrAreaManager.Create.
                        GameObject obj = Create(roadBlock, item.RunnerPrefab, transform);
                        obj.transform.parent = transform;


                        if (!CurrAreaManager.PosContains(roadBlock.Position))
                        {
                            CurrAreaManager.AddPos(roadBlock.Position);
                        }

                        ObjectPool pool = CurrAreaManager.GetObjectPool(roadBlock.Position);
                        pool.AddInstance(obj);
                        combineObjects.Add(obj);
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.LogError("roadBlocks");
                Debug.LogException(ex);
            }

            try
            {
                SyncAssetCollection skyboxesCollection = SyncAssetCollections.Skyboxes;
                // An empty skybox type on the map is replaced with the first skybox type in the
                // collection, so later skybox loading has a type to look up.
                if (String.IsNullOrEmpty(map.SkyboxType))
                    map.SkyboxType = skyboxesCollection.First.Type;
            }
            catch (Exception ex)
            {
                Debug.LogError("Skybox");
                Debug.LogException(ex);
            }

            try
            {
                if (map.Traps != null)
                {
                    SyncAssetCollection trapsCollection = SyncAssetCollections.Traps;
                    for (int i = 0; i < map.Traps.Length; i++)
                    {
                        Structure trap = map.Traps[i];
                        // The trap's position is registered even when its type turns out to be
                        // unknown.
                        if (!CurrAreaManager.PosContains(trap.Position))
                        {
                            CurrAreaManager.AddPos(trap.Position);
                        }
                        if (trapsCollection.Contains(trap.Type))
                        {
                            GameObject trapGameObject = CurrAreaManager.Create(trapsCollection.GetItem(trap.Type).RunnerPrefab, trap, trap.Position);

                            // The catalog id is resolved from the trap type, and the catalog
                            // entry's TrapContainer becomes the controller's settings. If the
                            // controller component or the catalog entry is missing, the trap is
                            // placed without ids or settings.
                            TrapControllerBase trapController = trapGameObject.GetComponent<TrapControllerBase>();
                            if (trapController != null)
                            {
                                int catalogId = ReferenceDataScenario.Instance.GetCatalogId(trap.Type);
                                var trapDataCatalog = ReferenceDataScenario.Instance.GetTrapsCatalogItem(catalogId);
                                if (trapDataCatalog != null)
                                {
                                    var data = trapDataCatalog.TrapContainer;
                                    trapController.ClientId = trap.Id;
                                    trapController.CatalogId = catalogId;
                                    trapController.TrapSettings = data;
                                }
                            }
                        }
                        else
                        {
                            Debug.LogError(trap.Type + " not found in traps collection");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.LogError("Traps");
                Debug.LogException(ex);
            }

            try
            {
                if (map.Buildings != null)
                {
                    SyncAssetCollection buildingsCollection = SyncAssetCollections.Buildings;
                    for (int i = 0, j = map.Buildings.Length; i < j; i++)
                    {
                        Structure building = map.Buildings[i];
                        if (!CurrAreaManager.PosContains(building.Position))
                        {
                            CurrAreaManager.AddPos(building.Position);
                        }
                        // The building is created and queued for batching first. A missing catalog
                        // entry, layout or end marker below then skips only its loot bonus.
                        if (buildingsCollection.Contains(building.Type))
                        {
                            GameObject obj = CurrAreaManager.Create(buildingsCollection.GetItem(building.Type).RunnerPrefab, building, building.Position);
                            combineObjects.Add(obj);
                            
                            var catalogContainer = ReferenceDataScenario.Instance.GetCatalogItem(building.Type);
							if (catalogContainer == null)
								continue;

		                    var bonusCenter = Vector3.zero;
		                    if (!SyncAssetCollections.Layouts.Contains(building.Type))
		                    {
		                        Debug.LogError("Layout not found for " + building.Type);
		                        continue;
		                    }
		                    GridLayout gridLayout = SyncAssetCollections.Layouts.GetItem(building.Type);
		                    // The end marker is the first layout marker with exactly one
		                    // direction. Its index selects the matching point among the marker
		                    // positions computed for this building's position and rotation. That
		                    // grid point in world space becomes the bonus centre.
		                    TileGridLayoutMarker marker = gridLayout.Markers.FirstOrDefault(m => m.GetDirections().Length == 1);
		                    if (marker == null)
		                    {
		                        Debug.LogError(building.Type + " has problems with end markers");
		                        continue;
		                    }
		                    int markerId = gridLayout.Markers.IndexOf(marker);
		                    var markerPositions = gridLayout.GetMarkerPositions(building.Position, building.Rotation);
		                    bonusCenter = GameMath.RealPosition(markerPositions[markerId]);

	                        StorageResourceType bonusType = StorageResourceType.Unknown;
	                        int bonusAmountGold = 0;
	                        int bonusAmountMana = 0;
		                    
	                        // Only town halls, mana storages and gold storages get a
	                        // ResourceStorageRaidController and a bonus. Any other type leaves
	                        // bonusType Unknown.
	                        switch (catalogContainer.TowerBuildingType)
	                        {
	                            case TbTypes.TownHall:
	                                var stash = obj.AddComponent<ResourceStorageRaidController>();
	                                stash.ClientId = building.Id;
	                                stash.CatalogId = catalogContainer.TowerBuildingId;
	                                stash.StorageType = ResourceStorageRaidController.StorageTypes.Main;
	                                // Town hall amounts come from TownHallGold and TownHallMana on
	                                // BuildingsManager, not from the building's own state.
	                                bonusType = StorageResourceType.Star;
	                                bonusAmountGold = BuildingsManager.Instance.TownHallGold;
	                                bonusAmountMana = BuildingsManager.Instance.TownHallMana;
	                                break;
	                            case TbTypes.ManaStorage:
	                                var ethylene = obj.AddComponent<ResourceStorageRaidController>();
	                                ethylene.ClientId = building.Id;
	                                ethylene.CatalogId = catalogContainer.TowerBuildingId;
	                                ethylene.StorageType = ResourceStorageRaidController.StorageTypes.Elexir;
	                                bonusType = StorageResourceType.Mana;
	                                // A storage offers its building state's current Amount.
	                                bonusAmountMana = BuildingsManager.Instance.GetState(building.Id).Amount;
	                                break;
	                            case TbTypes.GoldStorage:
	                                var gold = obj.AddComponent<ResourceStorageRaidController>();
	                                gold.ClientId = building.Id;
	                                gold.CatalogId = catalogContainer.TowerBuildingId;
	                                gold.StorageType = ResourceStorageRaidController.StorageTypes.Gold;
	                                bonusType = StorageResourceType.Gold;
	                                bonusAmountGold = BuildingsManager.Instance.GetState(building.Id).Amount;
	                                break;
	                        }

	                        // A town hall always gets its Star bonus, even with zero gold and
	                        // mana. A gold storage whose state Amount is 0 gets none. One with
	                        // Amount 500 gets a Gold bonus of 500 gold and 0 mana.
	                        if (bonusType != StorageResourceType.Unknown && (bonusType == StorageResourceType.Star || bonusAmountGold > 0 || bonusAmountMana > 0))
	                        {
	                            GameObject bonus = RaidResourcesPrefabsListComponent.Instance.CreateStorageInstance(bonusType,
	                                                                                                                bonusAmountGold,
	                                                                                                                bonusAmountMana,
	                                                                                                                bonusCenter,
	                                                                                                                building.Id,
	                                                                                                                catalogContainer.TowerBuildingId);
	                            if (bonus == null)
	                            {
	                                Debug.LogError("Bonus is null");
	                                continue;
	                            }
	                            // The bonus gets the building's parent, so it sits beside the
	                            // building in the hierarchy rather than under it.
	                            bonus.transform.SetParent(obj.transform.parent);
	                        }
                        }
                        else
                        {
                            Debug.LogError(building.Type + " not found in BuildingsCollection");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.LogError("Buildings");
                Debug.LogException(ex);
            }

            // Batching runs after every stage, with the map root as the batching root. Objects
            // from a stage that threw are simply absent from the array.
            StaticBatchingUtility.Combine(combineObjects.ToArray(), Transform.gameObject);

			var size = map.Size;
			var sizeVector = GameConst.SizeTileVector;
			// Creates a temporary camera named "SpikesRemovalCamera" above the map centre at the
			// fog start height, looking straight down. It has the lowest possible depth, so it
			// renders before other cameras, and a 179 degree field of view. For example, a map of
			// size X 40 with tile width 2 puts it at x 40. It is passed to DestroyAfter with 1.
			var skybox = new GameObject("SpikesRemovalCamera");
			var transf = skybox.transform;
			transf.position = new Vector3
			{
				x = size.X * sizeVector.x / 2,
				y = RenderSettings.fogStartDistance,
				z = size.Z * sizeVector.z / 2
			};
			transf.rotation = Quaternion.LookRotation(Vector3.down);
			var cam = skybox.AddComponent<UnityEngine.Camera>();
			cam.depth = int.MinValue;
			cam.fieldOfView = 179;
			GameLogic.Instance.DestroyAfter(1, skybox);
		}

        /// <summary>
        /// Expects a map to have been loaded, since it calls Clear on the current area manager. It
        /// then drops all map state, including the caller-supplied RoadBlocks and ResourceSacks.
        /// </summary>
        void IMapLoader.UnloadMap()
        {
            CurrAreaManager.Clear();
            CurrAreaManager = null;
            CurrentGraph = null;
            Transform = null;
            RoadBlocks = null;
            ResourceSacks = null;
        }

        public void ClearResourceSacks()
        {
            // Uses an empty array rather than null, so LoadResourceSacks loops zero times.
            ResourceSacks = new RaidResourceSack[0];
        }

        public void GenerateResourceSacks()
        {
            // Each sack from the production manager gets a random resource layout type. The
            // collection's sacks are then stored in ResourceSacks for a later LoadResourceSacks.
            RaidResourceSacksCollection resourceSacksCollection = ResourceProductionManager.Instance.GetRaidResourceSacksCollection();
            
            SyncAssetCollection resourceLayoutsCollection = SyncAssetCollections.ResourceLayouts;
            for (int i = 0, j = resourceSacksCollection.Count; i < j; i++)
            {
                RaidResourceSack sack = resourceSacksCollection[i];
                sack.LayoutType = resourceLayoutsCollection.Random().Type;
            }

            ResourceSacks = resourceSacksCollection.GetResourceSacks();
        }

        /// <summary>
        /// Must run after LoadMap, because it uses the stored root and area manager. A null array
        /// does nothing. Sacks whose layout asset, prefab or layout component is missing are logged
        /// and skipped.
        /// </summary>
        public void LoadResourceSacks(RaidResourceSack[] resourceSacks)
        {
            if (resourceSacks == null)
                return;

            SyncAssetCollection resourceLayoutsCollection = SyncAssetCollections.ResourceLayouts;
            for (int i = 0, j = resourceSacks.Length; i < j; i++)
            {
                RaidResourceSack resourceSack = resourceSacks[i];
                SyncAsset item = resourceLayoutsCollection.GetItem(resourceSack.LayoutType);
                if (item == null)
                {
                    Debug.LogError(String.Format("Item {0} not found in ResourceLayouts collection!", resourceSack.LayoutType));
                    continue;
                }

                GameObject layoutPrefab = item.RunnerPrefab;
                if (layoutPrefab == null)
                {
                    Debug.LogError(String.Format("Prefab not found for {0}!", resourceSack.LayoutType));
                    continue;
                }

                // The layout is read from the prefab's component. The layout prefab itself is
                // never instantiated.
                var layoutComponent = layoutPrefab.GetComponent<Mechanics.Raid.ResourceGathering.Layouts.RaidResourcesLayoutComponent>();
                if (layoutComponent == null)
                {
                    Debug.LogError(String.Format("RaidResourcesLayoutComponent not found on {0}!", layoutPrefab.name), layoutPrefab);
                    continue;
                }

                Mechanics.Raid.ResourceGathering.Layouts.RaidResourcesLayout layout = layoutComponent.Layout;
                // The bonus is placed under the map root at the sack's grid position and rotation.
                // It is then registered in the area manager at that same position.
                GameObject bonus = RaidResourcesPrefabsListComponent.Instance.CreateInstance(layout, resourceSack.ResourceType, resourceSack.ResourceAmount, resourceSack.OwnerClientId, resourceSack.OwnerCatalogId);

                bonus.transform.parent = Transform;
                bonus.transform.position = GameMath.RealPosition(resourceSack.Position);
                bonus.transform.rotation = GameMath.RealRotation(resourceSack.Rotation);

                CurrAreaManager.Add(bonus, resourceSack.Position);
            }
        }

        public void RearmTraps()
        {
            CurrAreaManager.RearmTraps();
        }

        /// <summary>
        /// Needs a loaded map, because it calls the area manager directly.
        /// </summary>
        public void ForceActiveArea(IntVector2 pos)
        {
            CurrAreaManager.ForceActiveArea(pos);
        }

        public void ActiveArea(IntVector2 pos)
        {
            // Does nothing while no area manager exists, before the first LoadMap or after
            // UnloadMap.
            if (CurrAreaManager != null)
                CurrAreaManager.ActiveArea(pos);
        }

        /// <summary>
        /// The public overloads place objects under the root stored by the last LoadMap.
        /// </summary>
        public GameObject Create(Structure tile, Object prefab)
        {
            return Create(tile, prefab, Transform);
        }

        public GameObject Create(Tile tile, Object prefab)
        {
            return Create(tile, prefab, Transform);
        }

        private static GameObject Create(Structure tile, Object prefab, Transform transform)
        {
            // The world position comes from the grid position plus the layout offset for the
            // rotation. The instance is parented under the given root and activated.
            Vector3 pos = GameMath.RealPosition(tile.Position);
            var rotation = tile.Rotation;
            
            if (tile.Type.IsStraightTile())
            {
                // Straight tiles fold their rotation modulo 2, so 2 becomes 0 and 3 becomes 1. The
                // reduced value drives both the orientation and the layout offset.
                rotation %= 2;
            }

            Quaternion orientation = GameMath.RealRotation(rotation);

            if (SyncAssetCollections.Layouts.Contains(tile.Type))
            {
                GridLayout gridLayout = SyncAssetCollections.Layouts.GetItem(tile.Type);
                IntVector2 offset = gridLayout.GetOffset(rotation);
                pos += GameMath.RealPosition(offset);
            }
            else
            {
                Debug.LogWarning("Layout not found for " + tile.Type);
            }

            var prefabGameObject = (GameObject) Object.Instantiate(prefab, pos, orientation);
            Transform prefabTransform = prefabGameObject.transform;
            prefabTransform.parent = transform;
            // Activating here makes the instance active whatever the prefab's own active state is.
            prefabTransform.gameObject.SetActive(true);

            return prefabGameObject;
        }

        private static GameObject Create(Tile tile, Object prefab, Transform transform)
        {
            // A Tile is wrapped in a Structure so that a single placement routine serves both
            // types.
            return Create(new Structure(tile), prefab, transform);
        }
    }
}
