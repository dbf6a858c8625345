/*
 * Logs the player in by device identifier, then loads the player's data through a fixed chain of
 * server requests in which each step subscribes the next one-shot handler. After login succeeds it
 * waits for BuildingProcessScenario to build PlayerMap, then requests boost info, inbox events and
 * player data; player data either asks for a nickname or requests champions. The champion reply
 * leads to champions-for-buildings, then grave locations, and finally PlayerMapAvailable. Paired
 * Start/Game handlers run once inside the chain and then hand later replies to the Game handler.
 * Results are cached in Player, PlayerMap and the champion and grave lists.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Lidgren.Network;
using SollaRix.Client.ApplicationInfo;
using SollaRix.Client.Extensions;
using SollaRix.Client.GameMap.MapLoaders.PlayerCastle;
using SollaRix.Services.Containers.Champions;
using SollaRix.Services.Containers.Credentials;
using SollaRix.Services.Containers.Gems;
using SollaRix.Services.Containers.References.Shield;
using SollaRix.Services.Containers.TowerBuildings.Completed;
using SollaRix.Services.Containers.TowerBuildings.Develop;
using SollaRix.Services.Enums.Credentials;
using SollaRix.Services.Enums.Network;
using SollaRix.Services.MapFormats.v4;
using SollaRix.Scripts;
using UnityEngine;

namespace SollaRix.Client.Network.Scenarios
{
    public sealed class PlayerIdentityScenario : INetworkScenario
    {
        private const float RepeatLoginInterval = 1f;//delay for another login attempt

        /// <summary>
        /// Set when the player still needs a name; the next profile-update reply clears it, raises
        /// NewPlayer and resumes the chain with GetPlayerChampions.
        /// </summary>
        private bool _newPlayer;
        /// <summary>
        /// Becomes true on a successful login and is reset only by Stop; it backs IsPlayerLoggedIn
        /// and stops PlayerNotFound retries.
        /// </summary>
        private bool _isAlreadyLogin;
        /// <summary>
        /// Server id from the latest login or profile-update reply; it stays int.MinValue until the
        /// first login reply, and Stop passes whatever it holds to Logout.
        /// </summary>
        private int _id = int.MinValue;
        /// <summary>
        /// These lists are readonly and exposed by reference; replies clear and refill them in
        /// place, so a caller holding one sees each update.
        /// </summary>
        private readonly List<PlayerChampionBuildingContainer> _playerChampionBuildings = new List<PlayerChampionBuildingContainer>();
        private readonly List<PlayerChampionContainer> _playerChampions = new List<PlayerChampionContainer>();
        private readonly List<ChampionGraveLocationContainer> _championGraves = new List<ChampionGraveLocationContainer>();
        
        private PlayerIdentityScenario()
        {
        }

        public static readonly PlayerIdentityScenario Instance = new PlayerIdentityScenario();
        public event System.Action PlayerLogin;
        public event System.Action PlayerNicknameRequest;
        public event System.Action PlayerNicknameRequestStarted;
        public event System.Action NewPlayer;
        public event System.Action<PlayerContainer> PlayerUpdate;
        public event System.Action<List<PlayerChampionContainer>> PlayerChampionsUpdate;
        public event System.Action<List<PlayerChampionBuildingContainer>> PlayerChampionBuildingsUpdate;
        public event System.Action<Map> PlayerMapAvailable;
        public event System.Action<TimeSpan> PlayerCastleUnderAttack;
        public event System.Action<string> IncorrectClientVersion;

        /// <summary>
        /// These handlers stay attached until Stop. Connected events raised before Start are
        /// missed, so an existing connection starts login directly.
        /// </summary>
        void INetworkScenario.Start()
        {
            ConnectionScenario.Instance.Connected += OnConnectionStatusChanged;
            NetworkLogic.Instance.Champions.GetPlayerChampionsResponse += OnGetPlayerChampionsResponse;
            NetworkLogic.Instance.Identity.UpdateProfileResponse += OnUpdateProfileResponse;
            NetworkLogic.Instance.Resources.PurchaseResourcesResponse += OnPurchaseResourcesResponse;

            if (NetworkLogic.ConnectionStatus == NetConnectionStatus.Connected)
            {
                TryLoginUser();
            }
        }

        /// <summary>
        /// Both the Start and the Game variant of each paired handler are removed, because which
        /// one is attached depends on how far the chain got.
        /// </summary>
        void INetworkScenario.Stop()
        {
            if (NetworkLogic.ConnectionStatus == NetConnectionStatus.Connected)
            {
                NetworkLogic.Instance.Identity.Logout(_id);
            }

            ConnectionScenario.Instance.Connected -= OnConnectionStatusChanged;
            _isAlreadyLogin = false;

            NetworkLogic.Instance.Identity.LoginResponse -= OnLoginResponse;
            NetworkLogic.Instance.Identity.LogoutResponse -= OnLogoutResponse;
            NetworkLogic.Instance.Identity.GetPlayerDataResponse -= OnGetPlayerDataResponseGame;
            NetworkLogic.Instance.Identity.GetPlayerDataResponse -= OnGetPlayerDataResponseStart;
            NetworkLogic.Instance.Identity.UpdateProfileResponse -= OnUpdateProfileResponse;

            BuildingProcessScenario.Instance.LoadDataComplete -= OnBuildingProcessDataReceived;

            NetworkLogic.Instance.Champions.GetPlayerChampionsResponse -= OnGetPlayerChampionsResponse;
            NetworkLogic.Instance.Champions.GetChampionsForBuildingsResponse -= ChampionsOnGetChampionsForBuildingsResponseStart;
            NetworkLogic.Instance.Champions.GetChampionsForBuildingsResponse -= ChampionsOnGetChampionsForBuildingsResponseGame;

            NetworkLogic.Instance.Resources.PurchaseResourcesResponse -= OnPurchaseResourcesResponse;

            BoostProcessScenario.Instance.BoostDataReceived -= OnBoostDataReceivedStart;
            BoostProcessScenario.Instance.BoostDataReceived -= OnBoostDataReceivedGame;

            InboxEventsScenario.Instance.EventItemsUpdated -= OnEventItemsUpdated;

            PlayerCastleUnderAttack = null;
            PlayerChampionBuildingsUpdate = null;
            PlayerChampionsUpdate = null;
            PlayerLogin = null;
            PlayerMapAvailable = null;
            PlayerNicknameRequest = null;
            PlayerNicknameRequestStarted = null;
            PlayerUpdate = null;
        }

        public Map PlayerMap { get; private set; }
        
        public PlayerContainer Player { get; private set; }

        public bool IsPlayerLoggedIn
        {
            get { return _isAlreadyLogin; }
        }

        public List<PlayerChampionContainer> PlayerChampions
        {
            get { return _playerChampions; }
        }

        public List<PlayerChampionBuildingContainer> PlayerChampionBuildings
        {
            get { return _playerChampionBuildings; }
        }

        public List<ChampionGraveLocationContainer> ChampionGraves
        {
            get { return _championGraves; }
        }

        /// <summary>
        /// Player must already be set by a player-data reply, since its Login is written before the
        /// request goes out.
        /// </summary>
        public void PlayerRegistrationFinished(string playerLogin)
        {
            _newPlayer = true;
            Player.Login = playerLogin;
            PlayerNicknameRequestStarted.SafeInvoke();
            // Remove-then-add keeps a single subscription, since Start already attached this
            // handler.
            NetworkLogic.Instance.Identity.UpdateProfileResponse -= OnUpdateProfileResponse;
            NetworkLogic.Instance.Identity.UpdateProfileResponse += OnUpdateProfileResponse;
            // A ProfileState of 0, which OnGetPlayerDataResponseStart treats as needing a
            // nickname, is sent as 1; any other state is kept, e.g. 3 stays 3.
            NetworkLogic.Instance.Identity.UpdateProfile(_id, playerLogin, Player.ProfileState == 0 ? 1 : Player.ProfileState);
        }

        /// <summary>
        /// This overload and UpdateProfileState send _id, while the int-only overload sends
        /// Player.Id; OnUpdateProfileResponse sets both to the same value.
        /// </summary>
        public void UpdateProfile(string login, int profileState)
        {
            NetworkLogic.Instance.Identity.UpdateProfile(_id, login, profileState);
        }

        public void UpdateProfileState(int state)
        {
            NetworkLogic.Instance.Identity.UpdateProfile(_id, Player.Login, state);
        }

        public void UpdateProfile(int profileState)
        {
            NetworkLogic.Instance.Identity.UpdateProfile(Player.Id, Player.Login, profileState);
        }

        /// <summary>
        /// Replaces the cached map without raising any event.
        /// </summary>
        public void UpdatePlayerMap(Map map)
        {
            PlayerMap = map;
        }

        /// <summary>
        /// Re-raises PlayerUpdate with the cached Player; no server request is made.
        /// </summary>
        public void UpdatePlayerBill()
        {
            PlayerUpdate.SafeInvoke(Player);
        }

        /// <summary>
        /// Re-broadcasts the cached list without asking the server.
        /// </summary>
        public void UpdateChampions()
        {
            PlayerChampionsUpdate.SafeInvoke(_playerChampions);
        }

        public void UpdateChampionsForBuildings()
        {
            PlayerChampionBuildingsUpdate.SafeInvoke(PlayerChampionBuildings);
        }

        public void Restart()
        {
            ApplicationController.Restart();
        }

        private void OnLogoutResponse(IdentityContainer identityContainer)
        {
            NetworkLogic.Instance.Identity.LogoutResponse -= OnLogoutResponse;
            ApplicationController.Restart();
        }

        /// <summary>
        /// Linear search returning the first champion that matches both catalog id and preparation
        /// tavern; null entries are skipped and null is returned when none match.
        /// </summary>
        public PlayerChampionContainer GetPlayerChampion(int clientId, int buildingClientId)
        {
            for (int i = 0, l = PlayerChampions.Count; i < l; i++)
            {
                var champ = PlayerChampions[i];
                if (champ != null && champ.CatalogId == clientId && champ.PreparationTavern == buildingClientId)
                {
                    return champ;
                }
            }

            return null;
        }

        /// <summary>
        /// Matches on tavern only, so when several champions share a building the earliest in the
        /// list wins.
        /// </summary>
        public PlayerChampionContainer GetPlayerChampion(int buildingClientId)
        {
            for (int i = 0, l = PlayerChampions.Count; i < l; i++)
            {
                var champ = PlayerChampions[i];
                if (champ != null && champ.PreparationTavern == buildingClientId)
                {
                    return champ;
                }
            }

            return null;
        }

        /// <summary>
        /// Player is updated locally before the purchase is sent, e.g. 100 crystals and a price of
        /// 30 leave 70, and PlayerUpdate reports that state right away.
        /// </summary>
        public void PurchaseShield(ShieldEntryContainer shieldEntry)
        {
            Player.Crystals -= shieldEntry.PriceInGems;
            Player.ShieldRemains = shieldEntry.DurationSpan;

            NetworkLogic.Instance.Shield.Purchase(shieldEntry.Id);
            PlayerUpdate.SafeInvoke(Player);
        }

        /// <summary>
        /// Only the first grave with the id is removed, and the harvest request is sent only when
        /// it was found in the local cache; unknown ids do nothing.
        /// </summary>
        public void HarvestChampionGrave(int graveId)
        {
            int graveIndex = -1;
            for (int i = 0, l = ChampionGraves.Count; i < l; i++)
            {
                var grave = ChampionGraves[i];
                if (grave.Id == graveId)
                {
                    graveIndex = i;
                    break;
                }
            }

            if (graveIndex >= 0)
            {
                ChampionGraves.RemoveAt(graveIndex);
                NetworkLogic.Instance.Champions.HarvestChampionGrave(graveId);
            }
        }

        private void OnConnectionStatusChanged()
        {
            TryLoginUser();
        }

        /// <summary>
        /// Remove-then-add keeps one handler when login is started both by Connected and by a retry
        /// coroutine.
        /// </summary>
        private void TryLoginUser()
        {
            NetworkLogic.Instance.Identity.LoginResponse -= OnLoginResponse;
            NetworkLogic.Instance.Identity.LoginResponse += OnLoginResponse;
            NetworkLogic.Instance.Identity.Login(ApplicationInfoService.Provider.UniqueDeviceIdentifier);
        }

        private void OnLoginResponse(IdentityContainer container)
        {
            // One-shot; _id is stored for every result, failures included.
            NetworkLogic.Instance.Identity.LoginResponse -= OnLoginResponse;
            _id = container.Id;

            switch (container.LoginResult)
            {
                case PlayerLoginResult.Success:
                    var helper = container.Id.ToString();
                    Analytics.Statistics.Instance.SetUserId(helper);
                    Analytics.StatisticsArgValue.SendEvent(Analytics.Statistics.Instance, Analytics.StatisticsEvents.Player_Logged_In);

                    PlayerLogin.SafeInvoke();
                    // These two handlers start the data chain; the champions one fires only once
                    // GetChampionsForBuildings is requested later in the chain.
                    BuildingProcessScenario.Instance.LoadDataComplete += OnBuildingProcessDataReceived;
                    NetworkLogic.Instance.Champions.GetChampionsForBuildingsResponse += ChampionsOnGetChampionsForBuildingsResponseStart;
                    _isAlreadyLogin = true;
                    break;
                case PlayerLoginResult.PlayerNotFound:
                    // Retries every RepeatLoginInterval only while no login has succeeded; after
                    // one has, PlayerNotFound is ignored until Stop resets the flag.
                    if (_isAlreadyLogin == false)
                    {
                        GameLogic.Instance.StartCoroutine(WaitAndExecute(RepeatLoginInterval, TryLoginUser));
                    }
                    break;
                // No retry and no event; the chain stops here.
                case PlayerLoginResult.Banned:
                    Debug.LogWarning("Player banned");
                    break;
                case PlayerLoginResult.PlayerUnderAttack:
                    // Waits out the raid rounded up to whole seconds, e.g. 12.3 s remaining gives
                    // a 13 s wait, while the event gets the exact span.
                    GameLogic.Instance.StartCoroutine(WaitAndExecute(Mathf.Ceil((float) container.RaidTimeRemains.TotalSeconds), TryLoginUser));
                    PlayerCastleUnderAttack.SafeInvoke(container.RaidTimeRemains);
                    break;
                case PlayerLoginResult.NeedToSetName:
                    // Retries after RepeatLoginInterval second.
                    GameLogic.Instance.StartCoroutine(WaitAndExecute(RepeatLoginInterval, TryLoginUser));
                    break;
                // No retry; subscribers get ClientUrl from the reply.
                case PlayerLoginResult.IncorrectClientVersion:
                    IncorrectClientVersion.SafeInvoke(container.ClientUrl);
                    break;
                default:
                    Debug.LogError("Unhandled PlayerLoginResult." + container.LoginResult);
                    break;
            }
        }

        private void OnBuildingProcessDataReceived()
        {
            BuildingProcessScenario.Instance.LoadDataComplete -= OnBuildingProcessDataReceived;
            // PlayerMap is built from both finished and in-progress building data.
            PlayerMap = MapConverter.Convert(BuildingProcessScenario.Instance.Finished, BuildingProcessScenario.Instance.Progress);
            BoostProcessScenario.Instance.BoostDataReceived += OnBoostDataReceivedStart;
            BoostProcessScenario.Instance.GetBoostInfo();
        }

        private void OnBoostDataReceivedStart()
        {
            BoostProcessScenario.Instance.BoostDataReceived -= OnBoostDataReceivedStart;
            // Later boost data goes to OnBoostDataReceivedGame until Stop.
            BoostProcessScenario.Instance.BoostDataReceived += OnBoostDataReceivedGame;
            
            InboxEventsScenario.Instance.EventItemsUpdated += OnEventItemsUpdated;
            InboxEventsScenario.Instance.GetEvents();
        }

        private void OnBoostDataReceivedGame()
        {
            
        }

        private void OnEventItemsUpdated()
        {
            // One-shot, so later inbox updates do not request player data again.
            InboxEventsScenario.Instance.EventItemsUpdated -= OnEventItemsUpdated;
            
            NetworkLogic.Instance.Identity.GetPlayerDataResponse += OnGetPlayerDataResponseStart;
            NetworkLogic.Instance.Identity.GetPlayerData();
        }
        
        private void OnGetPlayerDataResponseGame(PlayerContainer container)
        {
            // A non-Ok result is only logged; the container still replaces Player and is
            // broadcast.
            if (container.OpResult != OperationResult.Ok)
            {
                Debug.LogError(container.DebugMessage);
            }
            
            Player = container;
            PlayerUpdate.SafeInvoke(container);
        }

        private void OnGetPlayerDataResponseStart(PlayerContainer container)
        {
            // After this swap, later GetPlayerData replies, such as those after resource
            // purchases, only refresh Player through the Game handler.
            NetworkLogic.Instance.Identity.GetPlayerDataResponse -= OnGetPlayerDataResponseStart;
            NetworkLogic.Instance.Identity.GetPlayerDataResponse += OnGetPlayerDataResponseGame;
            Player = container;

            // The nickname path pauses the chain; it resumes when PlayerRegistrationFinished leads
            // to OnUpdateProfileResponse, which requests champions.
            if (container.ProfileState == 0 && !GameConst.TutorialEnabled)
            {
                _newPlayer = true;
                PlayerNicknameRequest.SafeInvoke();
            }
            else
            {
                PlayerUpdate.SafeInvoke(container);
                NetworkLogic.Instance.Champions.GetPlayerChampions();
            }
        }

        /// <summary>
        /// Attached from Start to Stop, so every champions reply, including those after login, also
        /// requests champions-for-buildings again.
        /// </summary>
        private void OnGetPlayerChampionsResponse(PlayerChampionsContainer playerChampionsContainer)
        {
            PlayerChampions.Clear();
            if (playerChampionsContainer.Champions != null)
            {
                PlayerChampions.AddRange(playerChampionsContainer.Champions);
            }
            PlayerChampionsUpdate.SafeInvoke(PlayerChampions);

            NetworkLogic.Instance.Champions.GetChampionsForBuildings();
        }

        /// <summary>
        /// The first reply is passed to the Game handler after the swap and is followed by the
        /// grave request, so graves and PlayerMapAvailable come once per login.
        /// </summary>
        private void ChampionsOnGetChampionsForBuildingsResponseStart(PlayerChampionsBuildingsContainer playerChampionsBuildingsContainer)
        {
            NetworkLogic.Instance.Champions.GetChampionsForBuildingsResponse -= ChampionsOnGetChampionsForBuildingsResponseStart;
            NetworkLogic.Instance.Champions.GetChampionsForBuildingsResponse += ChampionsOnGetChampionsForBuildingsResponseGame;
            ChampionsOnGetChampionsForBuildingsResponseGame(playerChampionsBuildingsContainer);
            
            NetworkLogic.Instance.Champions.GetChampionGraveLocationsResponse += OnGetChampionGraveLocationsResponse;
            NetworkLogic.Instance.Champions.GetChampionGraveLocations();
        }

        /// <summary>
        /// Last step of the chain; PlayerMapAvailable is raised even when the reply has no items.
        /// </summary>
        private void OnGetChampionGraveLocationsResponse(ChampionGraveLocationsListContainer container)
        {
            NetworkLogic.Instance.Champions.GetChampionGraveLocationsResponse -= OnGetChampionGraveLocationsResponse;
            _championGraves.Clear();
            if (container.Items != null)
            {
                _championGraves.AddRange(container.Items);
            }

            PlayerMapAvailable.SafeInvoke(PlayerMap);
        }

        private void ChampionsOnGetChampionsForBuildingsResponseGame(PlayerChampionsBuildingsContainer playerChampionsBuildingsContainer)
        {
            PlayerChampionBuildings.Clear();
            if (playerChampionsBuildingsContainer.TbChars != null)
            {
                PlayerChampionBuildings.AddRange(playerChampionsBuildingsContainer.TbChars);
            }

            PlayerChampionBuildingsUpdate.SafeInvoke(PlayerChampionBuildings);
        }

        private void OnUpdateProfileResponse(UpdateProfileContainer container)
        {
            // This handler is subscribed in Start and again in PlayerRegistrationFinished, and
            // stays subscribed until Stop.
            _id = container.Id;

            // Only the first reply after a nickname request or a finished registration raises
            // NewPlayer and resumes the chain; later replies only copy the fields into Player.
            if (_newPlayer)
            {
                _newPlayer = false;
                NewPlayer.SafeInvoke();
                NetworkLogic.Instance.Champions.GetPlayerChampions();
            }

            Player.Id = container.Id;
            Player.Login = container.Login;
            Player.ProfileState = container.ProfileState;
            PlayerUpdate.SafeInvoke(Player);
        }
        
        private void OnDepositResponse(GemsOperationContainer gemsOperationContainer)
        {
            NetworkLogic.Instance.Identity.GetPlayerData();
        }

        /// <summary>
        /// Any resource purchase triggers a player data refresh.
        /// </summary>
        private void OnPurchaseResourcesResponse(GemsResourcePurchaseContainer gemsResourcePurchaseContainer)
        {
            NetworkLogic.Instance.Identity.GetPlayerData();
        }

        /// <summary>
        /// Runs the action after the delay on whichever MonoBehaviour starts the coroutine; callers
        /// use GameLogic.Instance.
        /// </summary>
        private static IEnumerator WaitAndExecute(float seconds, System.Action action)
        {
            yield return new WaitForSeconds(seconds);
            action.Invoke();
        }
    }
}
