/*
 * Redraws building tiles in the player's city to match the build state held by BuildingsManager:
 * in-progress entries show construction or upgrade, finished entries show the completed building.
 * The redraw runs once when the player map finishes loading and again on each buildings data
 * update, but only while a player map is loaded, because the data handler is attached when loading
 * begins and detached on unload. Stop detaches the map events and the data handler, then drops the
 * singleton.
 */
using SollaRix.Client.CityBuilder;
using SollaRix.Client.CityBuilder.Controllers;
using SollaRix.Client.CityBuilder.Controllers.Edit.Tracing;
using SollaRix.Client.GameMap;
using SollaRix.Client.Network;

namespace SollaRix.Client.Mechanics.Buildings
{
    public sealed class RiggersManager : IGameLogicActivity
    {
        private static RiggersManager _instance = new RiggersManager();

        public RiggersManager()
        {
        }

        void IGameLogicActivity.Start()
        {
            var cb = CityBuilderController.Instance;

            cb.PlayerMapLoadBegin += OnPlayerMapLoadBegin;
            cb.PlayerMapLoadComplete += OnPlayerMapLoadComplete;
            cb.PlayerMapUnload += OnPlayerMapUnload;
        }

        void IGameLogicActivity.Update()
        {
        }

        void IGameLogicActivity.Stop()
        {
            _instance = null;

            // Detached here too in case Stop comes while a map is still loaded; in C# removing a
            // handler that was never added has no effect.
            BuildingsManager.Instance.DataUpdated -= BuildingProcessOnLoadDataComplete;

            var cb = CityBuilderController.Instance;

            cb.PlayerMapLoadBegin -= OnPlayerMapLoadBegin;
            cb.PlayerMapLoadComplete -= OnPlayerMapLoadComplete;
            cb.PlayerMapUnload -= OnPlayerMapUnload;
        }

        /// <summary>
        /// Экземпляр.
        /// </summary>
        public static RiggersManager Instance
        {
            get { return _instance ?? (_instance = new RiggersManager()); }
        }

        /// <summary>
        /// Обновление зданий в городе.
        /// </summary>
        public void UpdateCityBuildings()
        {
            // Without a player map container there are no tiles to redraw, so the call does
            // nothing.
            var mapContainer = GameMap.MapLoaders.PlayerCastle.PlayerMapLoader.Instance.MapContainer;
            if (mapContainer == null)
            {
                return;
            }
            var pb = BuildingsManager.Instance.Progress;
            for (int i = 0, count = pb.Count; i < count; i++)
            {
                var p = pb[i];
                var component = mapContainer.TileComponent(p.ClientId);
                // Entries with no tile on the current map are skipped.
                if (component == null)
                {
                    continue;
                }
                // Any operation other than Construction is shown as an upgrade.
                if (p.TbOperation == Services.Enums.TowerBuildings.TbOperations.Construction)
                {
                    component.View.DisplayConstruction();
                }
                else
                {
                    component.View.DisplayUpgrade();
                }
            }

            // Finished entries are drawn after in-progress ones, so if an id appeared in both
            // lists the built view is the one left on the tile.
            var finished = BuildingsManager.Instance.Finished;
            for (int i=0, count = finished.Count; i < count; i++)
            {
                var b = finished[i];
                var tile = mapContainer.TileComponent(b.TowerBuildingClientId);
                if (tile == null)
                {
                    continue;
                }
                tile.View.DisplayBuild();
            }
        }

        private void OnPlayerMapLoadBegin()
        {
            // Subscribed per map load rather than in Start, so data updates only cause a redraw
            // while a player map is loaded.
            BuildingsManager.Instance.DataUpdated += BuildingProcessOnLoadDataComplete;
        }

        private void OnPlayerMapLoadComplete()
        {
            UpdateCityBuildings();
        }

        private void OnPlayerMapUnload()
        {
            BuildingsManager.Instance.DataUpdated -= BuildingProcessOnLoadDataComplete;
        }

        private void BuildingProcessOnLoadDataComplete()
        {
            UpdateCityBuildings();
        }
    }
}
