using System;
using System.Collections.Generic;
using SollaRix.Client.CityBuilder;
using SollaRix.Client.Extensions;
using SollaRix.Client.Mechanics.Buildings.RuinedStructures;
using SollaRix.Client.Network.Scenarios;
using SollaRix.Services.Containers.Champions;
using SollaRix.Services.Containers.TowerBuildings.Catalog;
using SollaRix.Services.Containers.TowerBuildings.Completed;
using SollaRix.Services.Containers.TowerBuildings.Develop;
using SollaRix.Services.Enums.TowerBuildings;

namespace SollaRix.Client.GameMap
{
    /// <summary>
    /// Building state of the map that is loaded (the player's city, a preview or a replay), as
    /// the views read it. The player's own lists live in BuildingProcessScenario, which pushes
    /// them here; UpdateData keeps copies of the lists, not of the containers in them.
    /// </summary>
    public sealed class BuildingsManager
    {
        private static readonly List<ChampionGraveLocationContainer> NoGraves = new List<ChampionGraveLocationContainer>();

        private static BuildingsManager _instance;

        private BuildingsManager()
        {
            Finished = new List<TbBuiltContainer>();
            Progress = new List<TBDevContainer>();
            Damaged = new List<StructureDamageState>();
            ChampionGraves = NoGraves;
        }

        public static BuildingsManager Instance
        {
            get { return _instance ?? (_instance = new BuildingsManager()); }
        }

        /// <summary>
        /// Raised by UpdateData and OnHarvestMine.
        /// </summary>
        public event Action DataUpdated;

        public List<TbBuiltContainer> Finished { get; private set; }

        public List<TBDevContainer> Progress { get; private set; }

        public List<StructureDamageState> Damaged { get; private set; }

        public IEnumerable<ChampionGraveLocationContainer> ChampionGraves { get; private set; }

        /// <summary>
        /// Gold held by the town hall of the loaded map; set before UpdateData.
        /// </summary>
        public int TownHallGold { get; set; }

        /// <summary>
        /// Mana held by the town hall of the loaded map; set before UpdateData.
        /// </summary>
        public int TownHallMana { get; set; }

        /// <summary>
        /// Level of the finished town hall. A town hall found only in Progress is being upgraded
        /// to its catalog level, so the level in effect is one less. 0 when there is none.
        /// </summary>
        public int TownHallLevel
        {
            get
            {
                var referenceData = ReferenceDataScenario.Instance;
                foreach (var finished in Finished)
                {
                    TbCatalogItemContainer item = referenceData.GetCatalogItem(finished.TowerBuildingServerId);
                    if (item != null && item.TowerBuildingType == TbTypes.TownHall)
                    {
                        return item.Level;
                    }
                }

                foreach (var process in Progress)
                {
                    TbCatalogItemContainer item = referenceData.GetCatalogItem(process.TowerBuildingId);
                    if (item != null && item.TowerBuildingType == TbTypes.TownHall)
                    {
                        return item.Level - 1;
                    }
                }

                return 0;
            }
        }

        /// <summary>
        /// Takes the lists of the map that is loaded; a null list counts as empty.
        /// </summary>
        public void UpdateData(IEnumerable<TbBuiltContainer> finished, IEnumerable<TBDevContainer> progress,
                               IEnumerable<StructureDamageState> damaged, IEnumerable<ChampionGraveLocationContainer> graves)
        {
            Finished = finished != null ? new List<TbBuiltContainer>(finished) : new List<TbBuiltContainer>();
            Progress = progress != null ? new List<TBDevContainer>(progress) : new List<TBDevContainer>();
            Damaged = damaged != null ? new List<StructureDamageState>(damaged) : new List<StructureDamageState>();
            ChampionGraves = graves != null ? new List<ChampionGraveLocationContainer>(graves) : NoGraves;

            DataUpdated.SafeInvoke();
        }

        /// <summary>
        /// A building is finished when it has no construction or upgrade in progress.
        /// </summary>
        public bool IsBuildFinished(int clientId)
        {
            return GetProcess(clientId) == null;
        }

        public bool IsBuildFinished(TileComponent tileComponent)
        {
            return IsBuildFinished(tileComponent.Id);
        }

        public TBDevContainer GetProcess(int clientId)
        {
            for (int i = 0, count = Progress.Count; i < count; i++)
            {
                TBDevContainer process = Progress[i];
                if (process != null && process.ClientId == clientId)
                {
                    return process;
                }
            }

            return null;
        }

        /// <summary>
        /// The finished building with this client id, or null.
        /// </summary>
        public TbBuiltContainer GetState(int clientId)
        {
            for (int i = 0, count = Finished.Count; i < count; i++)
            {
                TbBuiltContainer state = Finished[i];
                if (state != null && state.TowerBuildingClientId == clientId)
                {
                    return state;
                }
            }

            return null;
        }

        /// <summary>
        /// Records what a harvested mine still holds, so the next reload of the mine's state reads
        /// the amount after the harvest.
        /// </summary>
        public void OnHarvestMine(int serverId, int clientId, int resourceAmount)
        {
            TbBuiltContainer state = GetState(clientId);
            if (state == null || state.TowerBuildingServerId != serverId)
            {
                UnityEngine.Debug.LogError(string.Format("No finished mine {0} with client id {1}", serverId, clientId));
                return;
            }

            state.Amount = resourceAmount;

            DataUpdated.SafeInvoke();
        }
    }
}
