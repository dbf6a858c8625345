/*
 * Holds the scene's single GameUI root and exposes its screens and managers through static
 * properties that read fields linked in the editor. Awake registers the first instance and lets
 * the raid screen and city editor share one TouchManager. It also routes both raid finish and raid
 * abort to RaidComplete and subscribes to the castle-under-attack event, while any later instance
 * only logs a warning. Start waits one frame before asking GameLogic to start the game UI. The
 * remaining methods switch between the castle, map preview, battle map, raid and editor screens,
 * drive a modal backdrop with one click callback, and record whether any UI was activated in the
 * current frame.
 */
namespace SollaRix.Client.UI {
    using System;
    using System.Collections;
    using Assets.Scripts.UIControllers;
    using Assets.Scripts.UIScreens;
    using Assets.Scripts.UIScreens.BattleMap;
    using Assets.Scripts.UIScreens.Builder.Shop;
    using Assets.Scripts.UIScreens.MapPreview;
    using Client.CityBuilder;
    using Mechanics.Buildings.Taverns;
    using Network.Scenarios;
    using Runner;
    using Services.Containers.Raid;
    using SollaRix.Client.Camera;
    using SollaRix.Extensions;
    using SollaRix.Services;
    using UI;
    using UnityEngine;
    using Analytics;
    using Assets.Scripts.UIScreens.Builder.Buildings.BuildingInfo;
    using Assets.Scripts.UIScreens.Info;
    using SollaRix.UIScreens.Builder.Notifications;
    using SollaRix.UIScreens.Inbox.Notification;
    using SollaRix.UIScreens.LostServerConnection;
    using SollaRix.UIScreens.Replay;
    using SollaRix.UIScreens.ReplayEnd;


    public sealed class GameUI : MonoBehaviour {

        /// <summary>
        /// Set by the first GameUI to run Awake, and nothing in this class clears it. Every static
        /// accessor below reads through it, so each one throws until that Awake has run.
        /// </summary>
        public static GameUI Instance { get; private set; }

        /// <summary>
        /// Each accessor returns the field of Instance, which is null when its editor link was left
        /// empty.
        /// </summary>
        public static UICamera Camera {
            get { return Instance._camera; }
        }

        public static MapController MapController {
            get { return Instance._mapController; }
        }

        public static CloudsController CloudsController {
            get { return Instance._cloudsController; }
        }

        /// <summary>
        /// This is the only screen here that GameUI creates itself instead of taking it from an
        /// editor link.
        /// </summary>
        public static MapDownloadScreen MapDownloadScreen {
            get { return Instance._mapDownload; }
        }

        public static CastleUnderAttackScreen PlayerCastleUnderAttack {
            get { return Instance._playerCastleUnderAttack; }
        }

        public static BuildingInfoManagerComponent BuildingInfoManagerComponent {
            get { return Instance._buildingInfoManagerComponent; }
        }

        public static ChampionTrainingProgressManager ChampionTrainingProgressManager {
            get { return Instance._championTrainingProgressManager; }
        }

        public static BuildingProgressManager BuildingProgressManager {
            get { return Instance._buildingProgressManager; }
        }

        public static ResourceSacksUIController ResourceSacksUiController {
            get { return Instance._resourceSacksUiController; }
        }

        public static MapPreviewScreen MapPreviewScreen {
            get { return Instance._mapPreview; }
        }

        public static RaidScreen RaidScreen {
            get { return Instance._raidScreen; }
        }

        public static ShopController ShopController {
            get { return Instance._shopController; }
        }

        public static PlayerCastleScreen PlayerCastle {
            get { return Instance._playerСastle; }
        }

        public static VictoryDefeatPanelController VictoryDefeatPanelController {
            get { return Instance._victoryDefeatPanel; }
        }

        public static CityEditor CityEditor {
            get { return Instance._cityEditor; }
        }

        public static ReplayScreenController ReplayScreen {
            get { return Instance._replayScreen; }
        }

        public static ReplayEndScreenController ReplayEndScreen {
            get { return Instance._replayEndScreen; }
        }

        public static InboxNotificationPanelController InboxNotificationWindow {
            get { return Instance._inboxNotificationWindow; }
        }

        public static InfoWindowsController InfoWindow {
            get { return Instance._infoWindowsController; }
        }

        public static UINotificationsManager NotificationsManager {
            get { return Instance._notificationsManager; }
        }

        public static BattleMapController BattleMapScreen {
            get { return Instance._battleMapScreen; }
        }

        public static LostServerConnectionScreenController LostServerConnectionScreen {
            get { return Instance._lostServerConnectionScreen; }
        }

        #region Editor Links

        [SerializeField]
        private UICamera _camera;

        [SerializeField]
        private RaidScreen _raidScreen;

        [SerializeField]
        private VictoryDefeatPanelController _victoryDefeatPanel;

        /// <summary>
        /// Used only in Awake, where it is initialized and moved to this object's layer; no static
        /// accessor exposes it.
        /// </summary>
        [SerializeField]
        private Assets.Scripts.UIScreens.RegistrationScreen _registration;

        [SerializeField]
        private CityEditor _cityEditor;

        [SerializeField]
        private MapPreviewScreen _mapPreview;

        [SerializeField]
        private ShopController _shopController;

        [SerializeField]
        private PlayerCastleScreen _playerСastle;

        [SerializeField]
        private ResourceSacksUIController _resourceSacksUiController;

        [SerializeField]
        private BuildingProgressManager _buildingProgressManager;

        [SerializeField]
        private ChampionTrainingProgressManager _championTrainingProgressManager;

        [SerializeField]
        private BuildingInfoManagerComponent _buildingInfoManagerComponent;

        [SerializeField]
        private CastleUnderAttackScreen _playerCastleUnderAttack;

        [SerializeField]
        private CloudsController _cloudsController;

        [SerializeField]
        private MapController _mapController;

        [SerializeField]
        private ReplayScreenController _replayScreen;

        [SerializeField]
        private InfoWindowsController _infoWindowsController;

        [SerializeField]
        private ReplayEndScreenController _replayEndScreen;

        [SerializeField]
        private InboxNotificationPanelController _inboxNotificationWindow;

        /// <summary>
        /// Backdrop for blocking dialogs. It may be left unset: enabling then logs an error and
        /// disabling does nothing.
        /// </summary>
        [SerializeField]
        private UIWindowBackgroundController windowBackgroundController;

        [SerializeField]
        private UINotificationsManager _notificationsManager;

        [SerializeField]
        private BattleMapController _battleMapScreen;

        [SerializeField]
        private LostServerConnectionScreenController _lostServerConnectionScreen;

        #endregion

        #region Fields

        /// <summary>
        /// Awake hands this one instance to both the raid screen and the city editor, so the two
        /// share the same touch state.
        /// </summary>
        private readonly TouchManager _touchManager = new TouchManager();
        private readonly MapDownloadScreen _mapDownload = new MapDownloadScreen();

        #endregion

        #region Unity

        private void Awake() {
            // A second GameUI leaves Instance pointing at the first and skips all the wiring
            // below, including the event subscription.
            if (Instance != null) {
                Debug.LogWarning("object was created earlier");
                return;
            }

            Instance = this;

            // Finishing and aborting a raid both lead to RaidComplete.
            if (_raidScreen != null) {
                _raidScreen.TouchManager = _touchManager;
                _raidScreen.RaidFinished = RaidComplete;
                _raidScreen.RaidAbort = RaidComplete;
            }

            if (_registration != null) {
                _registration.Init();
            }

            if (_cityEditor != null) {
                _cityEditor.PlaySelectedMap = PlaySelectedMap;
                _cityEditor.TouchManager = _touchManager;
            }

            // The registration, lost-connection and under-attack screens are put on the same layer
            // as this object.
            if (_registration != null) {
                _registration.gameObject.SetLayer(gameObject.layer);
            }

            if (_lostServerConnectionScreen != null) {
                _lostServerConnectionScreen.gameObject.SetLayer(gameObject.layer);
            }

            if (_playerCastleUnderAttack != null) {
                _playerCastleUnderAttack.gameObject.SetLayer(gameObject.layer);
            }

            // This class never unsubscribes, so the handler stays attached for as long as the
            // scenario keeps it.
            PlayerIdentityScenario.Instance.PlayerCastleUnderAttack += OnPlayerCastleUnderAttack;
        }

        /// <summary>
        /// Fog is turned off at once. The yield delays StartGameUI by one frame.
        /// </summary>
        private IEnumerator Start() {
            RenderSettings.fog = false;
            yield return null;
            GameLogic.Instance.GameStartBehaviour.StartGameUI();
        }

        /// <summary>
        /// Runs the per-frame callback when one is set; RaidComplete clears it.
        /// </summary>
        private void Update() {
            if (_updateAction != null) {
                _updateAction();
            }
        }

        #endregion

        #region WindowBackground

        [Obsolete]
        public void EnableWindowBackground(Action backgroundClickAction) {
            if (windowBackgroundController == null) {
                Debug.LogError("No window background controller for blocking dialogs");
                return;
            }

            if (_backgroundClickAction != null) {
                Debug.LogWarning("Background click action will be overwritten!");
            }

            _backgroundClickAction = backgroundClickAction;
            windowBackgroundController.Show();
            // Removed first so that two enables without a disable still leave one handler.
            windowBackgroundController.Click -= OnWindowBackgroundClick;
            windowBackgroundController.Click += OnWindowBackgroundClick;
        }

        [Obsolete]
        public void DisableWindowBackground() {
            if (windowBackgroundController == null) {
                return;
            }
            // Removes the handler and clears the callback, so backdrop clicks do nothing until the
            // next enable.
            windowBackgroundController.Click -= OnWindowBackgroundClick;
            windowBackgroundController.Hide();

            _backgroundClickAction = null;
        }

        [Obsolete]
        private void OnWindowBackgroundClick(UIWindowBackgroundController background) {
            if (_backgroundClickAction != null) {
                _backgroundClickAction();
            }
        }

        [Obsolete("Если используется - вынести из GameUI")]
        [Serializable]
        public sealed class ToggleControl {
            public UISprite Active;
            public UISprite Passive;

            public bool Checked {
                get { return _checked; }
                set {
                    _checked = value;
                    if (Active != null) {
                        Active.gameObject.SetActive(_checked);
                    }
                    if (Passive != null) {
                        Passive.gameObject.SetActive(!_checked);
                    }
                }
            }

            /// <summary>
            /// Starts as false, but the sprites are not touched until Checked is first set.
            /// </summary>
            private bool _checked;
        }

        #endregion

        #region PlayerCastleUnderAttack

        [Obsolete]
        private void OnPlayerCastleUnderAttack(TimeSpan timeRemains) {
            PlayerCastleUnderAttack.Show(timeRemains);
        }

        #endregion

        #region PlayerCastleButtons

        [Obsolete]
        public void OpenPlayerCastlePanel() {
            _playerСastle.OpenScreen();
        }

        [Obsolete]
        public void ClosePlayerCastlePanel() {
            _playerСastle.CloseScreen();
        }

        [Obsolete]
        public void LevelSelectButtonClick() {
            if (MapPreviewScreen.CanStartRaid()) {
                _playerСastle.CloseScreen();
                BattleMapScreen.OpenScreeen();
            } else {
                _playerСastle.Controls.TextNotification.Show();
            }
        }

        [Obsolete]
        public void BackToPlayerCastleButtonClick() {
            CloudsController.ShowClouds();
            CloudsController.CloudsShown = () => {
                CloudsController.CloudsShown = null;
                MusicManager.Play();
                _mapPreview.CloseScreen();
                _playerСastle.OpenScreen();
                VictoryDefeatPanelController.gameObject.SetActive(false);
                CityBuilderController.Instance.LoadPlayerMap();
                CloudsController.HideClouds(3);
            };
        }



        [Obsolete]
        public void BackToLevelSelectButtonClick() {
            _raidScreen.CloseScreen();
            if (_backFromRaid != null) {
                _backFromRaid();
            }
        }

        [Obsolete]
        public void BackToEditorFromRaid() {
            _cityEditor.OpenScreen();
            CameraController.Instance.RestoreCameraOverGrid();
            CameraController.Instance.CityBuilder.ShiftToCenter();
        }

        [Obsolete]
        private void BackToPlayerCastleFromRaid() {
            _playerСastle.OpenScreen();
        }

        [Obsolete]
        public void RaidComplete(TotalRaidContainer totalRaid) {
            _updateAction = null;
        }

        [Obsolete]
        private void PlaySelectedMap() {
            if (GameLogic.Instance.GameScreen == SollaRix.Services.Screen.LevelsSelect) {
                int preparedChars = TavernsManager.Instance.GetPreparedCharactersCount();
                if (preparedChars <= 0) {
                    return;
                }
            }

            _raidScreen.RaidFinished = RaidComplete;
            _raidScreen.RaidAbort = RaidComplete;

            _raidScreen.OpenScreenOwn();
        }

        [Obsolete]
        public void GoBackToPlayerCastle() {
            _playerСastle.SetPanelActive(true);
            _playerСastle.ShowUI();
        }

        #endregion



        #region UIActivation
        /// <summary>
        /// Frame number of the last OnUIActivated call.
        /// </summary>
        private static int _frames;

        [Obsolete]
        public static bool AnyUIActivated {
            get { return _frames == Time.frameCount; }
        }

        [Obsolete]
        public static void OnUIActivated() {
            _frames = Time.frameCount;
        }
        #endregion

        #region Unused

#pragma warning disable
        [Obsolete]
        private Action _updateAction;

        [Obsolete]
        private Action _backFromRaid;

        /// <summary>
        /// Backdrop click callback, set by EnableWindowBackground and cleared by
        /// DisableWindowBackground.
        /// </summary>
        [Obsolete]
        private Action _backgroundClickAction;
#pragma warning restore
        #endregion
    }
}
