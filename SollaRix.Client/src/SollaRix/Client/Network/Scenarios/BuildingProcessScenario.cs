/*
 * Keeps the client's own lists of buildings under construction or upgrade, finished buildings and
 * damaged buildings, and keeps them in step with the server and the city map. Loading runs as a
 * chain once reference data is ready: the progress list, then the finished list, then the damaged
 * list, and finally LoadDataComplete. Upgrades, instant finishes, cancellations and edit sessions
 * change the lists, the player's resources and the map tiles on the client first. Only after that
 * is the matching request sent, and most server replies are checked only for a Restart result.
 * Storage contents for a resource type are gathered from both lists into state records, changed,
 * and written back by client id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SollaRix.Client.CityBuilder;
using SollaRix.Client.CityBuilder.Controllers;
using SollaRix.Client.CityBuilder.Controllers.Edit.Tracing;
using SollaRix.Client.Analytics;
using SollaRix.Client.Extensions;
using SollaRix.Client.GameMap;
using SollaRix.Client.GameMap.MapLoaders.PlayerCastle;
using SollaRix.Client.Mechanics.Buildings;
using SollaRix.Client.Mechanics.Buildings.RuinedStructures;
using SollaRix.Client.Network;
using SollaRix.Scripts;
using SollaRix.Services.Algorithms.Resources;
using SollaRix.Services.Containers.Credentials;
using SollaRix.Services.Containers.TowerBuildings.Catalog;
using SollaRix.Services.Containers.TowerBuildings.Completed;
using SollaRix.Services.Containers.TowerBuildings.Damage;
using SollaRix.Services.Containers.TowerBuildings.Develop;
using SollaRix.Services.Enums;
using SollaRix.Services.Enums.Network;
using SollaRix.Services.Enums.TowerBuildings;
using SollaRix.Services.MapFormats.v4;
using UnityEngine;

namespace SollaRix.Client.Network.Scenarios
{
    /// <summary>
    /// Other code reaches this class through the static Instance. The lists below are readonly
    /// fields changed in place, so every UpdateData call hands BuildingsManager the same three list
    /// objects.
    /// </summary>
    public sealed class BuildingProcessScenario : INetworkScenario
    {
        /// <summary>
        /// Seconds that UpdateSaveMapTimer counts down with Time.deltaTime before it sends queued
        /// actions after an edit session that placed no new objects.
        /// </summary>
        private const float SaveMapDelayTime = 1f;

        /// <summary>
        /// Per-frame activity that runs UpdateSaveMapTimer. Each time a delayed send is scheduled,
        /// the current activity is stopped and a new RelayActivity replaces it.
        /// </summary>
        private IGameLogicActivity _delayBuildActivity;

        /// <summary>
        /// Seconds left before the delayed send. Each new delay resets it to SaveMapDelayTime.
        /// </summary>
        private float _delayBuildTimeRemains;

        /// <summary>
        /// Buildings under construction or upgrade, matched by ClientId. For an upgrade,
        /// TowerBuildingId holds the catalog id of the target level, not the current one.
        /// </summary>
        public readonly List<TBDevContainer> Progress = new List<TBDevContainer>();
        /// <summary>
        /// Completed buildings, matched by TowerBuildingClientId. TowerBuildingServerId holds the
        /// catalog id of the current level, which is where town hall levels and storage capacities
        /// are read from.
        /// </summary>
        public readonly List<TbBuiltContainer> Finished = new List<TbBuiltContainer>();
        /// <summary>
        /// Damage flags, one per damaged building, filled only by OnGetDamagedBuildingsComplete and
        /// trimmed when a construction is cancelled.
        /// </summary>
        public readonly List<StructureDamageState> Damaged = new List<StructureDamageState>();

        /// <summary>
        /// NewObject actions from the current edit session. Activation clears it,
        /// EditControllerOnDeactivated reads it to create Progress or Finished entries, and then
        /// clears it again.
        /// </summary>
        private readonly List<NewObject> _newObjectsEdit = new List<NewObject>();
        /// <summary>
        /// Significant edit actions waiting to be sent. Pack turns them into one request and
        /// empties this list, so an action is sent only once.
        /// </summary>
        private readonly List<EditActionBase> _significantActions = new List<EditActionBase>();

        /// <summary>
        /// Shared instance used by every caller of this class, including its own analytics code in
        /// EditControllerOnDeactivated.
        /// </summary>
        public static readonly BuildingProcessScenario Instance = new BuildingProcessScenario();

        public BuildingProcessScenario()
        {
        }

        /// <summary>
        /// Raised at the end of the load chain, after the damaged list is filled and before
        /// BuildingsManager is refreshed.
        /// </summary>
        public event Action LoadDataComplete;
        /// <summary>
        /// Raised when the town hall level may have changed. Some paths raise it even when the
        /// level is unchanged, so listeners should read TownHallLevel instead of assuming a change.
        /// </summary>
        public event Action TownHallLevelChanged;
        /// <summary>
        /// Raised with the map tile of a building that has just moved into Finished on the client.
        /// </summary>
        public event Action<TileComponent> BuildingFinished;

        void INetworkScenario.Start()
        {
            // A new game has none of the last one's processes until the server sends its own; left
            // here, the process activity would finish them on the map now loading.
            Progress.Clear();
            // The building load waits for reference data because every handler resolves catalog
            // items. OnReferenceDataScenarioLoadComplete unsubscribes itself, so the load starts
            // once per Start.
            ReferenceDataScenario.Instance.LoadComplete += OnReferenceDataScenarioLoadComplete;
            EditController.Instance.Activated += EditControllerOnActivated;
            EditController.Instance.ProcessEditAction += EditControllerOnProcessEditAction;
            EditController.Instance.Deactivated += EditControllerOnDeactivated;
            PlayerIdentityScenario.Instance.PlayerUpdate += OnPlayerUpdate;

            // GetProgressResponse and GetFinishedResponse are not attached here.
            // RefreshBuildingsData and OnGetProgressComplete attach them for the length of a
            // single request.
            NetworkLogic.Instance.Buildings.BuildStartResponse += OnBuildStartResponse;
            NetworkLogic.Instance.Buildings.BuildFinishResponse += OnFinishBuildComplete;
            NetworkLogic.Instance.Buildings.HarvestResponse += OnHarvestComplete;
            NetworkLogic.Instance.Buildings.MultiBuildStartResponse += OnMultiBuildStartResponse;
            NetworkLogic.Instance.Buildings.CancelUpgradeResponse += OnCancelUpgradeResponse;
        }

        void INetworkScenario.Stop()
        {
            // Besides the handlers Start attached, the two load-chain handlers are also detached
            // here, in case Stop runs while a load is still in progress.
            ReferenceDataScenario.Instance.LoadComplete -= OnReferenceDataScenarioLoadComplete;
            EditController.Instance.Activated -= EditControllerOnActivated;
            EditController.Instance.ProcessEditAction -= EditControllerOnProcessEditAction;
            EditController.Instance.Deactivated -= EditControllerOnDeactivated;
            PlayerIdentityScenario.Instance.PlayerUpdate -= OnPlayerUpdate;

            NetworkLogic.Instance.Buildings.BuildStartResponse -= OnBuildStartResponse;
            NetworkLogic.Instance.Buildings.BuildFinishResponse -= OnFinishBuildComplete;
            NetworkLogic.Instance.Buildings.HarvestResponse -= OnHarvestComplete;
            NetworkLogic.Instance.Buildings.MultiBuildStartResponse -= OnMultiBuildStartResponse;
            NetworkLogic.Instance.Buildings.GetProgressResponse -= OnGetProgressComplete;
            NetworkLogic.Instance.Buildings.GetFinishedResponse -= OnGetFinishedComplete;
            NetworkLogic.Instance.Buildings.CancelUpgradeResponse -= OnCancelUpgradeResponse;

            // Setting these two events to null drops all outside subscribers, so listeners must
            // subscribe again after the next Start. BuildingFinished keeps its subscribers.
            LoadDataComplete = null;
            TownHallLevelChanged = null;
        }

        /// <summary>
        /// Copied into the next packed build request and then reset to false, so it affects exactly
        /// one send.
        /// </summary>
        public bool ReplenishMissingResources { get; set; }
        /// <summary>
        /// Town hall level currently in effect. OnGetFinishedComplete sets it to -1 while no town
        /// hall is found. It is read from a Finished entry directly, or from an upgrading Progress
        /// entry minus one.
        /// </summary>
        public int TownHallLevel { get; private set; }

        /// <summary>
        /// Starts the three-step load. Each handler in the chain attaches the next response handler
        /// and detaches its own.
        /// </summary>
        public void RefreshBuildingsData()
        {
            NetworkLogic.Instance.Buildings.GetProgressResponse += OnGetProgressComplete;
            NetworkLogic.Instance.Buildings.GetBuildProcess();
        }

        /// <summary>
        /// Linear scan that returns the first entry whose client id matches, or null when there is
        /// none.
        /// </summary>
        public TbBuiltContainer GetFinished(int clientId)
        {
            var bh = Finished;
            TbBuiltContainer result = null;
            if (bh != null)
            {
                for (int i = 0, limit = bh.Count; i < limit; ++i)
                {
                    var fb = bh[i];
                    if (fb.TowerBuildingClientId == clientId)
                    {
                        result = fb;
                        break;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Linear scan that returns the first process whose ClientId matches, or null when there is
        /// none.
        /// </summary>
        public TBDevContainer GetProcess(int clientId)
        {
            var pr = Progress;
            TBDevContainer result = null;
            if (pr != null)
            {
                for (int i = 0, limit = pr.Count; i < limit; ++i)
                {
                    var buildProcess = pr[i];
                    if (buildProcess.ClientId == clientId)
                    {
                        result = buildProcess;
                        break;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Same scan as GetFinished, but it skips null entries and returns null when nothing
        /// matches.
        /// </summary>
        public StructureDamageState GetDamage(int clientId)
        {
            for (int i = 0, limit = Damaged.Count; i < limit; ++i)
            {
                var structureDamageState = Damaged[i];
                if (structureDamageState != null && structureDamageState.ClientId == clientId)
                {
                    return structureDamageState;
                }
            }
            return null;
        }

        /// <summary>
        /// Catalog entry for the town hall at TownHallLevel. It is null while the level is -1 or no
        /// catalog item has that level.
        /// </summary>
        public TbCatalogItemContainer GetTownHallCatalogItemContainer()
        {
            return ReferenceDataScenario.Instance.Catalog.FirstOrDefault(i =>
                i.TowerBuildingType == TbTypes.TownHall && i.Level == TownHallLevel);
        }

        /// <summary>
        /// Applies an upgrade on the client before the server is told: the price is charged, the
        /// lists and the tile are switched, BuildingsManager is refreshed, and then Upgrade is
        /// sent. If an upgrade request for this building is still pending, the method returns
        /// before anything changes, so a repeated call charges only once.
        /// </summary>
        public void StartUpgrade(int catalogId, int clientId, bool replenish = false)
        {
            var itemContainer = ReferenceDataScenario.Instance.GetCatalogItem(catalogId);
            // nextContainer is the target level. Its price, build time, catalog id and title drive
            // the rest of the method.
            var nextContainer = ReferenceDataScenario.Instance.GetCatalogItem(itemContainer.NextLevelId);

            if (NetworkLogic.Instance.Buildings.AwaitingResponseForUpgrade(clientId))
            {
                return;
            }

            // These four types upgrade with no build time. The Finished entry switches to the next
            // catalog id in place and no Progress entry is created.
            if (itemContainer.TowerBuildingType == TbTypes.CumulativeVault ||
                itemContainer.TowerBuildingType == TbTypes.Arena ||
                itemContainer.TowerBuildingType == TbTypes.Hospital ||
                itemContainer.TowerBuildingType == TbTypes.ChampionGrave)
            {
                // The result is used without a null check, so for these types the client id must
                // belong to a building already in Finished.
                var finished = GetFinished(clientId);
                finished.TowerBuildingServerId = nextContainer.TowerBuildingId;
                var tc = PlayerMapLoader.Instance.MapContainer.TileComponent(finished.TowerBuildingClientId);

                // BuildingFinished fires with the tile before UpdatePlayerMap rewrites the tile's
                // catalog id and title.
                BuildingFinished.SafeInvoke(tc);

                UpdatePlayerMap(clientId, nextContainer.TowerBuildingId);
            }
            else
            {
                // Timed upgrade: the Finished entry becomes an Upgrade process with zero time
                // elapsed and the next level's full build time. Amount carries over, so a storage
                // keeps its contents during the upgrade. If the building is not in Finished, no
                // process is created, but the price is still charged and the request still sent.
                var finished = GetFinished(clientId);

                if (finished != null)
                {
                    var process = new TBDevContainer
                    {
                        Position = finished.Position,
                        Rotation = finished.Rotation,
                        Amount = finished.Amount,
                        ClientId = finished.TowerBuildingClientId,
                        TowerBuildingId = nextContainer.TowerBuildingId,
                        BuildTimeElapsed = TimeSpan.Zero,
                        BuildTimeRemains = nextContainer.BuildTime,
                        TbOperation = TbOperations.Upgrade
                    };

                    // The building is removed before it is added, so it sits in exactly one list.
                    // Otherwise GatherStorageState would count a storage twice.
                    Finished.Remove(finished);
                    Progress.Add(process);

                    // The visible tile takes the next level's catalog id and title at once,
                    // without waiting for the server.
                    if (CityBuilderController.Instance.IsPlayerMap &&
                        PlayerMapLoader.Instance.MapContainer != null)
                    {
                        var tc = PlayerMapLoader.Instance.MapContainer.TileComponent(clientId);

                        if (tc != null)
                        {
                            tc.CatalogId = nextContainer.TowerBuildingId;
                            tc.Type = nextContainer.Title;
                        }
                    }
                }
            }
            // buildOrderIndex adds up the catalog levels of all tiles except road blocks and
            // resource sacks; for example, tiles at levels 3, 1 and 1 give 5. The value is only
            // sent to analytics, and a tile already switched above counts at its new level.
            var map = PlayerMapLoader.Instance.MapContainer;
            int buildOrderIndex = 0;

            foreach (var child in map.TileComponents)
            {
                if (child.TileType == TileType.RoadBlock || child.TileType == TileType.ResourceSack)
                {
                    continue;
                }
                var childCatalogItem = ReferenceDataScenario.Instance.GetCatalogItem(child.CatalogId);
                if (childCatalogItem != null)
                {
                    buildOrderIndex += childCatalogItem.Level;
                }
            }
            Statistics.Instance.SendEvent(StatisticsEvents.Process_Start, new Dictionary<string, string> {
 		        {"Building_Name" , nextContainer.Name},
                {"Building_Id" , nextContainer.Title},
                {"Building_Level" , nextContainer.Level.ToString()},
                {"BuildOrder_Index" , buildOrderIndex.ToString()},
                {"TH_Level" , PlayerIdentityScenario.Instance.Player.TowerHouseLevel.ToString() },
                {"Player_Level", PlayerIdentityScenario.Instance.Player.CurrentLevel.ToString() }
            });

            // The building's boost state is reset because a new timed process has just been set up
            // for it.
            BoostProcessScenario.Instance.ResetBoost(clientId);

            // BuildPrice is truncated by the int cast, so 99.9 becomes 99. Gems come straight off
            // the crystal balance, while gold and mana are taken from storages by
            // DiscardResources.
            if (nextContainer.BuildPriceResourceType == ResourceTypes.Gems)
            {
                PlayerIdentityScenario.Instance.Player.Crystals -= (int)nextContainer.BuildPrice;
            }
            else
            {
                DiscardResources(nextContainer.BuildPriceResourceType, (int)nextContainer.BuildPrice);
            }


        // Refreshing after the charge lets BuildingsManager show the new Progress entry and the
        // reduced storage amounts together.
        if (CityBuilderController.Instance.IsPlayerMap)
            {
                BuildingsManager.Instance.UpdateData(Finished, Progress, Damaged, null);
            }

            // The request is sent last and carries the original catalogId, not the next level's
            // id.
            NetworkLogic.Instance.Buildings.Upgrade(catalogId, clientId, replenish);
        }

        /// <summary>
        /// Moves a process into Finished on the client only; the caller is responsible for telling
        /// the server. The built entry takes the process's catalog id, which for an upgrade is the
        /// target level.
        /// </summary>
        public void FinishBuilding(TBDevContainer dev)
        {
            if (dev == null)
            {
                Debug.LogError("BuildingProcessScenario->FinishBuilding: TBDevContainer is null!");
                return;
            }

            var item = ReferenceDataScenario.Instance.GetCatalogItem(dev.TowerBuildingId);
            var built = new TbBuiltContainer
            {
                Position = dev.Position,
                Rotation = dev.Rotation,
                Amount = dev.Amount,
                TowerBuildingClientId = dev.ClientId,
                TowerBuildingServerId = dev.TowerBuildingId,
                ResourceType = item.ResourceType,
                TbType = item.TowerBuildingType,
                OpResult = OperationResult.Ok
            };

            // The entry leaves Progress before the Finished copy is added, so it is never in both
            // lists.
            Progress.Remove(dev);
            Finished.Add(built);

            // The lists change on every map, but the player-map data and BuildingsManager are
            // updated only while the player's own city is shown.
            if (CityBuilderController.Instance.IsPlayerMap)
            {
                UpdatePlayerMap(dev.ClientId, dev.TowerBuildingId);
                BuildingsManager.Instance.UpdateData(Finished, Progress, Damaged, null);
            }

            // A finishing town hall always raises TownHallLevelChanged, even if TownHallLevel
            // already held this level.
            if (built.TbType == TbTypes.TownHall)
            {
                TownHallLevel = item.Level;
                TownHallLevelChanged.SafeInvoke();
            }

            // The tile is looked up on the loaded player map whatever map is on screen, and
            // BuildingFinished fires only when that tile exists.
            var tile = PlayerMapLoader.Instance.MapContainer.TileComponent(built.TowerBuildingClientId);
            if (tile != null)
            {
                BuildingFinished.SafeInvoke(tile);
            }
        }

        /// <summary>
        /// Finishes on the client first and then sends the request. If no process exists,
        /// FinishBuilding logs an error and returns, but the request is still sent.
        /// </summary>
        public void InstantFinishBuilding(int catalogId, int clientId)
        {
            var dev = GetProcess(clientId);

            FinishBuilding(dev);

            NetworkLogic.Instance.Buildings.InstantFinishBuilding(catalogId, clientId);
        }

        /// <summary>
        /// Cancels a construction or upgrade and refunds half its price. catalogId is treated as
        /// the level being built: its price is what gets refunded, and its GetPrevLevel is what an
        /// upgrade falls back to.
        /// </summary>
        public void CancelUpgrade(int catalogId, int clientId)
        {
            var dev = GetProcess(clientId);
            if (dev == null)
            {
                Debug.LogError("Not found dev container for " + clientId);
                return;
            }
            var itemContainer = ReferenceDataScenario.Instance.GetCatalogItem(catalogId);
            // Same analytics sum as in StartUpgrade, taken before anything is removed from the
            // map.
            var map = PlayerMapLoader.Instance.MapContainer;
            int buildOrderIndex = 0;

            foreach (var child in map.TileComponents)
            {
                if (child.TileType == TileType.RoadBlock || child.TileType == TileType.ResourceSack)
                {
                    continue;
                }
                var childCatalogItem = ReferenceDataScenario.Instance.GetCatalogItem(child.CatalogId);
                if (childCatalogItem != null)
                {
                    buildOrderIndex += childCatalogItem.Level;
                }
            }
            Statistics.Instance.SendEvent(StatisticsEvents.Cancel_Building, new Dictionary<string, string> {
 		        {"Building_Name" , itemContainer.Name},
                {"Building_Id" , itemContainer.Title},
                {"Building_Level" , itemContainer.Level.ToString()},
                {"BuildOrder_Index" , buildOrderIndex.ToString()},
                {"TH_Level" , PlayerIdentityScenario.Instance.Player.TowerHouseLevel.ToString() },
                {"Player_Level", PlayerIdentityScenario.Instance.Player.CurrentLevel.ToString() }
            });

            // Half the price is refunded with integer division, so an odd price rounds down. For
            // example, a price of 75 refunds 37. Crystals go back to the player's balance, gold
            // and mana to the storages.
            if (itemContainer.BuildPriceResourceType == ResourceTypes.Gems)
            {
                PlayerIdentityScenario.Instance.Player.Crystals += (int)itemContainer.BuildPrice / 2;
            }
            else
            {
                DispenceResources(itemContainer.BuildPriceResourceType, (int)itemContainer.BuildPrice / 2);
            }

            // A construction has no earlier level to return to. The entry is dropped from Progress
            // and Damaged, and its tile is deleted from the map through EditController.
            if (dev.TbOperation == TbOperations.Construction)
            {
                Progress.Remove(dev);

                var damage = GetDamage(dev.ClientId);

                if (damage != null)
                {
                    Damaged.Remove(damage);
                }

                if (PlayerMapLoader.Instance.MapContainer != null)
                {
                    var ec = EditController.Instance;

                    // The edit controller is activated on the player's map when it is not already
                    // active, so Delete has a map to act on.
                    if (!ec.Active)
                    {
                        ec.Activate(PlayerMapLoader.Instance.MapContainer);
                    }

                    ec.Delete(ec.MapContainer.TileComponent(dev.ClientId));

                    // The controller is deactivated with its changes kept only when it reports
                    // them valid; otherwise it stays active.
                    if (ec.ChangesValid)
                    {
                        ec.Deactivate(false);
                    }

                    // The live map is converted back into map data and handed to the player
                    // identity and MapManager, so the deleted tile is also gone from the stored
                    // player map.
                    var map1 = MapConverter.Convert(PlayerMapLoader.Instance.MapContainer);
                    PlayerIdentityScenario.Instance.UpdatePlayerMap(map1);
                    MapManager.Instance.LoadMapChanged(map1);
                }
            }
            else
            {
                // For an upgrade, the building returns to Finished at the previous catalog level
                // and keeps the amount held in the process.
                var prevLevel = itemContainer.GetPrevLevel();

                var built = new TbBuiltContainer
                {
                    Position = dev.Position,
                    Rotation = dev.Rotation,
                    Amount = dev.Amount,
                    TowerBuildingClientId = clientId,
                    TowerBuildingServerId = prevLevel.TowerBuildingId,
                    ResourceType = itemContainer.ResourceType,
                    TbType = itemContainer.TowerBuildingType
                };

                Progress.Remove(dev);
                Finished.Add(built);

                UpdatePlayerMap(clientId, prevLevel.TowerBuildingId);

                // TownHallLevel returns to the previous level; for example, cancelling an upgrade
                // from 4 to 5 sets it back to 4 and raises the event.
                if (itemContainer.TowerBuildingType == TbTypes.TownHall)
                {
                    TownHallLevel = prevLevel.Level;
                    TownHallLevelChanged.SafeInvoke();
                }
            }

            if (CityBuilderController.Instance.IsPlayerMap)
            {
                BuildingsManager.Instance.UpdateData(Finished, Progress, Damaged, null);
            }

            // The server is told only after all refunds and list changes have been made on the
            // client.
            NetworkLogic.Instance.Buildings.CancelUpgrade(catalogId, clientId);
        }

        /// <summary>
        /// Only Finished buildings are updated. An unknown id, or a building that is in Progress,
        /// is ignored.
        /// </summary>
        public void SetResourceAmount(int clientId, int resourceAmount)
        {
            var item = GetFinished(clientId);

            if (item != null)
            {
                item.Amount = resourceAmount;
            }
        }

        /// <summary>
        /// Collects every storage of this type as a state record, lets the list's DiscardResources
        /// remove the amount, and writes the resulting quantities back to the containers, or to the
        /// player's balance for the town hall.
        /// </summary>
        public void DiscardResources(ResourceTypes resourceTypes, int amount)
        {
            var storages = GatherStorageState(resourceTypes);

            storages.DiscardResources(amount);

            ApplyStorageState(storages, resourceTypes);

            // OnPlayerUpdate copies the player's gold and mana into BuildingsManager and refreshes
            // it, which picks up any change to the town hall balance.
            if (CityBuilderController.Instance.IsPlayerMap)
            {
                OnPlayerUpdate(PlayerIdentityScenario.Instance.Player);
            }
        }

        /// <summary>
        /// Refund counterpart of DiscardResources, used by CancelUpgrade. It gathers and writes
        /// back the states the same way.
        /// </summary>
        public void DispenceResources(ResourceTypes resourceTypes, int amount)
        {
            var storages = GatherStorageState(resourceTypes);

            storages.DispenseResources(amount, true);

            ApplyStorageState(storages, resourceTypes);

            if (CityBuilderController.Instance.IsPlayerMap)
            {
                OnPlayerUpdate(PlayerIdentityScenario.Instance.Player);
            }
        }

        /// <summary>
        /// Adds up the capacity of every storage of this type, the town hall entry included. The
        /// result is 0 when no player is loaded or no storage matches.
        /// </summary>
        public int GetTotalCapacity(ResourceTypes resourceTypes)
        {
            var storages = GatherStorageState(resourceTypes);
            var capacity = 0;

            for (int i = 0, limit = storages.Count; i < limit; ++i)
            {
                var state = storages[i];
                capacity += state.Capacity;
            }

            return capacity;
        }

        /// <summary>
        /// Adds up the free capacity of the same storages that GetTotalCapacity counts.
        /// </summary>
        public int GetFreeCapacity(ResourceTypes resourceTypes)
        {
            var storages = GatherStorageState(resourceTypes);
            var capacity = 0;

            for (int i = 0, limit = storages.Count; i < limit; ++i)
            {
                var state = storages[i];
                capacity += state.FreeCapacity;
            }

            return capacity;
        }

        /// <summary>
        /// Total stored amount of this type across storages and the town hall, where the town
        /// hall's share is the player's own balance.
        /// </summary>
        public int GetResourceAmount(ResourceTypes resourceTypes)
        {
            var storages = GatherStorageState(resourceTypes);
            var amount = 0;

            for (int i = 0, limit = storages.Count; i < limit; ++i)
            {
                var state = storages[i];
                amount += state.Quantity;
            }

            return amount;
        }

        /// <summary>
        /// Ratio of amount to capacity; for example, 300 stored out of 1200 gives 0.25. With zero
        /// capacity, float division gives NaN when the amount is also zero and infinity otherwise;
        /// it does not throw.
        /// </summary>
        public float GetResourceFillRate(ResourceTypes resourceTypes)
        {
            float capacity = GetTotalCapacity(resourceTypes);
            float amount = GetResourceAmount(resourceTypes);
            return amount / capacity;
        }

        /// <summary>
        /// Raises TownHallLevelChanged when the first town hall entry found in Progress, or in
        /// Finished, has a catalog level different from TownHallLevel. TownHallLevel itself is
        /// never changed here. An upgrading town hall's Progress item is the target level, so
        /// against a loaded level of 4 it reads 5 and the event fires.
        /// </summary>
        public void ValidateTownHallLevel()
        {
            foreach (var itemProgress in Progress)
            {
                var item = ReferenceDataScenario.Instance.GetCatalogItem(itemProgress.TowerBuildingId);
                if (item.TowerBuildingType == TbTypes.TownHall)
                {
                    if (TownHallLevel != item.Level)
                    {
                        TownHallLevelChanged.SafeInvoke();
                    }
                    break;
                }
            }

            foreach (var itemInfo in Finished)
            {
                var item = ReferenceDataScenario.Instance.GetCatalogItem(itemInfo.TowerBuildingServerId);
                if (item.TowerBuildingType == TbTypes.TownHall)
                {
                    if (TownHallLevel != item.Level)
                    {
                        TownHallLevelChanged.SafeInvoke();
                    }
                    break;
                }
            }
        }

        /// <summary>
        /// Builds one state record for each storage of the requested type in both lists, plus one
        /// record for each town hall, whose quantity and capacity come from the player record. Each
        /// record's Id is the building's client id, which ApplyStorageState uses to find where to
        /// write the result. Returns an empty list when no player is loaded.
        /// </summary>
        private List<ResourceStorageState> GatherStorageState(ResourceTypes resourceTypes)
        {
            var storages = new List<ResourceStorageState>();

            if (PlayerIdentityScenario.Instance.Player == null)
            {
                return storages;
            }

            if (Progress != null)
            {
                foreach (var containerProgress in Progress)
                {
                    // На случай если мы строим город
                    if (containerProgress.TbOperation == TbOperations.Construction)
                    {
                        continue;
                    }

                    // Upgrading storages and the town hall still hold resources at their previous
                    // level's capacity, so the previous catalog level is used, not the target one.
                    // Construction entries are skipped because they have no previous level and hold
                    // nothing yet.
                    var item = ReferenceDataScenario.Instance.GetCatalogItem(containerProgress.TowerBuildingId).GetPrevLevel();

                    // The process's own Amount is the quantity, and capacity comes from the
                    // previous level's catalog item.
                    if (item.ResourceType == resourceTypes && item.IsStorage())
                    {
                        storages.Add(new ResourceStorageState
                        {
                            Id = containerProgress.ClientId,
                            Quantity = containerProgress.Amount,
                            Capacity = item.ResourceCapacity,
                            ResourceType = item.ResourceType
                        });
                    }

                    // A town hall adds the player's gold fields when Gold is requested, and the
                    // mana fields for any other type.
                    if (item.TowerBuildingType == TbTypes.TownHall)
                    {
                        var p = PlayerIdentityScenario.Instance.Player;
                        if (resourceTypes == ResourceTypes.Gold)
                        {
                            storages.Add(new ResourceStorageState
                            {
                                Id = containerProgress.ClientId,
                                ResourceType = ResourceTypes.Gold,
                                Capacity = p.TowerHouseGoldCapacity,
                                Quantity = p.Gold,
                            });
                        }
                        else
                        {
                            storages.Add(new ResourceStorageState
                            {
                                Id = containerProgress.ClientId,
                                ResourceType = ResourceTypes.Mana,
                                Capacity = p.TowerHouseManaCapacity,
                                Quantity = p.Mana
                            });
                        }
                    }
                }
            }

            // Finished buildings use their current level's catalog item, in contrast to the
            // previous-level lookup for upgrades above.
            if (Finished != null)
            {
                foreach (var containerFinished in Finished)
                {
                    var item = ReferenceDataScenario.Instance.GetCatalogItem(containerFinished.TowerBuildingServerId);

                    if (item.ResourceType == resourceTypes && item.IsStorage())
                    {
                        storages.Add(new ResourceStorageState
                        {
                            Id = containerFinished.TowerBuildingClientId,
                            Quantity = containerFinished.Amount,
                            Capacity = item.ResourceCapacity,
                            ResourceType = item.ResourceType
                        });
                    }

                    if (item.TowerBuildingType == TbTypes.TownHall)
                    {
                        var p = PlayerIdentityScenario.Instance.Player;
                        if (resourceTypes == ResourceTypes.Gold)
                        {
                            storages.Add(new ResourceStorageState
                            {
                                Id = containerFinished.TowerBuildingClientId,
                                ResourceType = ResourceTypes.Gold,
                                Capacity = p.TowerHouseGoldCapacity,
                                Quantity = p.Gold,
                            });
                        }
                        else
                        {
                            storages.Add(new ResourceStorageState
                            {
                                Id = containerFinished.TowerBuildingClientId,
                                ResourceType = ResourceTypes.Mana,
                                Capacity = p.TowerHouseManaCapacity,
                                Quantity = p.Mana
                            });
                        }
                    }
                }
            }
            return storages;
        }

        /// <summary>
        /// Writes each state's quantity back by client id, looking in Finished first and then in
        /// Progress. For a town hall, the player's balance of the requested type is set; for
        /// anything else, the container's Amount. A state whose id is in neither list is dropped.
        /// </summary>
        private void ApplyStorageState(IList<ResourceStorageState> storages, ResourceTypes resourceTypes)
        {
            for (int i = 0; i < storages.Count; i++)
            {
                var state = storages[i];
                var item = GetFinished(state.Id);

                if (item != null)
                {
                    var buildingInfo = ReferenceDataScenario.Instance.GetCatalogItem(item.TowerBuildingServerId);
                    if (buildingInfo.TowerBuildingType == TbTypes.TownHall)
                    {
                        PlayerIdentityScenario.Instance.Player.Set(resourceTypes, state.Quantity);
                    }
                    else
                    {
                        item.Amount = state.Quantity;
                    }
                }
                else
                {
                    var progi = GetProcess(state.Id);
                    if (progi != null)
                    {
                        var progiConteiner = ReferenceDataScenario.Instance.GetCatalogItem(progi.TowerBuildingId);
                        if (progiConteiner.TowerBuildingType == TbTypes.TownHall)
                        {
                            PlayerIdentityScenario.Instance.Player.Set(resourceTypes, state.Quantity);
                        }
                        else
                        {
                            progi.Amount = state.Quantity;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Each edit session starts with no recorded new objects.
        /// </summary>
        private void EditControllerOnActivated(EditController editController, MapContainer mapContainer)
        {
            _newObjectsEdit.Clear();
        }

        /// <summary>
        /// Each action is checked twice: significant actions are queued for sending, and NewObject
        /// actions are also kept for local bookkeeping, so one action can end up in both lists.
        /// </summary>
        private void EditControllerOnProcessEditAction(EditActionBase editAction)
        {
            if (editAction.IsSignificant)
            {
                _significantActions.Add(editAction);
            }

            var newObjectAction = editAction as NewObject;

            if (newObjectAction != null)
            {
                _newObjectsEdit.Add(newObjectAction);
            }
        }

        /// <summary>
        /// When an edit session is kept, turns each placed object into a Progress or Finished
        /// entry, charges the summed prices, stores the map, and sends the queued actions. A
        /// reverted session returns at once and changes nothing here.
        /// </summary>
        private void EditControllerOnDeactivated(EditController editController, bool revertChanges)
        {
            if (revertChanges)
            {
                return;
            }

            // Running totals per currency: balance1 is gold, balance2 mana and balance3 gems. For
            // example, two gold buildings priced 100 and 250 leave balance1 at 350.
            int balance1 = 0;
            int balance2 = 0;
            int balance3 = 0;

            // valid becomes true as soon as the session placed any object, even one whose catalog
            // item is missing. It decides between sending at once and the delayed send.
            var valid = false;

            foreach (var editAction in _newObjectsEdit)
            {
                valid = true;
                var tile = editAction.TileComponent;
                // Items are looked up here by the tile's Type string, while Pack looks them up by
                // the tile's CatalogId.
                var item = ReferenceDataScenario.Instance.GetCatalogItem(tile.Type);

                if (item == null)
                {
                    Debug.LogError("Catalog item not found for " + tile.Type, tile);
                    continue;
                }

                var map = PlayerMapLoader.Instance.MapContainer;
                // The analytics sum is recomputed over the whole map for each placed object.
                int buildOrderIndex = 0;

                foreach (var child in map.TileComponents)
                {
                    if (child.TileType == TileType.RoadBlock || child.TileType == TileType.ResourceSack)
                    {
                        continue;
                    }
                    var childCatalogItem = ReferenceDataScenario.Instance.GetCatalogItem(child.CatalogId);
                    if (childCatalogItem != null)
                    {
                        buildOrderIndex += childCatalogItem.Level;
                    }
                }

                Statistics.Instance.SendEvent(StatisticsEvents.Process_Start, new Dictionary<string, string> {
  		        {"Building_Name" , item.Name},
                {"Building_Id" , item.Title},
                {"Building_Level" , item.Level.ToString()},
                {"BuildOrder_Index" , buildOrderIndex.ToString()},
                {"TH_Level" , PlayerIdentityScenario.Instance.Player.TowerHouseLevel.ToString() },
                {"Player_Level", PlayerIdentityScenario.Instance.Player.CurrentLevel.ToString() }
                });


                // Статистика для обозначения мест чистки
                if (item.TowerBuildingType == TbTypes.ChampionGrave)
                {
                    // Cost is formatted with no decimals, and Amount is fixed at one for each
                    // grave placed.
                    Statistics.Instance.SendEvent(StatisticsEvents.Resource_Sink, new Dictionary<string, string> {
 		            {"Item" , item.Title},
                    {"Cost" , item.BuildPrice.ToString("F0") },
                    {"Amount", "1" },
                    {"Player_Level", PlayerIdentityScenario.Instance.Player.CurrentLevel.ToString() },
                    {"TH_Level", Instance.TownHallLevel.ToString() }
                    });
                }


                // Types with no build time are added straight to Finished, the same as the instant
                // path in StartUpgrade; all other types start a Construction process with no resources
                // in it.
                if (item.TowerBuildingType != TbTypes.CumulativeVault && 
                    item.TowerBuildingType != TbTypes.Arena && 
                    item.TowerBuildingType != TbTypes.Hospital && 
                    item.TowerBuildingType != TbTypes.ChampionGrave)
                {
                    // A construction starts empty with the full build time. ClientId is the tile's
                    // Id cast to int, the same value Pack sends.
                    Progress.Add(new TBDevContainer
                    {
                        Position = tile.Position,
                        Rotation = tile.Rotation,
                        Amount = 0,
                        TowerBuildingId = item.TowerBuildingId,
                        ClientId = (int)tile.Id,
                        BuildTimeElapsed = TimeSpan.Zero,
                        BuildTimeRemains = item.BuildTime,
                        TbOperation = TbOperations.Construction
                    });
                }
                else
                {
                    var built = new TbBuiltContainer
                    {
                        Position = tile.Position,
                        Rotation = tile.Rotation,
                        Amount = 0,
                        TowerBuildingClientId = (int)tile.Id,
                        TowerBuildingServerId = item.TowerBuildingId,
                        TbType = item.TowerBuildingType,
                        ResourceType = item.ResourceType
                    };
                    // Instant types raise BuildingFinished with the placed tile straight away.
                    Finished.Add(built);
                    BuildingFinished.SafeInvoke(tile);
                }

                // Each price is truncated to int before it is added. A price in any other currency
                // is logged and not charged.
                switch (item.BuildPriceResourceType)
                {
                    case ResourceTypes.Gold: balance1 += (int)item.BuildPrice; break;
                    case ResourceTypes.Mana: balance2 += (int)item.BuildPrice; break;
                    case ResourceTypes.Gems: balance3 += (int)item.BuildPrice; break;
                    default: Debug.LogError("Unhandled resource type " + item.BuildPriceResourceType); break;
                }
            }

            // These steps run whether or not anything was placed, so the stored map always matches
            // the edited city.
            RiggersManager.Instance.UpdateCityBuildings();

            var map1 = MapConverter.Convert(PlayerMapLoader.Instance.MapContainer);
            PlayerIdentityScenario.Instance.UpdatePlayerMap(map1);
            MapManager.Instance.LoadMapChanged(map1);

            // When new objects were placed, the charges and the send happen now. A session with
            // only moves, or with nothing at all, goes through the one-second delay instead.
            if (valid)
            {
                DiscardResources(ResourceTypes.Gold, balance1);
                DiscardResources(ResourceTypes.Mana, balance2);
                // Gems come straight off the crystal balance, as in StartUpgrade, and do not go
                // through storages.
                PlayerIdentityScenario.Instance.Player.Crystals -= balance3;
                PlayerIdentityScenario.Instance.UpdatePlayerBill();
                
                var container = Pack(_significantActions);
                // The flag is consumed by this send and then reset.
                container.ReplenishMissingResources = ReplenishMissingResources;
                ReplenishMissingResources = false;

                NetworkLogic.Instance.Buildings.Build(container);

                // Apply copies the packed move positions into the local containers, so Finished
                // and Progress match the map without waiting for a reply.
                Apply(container.TBMoveContainers);

                _significantActions.Clear();
            }
            else
            {
                // Each session without new objects restarts the countdown, so several move-only
                // sessions within a second are sent as one request.
                _delayBuildTimeRemains = SaveMapDelayTime;
                _delayBuildActivity.StopExecution();
                _delayBuildActivity = new RelayActivity { Update = UpdateSaveMapTimer };
                _delayBuildActivity.StartExecution();
            }

            if (CityBuilderController.Instance.IsPlayerMap)
            {
                // BuildingsManager is refreshed on both branches, after the new entries and
                // charges are in place.
                BuildingsManager.Instance.UpdateData(Finished, Progress, Damaged, null);
            }

            // Cleared here because a kept session has now used its new objects.
            _newObjectsEdit.Clear();
        }

        /// <summary>
        /// Called each frame by the relay activity. Once the delay has run out, it packs and sends
        /// everything queued, stops its activity, and applies moves on the client. It charges
        /// nothing, since new objects are charged in EditControllerOnDeactivated.
        /// </summary>
        private void UpdateSaveMapTimer()
        {
            _delayBuildTimeRemains -= Time.deltaTime;

            if (_delayBuildTimeRemains > 0f)
            {
                return;
            }

            var container = Pack(_significantActions);
            container.ReplenishMissingResources = ReplenishMissingResources;
            ReplenishMissingResources = false;

            NetworkLogic.Instance.Buildings.Build(container);

            _delayBuildActivity.StopExecution();

            Apply(container.TBMoveContainers);
        }

        /// <summary>
        /// Corrects a building's type in the player map data. Only when SyncServerData returns true
        /// does it reload the map in MapManager and, on the player's map, set the visible tile's
        /// catalog id and title.
        /// </summary>
        public void UpdatePlayerMap(int clientId, int catalogId)
        {
            MapUpdater.ValidateType(clientId, catalogId);

            if (MapUpdater.SyncServerData(PlayerIdentityScenario.Instance.PlayerMap))
            {
                var map = PlayerIdentityScenario.Instance.PlayerMap;

                MapManager.Instance.LoadMapChanged(map);

                if (CityBuilderController.Instance.IsPlayerMap)
                {
                    var mapContainer = PlayerMapLoader.Instance.MapContainer;

                    if (mapContainer != null)
                    {
                        var tileContainer = mapContainer.TileComponent(clientId);

                        if (tileContainer != null)
                        {
                            tileContainer.CatalogId = catalogId;
                            tileContainer.Type = ReferenceDataScenario.Instance.GetCatalogItem(catalogId).Title;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Runs once per Start and begins the load chain now that catalog lookups work.
        /// </summary>
        private void OnReferenceDataScenarioLoadComplete()
        {
            ReferenceDataScenario.Instance.LoadComplete -= OnReferenceDataScenarioLoadComplete;

            RefreshBuildingsData();
        }

        /// <summary>
        /// A Restart result restarts the player session and ends the chain. Otherwise Progress is
        /// replaced by the server's list, left empty when the list is absent, and the finished list
        /// is requested next.
        /// </summary>
        private void OnGetProgressComplete(TBDevListContainer container)
        {
            NetworkLogic.Instance.Buildings.GetProgressResponse -= OnGetProgressComplete;

            if (container.OpResult == OperationResult.Restart)
            {
                PlayerIdentityScenario.Instance.Restart();
                return;
            }

            Progress.Clear();

            if (container.TbDevContainers != null)
            {
                Progress.AddRange(container.TbDevContainers);
            }

            NetworkLogic.Instance.Buildings.GetFinishedResponse += OnGetFinishedComplete;
            NetworkLogic.Instance.Buildings.GetBuildFinished();
        }

        /// <summary>
        /// Replaces Finished, works out the town hall level, and requests the damaged list. A
        /// Restart result ends the chain the same way as for progress.
        /// </summary>
        private void OnGetFinishedComplete(TBBuiltListContainer container)
        {
            NetworkLogic.Instance.Buildings.GetFinishedResponse -= OnGetFinishedComplete;

            if (container.OpResult == OperationResult.Restart)
            {
                PlayerIdentityScenario.Instance.Restart();
                return;
            }

            Finished.Clear();

            if (container.TbBuiltContainers != null)
            {
                Finished.AddRange(container.TbBuiltContainers);
            }
            else
            {
                Debug.LogError("TbBuiltContainers is null");
            }

            var hc = ReferenceDataScenario.Instance;
            // -1 marks that no town hall was found. Finished is searched first, and a town hall
            // found there wins over one in Progress.
            var oldTownHallLevel = TownHallLevel;
            TownHallLevel = -1;

            foreach (var fb in Finished)
            {
                var item = hc.GetCatalogItem(fb.TowerBuildingServerId);
                if (item.TowerBuildingType == TbTypes.TownHall)
                {
                    TownHallLevel = item.Level;
                    break;
                }
            }
            if (TownHallLevel < 0)
            {
                foreach (var bp in Progress)
                {
                    var item = hc.GetCatalogItem(bp.TowerBuildingId);
                    if (item.TowerBuildingType == TbTypes.TownHall)
                    {
                        // A town hall found only in Progress is being upgraded, so its catalog
                        // item is already the next level; subtracting one gives the level
                        // currently in effect. A Construction town hall here would yield its level
                        // minus one as well.
                        TownHallLevel = item.Level - 1;
                        break;
                    }
                }
            }

            // The event fires only for a level that was found and differs from before; for
            // example, loading 4 after 4 stays silent, while 5 after 4 fires. Starting from the
            // default 0, the first load fires for any level other than 0.
            if (TownHallLevel < 0)
            {
                Debug.LogError("TownHall not found");
            }
            else if (TownHallLevel != oldTownHallLevel)
            {
                TownHallLevelChanged.SafeInvoke();
            }

            // The damaged list is requested even when no town hall was found.
            NetworkLogic.Instance.Buildings.GetDamagedBuildingsComplete += OnGetDamagedBuildingsComplete;
            NetworkLogic.Instance.Buildings.GetDamagedBuildings();
        }

        /// <summary>
        /// Keeps only damaged ids that match a Finished or Progress entry, recording that entry's
        /// catalog id; ids matching neither are dropped. Finished is checked before Progress. This
        /// step ends the load chain.
        /// </summary>
        private void OnGetDamagedBuildingsComplete(StructuresDamageListContainer container)
        {
            NetworkLogic.Instance.Buildings.GetDamagedBuildingsComplete -= OnGetDamagedBuildingsComplete;

            NetworkLogic.Instance.Buildings.NotifyDamagedBuildingsReceived();

            Damaged.Clear();

            if (container.DamagedBuildingsClientIds != null)
            {
                foreach (var damageClientId in container.DamagedBuildingsClientIds)
                {
                    var finished = GetFinished(damageClientId);

                    if (finished != null)
                    {
                        Damaged.Add(new StructureDamageState
                        {
                            ClientId = damageClientId,
                            CatalogId = finished.TowerBuildingServerId,
                            IsDamaged = true
                        });
                    }
                    else
                    {
                        var process = GetProcess(damageClientId);

                        if (process != null)
                        {
                            Damaged.Add(new StructureDamageState
                            {
                                ClientId = damageClientId,
                                CatalogId = process.TowerBuildingId,
                                IsDamaged = true
                            });
                        }
                    }
                }
            }

            // LoadDataComplete fires before BuildingsManager is refreshed.
            LoadDataComplete.SafeInvoke();

            if (CityBuilderController.Instance.IsPlayerMap)
            {
                BuildingsManager.Instance.UpdateData(Finished, Progress, Damaged, null);
            }
        }

        /// <summary>
        /// Only a Restart result is acted on. Any other result leaves the client changes already
        /// made as they are.
        /// </summary>
        private void OnBuildStartResponse(TBDevProccesContainer container)
        {
            if (container.OpResult == OperationResult.Restart)
            {
                PlayerIdentityScenario.Instance.Restart();
            }
        }

        private void OnMultiBuildStartResponse(TbMultiDevProcessContainer container)
        {
            if (container.OpResult == OperationResult.Restart)
            {
                PlayerIdentityScenario.Instance.Restart();
            }
        }

        private void OnCancelUpgradeResponse(TBDevProccesContainer container)
        {
            if (container.OpResult == OperationResult.Restart)
            {
                PlayerIdentityScenario.Instance.Restart();
            }
        }

        private void OnFinishBuildComplete(TBDevProccesContainer container)
        {
            // Any result other than Ok restarts the whole application, unlike the other
            // responses, which restart only on an explicit Restart.
            if (container.OpResult != OperationResult.Ok)
            {
                Debug.LogError("OnFinishBuildComplete: " + container.DebugMessage);
                ApplicationController.Restart();
                return;
            }

            // The server result is applied only while the local process is still for the same
            // catalog id. A reply for an earlier level, or for a process already finished on the
            // client, does nothing.
            var process = GetProcess(container.ClientId);

            if (process != null && process.TowerBuildingId == container.TowerBuildingCatalogId)
            {
                var finished = GetFinished(container.ClientId);

                // An existing Finished entry with this id is reused, so the id never appears twice
                // in the list.
                if (finished == null)
                {
                    finished = new TbBuiltContainer();
                    Finished.Add(finished);
                }

                var item = ReferenceDataScenario.Instance.GetCatalogItem(container.TowerBuildingCatalogId);

                finished.Position = process.Position;
                finished.Rotation = process.Rotation;
                finished.TowerBuildingClientId = container.ClientId;
                finished.TowerBuildingServerId = container.TowerBuildingCatalogId;
                finished.Amount = process.Amount;
                finished.ResourceType = item.ResourceType;
                finished.TbType = item.TowerBuildingType;

                Progress.Remove(process);

                // The map data is synced without reloading MapManager, unlike UpdatePlayerMap.
                MapUpdater.ValidateType(container.ClientId, container.TowerBuildingCatalogId);
                MapUpdater.SyncServerData(PlayerIdentityScenario.Instance.PlayerMap);

                if (CityBuilderController.Instance.IsPlayerMap)
                {
                    // This refresh passes the player's champion graves, where every other
                    // UpdateData call in this class passes null.
                    BuildingsManager.Instance.UpdateData(Finished, Progress, Damaged, PlayerIdentityScenario.Instance.ChampionGraves);
                }

                // As in FinishBuilding, the event fires for any finished town hall, whether or not
                // its level changed.
                if (finished.TbType == TbTypes.TownHall)
                {
                    TownHallLevel = item.Level;
                    TownHallLevelChanged.SafeInvoke();
                }

                PlayerIdentityScenario.Instance.UpdatePlayerBill();
            }
        }

        private void OnHarvestComplete(TBDevContainer container)
        {
            if (container.OpResult == OperationResult.Restart)
            {
                PlayerIdentityScenario.Instance.Restart();
            }
        }

        /// <summary>
        /// Mirrors the player's gold and mana into BuildingsManager as the town hall's amounts. It
        /// does nothing unless the player's own map is shown.
        /// </summary>
        private void OnPlayerUpdate(PlayerContainer player)
        {
            if (!CityBuilderController.Instance.IsPlayerMap)
            {
                return;
            }

            BuildingsManager.Instance.TownHallGold = player.Gold;
            BuildingsManager.Instance.TownHallMana = player.Mana;
            BuildingsManager.Instance.UpdateData(Finished, Progress, Damaged, null);
        }

        /// <summary>
        /// Turns queued actions into one multi-build request: new objects become build entries with
        /// the tile's catalog id, and moves become position updates. Other action types are
        /// skipped. A DeleteObject throws before the collection is cleared, leaving the queue as it
        /// was.
        /// </summary>
        private static TbMultiDevProcessContainer Pack(ICollection<EditActionBase> actions)
        {
            var result = new TbMultiDevProcessContainer
            {
                TbDevProccesContainers = new List<TBDevProccesContainer>(),
                TBMoveContainers = new List<TBMoveContainer>()
            };

            foreach (var editAction in actions)
            {
                if (editAction is NewObject)
                {
                    var tile = editAction.TileComponent;
                    var item = ReferenceDataScenario.Instance.GetCatalogItem(tile.CatalogId);

                    // Client ids are the tile Ids cast to int, the same values used for the
                    // Progress and Finished entries.
                    result.TbDevProccesContainers.Add(new TBDevProccesContainer
                    {
                        ClientId = (int)tile.Id,
                        TowerBuildingCatalogId = item.TowerBuildingId,
                        Position = tile.Position,
                        Rotation = tile.Rotation
                    });
                }

                if (editAction is MoveObject)
                {
                    var tile = editAction.TileComponent;

                    result.TBMoveContainers.Add(new TBMoveContainer
                    {
                        ClientId = (int)tile.Id,
                        Position = tile.Position,
                        Rotation = tile.Rotation
                    });
                }

                if (editAction is DeleteObject)
                {
                    // delete should not happen
                    throw new InvalidOperationException("Delete should not happen");
                }
            }

            // The caller's collection is emptied here, which is what keeps an action from being
            // sent twice.
            actions.Clear();

            return result;
        }

        /// <summary>
        /// Copies positions and rotations from the sent moves into Finished, or into Progress when
        /// the building is not finished. Ids found in neither list are skipped.
        /// </summary>
        [Obsolete("Это хак")]
        private void Apply(IEnumerable<TBMoveContainer> moves)
        {
            foreach (var move in moves)
            {
                var fb = GetFinished(move.ClientId);
                if (fb != null)
                {
                    fb.Position = move.Position;
                    fb.Rotation = move.Rotation;
                }
                else
                {
                    var dev = GetProcess(move.ClientId);
                    if (dev != null)
                    {
                        dev.Position = move.Position;
                        dev.Rotation = move.Rotation;
                    }
                }
            }
        }
    }
}
