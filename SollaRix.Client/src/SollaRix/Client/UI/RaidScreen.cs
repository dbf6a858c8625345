/*
 * Drives the raid HUD: health bars, gold, mana and energy readouts, rating, the champion palette
 * and the End Raid button. The PvP, PvE and own-raid entry points cover the screen with clouds.
 * Once the clouds are shown they call PrepareScreen, start the raid through RaidController, fill
 * the info panel and hide the clouds again. The tutorial entry point skips the clouds and wires a
 * smaller set of hooks itself. Each entry point stores in RaidCompleteHandler what should follow
 * the raid. On completion the screen closes, unhooks what it attached to RaidController and
 * CharacterManager, then runs that handler and RaidFinished.
 */
using System;
using Assets.Scripts.UIControllers;
using SollaRix.Client.Character;
using SollaRix.Client.Character.InputHandling;
using SollaRix.Client.CityBuilder;
using SollaRix.Client.Extensions;
using SollaRix.Client.GameMap;
using SollaRix.Client.Mechanics.Raid;
using SollaRix.Client.Mechanics.Raid.Champions;
using SollaRix.Client.UI.Runner;
using SollaRix.Client.UIScreens.Raid;
using SollaRix.Services.Containers.Raid;
using SollaRix.Services.Containers.Raid.Maps;
using SollaRix.Services.Enums.Raid;
using UnityEngine;

namespace SollaRix.Client.UI
{
    public class RaidScreen : MonoBehaviour
    {
        /// <summary>
        /// Inspector-assigned widgets; the same object is the state passed to the RelayActivity
        /// that refreshes the readouts.
        /// </summary>
        [Serializable]
        public sealed class RaidСontrols
        {
            public UISlider HealthBar;
            public HealthBarController HealthBarController;
            public GameObject Panel;
            public ChampionsPalleteController ChampionsPallete;
            public RaidStarsController RaidStars;
            public UILabel GoldLabel;
            public UILabel ManaLabel;
            public UIButtonController EndRaidButton;
            public UILabel RatingLabel;
            public UIWidget RatingContainer;
            public UILabel NicknameLabel;
            public UIWidget RaidInfoPanel;
            public UILabel EnergyLabel;
            public UISlider EnergyBar;
            public Color NormalRaidTimeColor = Color.white;
            public Color LowRaidTimeColor = Color.red;
        }

        public RaidСontrols Controls;
        /// <summary>
        /// Not assigned in this class, yet PrepareScreen, OpenScreenTutorial and CloseScreen all
        /// call it, so it has to be set before any of them run.
        /// </summary>
        internal TouchManager TouchManager;

        /// <summary>
        /// Raised after the mode-specific RaidCompleteHandler, when the screen has already closed.
        /// </summary>
        public Action<TotalRaidContainer> RaidFinished;
        public Action<TotalRaidContainer> RaidAbort;

        /// <summary>
        /// RaidController.Instance seen through its champion interface; the palette handlers switch
        /// champions and fire ultimates through it.
        /// </summary>
        private IRaidChampionsController _raidChampionsController
        {
            get { return RaidController.Instance; }
        }

        /// <summary>
        /// The current RelayActivity that refreshes gold, mana and energy. StartActivities replaces
        /// it and StopActivities stops it.
        /// </summary>
        private IGameLogicActivity _activityUpdate;

        private int _timerValue;
        private float _timerStart;
        /// <summary>
        /// Chosen by the open method: OnDefRaidComplete for PvP, own and tutorial raids,
        /// OnPveRaidComplete for PvE, and OnEditorRaidComplete in the editor. CloseScreen leaves it
        /// intact, so OnRaidComplete can still call it after closing.
        /// </summary>
        private Action<TotalRaidContainer> RaidCompleteHandler;
        private ChampionsPalleteItemController itemWating;
        private PlayerRaidMapContainer _pvpContainer;
        private PveRaidMapContainer _pveContainer;

        /// <summary>
        /// Setup waits for the clouds. The lambda is assigned to CloudsShown, not added, so it
        /// replaces any earlier handler, and it reads the container from _pvpContainer. Only this
        /// path listens to StarsAmountChanged, which CloseScreen removes again.
        /// </summary>
        public void OpenScreenPvp(PlayerRaidMapContainer pvpContainer)
        {
            _pvpContainer = pvpContainer;
            RaidCompleteHandler = OnDefRaidComplete;
            GameUI.CloudsController.ShowClouds();
            GameUI.CloudsController.CloudsShown = () =>
                                                  {
                                                      PrepareScreen();

                                                      RaidController.Instance.StartPvpRaid(_pvpContainer.PlayerId, _pvpContainer);
                                                      RaidController.Instance.StarsAmountChanged += OnStarsAmountChanged;

                                                      Controls.RaidInfoPanel.gameObject.SetActive(true);
                                                      Controls.NicknameLabel.gameObject.SetActive(true);
                                                      Controls.NicknameLabel.text = _pvpContainer.PlayerLogin;

                                                      Controls.RatingContainer.gameObject.SetActive(true);
                                                      // Filled once here; OnStarsAmountChanged and
                                                      // OnStartRun refresh it later.
                                                      Controls.RatingLabel.text = RaidController.Instance.ObtainedRating.ToString();

                                                      Debug.LogWarning(string.Format("Start pvp raid: {0} id: {1}", _pvpContainer.PlayerLogin, _pvpContainer.PlayerId));
                                                      GameUI.CloudsController.HideClouds(3);
                                                  };
        }

        /// <summary>
        /// Same cloud-gated flow as PvP, except that the nickname label shows the map name and the
        /// rating container is hidden. Stars are not tracked on this path.
        /// </summary>
        public void OpenScreenPve(PveRaidMapContainer pveContainer)
        {
            _pveContainer = pveContainer;
            RaidCompleteHandler = OnPveRaidComplete;

            GameUI.CloudsController.ShowClouds();
            GameUI.CloudsController.CloudsShown = () =>
                                                  {
                                                      PrepareScreen();

                                                      RaidController.Instance.StartPveRaid(_pveContainer.MapId, _pveContainer.MapName);

                                                      Controls.RaidInfoPanel.gameObject.SetActive(true);
                                                      Controls.NicknameLabel.gameObject.SetActive(true);
                                                      Controls.NicknameLabel.text = pveContainer.MapName;

                                                      Controls.RatingContainer.gameObject.SetActive(false);

                                                      GameUI.CloudsController.HideClouds(3);
                                                  };
        }

        /// <summary>
        /// Own raids start without a container and hide the whole info panel.
        /// </summary>
        public void OpenScreenOwn()
        {
            RaidCompleteHandler = OnDefRaidComplete;

            GameUI.CloudsController.ShowClouds();
            GameUI.CloudsController.CloudsShown = () =>
                                                  {
                                                      PrepareScreen();

                                                      Controls.RaidInfoPanel.gameObject.SetActive(false);

                                                      RaidController.Instance.StartOwnRaid();

                                                      GameUI.CloudsController.HideClouds(3);
                                                  };
        }

        /// <summary>
        /// Sets up without clouds and without PrepareScreen. The panel stays hidden. The End Raid
        /// button, UpdateHealthBar, NextCharacterSelection and the palette are not hooked, and
        /// IsRaidPaused is left as it is. TutorialOnStartRun is added before OnStartRun, so the
        /// health bars get their one-time reset on the first run.
        /// </summary>
        public void OpenScreenTutorial()
        {
            RaidCompleteHandler = OnDefRaidComplete;
            // Stops any activity left from an earlier raid before StartActivities replaces the
            // field.
            StopActivities();
            GameUI.MapPreviewScreen.CloseScreen();
            MusicManager.PlayRaidMusic();

            KeyboardManager.Instance.OpenScreenRaid();
            TouchManager.OpenScreenRaid();

            Controls.Panel.SetActive(false);
            Controls.NicknameLabel.text = MapManager.Instance.Map.Name;

            CharacterManager.Instance.HealthUpdate = HealthBarChange;
            CharacterManager.Instance.HealthBarStartInvincibility = HealthBarStartInvincibility;
            CharacterManager.Instance.HealthBarStopInvincibility = HealthBarStopInvincibility;

            CharacterManager.Instance.OnStartRun += TutorialOnStartRun;

            RaidController.Instance.RaidComplete += OnRaidComplete;
            RaidController.Instance.RaidStartedEvent += Controls.RaidStars.Initialize;
            CharacterManager.Instance.OnStartRun += OnStartRun;
            StartActivities();
        }

        /// <summary>
        /// Conditional on UNITY_EDITOR: without that symbol the compiler drops every call to this
        /// method, so outside the editor RaidCompleteHandler is never set to OnEditorRaidComplete.
        /// </summary>
        [System.Diagnostics.Conditional("UNITY_EDITOR")]
        public void OpenScreenEditor() 
        {
            RaidCompleteHandler = OnEditorRaidComplete;
            // No raid is started here, unlike the other open paths.
            PrepareScreen();
        }

        /// <summary>
        /// Reverses PrepareScreen and the open paths. It can run twice for one raid: OnRaidComplete
        /// calls it, and GoToPlayerCastle calls it again once its clouds are shown.
        /// </summary>
        public void CloseScreen()
        {
            Controls.Panel.SetActive(false);
            Controls.EndRaidButton.Click -= EndRaidButtonOnClick;
            RaidController.Instance.StarsAmountChanged -= OnStarsAmountChanged;
            TouchManager.CloseScreenRaid();
            KeyboardManager.Instance.CloseScreenRaid();
            ClearEvents();
            StopActivities();
        }

        /// <summary>
        /// Negative values are raised to 0 before reaching the slider, so -0.3 shows as 0. Values
        /// above the slider's range pass unchanged.
        /// </summary>
        public void HealthBarChange(float value)
        {
            if (value < 0)
                value = 0;

            Controls.HealthBar.value = value;
        }

        /// <summary>
        /// Integer counterpart fed to HealthBarController. PrepareScreen assigns it to
        /// CharacterManager.UpdateHealthBar, and OnStartRun calls it directly; -5 becomes 0.
        /// </summary>
        public void HealthBarUpdate(int value)
        {
            if (value < 0)
                value = 0;

            Controls.HealthBarController.UpdateHealth(value);
        }

        public void HealthBarReset()
        {
            Controls.HealthBarController.Reset();
        }

        public void HealthBarStartInvincibility()
        {
            Controls.HealthBarController.StartInvincibility();
        }

        public void HealthBarStopInvincibility()
        {
            Controls.HealthBarController.StopInvincibility();
        }

        /// <summary>
        /// Unity calls this on destruction; it unhooks the singletons so they stop calling into
        /// this screen.
        /// </summary>
        void OnDestroy()
        {
            ClearEvents();
        }

        /// <summary>
        /// Undoes the hooks from PrepareScreen and OpenScreenTutorial. The four CharacterManager
        /// health callbacks are assigned rather than added, so setting them to null is how they are
        /// released.
        /// </summary>
        private void ClearEvents()
        {
            RaidController.Instance.RaidComplete -= OnRaidComplete;
            RaidController.Instance.NextCharacterSelection -= OnNextCharacterSelection;
            RaidController.Instance.RaidStartedEvent -= Controls.RaidStars.Initialize;
            Controls.ChampionsPallete.SelectedItemChanged -= ChampionsPalleteOnSelectedItemChanged;
            Controls.ChampionsPallete.SelectedItemPressed -= ChampionsPalettePressedUltimate;

            CharacterManager.Instance.OnStartRun -= OnStartRun;

            CharacterManager.Instance.HealthUpdate = null;
            CharacterManager.Instance.UpdateHealthBar = null;
            CharacterManager.Instance.HealthBarStartInvincibility = null;
            CharacterManager.Instance.HealthBarStopInvincibility = null;

        }

        /// <summary>
        /// One-shot tutorial handler: shows and resets the health bars on the first run, then
        /// removes itself from OnStartRun.
        /// </summary>
        private void TutorialOnStartRun(CharacterManager characterManager)
        {
            HealthBarReset();
            Controls.HealthBar.gameObject.SetActive(true);
            Controls.HealthBarController.gameObject.SetActive(true);
            CharacterManager.Instance.OnStartRun -= TutorialOnStartRun;
        }

        /// <summary>
        /// Shared setup for every cloud-gated path and the editor path. StopActivities comes first
        /// so the old activity is stopped before StartActivities overwrites the field. Handlers are
        /// added on every call, and CloseScreen with ClearEvents removes them. The method ends with
        /// the raid paused, so the first OnStartRun takes its paused branch and calls
        /// UseSelectedChampion(true).
        /// </summary>
        public void PrepareScreen()
        {
            StopActivities();
            MusicManager.PlayRaidMusic();
            KeyboardManager.Instance.OpenScreenRaid();
            TouchManager.OpenScreenRaid();

            Controls.Panel.SetActive(true);

            Controls.EndRaidButton.Click += EndRaidButtonOnClick;

            HealthBarReset();

            CharacterManager.Instance.HealthUpdate = HealthBarChange;
            CharacterManager.Instance.UpdateHealthBar = HealthBarUpdate;
            CharacterManager.Instance.HealthBarStartInvincibility = HealthBarStartInvincibility;
            CharacterManager.Instance.HealthBarStopInvincibility = HealthBarStopInvincibility;

            RaidController.Instance.RaidComplete += OnRaidComplete;
            RaidController.Instance.NextCharacterSelection += OnNextCharacterSelection;
            RaidController.Instance.RaidStartedEvent += Controls.RaidStars.Initialize;
            StartActivities();
            CharacterManager.Instance.OnStartRun += OnStartRun;

            var pallete = Controls.ChampionsPallete;
            pallete.SelectedItemChanged += ChampionsPalleteOnSelectedItemChanged;
            pallete.SelectedItemPressed += ChampionsPalettePressedUltimate;

            RaidController.Instance.IsRaidPaused = true;
        }

        /// <summary>
        /// Only signals an interrupt through RaidCommandsMarshall; nothing on the screen changes
        /// here.
        /// </summary>
        private void EndRaidButtonOnClick(UIButtonController uiButtonController)
        {
            RaidController.Instance.RaidCommandsMarshall.SetInterruptRaid();
        }

        private void StopActivities()
        {
            // StopExecution is an extension that does nothing while _activityUpdate is still null,
            // that is, when nothing has started an activity yet.
            _activityUpdate.StopExecution();
        }

        /// <summary>
        /// A fresh RelayActivity each time, carrying Controls as the state handed to
        /// UpdateUiControls.
        /// </summary>
        private void StartActivities()
        {
            _activityUpdate = new RelayActivity<RaidСontrols>(Controls) { Update = UpdateUiControls };
            _activityUpdate.StartExecution();
        }

        /// <summary>
        /// Refresh step of the activity; each widget that is not assigned is skipped.
        /// </summary>
        void UpdateUiControls(RaidСontrols controls)
        {
            if (controls == null)
                return;

            RaidController controller = RaidController.Instance;

            if (controls.GoldLabel != null)
            {
                controls.GoldLabel.text = controller.GoldCollected.ToUIString();
            }

            if (controls.ManaLabel != null)
            {
                controls.ManaLabel.text = controller.ManaCollected.ToUIString();
            }

            if(controls.EnergyLabel != null)
            {
                // Shows the time until energy runs out: Energy 120 at EnergyBurnSpeed 2 gives 60
                // seconds, formatted by ToTimeStringFromSeconds. A burn speed of zero or less
                // shows "never" and avoids dividing by it.
                controls.EnergyLabel.text = controller.EnergyBurnSpeed > 0 ?  (controller.Energy / controller.EnergyBurnSpeed).ToTimeStringFromSeconds(): "never";
            }

            if(controls.EnergyBar != null)
            {
                controls.EnergyBar.value = controller.Energy / controller.MaxEnergy;
            }
        }

        /// <summary>
        /// When NextCharacterSelection fires, hides both health bars, shows the palette with its
        /// background, and pauses the raid so the following OnStartRun calls
        /// UseSelectedChampion(true).
        /// </summary>
        void OnNextCharacterSelection(RaidChampionDescription desc)
        {
            Controls.HealthBar.gameObject.SetActive(false);
            Controls.HealthBarController.gameObject.SetActive(false);

            Controls.ChampionsPallete.gameObject.SetActive(true);
            Controls.ChampionsPallete.SetBackgroundActive(true);

            RaidController.Instance.IsRaidPaused = true;
        }

        private void ChampionsPalleteOnSelectedItemChanged(string selected)
        {
            _raidChampionsController.TryChangeChampion(selected);
        }

        private void ChampionsPalettePressedUltimate(string selected)
        {
            _raidChampionsController.TryStartUltimateOfCurrentChampion(selected);
        }

        /// <summary>
        /// Runs at each run start. A paused raid, paused by PrepareScreen or
        /// OnNextCharacterSelection, calls UseSelectedChampion(true). Otherwise it calls
        /// UseSelectedChampion(false) and ContinuePreviousControllers. Either way the raid is
        /// unpaused afterwards.
        /// </summary>
        void OnStartRun(CharacterManager characterManager)
        {
            CharacterManager.Instance.ActiveInputHandlingPolicy = InputHandlingPolicy.Default;
            // The champion's controls fall back to their default when a trap's change of them ends.
            CharacterManager.Character.ControlsManager.DefaultInputHandlingPolicy = InputHandlingPolicy.Default;

            if (!RaidController.Instance.IsRaidPaused)
            {
                RaidController.Instance.UseSelectedChampion(false);
                RaidController.Instance.ContinuePreviousControllers();
            }
            else
            {
                RaidController.Instance.UseSelectedChampion(true);
            }

            Controls.RatingLabel.text = RaidController.Instance.ObtainedRating.ToString();

            RaidController.Instance.IsRaidPaused = false;

            // HealthManager gets this champion's item count and per-item health before the bar is
            // reset below.
            HealthManager.Instance.HealthItemsNumber = CharacterManager.Character.Settings.HealthBarItemsNumber;
            HealthManager.Instance.ItemHealthAmount = CharacterManager.Character.Settings.HealthBarItemHealth;

            // The controller is switched off for the reset and back on afterwards, while the plain
            // slider stays hidden.
            Controls.HealthBarController.gameObject.SetActive(false);
            HealthBarReset();
            Controls.HealthBar.gameObject.SetActive(false);
            Controls.HealthBarController.gameObject.SetActive(true);

            Controls.ChampionsPallete.SetBackgroundActive(false);

            // Fills the freshly reset bar with the character's current health.
            if (CharacterManager.Character != null)
            {
                HealthBarUpdate(CharacterManager.Character.CurrHealth);
            }
        }

        /// <summary>
        /// The star count argument is not displayed; the label is refreshed from ObtainedRating
        /// instead.
        /// </summary>
        private void OnStarsAmountChanged(int stars)
        {
            Controls.RatingLabel.text = RaidController.Instance.ObtainedRating.ToString();
        }

        /// <summary>
        /// CloseScreen runs first, so the completion handlers run with the HUD already torn down
        /// and RaidComplete no longer hooked.
        /// </summary>
        private void OnRaidComplete(TotalRaidContainer totalRaidContainer)
        {
            CloseScreen();
            RaidCompleteHandler.SafeInvoke(totalRaidContainer);
            RaidFinished.SafeInvoke(totalRaidContainer);
        }

        void OnEditorRaidComplete(TotalRaidContainer totalRaidContainer)
        {
            GameUI.CityEditor.ReOpenScreen();
        }

        /// <summary>
        /// When RaidStarted is false, the victory/defeat panel is skipped and the player is sent
        /// back to the castle.
        /// </summary>
        void OnPveRaidComplete(TotalRaidContainer totalRaidContainer)
        {
            if (RaidController.Instance.RaidStarted)
                GameUI.VictoryDefeatPanelController.RaidComplete(totalRaidContainer, true, false);
            else
                GoToPlayerCastle();
        }

        /// <summary>
        /// Like the PvE handler, but the second argument is false for tutorial raids and the third
        /// is true.
        /// </summary>
        void OnDefRaidComplete(TotalRaidContainer totalRaidContainer)
        {
            if (RaidController.Instance.RaidStarted)
                GameUI.VictoryDefeatPanelController.RaidComplete(totalRaidContainer, RaidController.Instance.RaidClass != RaidClass.Tutorial, true);
            else
                GoToPlayerCastle();
        }

        /// <summary>
        /// CloudsShown is cleared inside the handler so it runs once. CloseScreen runs again here,
        /// after OnRaidComplete has already closed the screen.
        /// </summary>
        private void GoToPlayerCastle()
        {
            GameUI.CloudsController.ShowClouds();
            GameUI.CloudsController.CloudsShown = () =>
                                                  {
                                                      GameUI.CloudsController.CloudsShown = null;
                                                      CloseScreen();
                                                      MusicManager.Play();
                                                      GameUI.PlayerCastle.OpenScreen();
                                                      CityBuilderController.Instance.LoadPlayerMap();
                                                      GameUI.CloudsController.HideClouds(3);
                                                  };
        }
    }
}
