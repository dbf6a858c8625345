/*
 * Keeps placed map structures in step with catalog and server data. ValidateType retypes one tile
 * from a catalog item and rebuilds its visual from the synced asset collection. It then refreshes
 * the alley graph and any production route, and reselects the tile on the next frame if it is
 * selected. The SyncServerData extension rewrites structure types in a v4 map from finished
 * building records and reports whether anything changed.
 */
using System.Linq;
using SollaRix.Client.Collections.Syncronized;
using SollaRix.Client.Extensions;
using SollaRix.Client.GameMap.MapLoaders.PlayerCastle;
using SollaRix.Client.Network.Scenarios;
using SollaRix.Client.Mechanics.Buildings.Resources.Production;
using SollaRix.Services;
using SollaRix.Services.Containers.TowerBuildings.Completed;
using UnityEngine;
using SollaRix.Client.CityBuilder.Controllers;

namespace SollaRix.Client.CityBuilder {
    public static class MapUpdater {
        /// <summary>
        /// Each missing lookup logs an error and returns before the tile is touched.
        /// </summary>
        public static void ValidateType( int clientId, int catalogId ) {
            var mapContainer = PlayerMapLoader.Instance.MapContainer;
            if ( mapContainer == null ) {
                Debug.LogError( "mapContainer not found!" );
                return;
            }
            var component = mapContainer.TileComponent( clientId );
            if ( component == null ) {
                Debug.LogError( "TileComponent not found for " + clientId );
                return;
            }
            var catalogItem = ReferenceDataScenario.Instance.GetCatalogItem( catalogId );
            if ( catalogItem == null ) {
                Debug.LogError( string.Format( "Catalog item not found for {0}", catalogId ), component );
                return;
            }
            var structure = component.Structure;
            structure.Type = catalogItem.Title;
            SyncAssetCollection list = SyncAssetCollections.GetCollection( component.TileType );
            // The asset is looked up by the new title in the collection for the tile's type. When
            // none matches, the old children stay and only an error is logged.
            SyncAsset syncAsset = list.GetItem( structure.Type );
            if ( syncAsset != null ) {
                // Old children are removed before the new prefab is set up, and the alley graph
                // and production route are recalculated after it.
                component.transform.DestroyChildren();

                var cityPrefab = syncAsset.CityPrefab;

                component.CatalogId = catalogId;
                component.Structure = structure;

                PlayerMapLoader.InitializeDragableTileComponent( component, cityPrefab );
                mapContainer.RefreshAlleyGraph( component );

                var resourceProduction = component.GetComponentInChildren<ResourceProductionBuildingComponent>();
                if ( resourceProduction != null ) {
                    resourceProduction.CalculateMapRoute( PlayerMapLoader.Instance.MapContainer );
                }

                if ( ObjectsDragController.Instance.SelectedComponent == component ) {
                    // Reselection is deferred to the next frame through GameLogic.NextFrame rather
                    // than done here.
                    GameLogic.Instance.NextFrame( UpdateSelectedComponent, component );
                }
            } else {
                Debug.LogError( structure.Type + " not found in assets collection" );
            }
        }

        public static bool SyncServerData( this SollaRix.Services.MapFormats.v4.Map map ) {
            if ( map == null ) {
                return false;
            }

            // Select is lazy and Any stops at the first true, so the results are gathered first
            // and tiles, traps and buildings are all synced.
            return new[] { map.Tiles, map.Traps, map.Buildings }.Select(SyncServerData).ToArray().Any(result => result);
        }

        private static bool SyncServerData( this Structure[] structures ) {
            if ( structures == null ) {
                return false;
            }

            var bdScenario = BuildingProcessScenario.Instance;
            var refScenario = ReferenceDataScenario.Instance;
            bool updated = false;
            for ( int i = 0, l = structures.Length; i < l; ++i ) {
                Structure structure = structures[i];
                int catalogId = refScenario.GetCatalogId( structure.Type );

                // Structures with no finished build record, or whose finished server id already
                // equals the catalog id of their current type, are left unchanged.
                var built = bdScenario.GetFinished( structure.Id );
                if ( built == null ) {
                    continue;
                }

                if ( built.TowerBuildingServerId == catalogId ) {
                    continue;
                }
                string type = refScenario.GetClientType( built.TowerBuildingServerId );
                if ( !string.IsNullOrEmpty( type ) ) {
                    structure.Type = refScenario.GetClientType( built.TowerBuildingServerId );
                }
                else {
                    Debug.LogError( string.Format( "Catalog item not found for {0} with client id {1} catalog id {2}", structure.Type, structure.Id, built.TowerBuildingServerId ) );
                }
                // The entry is written back and counted as updated even when no client type was
                // found and only the error was logged.
                structures[i] = structure;
                updated = true;
            }

            return updated;
        }

        /// <summary>
        /// Runs a frame after ValidateType and does nothing if the selection was cleared meanwhile.
        /// Clearing and then reassigning makes the controller see a selection change for the same
        /// component.
        /// </summary>
        private static void UpdateSelectedComponent( TileComponent tileComponent ) {
            if ( tileComponent == null || ObjectsDragController.Instance.SelectedComponent == null ) {
                return;
            }

            ObjectsDragController.Instance.SelectedComponent = null;

            ObjectsDragController.Instance.SelectedComponent = tileComponent;
        }
    }
}
