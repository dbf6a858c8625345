/*
 * Builds the player's city map in the scene and tears it down again through one shared IMapLoader
 * instance. LoadMap checks its arguments, closes any open edit session, falls back to a 100 by 100
 * grid when the map size is zero, and draws the grid lines. It then turns the map's tiles, traps
 * and buildings into TileComponent objects, parents them under the given transform and stores them
 * by cell in a new MapContainer. The alley graph and edges are built only after every component is
 * placed, and the defence rating comes last. UnloadMap stops dragging and editing before it clears
 * that container and drops the reference.
 */
using System;
using Assets.Scripts.Client.Mechanics.DefenceRating;
using UnityEngine;
using SollaRix.Client.CityBuilder;
using SollaRix.Client.CityBuilder.Controllers;
using SollaRix.Client.CityBuilder.TilesRandomizer;
using SollaRix.Client.CityBuilder.TileView;
using SollaRix.Client.CityBuilder.TileView.Controllers;
using SollaRix.Client.CityBuilder.ViewSettings;
using SollaRix.Client.Collections.Syncronized;
using SollaRix.Client.Mechanics.Buildings.Resources;
using SollaRix.Client.Network.Scenarios;
using SollaRix.Services;
using SollaRix.Services.MapFormats.v4;
using Screen = SollaRix.Services.Screen;
using Object = UnityEngine.Object;

namespace SollaRix.Client.GameMap.MapLoaders.PlayerCastle
{
    public sealed class PlayerMapLoader : IMapLoader
    {
        public const float ColliderHeight = 2f;

        /// <summary>
        /// The only instance; the private constructor below prevents others, and callers reach
        /// Name, LoadMap and UnloadMap through the IMapLoader interface because they are
        /// implemented explicitly.
        /// </summary>
        public static readonly PlayerMapLoader Instance = new PlayerMapLoader();

        private PlayerMapLoader()
        {
        }

        string IMapLoader.Name => "City";

        void IMapLoader.LoadMap(Map map, Transform transform)
        {
            if (map == null)
            {
                throw new ArgumentNullException("map");
            }

            if (transform == null)
            {
                throw new ArgumentNullException("mapTransform");
            }

            // An open edit session is closed before any component of the new map exists, with the
            // same Deactivate(true) call that UnloadMap makes.
            EditController editController = EditController.Instance;
            if (editController.Active)
            {
                editController.Deactivate(true);
            }

            // A zero size is only logged, not rejected. The next line replaces it with 100 by 100
            // and writes that value back into the map object itself, so later readers of map.Size
            // also see the fallback.
            if (map.Size == IntVector2.Zero)
            {
                Debug.LogError(string.Format("Map {0} have size zero size!", map.Name));
            }

            map.Size = map.Size == IntVector2.Zero ? new IntVector2(100, 100) : map.Size;

            // The grid is generated from the final size, so a map that arrived with size zero gets
            // a 100 by 100 grid.
            GridLinesMeshGenerator.Instance.GenerateGrid(map.Size);

            // The container is assigned before the alley steps because they run on it;
            // BuildAlleyGraph is called before BuildAlleyEdges, once all tiles, traps and
            // buildings are in their cells.
            MapContainer = CreateMapContainer(map, transform);
            MapContainer.BuildAlleyGraph();
            MapContainer.BuildAlleyEdges();

            // The defence rating is computed only outside the PlayerCastle screen, and, as the
            // catalog it reads, only outside developer mode.
            if (GameLogic.Instance.GameScreen != Screen.PlayerCastle && !CityBuilderController.Instance.DeveloperModeEnabled)
            {
                DefenceRatingManager.CalculateDefenceRating(map);
            }
        }

        /// <summary>
        /// Drag is stopped and the selection cleared before editing is turned off and cleared. Then
        /// the container's contents are cleared and the property set to null, so an unload with no
        /// map loaded skips the container step.
        /// </summary>
        void IMapLoader.UnloadMap()
        {
            ObjectsDragController.Instance.StopDrag();
            ObjectsDragController.Instance.SelectedComponent = null;
            EditController.Instance.Deactivate(true);
            EditController.Instance.Clear();

            if (MapContainer != null)
            {
                MapContainer.Clear();
            }

            MapContainer = null;
        }

        /// <summary>
        /// Container of the last loaded map; null before the first load and after each unload.
        /// </summary>
        public MapContainer MapContainer { get; private set; }

        /// <summary>
        /// Runs three passes in a fixed order: tiles, then traps, then buildings. An item is
        /// skipped with an error log if its type is missing from the matching synchronized asset
        /// collection or fails TileNameParser.IsObjectNameValid. Otherwise it becomes a
        /// TileComponent parented under mapTransform and added to the container cell at its
        /// position. A null array skips its whole pass, so a map with no traps still loads.
        /// </summary>
        private static MapContainer CreateMapContainer(Map map, Transform mapTransform)
        {
            var mapContainer = new MapContainer(map.Size);

            Structure[] tiles = map.Tiles;
            if (tiles != null)
            {
                SyncAssetCollection syncTiles = SyncAssetCollections.Tiles;

                for (int i = 0, iMax = tiles.Length; i < iMax; i++)
                {
                    Structure tile = tiles[i];

                    if (!syncTiles.Contains(tile.Type))
                    {
                        Debug.LogError(string.Format("Tile {0} not found in city builder tiles collection!", tile.Type));
                        continue;
                    }

                    // Tile types whose lower-cased name contains "start" bypass the name check;
                    // the trap and building passes have no such exception.
                    if (!tile.Type.ToLower().Contains("start") && !TileNameParser.IsObjectNameValid(tile.Type))
                    {
                        Debug.LogError(string.Format("{0} have invalid name and cannot be used!", tile.Type));
                        continue;
                    }

                    // If the prefab is null, CreateDragableTileComponent returns null and the
                    // tile is skipped.
                    var dragTile = CreateDragableTileComponent(tile, syncTiles.GetItem(tile.Type).CityPrefab);
                    if (dragTile == null)
                    {
                        continue;
                    }
                    dragTile.transform.parent = mapTransform;
                    mapContainer.Cell(dragTile.Position).Add(dragTile);

                    // Three checks can set StartComponent, and later tiles overwrite earlier ones.
                    // The start is therefore the last tile in array order that either sits on
                    // map.StartPosition or has a start-type name. Example: if tile 3 is at
                    // StartPosition and tile 8 is named as a start tile, tile 8 wins.
                    if (tile.Position == map.StartPosition)
                    {
                        mapContainer.StartComponent = dragTile;
                    }

                    if (TileNameParser.IsStartTile(tile.Type))
                    {
                        mapContainer.StartComponent = dragTile;
                    }
                    else if (tile.Type.ToLower().Contains("start"))
                    {
                        mapContainer.StartComponent = dragTile;
                    }
                }
            }

            Structure[] traps = map.Traps;
            if (traps != null)
            {
                SyncAssetCollection syncTraps = SyncAssetCollections.Traps;

                for (int i = 0, iMax = traps.Length; i < iMax; i++)
                {
                    Structure trap = traps[i];

                    if (!syncTraps.Contains(trap.Type))
                    {
                        Debug.LogError(string.Format("Trap {0} not found in traps collection", trap.Type));
                        continue;
                    }

                    if (!TileNameParser.IsObjectNameValid(trap.Type))
                    {
                        Debug.LogError(string.Format("{0} have invalid name and cannot be used!", trap.Type));
                        continue;
                    }

                    var dragTrap = CreateDragableTileComponent(trap, syncTraps.GetItem(trap.Type).CityPrefab);
                    if (dragTrap == null)
                    {
                        continue;
                    }
                    dragTrap.transform.parent = mapTransform;
                    mapContainer.Cell(trap.Position).Add(dragTrap);
                }
            }

            // Resource building managers are cleared once per load, before the loop below creates
            // any building of the new map.
            ResourceBuildingComponent.ClearManagers();

            Structure[] buildings = map.Buildings;
            if (buildings != null)
            {
                SyncAssetCollection syncBuildings = SyncAssetCollections.Buildings;

                for (int i = 0, iMax = buildings.Length; i < iMax; i++)
                {
                    Structure building = buildings[i];

                    if (!syncBuildings.Contains(building.Type))
                    {
                        Debug.LogError(string.Format("Building {0} not found in buildings collection", building.Type));
                        continue;
                    }

                    if (!TileNameParser.IsObjectNameValid(building.Type))
                    {
                        Debug.LogError(string.Format("{0} have invalid name and cannot be used!", building.Type));
                        continue;
                    }

                    var dragBuilding = CreateDragableTileComponent(building,
                        syncBuildings.GetItem(building.Type).CityPrefab);
                    if (dragBuilding == null)
                    {
                        continue;
                    }
                    dragBuilding.transform.parent = mapTransform;
                    mapContainer.Cell(dragBuilding.Position).Add(dragBuilding);
                }
            }

            return mapContainer;
        }

        /// <summary>
        /// When the prefab is null, this returns null without creating anything, and all three
        /// loops above treat that as a skip. Otherwise it creates a GameObject named after the
        /// structure type, attaches a TileComponent holding the structure, and sets up its view and
        /// colliders.
        /// </summary>
        public static TileComponent CreateDragableTileComponent(Structure structure, Object contentPrefab)
        {
            if (contentPrefab == null)
            {
                Debug.Log(structure.Type + " = PPC");
                return null;
            }

            var gameObject = new GameObject(structure.Type);

            var comp = gameObject.AddComponent<TileComponent>();
            comp.Structure = structure;

            // The catalog id is looked up only outside developer mode; in developer mode CatalogId
            // keeps the value the new component starts with.
            if (!CityBuilderController.Instance.DeveloperModeEnabled)
            {
                comp.CatalogId = ReferenceDataScenario.Instance.GetCatalogId(structure.Type);
            }
            InitializeDragableTileComponent(comp, contentPrefab);

            return comp;
        }

        /// <summary>
        /// The prefab must be a GameObject; its ViewSettingsBase chooses the view for this
        /// component. If that component is missing, only an error is logged and View and Layout
        /// stay unset, but the position and colliders below are still applied.
        /// </summary>
        public static void InitializeDragableTileComponent(TileComponent tileComponent, Object contentPrefab)
        {
            ViewSettingsBase viewSettings = (contentPrefab as GameObject).GetComponent<ViewSettingsBase>();
            if (viewSettings != null)
            {
                ITileViewComponent view = viewSettings.GetView(tileComponent);
                view.Initialize(tileComponent, contentPrefab);
                // Rotation is shown through the view; this method leaves the tile component's own
                // transform rotation alone.
                view.DisplayRotation(tileComponent.Rotation);
                tileComponent.View = view;
                // Layout is read from the view's content object, so it is null when that object
                // has no TileGridLayout.
                tileComponent.Layout = view.ContentGameObject.GetComponent<TileGridLayout>();
            }
            else
            {
                Debug.LogError("View settings missing!", tileComponent);
            }

            // GameMath.RealPosition turns the grid position into a world position. Colliders are
            // created last, after View, Layout and position are set.
            tileComponent.transform.position = GameMath.RealPosition(tileComponent.Position);
            tileComponent.Colliders = TileCollidersController.CreateController(tileComponent);
        }


        /// <summary>
        /// A lighter variant for a Tile rather than a Structure. The view is always a
        /// BasicViewComponent added to the same GameObject, and the rotation is reset to identity.
        /// No catalog id, layout or colliders are set, and unlike CreateDragableTileComponent it
        /// has no null check on the prefab.
        /// </summary>
        internal static TileComponent CreateTileComponent(Tile tile, Object prefab)
        {
            var gameObject = new GameObject(tile.Type);

            var comp = gameObject.AddComponent<TileComponent>();
            comp.Tile = tile;

            comp.View = gameObject.AddComponent<BasicViewComponent>();
            comp.View.Initialize(comp, prefab);
            comp.View.DisplayRotation(tile.Rotation);

            comp.transform.position = GameMath.RealPosition(tile.Position);
            comp.transform.rotation = Quaternion.identity;

            return comp;
        }
    }
}
