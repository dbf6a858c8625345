/*
 * Runs one raid session at a time through a lazily created singleton. It covers PvE, PvP,
 * tutorial, replay, own-base and editor raids, tracks loot, stars, champion switches and deaths,
 * and ends the raid with statistics, loot dispensing and a network report. Each start method fills
 * a fresh TotalRaidContainer and sets the raid class. The shared StartRaid then resets counters
 * and star states, hooks storage registration through ResourceStorageRaidControllers, and asks
 * MapManager to load the map. Its load-complete handler attaches a RaidControllerComponent with a
 * live or replay policy and spawns the first champion. Storage entries feed CollectResource and
 * the three star checks. InterruptRaid, the three-star delayed exit and the last champion's death
 * all end in StopRaid.
 */
using SollaRix.Client.Collections.Syncronized;
using SollaRix.Client.Extensions;
using SollaRix.Client.GameMap;
using SollaRix.Client.GameMap.MapLoaders.Raid;
using SollaRix.Client.Analytics;
using SollaRix.Client.Mechanics.Buildings.Resources;
using SollaRix.Client.Mechanics.Buildings.Resources.Storage;
using SollaRix.Client.Mechanics.Buildings.Taverns;
using SollaRix.Client.Character;
using static SollaRix.Client.Character.AnimatorController;
using SollaRix.Client.Character.Controllers;
using SollaRix.Client.Character.InputHandling;
using SollaRix.Client.Mechanics.Energy;
using SollaRix.Client.Mechanics.Energy.Raid;
using SollaRix.Client.Mechanics.Raid.Champions;
using SollaRix.Client.Mechanics.Raid.CommandsHandling;
using SollaRix.Client.Mechanics.Raid.Modes;
using SollaRix.Client.Mechanics.Raid.Replay;
using SollaRix.Client.Mechanics.TrapControllers;
using SollaRix.Client.Mechanics.TrapEffects.General;
using SollaRix.Client.Network;
using SollaRix.Client.Network.Scenarios;
using SollaRix.Client.UIInput;
using SollaRix.Services.Algorithms.Rating;
using SollaRix.Services.Containers.Credentials;
using SollaRix.Services.Containers.Maps;
using SollaRix.Services.Containers.Raid;
using SollaRix.Services.Containers.Raid.Maps;
using SollaRix.Services.Containers.References.Raid;
using SollaRix.Services.Containers.TowerBuildings.Catalog;
using SollaRix.Services.Containers.TowerBuildings.Completed;
using SollaRix.Services.Containers.TowerBuildings.Develop;
using SollaRix.Services.Enums;
using SollaRix.Services.Enums.Raid;
using SollaRix.Services.Enums.TowerBuildings;
using SollaRix.Services.MapFormats.v4;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace SollaRix.Client.Mechanics.Raid
{
    /// <summary>
    /// Acts as the raid-side champion controller. Champion changes and ultimates are queued as
    /// commands on RaidCommandsMarshall rather than applied directly, and the running
    /// RaidControllerComponent policy consumes them.
    /// </summary>
    public sealed class RaidController : IRaidChampionsController
    {
        /// <summary>
        /// Created on first access to Instance and reused for every later raid, so every field
        /// below carries over between raids unless a start method resets it.
        /// </summary>
        private static RaidController _instance;

        /// <summary>
        /// Each of the three states backs one star: main building, half of the other storages, and
        /// all of them. OnCharacterEntered moves a state Unvisited -&gt; Visited when its condition
        /// is met, then Visited -&gt; Checked when the star is added, so each star is awarded at
        /// most once per raid.
        /// </summary>
        private CheckStates _mainBuildingCheckState;
        private CheckStates _halfResourceStoragesCheckState;
        private CheckStates _allResourcesStoragesCheckState;

        /// <summary>
        /// Storage controllers added here during map loading fire OnCollectionChanged, which hooks
        /// their entry callback and counts them. This only happens after a start method has
        /// assigned that handler.
        /// </summary>
        public NotifiableList<ResourceStorageRaidController> ResourceStorageRaidControllers;

        private TotalRaidContainer _totalRaidContainer;
        private RaidClass _raidClass;

        /// <summary>
        /// The Total fields hold everything credited through CollectResource and are dispensed to
        /// the player in StopRaid. The Storages fields count only storage loot, so the PvP robbery
        /// cap can be measured against them.
        /// </summary>
        private int _goldCollectedTotal;
        private int _manaCollectedTotal;
        private int _goldCollectedStorages;
        private int _manaCollectedStorages;

        /// <summary>
        /// Set only in StartPvpRaid from the town hall level. When it is null, storage loot is
        /// neither scaled nor capped.
        /// </summary>
        private StorageRobberyLimitEntryContainer _storageRobberyLimit;
        private IEnergyBurnActivity _energyBurnActivity;

        /// <summary>
        /// Class string of the champion currently on the field. It is the key for every
        /// Champions.GetDescriptionByClass lookup here, and it is empty between StartRaid and map
        /// load completion.
        /// </summary>
        private string _lastChampionType;
        private string _lastPvEMapName;

        /// <summary>
        /// Counts every storage controller registered for this raid. The star checks treat one of
        /// them as the main building, which is why they compare against this value minus one.
        /// </summary>
        private int _resourceStoragesAmount;
        private int _visitedResourceStoragesAmount;
        private int _starsAmount;
        private int _opponentRating;

        /// <summary>
        /// Only assigned in StartReplay, from the recorded spent time.
        /// </summary>
        private TimeSpan _raidTime;

        private RaidChampionsCollection _lastUsedChampionsCollection;
        /// <summary>
        /// Captured by SwitchCharacter from the outgoing character so that
        /// ContinuePreviousControllers can move still-running movement controllers onto the new
        /// one.
        /// </summary>
        private List<TrackingController> _previousTrackingControllers;
        /// <summary>
        /// Added once to the GameLogic object on the first map load and reused by later raids.
        /// StopRaid dereferences it, so a raid must have finished loading before it stops.
        /// </summary>
        private RaidControllerComponent _controller;
        private UltimatesCooldownController _ultimatesCooldownController;
        private bool _raidPaused;
        /// <summary>
        /// Handle of the two-second exit started at three stars. StopRaid cancels it so a manual
        /// stop during the delay does not stop the raid a second time.
        /// </summary>
        private Coroutine _delayedExitCoroutine;

        /// <summary>
        /// Defaults to the common handler, which is notified at raid start, on running out of
        /// energy and at PvE/PvP stop. The setter allows it to be replaced or cleared to null, and
        /// every call site checks for null.
        /// </summary>
        private IRaidEnergyHandler _energyHandler = new CommonRaidEnergyHandler();
        private States _previousAnimationState = States.Idle;
        /// <summary>
        /// Created once with the singleton, so the same marshall is shared by every raid policy
        /// built later.
        /// </summary>
        private RaidCommandsMarshall _raidCommandsMarshall = new RaidCommandsMarshall();

        /// <summary>
        /// Private so instances only come from Instance.
        /// </summary>
        private RaidController()
        {
            ResourceStorageRaidControllers = new NotifiableList<ResourceStorageRaidController>();
        }

        public static RaidController Instance
        {
            get { return _instance ?? (_instance = new RaidController()); }
        }

        public bool IsRaidPaused
        {
            get { return _raidPaused; }
            // Pausing also makes the current champion invincible, and unpausing removes it. The
            // flag is stored even when no character exists yet.
            set
            {
                UnitController Champ = CharacterManager.Character;
                if (Champ != null)
                {
                    if (value)
                        Champ.SpeedRegulator.StartInvincibility();
                    else
                        Champ.SpeedRegulator.StopInvincibility();
                }

                _raidPaused = value;
            }
        }


        public event Action<TotalRaidContainer> RaidComplete;
        public event Action RaidStartedEvent;
        public event Action<int> StarsAmountChanged;
        public event Action<ResourceTypes, int> ResourceCollected;
        public event Action<RaidChampionDescription> NextCharacterSelection;
        public event Action<RaidChampionDescription> ChampionChanged;
        /// <summary>
        /// Starts with an empty handler; the other events start with no handler and are raised
        /// through SafeInvoke.
        /// </summary>
        public event Action OnChampionsCollectionRenewed = () => { };

        /// <summary>
        /// Handles a request to swap to another champion. While paused, the swap is forced with no
        /// strike. If an ultimate is running, only invisibility is cancelled to allow the swap, and
        /// any other active ultimate makes the request a no-op. Otherwise the swap needs a living
        /// target whose ultimate has cooled down and a current character free of electroshock,
        /// stun, freeze or wall-bounce lock. It is then queued as a striking change followed by
        /// UltStart.
        /// </summary>
        void IRaidChampionsController.TryChangeChampion(string champ)
        {
            if (string.IsNullOrEmpty(champ))
            {
                Debug.Log("ERROR STRING " + champ);
                return;
            }

            if (IsRaidPaused)
            {
                ((IRaidChampionsController) this).ChangeChampionForced(champ);
                return;
            }

            // Reads CharacterManager.Character without a null check, so this expects a spawned
            // character.
            if (CharacterManager.Character.ChampionUltimate.IsEnabled)
            {
                if (CharacterManager.Character.Invisibility.IsEnabled)
                {
                    CharacterManager.Character.Invisibility.StopUltimate();
                }
                else
                {
                    return;
                }
            }

            UnitController character = CharacterManager.Character;

            bool GotElectroshocked = character.Effects.Have<ElectroshockerEffect>();
            bool GotStunned = character.Effects.Have<StunEffect>();
            bool IsFreezed = character.Effects.Have<FreezeEffect>();
            bool GotBouncedInTheWall = character.WallBounce.IsDisabledForMoving();

            bool AbortRedStrike = GotElectroshocked || GotStunned || IsFreezed || GotBouncedInTheWall;

            // Uses the field, not the lazily creating property, so it relies on StartRaid having
            // created the cooldown controller for this raid.
            bool UltimateCooledOut = _ultimatesCooldownController.CheckUltimateCooledOut(champ);

            if (Champions.AnyChampionAlive && !Champions.IsDead(champ) && UltimateCooledOut && !AbortRedStrike)
            {
                RaidCommandsMarshall.SetChampionChange(champ, isStrike: true);
                RaidCommandsMarshall.SetCommand(InputCommandType.UltStart);
            }
        }

        /// <summary>
        /// Queues UltStart for the champion already on the field under the same effect and cooldown
        /// conditions as a swap. It also requires that no ultimate is running and that the raid is
        /// not paused; it does not check whether any champion is alive.
        /// </summary>
        void IRaidChampionsController.TryStartUltimateOfCurrentChampion(string champ)
        {
            if (string.IsNullOrEmpty(champ))
            {
                Debug.Log("ERROR STRING " + champ);
                return;
            }

            if (CharacterManager.Character.ChampionUltimate.IsEnabled)
                return;

            UnitController character = CharacterManager.Character;

            bool GotElectroshocked = character.Effects.Have<ElectroshockerEffect>();
            bool GotStunned = character.Effects.Have<StunEffect>();
            bool IsFreezed = character.Effects.Have<FreezeEffect>();
            bool GotBouncedInTheWall = character.WallBounce.IsDisabledForMoving();

            bool AbortRedStrike = GotElectroshocked || GotStunned || IsFreezed || GotBouncedInTheWall;

            bool UltimateCooledOut = _ultimatesCooldownController.CheckUltimateCooledOut(champ);

            if (_ultimatesCooldownController.CheckUltimateCooledOut(champ) && !Champions.IsDead(champ) && !IsRaidPaused && UltimateCooledOut && !AbortRedStrike)
            {
                RaidCommandsMarshall.SetCommand(InputCommandType.UltStart);
            }
        }

        RaidChampionsCollection IRaidChampionsController.ChampionsCollection { get { return Champions; } }

        UltimatesCooldownController IRaidChampionsController.UltimatesCooldownController { get { return UltimatesCooldownController; } }

        /// <summary>
        /// Queues a champion change with isStrike false, so no ultimate is started. Pause handling
        /// and death handling both use it.
        /// </summary>
        void IRaidChampionsController.ChangeChampionForced(string champ)
        {
            RaidCommandsMarshall.SetChampionChange(champ, isStrike: false);
        }


        /// <summary>
        /// The getter is private; outside code only sets it, and OnCharacterEntered uses ++.
        /// </summary>
        public int StarsAmount
        {
            private get { return _starsAmount; }
            // Every assignment is clamped to 0..3, recomputes ObtainedRating in PvP, notifies
            // listeners and mirrors the value into _totalRaidContainer. That container must
            // therefore exist before the first assignment, which every start method ensures.
            // Reaching 3 schedules StopRaid after 2 seconds of scaled time.
            set
            {
                _starsAmount = Mathf.Clamp(value, 0, 3);

                if (RaidClass == RaidClass.Pvp)
                    ObtainedRating = AttackerRating;

                StarsAmountChanged.SafeInvoke(_starsAmount);

                _totalRaidContainer.StarsAmount = _starsAmount;

                if (_starsAmount == 3)
                {
                    _delayedExitCoroutine = GameLogic.Instance.StartCoroutine(DelayedExitRaid(2f));
                }
            }
        }

        public int ObtainedRating { get; private set; }

        /// <summary>
        /// With at least one star this asks RatingMath for the rating achieved at that star count;
        /// at zero stars it asks for the rating lost. Both use the player's current rating and
        /// _opponentRating. It is recomputed on every read.
        /// </summary>
        public int AttackerRating
        {
            get
            {
                int attackerRating = PlayerIdentityScenario.Instance.Player.Rating;
                int opponentRating = _opponentRating;
                RatingFactors ratingFactors = ReferenceDataScenario.Instance.RatingFactors;
                int newRating = StarsAmount > 0 ? RatingMath.AttackingPlayerAchievedRating(attackerRating, opponentRating, StarsAmount, ratingFactors)
                                                : RatingMath.AttackingPlayerLostRating(attackerRating, opponentRating, ratingFactors);

                return newRating;
            }
        }

        public RaidClass RaidClass
        {
            get { return _raidClass; }
        }

        public TimeSpan RaidTime
        {
            get { return _raidTime; }
        }

        /// <summary>
        /// False from StartRaid until UseSelectedChampion commits a champion. StopRaid uses it to
        /// choose between reporting the raid to the server and, in PvP, just unlocking the
        /// opponent.
        /// </summary>
        public bool RaidStarted { get; set; }

        public RaidCommandsMarshall RaidCommandsMarshall
        {
            get { return _raidCommandsMarshall; }
        }

        public RaidChampionsCollection Champions { get; private set; }

        /// <summary>
        /// Lazily creates a controller if none exists, but StartRaid always replaces it with a
        /// fresh one so cooldowns never carry across raids.
        /// </summary>
        public UltimatesCooldownController UltimatesCooldownController
        {
            get { return _ultimatesCooldownController ?? (_ultimatesCooldownController = new UltimatesCooldownController()); }
        }

        public int GoldCollected
        {
            get { return _goldCollectedTotal; }
        }

        public int GoldAvailable
        {
            get { return _totalRaidContainer.AvailableGold; }
        }

        public int ManaCollected
        {
            get { return _manaCollectedTotal; }
        }

        public int ManaAvailable
        {
            get { return _totalRaidContainer.AvailableMana; }
        }

        /// <summary>
        /// These three delegate to the burn activity built by the last start call, so reading them
        /// before any raid has started dereferences null.
        /// </summary>
        public float Energy { get { return _energyBurnActivity.Energy; } }
        public float MaxEnergy { get { return _energyBurnActivity.MaxEnergy; } }
        public float EnergyBurnSpeed
        {
            get { return _energyBurnActivity.EnergyBurnSpeed; }
            set { _energyBurnActivity.EnergyBurnSpeed = value; }
        }

        public IRaidEnergyHandler EnergyHandler
        {
            get { return _energyHandler; }
            set { _energyHandler = value; }
        }

        /// <summary>
        /// Null when _lastChampionType is empty or not in the collection, for example before the
        /// first champion is spawned.
        /// </summary>
        public RaidChampionDescription CurentChampionDescription { get { return Champions.GetDescriptionByClass(_lastChampionType); } }

        /// <summary>
        /// The container is built before StartRaid because StartRaid writes LootedBuildings and
        /// AvailableChampions into it. PvE loot counts mines at full value with no storage limit.
        /// </summary>
        public void StartPveRaid(int playerId, string mapName = "")
        {
            _totalRaidContainer = new TotalRaidContainer
                {
                    PlayerId = playerId,
                    AvailableGold = CalculateAvailableLoot(ResourceTypes.Gold, 1, false),
                    AvailableMana = CalculateAvailableLoot(ResourceTypes.Mana, 1, false)
                };

            _raidClass = RaidClass.Pve;
            _lastPvEMapName = mapName;

            // StartRaid replaces Champions with the tavern's prepared collection, so the Champ1..3
            // statistics below read the new collection.
            StartRaid();

            NetworkLogic.Instance.Raid.RaidStart(playerId);

            StatisticsArgValue.SendEvent(Statistics.Instance, StatisticsEvents.Start_Raid_PvE, new Dictionary<string, string>
            {
                {"Champ1", Champions.GetClass(0)},
                {"Champ2", Champions.GetClass(1)},
                {"Champ3", Champions.GetClass(2)},
                {"PvE_Level_Id", mapName},
                {"TH_level", PlayerIdentityScenario.Instance.Player.TowerHouseLevel.ToString()},
                {"Player_Level", PlayerIdentityScenario.Instance.Player.CurrentLevel.ToString()}
            });
        }

        /// <summary>
        /// PvP loot counts mines at half value and scales and caps storages by the town hall limit;
        /// the map's common layout, roadblock tiles and town hall stocks are also stored for the
        /// result report.
        /// </summary>
        public void StartPvpRaid(int playerId, PlayerRaidMapContainer mapContainer)
        {
            _totalRaidContainer = new TotalRaidContainer
                {
                    PlayerId = playerId,
                    CommonMap = mapContainer.CommonMap,
                    AttackerEnergy = PlayerIdentityScenario.Instance.Player.Energy,
                    RoadblockTiles = RoadblocksManager.Instance.GetRoadBlockTiles(),
                    AvailableGold = CalculateAvailableLoot(ResourceTypes.Gold, 0.5f, true),
                    AvailableMana = CalculateAvailableLoot(ResourceTypes.Mana, 0.5f, true),
                    TownHallGold = BuildingsManager.Instance.TownHallGold,
                    TownHallMana = BuildingsManager.Instance.TownHallMana
                };

            _raidClass = RaidClass.Pvp;

            // StartRaid sets StarsAmount to 0, which in PvP already computes ObtainedRating before
            // _opponentRating is assigned below; the reset to 0 after that discards the value.
            StartRaid();

            _opponentRating = mapContainer.PlayerRating;
            _storageRobberyLimit = GetStorageRobberyLimit(BuildingsManager.Instance.TownHallLevel);

            NetworkLogic.Instance.Raid.RaidStart(playerId);

            ObtainedRating = 0;

            StatisticsArgValue.SendEvent(Statistics.Instance, StatisticsEvents.Start_Raid_PvP, new Dictionary<string, string>
            {
                {"Champ1", Champions.GetClass(0)},
                {"Champ2", Champions.GetClass(1)},
                {"Champ3", Champions.GetClass(2)},
                {"Opponent_Id", playerId.ToString()},
                {"TH_level", PlayerIdentityScenario.Instance.Player.TowerHouseLevel.ToString()},
                {"Player_Level", PlayerIdentityScenario.Instance.Player.CurrentLevel.ToString()}
            });
        }

        /// <summary>
        /// Starts a raid with a supplied champion collection instead of the tavern's. It skips the
        /// energy-driven StartRaid overload, so the run-out-of-energy handler is not hooked and the
        /// burn activity is created with 100/100 energy and zero minimum speed but not started
        /// here.
        /// </summary>
        public void StartRaidTutorial(RaidChampionsCollection collection, RaidClass raidClass = RaidClass.EditorMap, int mapPvEindex = -1)
        {
            _totalRaidContainer = new TotalRaidContainer();
            _raidClass = raidClass;

            Champions = collection;

            RaidStartedEvent.SafeInvoke();

            _halfResourceStoragesCheckState = CheckStates.Unvisited;
            _allResourcesStoragesCheckState = CheckStates.Unvisited;
            _mainBuildingCheckState = CheckStates.Unvisited;
           
            _resourceStoragesAmount = 0;
            _visitedResourceStoragesAmount = 0;
            StarsAmount = 0;

            // Assigning, not adding, replaces any handler from a previous raid so storages are
            // only counted by this one.
            ResourceStorageRaidControllers.CollectionChanged = OnCollectionChanged;

            if (_raidClass == RaidClass.Pve)
            {
                int mapId;
                // An index of -1 means the player's own id is used as the map id; any other index
                // must resolve to a PvE map, or the method logs and returns before energy setup
                // and map loading.
                if (mapPvEindex != -1)
                {
                    MapGeneralInfoContainer container = PveMapsScenario.Instance.GetMapByIndex(mapPvEindex);
                    if (container == null)
                    {
                        Debug.LogError("cant find map");
                        return;
                    }
                    mapId = container.MapId;
                }
                else
                {
                    mapId = PlayerIdentityScenario.Instance.Player.Id;
                }

                // Replaces the empty container created above so PvE loot figures are known;
                // non-PvE classes keep the empty one.
                _totalRaidContainer = new TotalRaidContainer
                    {
                        PlayerId = mapId,
                        AvailableGold = CalculateAvailableLoot(ResourceTypes.Gold, 1, false),
                        AvailableMana = CalculateAvailableLoot(ResourceTypes.Mana, 1, false)
                    };
            }

            _energyBurnActivity = new EnergyBurnActivity(100, 100, 0f);

            StartRaid(collection);
        }

        /// <summary>
        /// Sets up playback of a recorded raid without the shared StartRaid: RaidStarted is true at
        /// once, loot counters and star states are reset here, and energy comes from the recorded
        /// attacker values. The minimum burn speed is taken from the catalog town hall at the
        /// recorded level, or 0 if that level is unknown.
        /// </summary>
        public void StartReplay(ReplayRaidMapContainer mapContainer, Services.Containers.Events.Raid.EventRaidInfoContainer raidInfo)
        {
            RaidStarted = true;
            _raidClass = RaidClass.Replay;

            _goldCollectedTotal = 0;
            _manaCollectedTotal = 0;

            _goldCollectedStorages = 0;
            _manaCollectedStorages = 0;

            _totalRaidContainer = new TotalRaidContainer
                {
                    LootedBuildings = new List<RobberryContainer>()
                };

            Champions = RaidHistoryConverter.GetChampionsCollection(mapContainer.AvailableChampions);
            _lastChampionType = Champions.GetClass(0);

            RenderSettings.fog = true;

            RaidStartedEvent.SafeInvoke();

            _halfResourceStoragesCheckState = CheckStates.Unvisited;
            _allResourcesStoragesCheckState = CheckStates.Unvisited;
            _mainBuildingCheckState = CheckStates.Unvisited;

            _resourceStoragesAmount = 0;
            _visitedResourceStoragesAmount = 0;
            StarsAmount = 0;

            ResourceStorageRaidControllers.CollectionChanged = OnCollectionChanged;

            _raidTime = TimeSpan.FromSeconds(raidInfo.SpentTime);

            // The replay map handler does the spawning once loading finishes; it unsubscribes
            // itself so it runs once per load.
            MapManager.Instance.LoadReplayMap(mapContainer);
            MapManager.Instance.ReplayMapLoadComplete += OnReplayMapLoadComplete;

            TbCatalogItemContainer townHall = ReferenceDataScenario.Instance.GetCatalogItem(TbTypes.TownHall, raidInfo.AttackerTownHallLevel);
            _energyBurnActivity = new EnergyBurnActivity(raidInfo.AttackerEnergy, raidInfo.AttackerMaxEnergy, townHall != null ? townHall.EnergyMinBurnSpeed : 0);
            _energyBurnActivity.StartExecution();
        }

        private void OnReplayMapLoadComplete(ReplayRaidMapContainer mapContainer)
        {
            MapManager.Instance.ReplayMapLoadComplete -= OnReplayMapLoadComplete;
            var map = MapManager.Instance.Map;

            if (_controller == null)
            {
                _controller = GameLogic.Instance.gameObject.AddComponent<RaidControllerComponent>();
            }

            // The recorded commands become the history that RaidReplayPolicy feeds into the shared
            // RaidCommandsMarshall in place of live input.
            RaidHistoryCollection history = RaidHistoryConverter.GetHistory(mapContainer.Commands);
            _controller.StartRaid(new RaidReplayPolicy(RaidController.Instance.RaidCommandsMarshall, history));


            // The died callback is cleared by OnCharacterDied on each death, so every spawn
            // re-attaches it.
            CharacterManager.Instance.CharacterDied = OnCharacterDied;
            CharacterManager.Instance.CharInstantiate(map.WayPoints, map.StartPosition, Champions.GetClass(0));

            _lastChampionType = Champions.GetClass(0);

            NextCharacterSelection.SafeInvoke(Champions.GetNextAliveChampion());
        }

        /// <summary>
        /// Own-base raids keep an empty container; CollectResource and CollectStorageResource do
        /// not record loot for this class, and StopRaid only raises RaidComplete for it.
        /// </summary>
        public void StartOwnRaid()
        {
            _totalRaidContainer = new TotalRaidContainer();
            _raidClass = RaidClass.Own;
            StartRaid();
        }

        /// <summary>
        /// Because of the Conditional attribute, calls to this method are removed from builds where
        /// UNITY_EDITOR is not defined.
        /// </summary>
        [System.Diagnostics.Conditional("UNITY_EDITOR")]
        public void StartEditorRaid()
        {
            _totalRaidContainer = new TotalRaidContainer();
            _raidClass = RaidClass.EditorMap;

            // Builds a champion entry for every character asset key, all with type "Berserk"; with
            // no keys it logs and returns before loading anything.
            var chars = new RaidChampionsCollection();
            string[] keys = SyncAssetCollections.Characters.GetKeys();

            if (keys.Length <= 0)
            {
                Debug.LogError("No characters in collection");
                return;
            }

            for (int i = 0, max = keys.Length; i < max; i++)
            {
                string key = keys[i];
                chars.Add(new RaidChampionDescription
                          {
                              Class = key,
                              Type = "Berserk"
                          });
            }

            StartRaid(chars);
        }

        /// <summary>
        /// Replaces the on-field character with another champion while keeping the old one's state.
        /// The outgoing health is saved into its description. Its tracking controllers and
        /// animation state are captured before CharInstantiateAdditive replaces
        /// CharacterManager.Character, since afterwards they can no longer be read. The new
        /// character starts invincible with falling disabled.
        /// </summary>
        public void SwitchCharacter(string championType)
        {
            RaidChampionDescription oldChampionDescription = Champions.GetDescriptionByClass(_lastChampionType);
            // Returns without switching when the current champion cannot be found, which includes
            // the empty type before the first spawn.
            if (oldChampionDescription == null)
            {
                Debug.Log("TT");
                return;
            }

            if (CharacterManager.Character != null)
            {
                oldChampionDescription.CurrentChampionHealth = CharacterManager.Character.CurrHealth;
            }

            _lastChampionType = championType;

            var newChampionDescription = Champions.GetDescriptionByClass(championType);

            _previousTrackingControllers = new List<TrackingController>(CharacterManager.Character.TrackingControllers);
            _previousAnimationState = CharacterManager.Character.AnimatorController.State;

            CharacterManager.Instance.CharInstantiateAdditive(championType);
            // Re-attached because OnCharacterDied clears this callback after each death.
            CharacterManager.Instance.CharacterDied = OnCharacterDied;

            CharacterManager.Character.Fall.IsActive = false;
            CharacterManager.Character.SpeedRegulator.StartInvincibility();

            ChampionChanged.SafeInvoke(newChampionDescription);
        }

        /// <summary>
        /// Moves the movement controllers that were running on the previous character onto the
        /// current one, so a swap mid-jump, mid-turn or mid-tumble continues smoothly. It depends
        /// on SwitchCharacter having filled _previousTrackingControllers and does nothing when it
        /// is null. Inactive controllers are only re-pointed at the new character, not added.
        /// </summary>
        public void ContinuePreviousControllers()
        {
            UnitController character = CharacterManager.Character;

            if (_previousTrackingControllers == null)
                return;

            foreach (var trackingController in _previousTrackingControllers)
            {
                if (trackingController == null)
                    continue;

                trackingController.Controller = character;

                if (trackingController.IsActive)
                {
                    // Running, every ultimate and the treadmill trap controller are never carried
                    // over; they are re-pointed but the new character does not execute them.
                    if (trackingController is RunController ||
                        trackingController is UltBombController ||
                        trackingController is UltDashController ||
                        trackingController is UltDestructiveLeapController ||
                        trackingController is UltFlightController ||
                        trackingController is UltInvisibilityController ||
                        trackingController is UltRoarController ||
                        trackingController is UltShieldBlockController ||
                        trackingController is UltShieldRushController ||
                        trackingController is UltSnowBallController ||
                        trackingController is UltTimeDilationController ||
                        trackingController is TrapTreadmillController)
                        continue;

                    // Each carried controller is added to the new character, the old animation
                    // state is restored, and a coroutine removes the controller from the list once
                    // it stops being active.
                    character.TrackingControllers.Add(trackingController);
                    character.AnimatorController.SetState(_previousAnimationState);
                    GameLogic.Instance.StartCoroutine(RemoveOnExecuted(trackingController));

                    // The following chained controllers still point at the old character's
                    // instances, so each type rewires its next step to the new character's
                    // Straight, JumpOut, TumbleOut, Stand or BounceAndRun. It also disables the
                    // default Fall, Straight or Stand controllers that would otherwise compete
                    // with it.
                    if (trackingController is TurnController)
                    {
                        character.Fall.IsActive = false;
                        character.Straight.IsActive = false;

                        trackingController.NextExecutingController = character.Straight;
                    }
                    if (trackingController is JumpInController)
                    {
                        trackingController.NextExecutingController = character.JumpOut;
                    }
                    if (trackingController is TumbleInController)
                    {
                        character.SetColliderSize(true);

                        trackingController.NextExecutingController = character.TumbleOut;
                    }
                    if (trackingController is TumbleOutController)
                    {
                        character.SetColliderSize(true);
                        // Setting TumbleIn then TumbleOut makes the animator pass through the
                        // entry state before the exit one that matches the continuing controller;
                        // the jump case below does the same with JumpIn and JumpOut.
                        character.AnimatorController.SetState(States.TumbleIn);
                        character.AnimatorController.SetState(States.TumbleOut);
                    }
                    if (trackingController is JumpOutController)
                    {
                        character.AnimatorController.SetState(States.JumpIn);
                        character.AnimatorController.SetState(States.JumpOut);
                    }
                    if (trackingController is WallBounceController)
                    {
                        character.Fall.IsActive = false;
                        character.Straight.IsActive = false;
                        character.Stand.IsActive = false;

                        // Which replacement is chosen depends on the type of the old next step:
                        // Stand maps to the new Stand, RunContinueTurn maps to the new
                        // BounceAndRun, and anything else is left as is.
                        if (trackingController.NextExecutingController is StandController)
                        {
                            trackingController.NextExecutingController = character.Stand;
                        }

                        if (trackingController.NextExecutingController is RunContinueTurnController)
                        {
                            trackingController.NextExecutingController = character.BounceAndRun;
                        }
                    }
                    if (trackingController is ReturnController)
                    {
                        character.Fall.IsActive = false;
                        character.Straight.IsActive = false;
                        character.Stand.IsActive = false;

                        trackingController.NextExecutingController = character.Straight;

                        ((ReturnController) trackingController).ResetSettings();
                        character.ReturnFinished = ((ReturnController) trackingController).OnReturnFinished;
                    }
                    if (trackingController is StandController)
                    {
                        character.Stand.IsActive = false;
                        character.Fall.IsActive = false;
                        character.Straight.IsActive = false;
                    }
                }
            }
        }

        /// <summary>
        /// Commits the champion on the field. RaidStarted becomes true, so StopRaid will report the
        /// raid to the server. In PvP the rating is recomputed, so even at zero stars
        /// ObtainedRating now holds the rating-lost value. Transparency is reset to opaque, and the
        /// champion is marked Used so StopRaid can release it back to its tavern.
        /// </summary>
        public void UseSelectedChampion(bool useInvincibility)
        {
            RaidStarted = true;

            if (RaidClass == RaidClass.Pvp)
                ObtainedRating = AttackerRating;

            Material material = CharacterManager.Character.Renderer.material;
            material.SetFloat("_Transparency", 0f);

            if (useInvincibility)
            {
                CharacterManager.Character.SpeedRegulator.StartInvincibility();
            }
            else
            {
                CharacterManager.Character.SpeedRegulator.StopInvincibility();
            }

            RaidChampionDescription description = Champions.GetDescriptionByClass(_lastChampionType);
            if (description == null)
            {
                Debug.LogError("Champion description not found " + _lastChampionType);
                return;
            }

            // The champion's burn speed never goes below the town hall minimum; for example, a
            // minimum of 2 and a champion speed of 1.5 gives 2.
            _energyBurnActivity.EnergyBurnSpeed = Math.Max(_energyBurnActivity.MinEnergyBurnSpeed, description.EnergyBurnSpeed);

            description.Used = true;
        }

        private void OnRunOutOfEnergy()
        {
            if (_energyHandler != null)
            {
                _energyHandler.OnRunOutOfEnergy(this);
            }
        }

        /// <summary>
        /// Credits loot to the raid. In PvE, PvP and replay raids the amount is also accumulated on
        /// one record per building client id and resource type. For example, 50 then 30 gold from
        /// client 7 gives a single record with Loot 80. Gold and mana are added to the totals; any
        /// other type is only logged, but ResourceCollected is still raised for it.
        /// </summary>
        public void CollectResource(ResourceTypes resourceType, int amount, int clientId)
        {
            if (RaidClass == RaidClass.Pve || RaidClass == RaidClass.Pvp || RaidClass == RaidClass.Replay)
            {
                RobberryContainer robberryContainer = null;

                // Linear search over LootedBuildings; StartRaid and StartReplay always create this
                // list, so it is never null here.
                for (int i = 0, count = _totalRaidContainer.LootedBuildings.Count; i < count; i++)
                {
                    RobberryContainer item = _totalRaidContainer.LootedBuildings[i];
                    if (item.RobberryTbClientId == clientId && item.ResourceType == resourceType)
                    {
                        robberryContainer = item;
                        break;
                    }
                }

                if (robberryContainer == null)
                {
                    robberryContainer = new RobberryContainer
                    {
                        RobberryTbClientId = clientId,
                        OppnonentId = _totalRaidContainer.PlayerId,
                        ResourceType = resourceType,
                        Loot = 0
                    };
                    _totalRaidContainer.LootedBuildings.Add(robberryContainer);
                }

                robberryContainer.Loot += amount;
            }

            switch (resourceType)
            {
                case ResourceTypes.Gold:
                    _goldCollectedTotal += amount;
                    break;
                case ResourceTypes.Mana:
                    _manaCollectedTotal += amount;
                    break;
                default:
                    Debug.LogError(string.Format("Unhandled ResourceTypes.{0}", resourceType));
                    break;
            }

            ResourceCollected.SafeInvoke(resourceType, amount);
        }

        /// <summary>
        /// Storage loot applies only in PvE and PvP. In PvP with a limit the amount is scaled by
        /// AmountMul and then cut so the storage total for that resource never exceeds
        /// MaxResourceCount. For example, with a multiplier of 0.2 and a maximum of 1000, an amount
        /// of 1000 becomes 200, and with 900 already taken it is cut to 100.
        /// </summary>
        public void CollectStorageResource(ResourceTypes resourceType, int resourceAmount, int clientId)
        {
            if (RaidClass == RaidClass.Pve || RaidClass == RaidClass.Pvp)
            {
                if (RaidClass == RaidClass.Pvp && _storageRobberyLimit != null)
                {
                    resourceAmount = Mathf.RoundToInt(resourceAmount * _storageRobberyLimit.AmountMul);
                    int alreadyCollected = resourceType == ResourceTypes.Gold ? _goldCollectedStorages : _manaCollectedStorages;
                    if (alreadyCollected + resourceAmount > _storageRobberyLimit.MaxResourceCount)
                    {
                        resourceAmount = _storageRobberyLimit.MaxResourceCount - alreadyCollected;
                    }
                }

                CollectResource(resourceType, resourceAmount, clientId);

                // Every non-gold type is counted against the mana storage total.
                if (resourceType == ResourceTypes.Gold)
                {
                    _goldCollectedStorages += resourceAmount;
                }
                else
                {
                    _manaCollectedStorages += resourceAmount;
                }
            }
        }

        /// <summary>
        /// Records each destroyed trap's building client id once in the result container, creating
        /// the list on first use; a null controller or game object is logged and ignored.
        /// </summary>
        public void OnTrapDestroyed(TrapControllerBase trapController)
        {
            if (trapController == null || trapController.gameObject == null)
            {
                Debug.LogError("trapController is null!");
                return;
            }

            if (_totalRaidContainer.DamagedBuildingsClientIds == null)
            {
                _totalRaidContainer.DamagedBuildingsClientIds = new List<int>();
            }

            List<int> damagedBuildings = _totalRaidContainer.DamagedBuildingsClientIds;

            if (!damagedBuildings.SafeContains(trapController.ClientId))
            {
                damagedBuildings.Add(trapController.ClientId);
            }
        }

        /// <summary>
        /// The on-field character's distance is added before StopRaid destroys it; deaths add their
        /// own distance through OnCharacterDied.
        /// </summary>
        public void InterruptRaid()
        {
            _totalRaidContainer.DistanceTraveled += CharacterManager.Character.DistanceTraveled;

            StopRaid();
        }

        /// <summary>
        /// Polls once per frame until the controller finishes, then removes it from whichever
        /// character is current at that moment.
        /// </summary>
        private IEnumerator RemoveOnExecuted(TrackingController trackingController)
        {
            while (trackingController.IsActive)
            {
                yield return null;
            }

            Debug.LogWarning(trackingController.ToString());
            CharacterManager.Character.TrackingControllers.Remove(trackingController);
        }

        /// <summary>
        /// Energy-driven start used by PvE, PvP and own raids. Champions come from the taverns, and
        /// energy comes from the player's current energy and the town hall's maximum and minimum
        /// burn speed. A new burn activity is created and subscribed each raid, and the energy
        /// handler is told the raid started before the shared setup and map load.
        /// </summary>
        private void StartRaid()
        {
            RaidChampionsCollection champions = TavernsManager.Instance.GetPreparedCharactersCollection();
            _lastChampionType = string.Empty;

            PlayerContainer player = PlayerIdentityScenario.Instance.Player;
            TbCatalogItemContainer townHall = BuildingProcessScenario.Instance.GetTownHallCatalogItemContainer();
            _energyBurnActivity = new EnergyBurnActivity(player.Energy, townHall.MaxEnergy, townHall.EnergyMinBurnSpeed);

            _energyBurnActivity.RunOutOfEnergy += OnRunOutOfEnergy;
            _energyBurnActivity.StartExecution();

            if (_energyHandler != null)
            {
                _energyHandler.StartRaid(this);
            }

            StartRaid(champions);
        }

        /// <summary>
        /// Shared setup for every raid type except replay. It needs _totalRaidContainer already
        /// assigned by the caller. Touch input is disabled until StopRaid, and cooldowns and loot
        /// counters start fresh.
        /// </summary>
        private void StartRaid(RaidChampionsCollection champions)
        {
            TouchController.Instance.enabled = false;
            RaidStarted = false;

            _lastUsedChampionsCollection = champions;
            _ultimatesCooldownController = new UltimatesCooldownController();

            _goldCollectedTotal = 0;
            _manaCollectedTotal = 0;

            _goldCollectedStorages = 0;
            _manaCollectedStorages = 0;

            _totalRaidContainer.LootedBuildings = new List<RobberryContainer>();
            _totalRaidContainer.AvailableChampions = RaidChampionsCollectionConverter.GetAvailableChampions(champions);

            Champions = champions;

            RenderSettings.fog = true;

            RaidStartedEvent.SafeInvoke();

            PlayerEnergyRestoreActivity.Instance.IsInRaid = true;

            // Star states and the storage count must be reset before the map load, because loading
            // adds storage controllers that call OnCollectionChanged and increment the count.
            _halfResourceStoragesCheckState = CheckStates.Unvisited;
            _allResourcesStoragesCheckState = CheckStates.Unvisited;
            _mainBuildingCheckState = CheckStates.Unvisited;

            _resourceStoragesAmount = 0;
            _visitedResourceStoragesAmount = 0;
            StarsAmount = 0;

            ResourceStorageRaidControllers.CollectionChanged = OnCollectionChanged;

            var map = MapManager.Instance.Map;
            // The second argument is true only for PvE and PvP. Spawning continues in
            // OnRaidMapLoadComplete.
            MapManager.Instance.LoadRaidMap(map, RaidClass == RaidClass.Pve || RaidClass == RaidClass.Pvp);
            MapManager.Instance.RaidMapLoadComplete += OnRaidMapLoadComplete;
        }

        /// <summary>
        /// Runs once per raid load and unsubscribes itself first. It uses the replay policy when
        /// the component asks for replay and a static history exists, and otherwise the live
        /// RaidProcessPolicy, whose recorded history StopRaid sends for PvP. Then it spawns
        /// champion 0 at the map start, switches input to the launch policy and announces the next
        /// living champion.
        /// </summary>
        private void OnRaidMapLoadComplete()
        {
            MapManager.Instance.RaidMapLoadComplete -= OnRaidMapLoadComplete;

            if (_controller == null)
            {
                _controller = GameLogic.Instance.gameObject.AddComponent<RaidControllerComponent>();
            }

            if (_controller.ReplayHistory && RaidControllerComponent.History != null)
            {
                _controller.StartRaid(new RaidReplayPolicy(RaidController.Instance.RaidCommandsMarshall, RaidControllerComponent.History));
            }
            else
            {
                _controller.StartRaid(new RaidProcessPolicy(RaidController.Instance.RaidCommandsMarshall));
            }

            var map = MapManager.Instance.Map;

            CharacterManager.Instance.CharacterDied = OnCharacterDied;
            CharacterManager.Instance.CharInstantiate(map.WayPoints, map.StartPosition, Champions.GetClass(0));
            CharacterManager.Instance.ActiveInputHandlingPolicy = RaidLaunchInputHandlingPolicy.Instance;
            _lastChampionType = Champions.GetClass(0);

            OnChampionsCollectionRenewed.SafeInvoke();

            NextCharacterSelection.SafeInvoke(Champions.GetNextAliveChampion());
        }

        /// <summary>
        /// Ends every kind of raid. Statistics for PvE and PvP are sent before teardown because
        /// spent energy is read from the live burn activity. The character, energy burn and
        /// component are then stopped. Non-PvE/PvP raids return right after RaidComplete. PvE and
        /// PvP go on to dispense loot, update PvE map data or PvP report fields, release champions,
        /// and either report the raid or unlock the opponent.
        /// </summary>
        public void StopRaid()
        {
            if (_delayedExitCoroutine != null)
            {
                GameLogic.Instance.StopCoroutine(_delayedExitCoroutine);
                _delayedExitCoroutine = null;
            }

            CharacterManager.Instance.UnloadResources();

            TouchController.Instance.enabled = true;

            if (_raidClass == RaidClass.Pve || _raidClass == RaidClass.Pvp)
            {
                StatisticsEvents evt;
                bool pvp = _raidClass == RaidClass.Pvp;
                if (_raidClass == RaidClass.Pvp)
                {
                    evt = StatisticsEvents.End_Raid_PvP;
                }
                else
                {
                    evt = StatisticsEvents.End_Raid_PvE;
                }

                // Spent energy is the player's stored energy minus what is left in the burn
                // activity; for example, 80 and 35 give "45", and NoEnergy is True when 0 or less
                // remains.
                var spendEnergy = PlayerEnergyRestoreActivity.Instance.Player.Energy - _energyBurnActivity.Energy;
                
                var properties = new Dictionary<string, string>
                {
                    {"Stars", _totalRaidContainer.StarsAmount.ToString()},
                    {"Gold_gained", _goldCollectedTotal.ToString()},
                    {"Elixir_gained", _manaCollectedTotal.ToString()},
                    {"TH_level", PlayerIdentityScenario.Instance.Player.TowerHouseLevel.ToString()},
                    {"Player_Level", PlayerIdentityScenario.Instance.Player.CurrentLevel.ToString()},
                    {"EnergySpend", spendEnergy.ToString("F0")},
                    {"NoEnergy", (_energyBurnActivity.Energy <= 0).ToString() }
                };
                
               
                if (_raidClass == RaidClass.Pvp)
                {
                    properties.Add("Opponent_Id", _totalRaidContainer.PlayerId.ToString());
                }

                if (_raidClass == RaidClass.Pve)
                {
                    properties.Add("PvE_Level_Id", _lastPvEMapName);
                }

                StatisticsArgValue.SendEvent(Statistics.Instance, evt, properties);

                if (_lastUsedChampionsCollection != null)
                {
                    RaidChampionsCollection coll = _lastUsedChampionsCollection;
                    StatisticsArgValue.SendEvent(Statistics.Instance, StatisticsEvents.Raid_Results, new Dictionary<string, string>
                    {
                        {"PvP", pvp.ToString()},
                        {"Stars", _totalRaidContainer.StarsAmount.ToString()},
                        {"Champ1", coll.GetClass(0)},
                        {"Champ2", coll.GetClass(1)},
                        {"Champ3", coll.GetClass(2)},
                        {"Champ1_Alive", !coll.IsDead(0) ? "1" : "0" },
                        {"Champ2_Alive", !coll.IsDead(1) ? "1" : "0" },
                        {"Champ3_Alive", !coll.IsDead(2) ? "1" : "0" },
                        {"TH_level", PlayerIdentityScenario.Instance.Player.TowerHouseLevel.ToString()},
                        {"Player_Level", PlayerIdentityScenario.Instance.Player.CurrentLevel.ToString()}
                    });
                }
                else
                {
                    Debug.Log("LAST USED IS NULL");
                }
            }

            if (_ultimatesCooldownController != null)
            {
                _ultimatesCooldownController.ClearTimings();
            }

            // Restores normal time scale and turns fog back off, since a raid may have changed the
            // time scale and StartRaid turned fog on.
            Time.timeScale = 1;
            RenderSettings.fog = false;
            CharacterManager.Instance.DestroyCharacter();

            _energyBurnActivity.StopExecution();

            _controller.StopRaid();

            _totalRaidContainer.UsedChampions = Champions.GetUsedChampionsCatalogIdentifiers();

            if (RaidClass != RaidClass.Pvp && RaidClass != RaidClass.Pve)
            {
                RaidComplete.SafeInvoke(_totalRaidContainer);
                return;
            }

            if (_energyHandler != null)
            {
                _energyHandler.StopRaid(this);
            }

            // For PvE and PvP this replaces the spent time accumulated from deaths with the
            // component's elapsed raid time.
            _totalRaidContainer.SpentTime = _controller.RaidTimeElapsed;

            if (_goldCollectedTotal > 0)
                BuildingProcessScenario.Instance.DispenceResources(ResourceTypes.Gold, _goldCollectedTotal);
            if (_manaCollectedTotal > 0)
                BuildingProcessScenario.Instance.DispenceResources(ResourceTypes.Mana, _manaCollectedTotal);

            if (RaidClass == RaidClass.Pve)
            {
                // The PvE map loses what was looted and keeps its best star count; for example,
                // stored 2 stars and a 1-star run leaves 2.
                MapGeneralInfoContainer container = PveMapsScenario.Instance.GetPveMap(_totalRaidContainer.PlayerId);
                if (container != null)
                {
                    container.Gold -= _goldCollectedTotal;
                    container.Mana -= _manaCollectedTotal;
                    container.StarsAmount = Math.Max(container.StarsAmount, StarsAmount);
                    PveMapsScenario.Instance.UpdateMapsData();
                }
            }

            if (RaidClass == RaidClass.Pvp)
            {
                // Only the live policy records a history; under a replay policy no commands are
                // attached.
                var raidPolicy = _controller.Policy as RaidProcessPolicy;
                if (raidPolicy != null)
                {
                    _totalRaidContainer.Commands = RaidHistoryConverter.Convert(raidPolicy.History);
                }

                _totalRaidContainer.Resources = RaidHistoryConverter.Convert(RaidMapLoader.Instance.ResourceSacks);

                _totalRaidContainer.ObtainedRating = ObtainedRating;

                TbCatalogItemContainer attackerTownHall = BuildingProcessScenario.Instance.GetTownHallCatalogItemContainer();
                _totalRaidContainer.AttackerTownHallCatalogId = attackerTownHall.TowerBuildingId;
                _totalRaidContainer.AttackerTownHallLevel = attackerTownHall.Level;
                _totalRaidContainer.AttackerMaxEnergy = attackerTownHall.MaxEnergy;
            }

            // At three stars only champions whose health reached 0 or below are released from
            // their taverns; otherwise every champion marked Used by UseSelectedChampion is
            // released.
            Func<RaidChampionDescription, bool> predicate;
            if (StarsAmount == 3)
            {
                predicate = c => c.CurrentChampionHealth <= 0;
            }
            else
            {
                predicate = c => c.Used;
            }

            foreach (RaidChampionDescription championDescription in Champions.Where(predicate))
            {

                TavernAvatar avatar = TavernsManager.Instance.GetAvatar(championDescription.TavernId);
                if (avatar == null)
                {
                    Debug.LogError(string.Format("TavernAvatar not found for id {0}!", championDescription.TavernId));
                    continue;
                }

                avatar.ReleaseChampion();
            }
            
            // A raid where no champion was committed is not reported; in PvP the chosen opponent
            // is unlocked instead.
            if (RaidStarted)
            {
                NetworkLogic.Instance.Raid.RaidComplete(_totalRaidContainer);
            }
            else if (RaidClass == RaidClass.Pvp)
            {
                NetworkLogic.Instance.OpponentElection.UnlockOpponent();
            }

            RaidComplete.SafeInvoke(_totalRaidContainer);
            

        }

        /// <summary>
        /// Clears the died callback so this runs once per character until a new spawn re-attaches
        /// it. It adds the dead character's distance and time, marks its description Dead and
        /// records a grave at its grid position and rotation. Then it either forces a switch to the
        /// next living champion, with the burn speed dropped to the minimum, or stops the raid when
        /// none remain.
        /// </summary>
        private void OnCharacterDied(TotalRaidContainer totalRaidContainer)
        {
            CharacterManager.Instance.CharacterDied = null;

            _totalRaidContainer.DistanceTraveled += totalRaidContainer.DistanceTraveled;
            _totalRaidContainer.SpentTime += totalRaidContainer.SpentTime;

            RaidChampionDescription description = Champions.GetDescriptionByClass(_lastChampionType);
            if (description == null)
            {
                Debug.LogError("Champion description not found " + _lastChampionType);
                return;
            }

            description.Dead = true;

            (_totalRaidContainer.ChampionGraves ?? (_totalRaidContainer.ChampionGraves = new List<ChampionGraveContainer>())).Add(new ChampionGraveContainer()
            {
                ChampionsCatalogId = description.ChampionCatalogId,
                Position = GameMath.GridPosition(CharacterManager.Character.transform.position),
                Rotation = GameMath.GridRotation(CharacterManager.Character.transform.rotation)
            });

            if (Champions.AnyChampionAlive)
            {
                RaidChampionDescription champ = Champions.GetNextAliveChampion();
                ((IRaidChampionsController) this).ChangeChampionForced(champ.Class);
                NextCharacterSelection.SafeInvoke(champ);

                _energyBurnActivity.SetMinBurnSpeed();
                
            }
            else
            {
                StopRaid();
            }
        }

        /// <summary>
        /// Called when a champion enters a registered storage. In PvE and PvP it takes the
        /// storage's resources with the same PvP scaling and cap as CollectStorageResource, then
        /// empties the storage's list so a later entry gives nothing. It then updates the star
        /// checks and adds one star for each check that just became Visited.
        /// </summary>
        private void OnCharacterEntered(ResourceStorageRaidController.ResourceBuildingInfo buildingInfo)
        {
            buildingInfo.IsVisited = true;

            //PveOrPvP resource collect
            if (RaidClass == RaidClass.Pve || RaidClass == RaidClass.Pvp)
            {
                foreach (ResourceAmount resource in buildingInfo.Resources)
                {
                    int resourceAmount = resource.Amount;

                    if (RaidClass == RaidClass.Pvp && _storageRobberyLimit != null)
                    {
                        resourceAmount = Mathf.RoundToInt(resourceAmount * _storageRobberyLimit.AmountMul);
                        int alreadyCollected = resource.Type == ResourceTypes.Gold ? _goldCollectedStorages : _manaCollectedStorages;
                        if (alreadyCollected + resourceAmount > _storageRobberyLimit.MaxResourceCount)
                        {
                            resourceAmount = _storageRobberyLimit.MaxResourceCount - alreadyCollected;
                        }
                    }

                    CollectResource(resource.Type, resourceAmount, buildingInfo.ClientId);

                    if (resource.Type == ResourceTypes.Gold)
                    {
                        _goldCollectedStorages += resourceAmount;
                    }
                    else
                    {
                        _manaCollectedStorages += resourceAmount;
                    }
                }

                buildingInfo.Resources.Clear();
            }

            //Stars check
            switch (buildingInfo.StorageType)
            {
                // The main building gives its star on the first entry only. If it is the only
                // registered storage, the half and all checks are met at the same time, so a
                // single entry yields all three stars.
                case ResourceStorageRaidController.StorageTypes.Main:
                {
                    if (_mainBuildingCheckState == CheckStates.Unvisited)
                    {
                        _mainBuildingCheckState = CheckStates.Visited;

                        if (_resourceStoragesAmount == 1)
                        {
                            _halfResourceStoragesCheckState = CheckStates.Visited;
                            _allResourcesStoragesCheckState = CheckStates.Visited;
                        }
                    }
                }
                    break;
                default:
                {
                    // The count increases on each call for a non-main storage. The half check
                    // needs floor((N-1)/2) entries and the all check needs exactly N-1, where N
                    // counts every registered storage. For example, N=5 gives the half star at 2
                    // entries and the all star at 4; N=2 gives both on the first entry.
                    _visitedResourceStoragesAmount++;

                    if (_halfResourceStoragesCheckState == CheckStates.Unvisited && _visitedResourceStoragesAmount >= Mathf.FloorToInt((_resourceStoragesAmount - 1)/2f))
                    {
                        _halfResourceStoragesCheckState = CheckStates.Visited;
                    }
                    if (_allResourcesStoragesCheckState == CheckStates.Unvisited && _visitedResourceStoragesAmount == _resourceStoragesAmount - 1)
                    {
                        _allResourcesStoragesCheckState = CheckStates.Visited;
                    }
                }
                    break;
            }

            // Promoting Visited to Checked here is what keeps a star from being added twice on
            // later entries.
            if (_mainBuildingCheckState == CheckStates.Visited)
            {
                _mainBuildingCheckState = CheckStates.Checked;
                ++StarsAmount;
            }
            if (_halfResourceStoragesCheckState == CheckStates.Visited)
            {
                _halfResourceStoragesCheckState = CheckStates.Checked;
                ++StarsAmount;
            }
            if (_allResourcesStoragesCheckState == CheckStates.Visited)
            {
                _allResourcesStoragesCheckState = CheckStates.Checked;
                ++StarsAmount;
            }
        }

        /// <summary>
        /// Wired as the NotifiableList callback for this raid: each added storage gets its entry
        /// callback and is counted toward N in the star checks.
        /// </summary>
        private void OnCollectionChanged(ResourceStorageRaidController controller)
        {
            controller.ChampionEntered = OnCharacterEntered;
            _resourceStoragesAmount++;
        }

        /// <summary>
        /// Waits in scaled game time, then clears its own handle before StopRaid so StopRaid does
        /// not try to stop the coroutine that is calling it.
        /// </summary>
        private IEnumerator DelayedExitRaid(float delayTime)
        {
            yield return new WaitForSeconds(delayTime);
            _delayedExitCoroutine = null;
            StopRaid();
        }

        /// <summary>
        /// Convenience overload reading the current building lists from BuildingsManager. When
        /// limitStorages is true, the storage limit for the current town hall level comes from
        /// reference data.
        /// </summary>
        public static int CalculateAvailableLoot(ResourceTypes resourceTypes, float minesMul, bool limitStorages)
        {
            StorageRobberyLimitEntryContainer storagesLimit = null;
            if (limitStorages)
            {
                storagesLimit = ReferenceDataScenario.Instance.GetStorageLimit(BuildingsManager.Instance.TownHallLevel);
            }

            return CalculateAvailableLoot(resourceTypes, minesMul, storagesLimit, BuildingsManager.Instance.Progress, BuildingsManager.Instance.Finished);
        }

        /// <summary>
        /// Estimates lootable gold or mana as mine amounts times minesMul plus storage amounts,
        /// counting both in-progress and finished buildings whose catalog resource type matches.
        /// Town hall stock is added to the storage part. When a limit is given, the storage part is
        /// scaled by AmountMul and capped at MaxResourceCount before adding. For example, mines
        /// 400, storages 1000 plus 200 town hall, multiplier 0.2 and maximum 150 give 240 capped to
        /// 150, plus 400 × 0.5 = 200, for 350.
        /// </summary>
        public static int CalculateAvailableLoot(ResourceTypes resourceTypes, float minesMul, StorageRobberyLimitEntryContainer storagesLimit, IList<TBDevContainer> progress, IList<TbBuiltContainer> finished)
        {
            float minesResources = 0;
            float storagesResources = 0;

            for (int i = 0, count = progress.Count; i < count; i++)
            {
                TBDevContainer item = progress[i];
                TbCatalogItemContainer catalogItem = ReferenceDataScenario.Instance.GetCatalogItem(item.TowerBuildingId);
                // Buildings with no catalog entry or another resource type are skipped; types
                // other than mines and storages contribute nothing.
                if (catalogItem == null || catalogItem.ResourceType != resourceTypes)
                    continue;

                if (catalogItem.TowerBuildingType == TbTypes.GoldMine || catalogItem.TowerBuildingType == TbTypes.ManaMine)
                {
                    minesResources += item.Amount;
                }

                if (catalogItem.TowerBuildingType == TbTypes.GoldStorage || catalogItem.TowerBuildingType == TbTypes.ManaStorage)
                {
                    storagesResources += item.Amount;
                }
            }

            for (int i = 0, count = finished.Count; i < count; i++)
            {
                TbBuiltContainer item = finished[i];
                TbCatalogItemContainer catalogItem = ReferenceDataScenario.Instance.GetCatalogItem(item.TowerBuildingServerId);
                if (catalogItem == null || catalogItem.ResourceType != resourceTypes)
                    continue;

                if (catalogItem.TowerBuildingType == TbTypes.GoldMine || catalogItem.TowerBuildingType == TbTypes.ManaMine)
                {
                    minesResources += item.Amount;
                }

                if (catalogItem.TowerBuildingType == TbTypes.GoldStorage || catalogItem.TowerBuildingType == TbTypes.ManaStorage)
                {
                    storagesResources += item.Amount;
                }
            }
            // Only gold and mana have town hall stock; any other type gets no town hall addition.
            switch (resourceTypes)
            {
                case ResourceTypes.Gold:
                    storagesResources += BuildingsManager.Instance.TownHallGold;
                    break;
                case ResourceTypes.Mana:
                    storagesResources += BuildingsManager.Instance.TownHallMana;
                    break;
            }

            if (storagesLimit != null)
            {
                storagesResources *= storagesLimit.AmountMul;

                if (storagesResources > storagesLimit.MaxResourceCount)
                {
                    storagesResources = storagesLimit.MaxResourceCount;
                }
            }

            minesResources *= minesMul;

            // Mathf.RoundToInt rounds halves to the nearest even integer.
            int phinalAmount = Mathf.RoundToInt(minesResources + storagesResources);
            return phinalAmount;
        }

        /// <summary>
        /// Returns the first limit entry for the given town hall level, or null when none matches,
        /// which turns off the PvP storage cap.
        /// </summary>
        private static StorageRobberyLimitEntryContainer GetStorageRobberyLimit(int level)
        {
            StorageRobberyLimitEntryContainer[] limits = ReferenceDataScenario.Instance.StorageRobberyLimits;
            foreach (StorageRobberyLimitEntryContainer limit in limits)
            {
                if (limit.TownHallLevel != level)
                    continue;

                return limit;
            }

            return null;
        }

        private enum CheckStates
        {
            Unvisited = 0,
            Visited = 1,
            Checked = 2,
        }

        /// <summary>
        /// List whose Add also reports the item, used to learn about storage controllers as they
        /// are registered. Add hides List.Add rather than overriding it, so only calls made through
        /// this type notify. Adding through a List&lt;T&gt; or IList&lt;T&gt; reference, AddRange
        /// or Insert does not call the callback.
        /// </summary>
        public class NotifiableList<T> : List<T>
        {
            public Action<T> CollectionChanged;

            public NotifiableList()
            {
                // Starts with an empty callback so Add can invoke it without a null check until a
                // raid assigns OnCollectionChanged.
                CollectionChanged = (s) => { };
            }
            public new void Add(T item)
            {
                base.Add(item);
                CollectionChanged(item);
            }
        }
    }
}
