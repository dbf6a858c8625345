/*
 * Tracks how many builders the player has and how many are idle. It does this by recounting
 * whenever the buildings data changes while a player map is loaded. Start hooks the map load-begin
 * and unload events. Load-begin subscribes to BuildingsManager.DataUpdated and unload removes that
 * subscription. Each update rebuilds both counts and then raises BuildersUpdate.
 */
using System;
using SollaRix.Client.Extensions;
using SollaRix.Services.Enums.TowerBuildings;
using SollaRix.Services.Containers.TowerBuildings.Develop;
using SollaRix.Services.Containers.TowerBuildings.Completed;

using SollaRix.Client.CityBuilder;
using SollaRix.Client.GameMap;
using SollaRix.Client.Network.Scenarios;

namespace SollaRix.Client.Mechanics.Buildings.Builders
{
    public sealed class BuildersManager : IGameLogicActivity
    {
        private BuildersManager ()
        {
        }

        /// <summary>
        /// Created eagerly; Instance re-creates it lazily if Stop has cleared it.
        /// </summary>
        private static BuildersManager _instance = new BuildersManager();

        public event Action BuildersUpdate;

        void IGameLogicActivity.Start ()
        {
            CityBuilderController.Instance.PlayerMapLoadBegin += OnPlayerMapLoadBegin;
            CityBuilderController.Instance.PlayerMapUnload += OnPlayerMapUnload;
        }

        void IGameLogicActivity.Update ()
        {
        }

        void IGameLogicActivity.Stop ()
        {
            // After this, the next Instance access builds a new object whose Start has not run, so
            // it has no map event subscriptions.
            _instance = null;
            CityBuilderController.Instance.PlayerMapLoadBegin -= OnPlayerMapLoadBegin;
            CityBuilderController.Instance.PlayerMapUnload -= OnPlayerMapUnload;
        }

        public static BuildersManager Instance
        {
            get { return _instance ?? (_instance = new BuildersManager()); }
        }

        private int _buildersCountTotal;
        private int _buildersCountFree;

        public int TotalBuildersCount
        {
            get { return _buildersCountTotal; }
        }
        public int FreeBuildersCount
        {
            get { return _buildersCountFree; }
        }
        public bool AnyBuilderFree
        {
            get { return FreeBuildersCount > 0; }
        }

        private void OnPlayerMapLoadBegin ()
        {
            // The recount handler stays attached only from load-begin until unload.
            BuildingsManager.Instance.DataUpdated += OnDataUpdated;
        }

        private void OnDataUpdated ()
        {
            // The total is rebuilt from zero on each update, so three finished buildings of type
            // HutBuilder give 3.
            _buildersCountTotal = 0;
            var completedTbs = BuildingsManager.Instance.Finished;
            foreach (var tb in completedTbs) {
                var type = ReferenceDataScenario.Instance.GetBuildingType(tb.TowerBuildingServerId);
                if (type == TbTypes.HutBuilder) {
                    _buildersCountTotal++;
                }
            }

            var devTbs = BuildingsManager.Instance.Progress;
            if (devTbs == null) {
                _buildersCountFree = _buildersCountTotal;
            } else {
                // Each building in progress occupies one builder: 3 total with 2 in progress
                // leaves 1. With 4 in progress the result is -1, which AnyBuilderFree treats as
                // none free.
                _buildersCountFree = _buildersCountTotal - devTbs.Count;
            }

            // Listeners are notified only after both counts are set.
            BuildersUpdate.SafeInvoke();
        }

        private void OnPlayerMapUnload ()
        {
            BuildingsManager.Instance.DataUpdated -= OnDataUpdated;
        }
    }
}
