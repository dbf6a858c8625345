/*
 * Runs the player's castle screen: it turns the castle panels, music, camera and city-builder map
 * on and off, keeps the resource, builder, shield and chat widgets in step with player and
 * building data, and drives the apply and revert buttons of edit mode. Awake takes shared panels
 * from GameUI and hooks edit-mode events for the object's lifetime, while OpenScreen adds the
 * per-visit subscriptions and CloseScreen removes part of them. Applying edits totals the build
 * prices of newly placed objects, blocks when a cost exceeds storage capacity, and routes any
 * shortfall through gem payment before committing. The chat fields (_scrollView, _table,
 * _scrollChild, _messages) are only filled by OpenScreen, so submitting or receiving messages
 * relies on the screen having been opened first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using Assets.Scripts.UIControllers;
using Assets.Scripts.UIControllers.Scenarios;
using Assets.Scripts.UIScreens;
using Assets.Scripts.UIScreens.Builder.Buildings.BuildingInfo;
using Assets.Scripts.UIScreens.Builder.Buildings.Tavern;
using Assets.Scripts.UIScreens.Builder.Shop;
using Assets.Scripts.UIScreens.MapPreview;
using SollaRix.Client.Camera;
using SollaRix.Client.CityBuilder;
using SollaRix.Client.CityBuilder.Controllers;
using SollaRix.Client.CityBuilder.Controllers.Edit.Tracing;
using SollaRix.Client.Extensions;
using SollaRix.Client.Mechanics.Buildings.Builders;
using SollaRix.Client.GameMap;
using SollaRix.Client.GameMap.MapLoaders.PlayerCastle;
using SollaRix.Client.Network;
using SollaRix.Client.Network.Scenarios;
using SollaRix.Client.UIScreens.Builder;
using SollaRix.Client.UIInput;
using UnityEngine;
using SollaRix.Services.Gems;
using SollaRix.Services.Containers.Credentials;
using SollaRix.Services.Containers.Maps;
using SollaRix.Services.Containers.TowerBuildings.Catalog;
using SollaRix.Services.Containers.Chat;
using SollaRix.Services.Enums;

namespace SollaRix.Client.UI
{
    /// <summary>
    /// Awake fetches this component and logs an error if it is absent; OnPlayerDataUpdate passes
    /// every player update to it.
    /// </summary>
    [RequireComponent(typeof(EnergyUpdateComponent))]
    public sealed class PlayerCastleScreen : MonoBehaviour
    {
        /// <summary>
        /// Cap on chat entries kept in the table; once this many exist, each new message destroys
        /// the oldest one.
        /// </summary>
        private const int MaxMessagesNumber = 30;

        private RaidScreen _raidScreen;

        public PlayerСastleСontrols Controls;

        private ResourceSacksUIController _resourceSacksUIController;

        private BuildingProgressManager _buildingProgressManagerPanel;

        private ChampionTrainingProgressManager _championTrainingProgressManagerPanel;

        private ShopController _shop;

        private BuildingInfoManagerComponent _buildingInfoManager;

        private CastleUnderAttackScreen _playerCastleUnderAttack;

        /// <summary>
        /// Template entry taken as the table's first child in OpenScreen; CreateMessage clones it
        /// for every chat line, so it stays in the table alongside the clones.
        /// </summary>
        private GameObject _scrollChild;
        private GameObject _previousChild;

        private UITable _table;

        private UIScrollView _scrollView;

        private global::UIInput _messageInput;

        private SendMessageButton _sendMessageButton;

        /// <summary>
        /// Chat entries in arrival order, so Dequeue yields the oldest when the cap is reached.
        /// </summary>
        private Queue<GameObject> _messages;

        /// <summary>
        /// Latest gold amount read in ShowPlayerData, which the slider change handler compares
        /// against the previous amount to decide on the fill sound.
        /// </summary>
        private int _currentGoldAmount;
        private int _currentManaAmount;
        /// <summary>
        /// Starts at -1 so the first reading always counts as an increase but plays no sound, since
        /// the sound needs a previous value above zero.
        /// </summary>
        private int _previousGoldAmount = -1;
        private int _previousManaAmount = -1;

        /// <summary>
        /// Activities started by OpenScreen; CloseScreen stops every one in this list.
        /// </summary>
        private readonly List<IGameLogicActivity> _activities = new List<IGameLogicActivity>();

        /// <summary>
        /// Created once and reused on every opening, so CloseScreen's Remove gets the same delegate
        /// instance that OpenScreen added to the slider.
        /// </summary>
        private EventDelegate _goldChangEventDelegate;
        private EventDelegate _elixirChangEventDelegate;
        
        private bool _inboxNotificationShown;

        private EnergyUpdateComponent _energyUpdateComponent;

        [Serializable]
        public sealed class PlayerСastleСontrols
        {
            public Transform MapBackground;
            public Transform CameraSwitcher;
            public GameObject Panel;
            public TileUIController TileUIController;
            public GameObject ShopButtonGameObject;

            public UIButtonController RevertChangesButton;
            public UIButtonController ApplyChangesButton;
            public UIButtonController PlayPlayerMapButton;

            public global::UIInput ChatMessageInput;
            public UIScrollView ChatScroll;
            public SendMessageButton MessageButton;

            public UILabelController NicknameLabel;
            public UILabelController RatingLabel;
            public UILabelController LevelLabel;
            public UILabelController GoldLabel;
            public UISlider GoldSlider;
            public UILabelController OilLabel;
            public UISlider ManaSlider;
            public UILabelController CrystalsLabel;
            public UILabelController BuildersLabel;
            public UILabelController ShieldLabel;

            public MapController MapController;

            public UILabel CrystalsRequiredToApplyChangesLabel;
            public UIMaskedMessageBoxController BuyMissingCrystalsMessageBox;
            public UIMessageBoxController PlayerCastleRunMessageBox;
            public UIPayWithGemsScenario PayWithGemsScenario;
            public UIButtonController SelectPveMapButton;
            public GameObject[] DisableInEditModeGameObjects;
            public UIButtonController OpenBattleMapController;
            public TextNotificationControllerComponent TextNotification;
            public UIButtonController BuyCrystalsButtonController;
            public UIButtonController BuyBuildersButtonController;
            public UIButtonController BuyShieldButtonController;
            /// <summary>
            /// Substituted for the "%" in the upgrade-storages message when gold capacity is too
            /// low.
            /// </summary>
            public string GoldResourceName = "Gold";
            public string ManaResourceName = "Elixir";
            /// <summary>
            /// Optional composite format for the max-gold label; when empty the label shows only
            /// the number.
            /// </summary>
            public string MaxGoldFormat;
            public UILabel MaxGoldLabel;
            public string MaxElixirFormat;
            public UILabel MaxElixirLabel;
            public UIMessageBoxController UpgradeStoragesMessageBox;

            /// <summary>
            /// Default texts; MessageText carries a "%" placeholder that the apply handler replaces
            /// with the resource name, giving "Upgrade your Gold storages first!" with the default
            /// gold name.
            /// </summary>
            public UIMessageBoxSettings UpgradeStoragesMessageBoxSettings = new UIMessageBoxSettings
            {
                AcceptButtonText = "OK!",
                MessageText = "Upgrade your % storages first!",
                TitleText = "SORRY!"
            };
        }
        
        /// <summary>
        /// Reads the shared panels from GameUI and hooks the play button and edit-mode events once
        /// for this object's life; OnDestroy unhooks them.
        /// </summary>
        public void Awake()
        {
            _raidScreen = GameUI.RaidScreen;
            _buildingProgressManagerPanel = GameUI.BuildingProgressManager;
            _championTrainingProgressManagerPanel = GameUI.ChampionTrainingProgressManager;
            _shop = GameUI.ShopController;
            _buildingInfoManager = GameUI.BuildingInfoManagerComponent;
            _resourceSacksUIController = GameUI.ResourceSacksUiController;
            _playerCastleUnderAttack = GameUI.PlayerCastleUnderAttack;

            // RequireComponent normally adds this component, so the error branch only reports a
            // missing component without stopping Awake.
            _energyUpdateComponent = GetComponent<EnergyUpdateComponent>();
            if (_energyUpdateComponent == null)
            {
                Debug.LogError("Energy update component is missing");
            }

            Controls.PlayPlayerMapButton.Click += PlayPlayerMapButtonOnClick;

            EditController.Instance.Activated += EditControllerOnActivated;
            EditController.Instance.Deactivated += EditControllerOnDeactivated;
        }
        
        /// <summary>
        /// Detaches every handler this screen may have attached to singletons and buttons, so none
        /// keeps calling into a destroyed object.
        /// </summary>
        private void OnDestroy()
        {
            EditController.Instance.Activated -= EditControllerOnActivated;
            EditController.Instance.Deactivated -= EditControllerOnDeactivated;

            EditController.Instance.ValidateChanges -= ApplyChangesButtonOnValidate;

            PlayerIdentityScenario.Instance.PlayerLogin -= OnPlayerLogin;
            PlayerIdentityScenario.Instance.PlayerUpdate -= OnPlayerDataUpdate;
            PveMapsScenario.Instance.PveMapNamesAvailable -= OnPveMapNamesAvailable;
            NetworkLogic.Instance.Chat.MessageReceived -= MessageRecievedHandler;

            BuildersManager.Instance.BuildersUpdate -= OnBuildersUpdate;

            BuildingsManager.Instance.DataUpdated -= OnBuildingsDataUpdated;
            
            Controls.PlayPlayerMapButton.Click -= PlayPlayerMapButtonOnClick;
            EditController.Instance.Activated -= EditControllerOnActivated;
            EditController.Instance.Deactivated -= EditControllerOnDeactivated;
        }
        
        /// <summary>
        /// Shows the castle: sets the game screen, starts music, enables panels and the map,
        /// centres the camera, sets the apply/revert buttons to match the current edit state, fills
        /// the HUD, wires chat and shop buttons and subscribes to data events.
        /// </summary>
        public void OpenScreen()
        {
            GameLogic.Instance.GameScreen = SollaRix.Services.Screen.PlayerCastle;
            MusicManager.PlayCityBuilderMusic();
            MusicManager.PlayAmbientSound();

            Controls.Panel.SetActive(true);
            _buildingProgressManagerPanel.gameObject.SetActive(true);

            // The champion training panel may be absent, so it is only toggled when GameUI
            // supplied one.
            if (_championTrainingProgressManagerPanel != null)
            {
                _championTrainingProgressManagerPanel.gameObject.SetActive(true);
            }

            // Set here from the current flag; if names arrive later, OnPveMapNamesAvailable
            // refreshes it.
            Controls.SelectPveMapButton.Button.isEnabled = PveMapsScenario.Instance.PveMapsAvailable;

            var cityBuilder = CityBuilderController.Instance;
            cityBuilder.EditModeEnabled = true;
            cityBuilder.MapGameObject.SetActive(true);

            _resourceSacksUIController.Visible(true);

            // The grid is centred using the default player map size before the city-builder camera
            // shifts to its centre.
            CameraController.Instance.CenterCameraOverGrid(GameConst.PlayerDefaultMapSize);
            CameraController.Instance.CityBuilder.ShiftToCenter();

            // Edit mode may still be active from an earlier visit, so the buttons follow its
            // current state rather than a fixed default.
            if (EditController.Instance.Active)
            {
                ShowRevertChangesButton();
                ShowApplyChangesButton();
            }
            else
            {
                HideRevertChangesButton();
                HideApplyChangesButton();
            }
            
            ShowPlayerData();

            _messageInput = Controls.ChatMessageInput;
            var changeEventDelegate = new EventDelegate(OnSubmit);
            // Clearing first keeps exactly one submit delegate on the input however often the
            // screen is opened.
            _messageInput.onSubmit.Clear();
            _messageInput.onSubmit.Add(changeEventDelegate);
            
            _scrollView = Controls.ChatScroll;

            // Chat setup runs only when a scroll view is assigned; OnSubmit checks the same field
            // and does nothing otherwise.
            if (_scrollView != null)
            {
                // Expects the scroll view's first child to hold the UITable and that table's first
                // child to be the message template.
                _table = _scrollView.transform.GetChild(0).GetComponent<UITable>();
                _scrollChild = _table.transform.GetChild(0).gameObject;
                _scrollView.contentPivot = UIWidget.Pivot.Top;
                
                // A fresh queue on every opening.
                _messages = new Queue<GameObject>();

                _sendMessageButton = Controls.MessageButton;
                _sendMessageButton.onButtonClick += OnSubmit;
            }
            
            Controls.BuyBuildersButtonController.Click += BuyBuildersButtonControllerOnClick;
            Controls.BuyCrystalsButtonController.Click += BuyCrystalsButtonControllerOnClick;
            Controls.BuyShieldButtonController.Click += BuyShieldButtonControllerOnClick;

            if (_goldChangEventDelegate == null)
            {
                _goldChangEventDelegate = new EventDelegate(OnGoldSliderChange);
            }

            Controls.GoldSlider.onChange.Add(_goldChangEventDelegate);

            if (_elixirChangEventDelegate == null)
            {
                _elixirChangEventDelegate = new EventDelegate(OnElixirSliderChange);
            }

            Controls.ManaSlider.onChange.Add(_elixirChangEventDelegate);
            
            // Removed first, since CloseScreen keeps them: a reopened screen still has one each.
            PlayerIdentityScenario.Instance.PlayerLogin -= OnPlayerLogin;
            PlayerIdentityScenario.Instance.PlayerLogin += OnPlayerLogin;
            PlayerIdentityScenario.Instance.PlayerUpdate -= OnPlayerDataUpdate;
            PlayerIdentityScenario.Instance.PlayerUpdate += OnPlayerDataUpdate;
            // This subscription removes itself in OnPveMapNamesAvailable once the names arrive.
            PveMapsScenario.Instance.PveMapNamesAvailable += OnPveMapNamesAvailable;

            BuildersManager.Instance.BuildersUpdate += OnBuildersUpdate;

            BuildingsManager.Instance.DataUpdated += OnBuildingsDataUpdated;

            // Wraps UpdateUiControls in an activity so the shield countdown is refreshed while it
            // runs; CloseScreen stops it.
            var ui = new RelayActivity<PlayerСastleСontrols>(Controls)
                {
                    Update = UpdateUiControls
                };
            ui.StartExecution();
            _activities.Add(ui);

            // Prepares the shared inbox notification window each time the screen opens.
            GameUI.InboxNotificationWindow.Initialize();
        }

        /// <summary>
        /// Refreshes the shield label from the current player; without a player nothing changes.
        /// </summary>
        private void UpdateUiControls(PlayerСastleСontrols playerСastleСontrols)
        {
            var player = PlayerIdentityScenario.Instance.Player;
            if (player == null)
            {
                return;
            }

            if (Controls.ShieldLabel != null)
            {
                var shieldRemainsTimeStamp = player.ShieldRemains;
                // A remaining time of zero or less shows "none"; a positive span is formatted by
                // ToUIString.
                Controls.ShieldLabel.Text = shieldRemainsTimeStamp > TimeSpan.Zero
                                                ? shieldRemainsTimeStamp.ToUIString()
                                                : "none";
            }
        }

        /// <summary>
        /// Hides the castle: stops ambient sound, saves the camera, hides the map and panels, drops
        /// the builders and buildings subscriptions, detaches the slider delegates and stops all
        /// activities; the player and chat subscriptions stay attached.
        /// </summary>
        public void CloseScreen()
        {
            MusicManager.StopAmbient();
            CameraController.Instance.SaveCameraOverGrid();

            CityBuilderController.Instance.MapGameObject.SetActive(false);

            BuildersManager.Instance.BuildersUpdate -= OnBuildersUpdate;

            BuildingsManager.Instance.DataUpdated -= OnBuildingsDataUpdated;

            Controls.Panel.SetActive(false);
            _buildingProgressManagerPanel.gameObject.SetActive(false);

            if (_championTrainingProgressManagerPanel != null)
            {
                _championTrainingProgressManagerPanel.gameObject.SetActive(false);
            }

            Controls.GoldSlider.onChange.Remove(_goldChangEventDelegate);
            Controls.ManaSlider.onChange.Remove(_elixirChangEventDelegate);
            
            foreach (IGameLogicActivity activity in _activities)
            {
                activity.StopExecution();
            }
        }
        
        /// <summary>
        /// Toggles only the main panel, leaving camera, map and subscriptions untouched.
        /// </summary>
        public void SetPanelActive(bool isTrue)
        {
            Controls.Panel.SetActive(isTrue);
        }
        
        /// <summary>
        /// Plays the gold fill sound once per rise. Example: previous -1, current 500 gives no
        /// sound and previous becomes 500; a later current of 700 plays the sound and previous
        /// becomes 700. ShowPlayerData lowers previous when gold drops, so the next rise sounds
        /// again.
        /// </summary>
        private void OnGoldSliderChange()
        {
            if (_previousGoldAmount < _currentGoldAmount)
            {
                if (_previousGoldAmount > 0)
                {
                    MusicManager.PlayGoldFillSound();
                }

                _previousGoldAmount = _currentGoldAmount;
            }
        }

        /// <summary>
        /// Same rule as the gold handler, applied to mana with the elixir fill sound.
        /// </summary>
        private void OnElixirSliderChange()
        {
            if (_previousManaAmount < _currentManaAmount)
            {
                if (_previousManaAmount > 0)
                {
                    MusicManager.PlayElexirFillSound();
                }

                _previousManaAmount = _currentManaAmount;
            }
        }

        /// <summary>
        /// Hides the panel and building info and disables touch input; ShowUI restores all three.
        /// </summary>
        public void HideUI()
        {
            Controls.Panel.SetActive(false);
            _buildingInfoManager.Hide();
            TouchController.Instance.enabled = false;
        }
        
        public void ShowUI()
        {
            Controls.Panel.SetActive(true);
            _buildingInfoManager.Show();
            TouchController.Instance.enabled = true;
        }

        /// <summary>
        /// Refreshes the HUD from the current player if one exists, so it is safe to call before
        /// login.
        /// </summary>
        public void ShowPlayerData()
        {
            var player = PlayerIdentityScenario.Instance.Player;
            if (player != null)
            {
                OnPlayerDataUpdate(player);
            }
        }
        
        /// <summary>
        /// The label is shown only for a positive amount, but its text is set in every case; for 0
        /// it is hidden and reads "0".
        /// </summary>
        public void ShowCrystalsRequired(long crystals)
        {
            Controls.CrystalsRequiredToApplyChangesLabel.gameObject.SetActive(crystals > 0);
            Controls.CrystalsRequiredToApplyChangesLabel.text = crystals.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Building changes alter resource amounts and capacities, so the whole HUD is redrawn.
        /// </summary>
        private void OnBuildingsDataUpdated()
        {
            ShowPlayerData();
        }

        /// <summary>
        /// Redraws the HUD so the free/total builders label follows builder changes.
        /// </summary>
        private void OnBuildersUpdate()
        {
            ShowPlayerData();
        }

        private void OnPlayerLogin()
        {
            // On login the chat history is requested and incoming messages are routed into the
            // panel; removed first so that a login after a reconnect still leaves one handler.
            NetworkLogic.Instance.Chat.GetChatHistory();
            NetworkLogic.Instance.Chat.MessageReceived -= MessageRecievedHandler;
            NetworkLogic.Instance.Chat.MessageReceived += MessageRecievedHandler;
            
            // A fresh login closes the under-attack screen.
            _playerCastleUnderAttack.Hide();
        }

        /// <summary>
        /// Offers the raid confirmation box when a raid may start, otherwise shows the text
        /// notification. Both handlers are attached per click and removed again by
        /// PlayerCastleRunOnClosed.
        /// </summary>
        private void PlayPlayerMapButtonOnClick(UIButtonController uiButtonController)
        {
            var canPlayPlayerMap = MapPreviewScreen.CanStartRaid();

            if (canPlayPlayerMap)
            {
                Controls.PlayerCastleRunMessageBox.Closed += PlayerCastleRunOnClosed;
                Controls.PlayerCastleRunMessageBox.Accepted += PlayerCastleRunOnAccepted;
                Controls.PlayerCastleRunMessageBox.Show();
            }
            else
            {
                Controls.TextNotification.Show();
            }
        }

        /// <summary>
        /// Detaches both handlers before hiding so the box holds none of this screen's handlers
        /// once it closes.
        /// </summary>
        private void PlayerCastleRunOnClosed(UIMessageBoxController messageBox)
        {
            messageBox.Closed -= PlayerCastleRunOnClosed;
            messageBox.Accepted -= PlayerCastleRunOnAccepted;

            messageBox.Hide();
        }

        /// <summary>
        /// Reuses the close handler to unhook and hide the box, then leaves the castle via
        /// CloseScreen before opening the raid screen for the player's own map.
        /// </summary>
        private void PlayerCastleRunOnAccepted(UIMessageBoxController messageBox)
        {
            PlayerCastleRunOnClosed(messageBox);

            CloseScreen();
            _raidScreen.OpenScreenOwn();
        }

        /// <summary>
        /// One-shot handler: it unsubscribes itself and then enables the PvE button according to
        /// the current availability flag.
        /// </summary>
        private void OnPveMapNamesAvailable(MapGeneralInfoContainer[] maps)
        {
            PveMapsScenario.Instance.PveMapNamesAvailable -= OnPveMapNamesAvailable;
            Controls.SelectPveMapButton.Button.isEnabled = PveMapsScenario.Instance.PveMapsAvailable;
        }

        /// <summary>
        /// Redraws the HUD, then forwards the same player data to the energy component.
        /// </summary>
        private void OnPlayerDataUpdate(PlayerContainer playerContainer)
        {
            ShowPlayerData(playerContainer);

            _energyUpdateComponent.OnPlayerUpdate(playerContainer);
        }

        /// <summary>
        /// Showing the revert button attaches its click handler and sets EasyTouch's NGUI mode off;
        /// hiding it reverses both steps.
        /// </summary>
        private void ShowRevertChangesButton()
        {
            Controls.RevertChangesButton.gameObject.SetActive(true);
            Controls.RevertChangesButton.Click += RevertChangesButtonOnClick;

            EasyTouch.instance.enabledNGuiMode = false;
        }

        private void HideRevertChangesButton()
        {
            Controls.RevertChangesButton.gameObject.SetActive(false);
            Controls.RevertChangesButton.Click -= RevertChangesButtonOnClick;

            EasyTouch.instance.enabledNGuiMode = true;
        }

        /// <summary>
        /// Attaching to ValidateChanges lets the edit controller enable or disable the apply button
        /// through ApplyChangesButtonOnValidate while it is shown.
        /// </summary>
        private void ShowApplyChangesButton()
        {
            Controls.ApplyChangesButton.gameObject.SetActive(true);
            Controls.ApplyChangesButton.Click += ApplyChangesButtonOnClick;
            EditController.Instance.ValidateChanges += ApplyChangesButtonOnValidate;
        }

        private void HideApplyChangesButton()
        {
            Controls.ApplyChangesButton.gameObject.SetActive(false);
            Controls.ApplyChangesButton.Click -= ApplyChangesButtonOnClick;
            EditController.Instance.ValidateChanges -= ApplyChangesButtonOnValidate;
        }

        /// <summary>
        /// On entering edit mode the apply and revert buttons appear, the resource sacks hide and
        /// every object listed for hiding during editing is switched off.
        /// </summary>
        private void EditControllerOnActivated(EditController editController, GameMap.MapLoaders.PlayerCastle.MapContainer mapContainer)
        {
            ShowRevertChangesButton();
            ShowApplyChangesButton();

            if (_resourceSacksUIController != null)
            {
                _resourceSacksUIController.Visible(false);
            }
            else
            {
                Debug.LogError("_resourceSacksUIController");
            }
            
            SetActive(Controls.DisableInEditModeGameObjects, false);
        }

        /// <summary>
        /// Leaving edit mode hides both buttons; resource sacks and the hidden objects are brought
        /// back only when the sacks controller exists, otherwise an error is logged and the method
        /// returns.
        /// </summary>
        private void EditControllerOnDeactivated(EditController editController, bool b)
        {
            HideRevertChangesButton();
            HideApplyChangesButton();

            if (_resourceSacksUIController == null)
            {
                Debug.LogError("_resourceSacksUIController");
                return;
            }
            
            _resourceSacksUIController.Visible(true);
            
            SetActive(Controls.DisableInEditModeGameObjects, true);
        }

        /// <summary>
        /// Shop shortcuts: each buy button opens the matching shop section with true, where the
        /// missing-crystals path passes false.
        /// </summary>
        private void BuyShieldButtonControllerOnClick(UIButtonController uiButtonController)
        {
            _shop.OpenShieldsSection(true);
        }

        private void BuyCrystalsButtonControllerOnClick(UIButtonController uiButtonController)
        {
            _shop.OpenTreasureSection(true);
        }

        private void BuyBuildersButtonControllerOnClick(UIButtonController uiButtonController)
        {
            _shop.OpenEconomySection(true);
        }

        /// <summary>
        /// Leaves edit mode with Deactivate(true), where AcceptEditResults passes false, and closes
        /// the tile controls.
        /// </summary>
        private void RevertChangesButtonOnClick(UIButtonController uiButtonController)
        {
            EditController.Instance.Deactivate(true);
            TileUIController.Instance.Deactivate();
        }

        /// <summary>
        /// Totals build prices of placed objects, stops with a storage message if a cost exceeds
        /// capacity, turns any shortfall within capacity into gems, then either asks for gem
        /// payment or commits directly.
        /// </summary>
        private void ApplyChangesButtonOnClick(UIButtonController uiButtonController)
        {
            var referenceData = ReferenceDataScenario.Instance;
            
            long goldCost = 0;
            long manaCost = 0;
            long gemsCost = 0;

            // Only NewObject actions are priced; every other edit action adds nothing to the cost.
            foreach (EditActionBase editAction in EditController.Instance.EditActions)
            {
                if (!(editAction is NewObject))
                {
                    continue;
                }
                
                TbCatalogItemContainer catalogItem = referenceData.GetCatalogItem(editAction.TileComponent.Type);
                switch (catalogItem.BuildPriceResourceType)
                {
                    case ResourceTypes.Gold:
                        goldCost += catalogItem.BuildPrice;
                        break;

                    case ResourceTypes.Mana:
                        manaCost += catalogItem.BuildPrice;
                        break;

                    case ResourceTypes.Gems:
                        gemsCost += catalogItem.BuildPrice;
                        break;

                    default:
                        Debug.LogError("Unhandled resource type: " + catalogItem.ResourceType);
                        break;
                }
            }
            
            BuildingProcessScenario buildingProcessScenario = BuildingProcessScenario.Instance;
            
            int availableGold = buildingProcessScenario.GetResourceAmount(ResourceTypes.Gold);
            int availableMana = buildingProcessScenario.GetResourceAmount(ResourceTypes.Mana);
            int crystalsBalance = PlayerIdentityScenario.Instance.Player.Crystals;
            
            int maxGoldForUpgrade = buildingProcessScenario.GetTotalCapacity(ResourceTypes.Gold);
            int maxManaForUpgrade = buildingProcessScenario.GetTotalCapacity(ResourceTypes.Mana);
           
            // cleanup
            UIMessageBoxController upgradeStoragesMessageBox = Controls.UpgradeStoragesMessageBox;
            // The message is cleared before any storage check so text from a previous warning does
            // not carry over.
            if (upgradeStoragesMessageBox != null)
            {
                upgradeStoragesMessageBox.Message = string.Empty;
            }

            // Gold
            if (goldCost > availableGold)
            {
                if (goldCost > maxGoldForUpgrade)
                {
                    // Требует апгрейда хранилища
                    if (upgradeStoragesMessageBox != null)
                    {
                        // Attached to both Closed and Accepted; whichever fires first unhooks both
                        // in UpgradeStoragesMessageBoxClosed.
                        upgradeStoragesMessageBox.Closed += UpgradeStoragesMessageBoxClosed;
                        upgradeStoragesMessageBox.Accepted += UpgradeStoragesMessageBoxClosed;
                        upgradeStoragesMessageBox.Message = Controls.UpgradeStoragesMessageBoxSettings.MessageText.Replace("%", Controls.GoldResourceName);
                        upgradeStoragesMessageBox.Show();
                    }
                    else
                    {
                        Debug.LogError("Upgrade storages message box reference missing");
                    }

                    return;
                }

                // Будет так как хватает макс
                gemsCost += GemsResourcesMath.ConvertResourcesToGems(goldCost - availableGold, referenceData.GemsResourcesPriceLevels);
            }

            // Mana
            if (manaCost > availableMana)
            {
                if (manaCost > maxManaForUpgrade)
                {
                    // Требует апгрейда хранилища
                    if (upgradeStoragesMessageBox != null)
                    {
                        upgradeStoragesMessageBox.Closed += UpgradeStoragesMessageBoxClosed;
                        upgradeStoragesMessageBox.Accepted += UpgradeStoragesMessageBoxClosed;
                        upgradeStoragesMessageBox.Message += Controls.UpgradeStoragesMessageBoxSettings.MessageText.Replace("%", Controls.ManaResourceName);
                        upgradeStoragesMessageBox.Show();
                    }
                    else
                    {
                        Debug.LogError("Upgrade storages message box reference missing");
                    }

                    return;
                }

                // Будет так как хватает макс
                gemsCost += GemsResourcesMath.ConvertResourcesToGems(manaCost - availableMana, referenceData.GemsResourcesPriceLevels);
            }

            // Any gem total, from gem-priced objects or converted shortfalls, goes through the
            // payment scenario, which receives the total cast to int; only a zero total commits at
            // once.
            if (gemsCost > 0)
            {
                UIPayWithGemsScenario payWithGemsScenario = Controls.PayWithGemsScenario;
                if (payWithGemsScenario == null)
                {
                    Debug.LogError("PayWithGemsScenario reference missing!", this);
                    return;
                }

                // Handlers are attached for this one payment; both the accept and decline handlers
                // detach both again.
                payWithGemsScenario.Accept += PayWithGemsScenarioOnAccept;
                payWithGemsScenario.Decline += ScenarioOnDecline;
                payWithGemsScenario.StartScenario((int) gemsCost);
            }
            else
            {
                AcceptEditResults();
            }
        }

        /// <summary>
        /// Declining only detaches the handlers; edit mode stays active with its changes pending.
        /// </summary>
        private void ScenarioOnDecline(UIPayWithGemsScenario uiPayWithGemsScenario)
        {
            uiPayWithGemsScenario.Accept -= PayWithGemsScenarioOnAccept;
            uiPayWithGemsScenario.Decline -= ScenarioOnDecline;
        }

        /// <summary>
        /// Commits the edits: marks missing resources for replenishment, ends edit mode, closes the
        /// tile controls and redraws the HUD.
        /// </summary>
        private void AcceptEditResults()
        {
            BuildingProcessScenario.Instance.ReplenishMissingResources = true;

            EditController.Instance.Deactivate(false);
            TileUIController.Instance.Deactivate();
            ShowPlayerData();
        }

        private void PayWithGemsScenarioOnAccept(UIPayWithGemsScenario uiPayWithGemsScenario)
        {
            uiPayWithGemsScenario.Accept -= PayWithGemsScenarioOnAccept;
            uiPayWithGemsScenario.Decline -= ScenarioOnDecline;
            
            AcceptEditResults();
        }

        /// <summary>
        /// Detaches both missing-crystals handlers and hides the box; the accepted handler runs
        /// this first, then opens the treasure section.
        /// </summary>
        private void BuyMissingCrystalsMessageBoxOnClosed(UIMessageBoxController messageBox)
        {
            messageBox.Accepted -= BuyMissingCrystalsMessageBoxOnAccepted;
            messageBox.Closed -= BuyMissingCrystalsMessageBoxOnClosed;

            messageBox.Hide();
        }

        private void BuyMissingCrystalsMessageBoxOnAccepted(UIMessageBoxController uiMessageBoxController)
        {
            BuyMissingCrystalsMessageBoxOnClosed(uiMessageBoxController);

            _shop.OpenTreasureSection(false);
        }
        
        /// <summary>
        /// Called by the edit controller with whether the current edits may be applied.
        /// </summary>
        private void ApplyChangesButtonOnValidate(bool isEnabled)
        {
            Controls.ApplyChangesButton.GetComponent<UIButton>().isEnabled = isEnabled;
        }

        /// <summary>
        /// Fills every HUD label and slider from the player and the building scenario; gold and
        /// mana amounts are stored so the slider handlers can detect rises.
        /// </summary>
        private void ShowPlayerData(PlayerContainer player)
        {
            var buildingProcessScenario = BuildingProcessScenario.Instance;

            Controls.NicknameLabel.Text = player.Login;
            Controls.LevelLabel.Text = player.CurrentLevel.ToString(CultureInfo.InvariantCulture);
            Controls.RatingLabel.Text = player.Rating.ToString(CultureInfo.InvariantCulture);
            Controls.CrystalsLabel.Text = player.Crystals.ToString(CultureInfo.InvariantCulture);
            
            _currentGoldAmount = buildingProcessScenario.GetResourceAmount(ResourceTypes.Gold);
            // A drop lowers the previous amount to the new one, so a later increase from that
            // level is heard.
            if (_previousGoldAmount > _currentGoldAmount)
            {
                _previousGoldAmount = _currentGoldAmount;
            }

            Controls.GoldLabel.Text = _currentGoldAmount.ToString(CultureInfo.InvariantCulture);
            int maxGold = buildingProcessScenario.GetTotalCapacity(ResourceTypes.Gold);
            // With a format such as "Max: {0}" and capacity 5000 the label reads "Max: 5000"; an
            // empty format shows "5000".
            Controls.MaxGoldLabel.text = string.IsNullOrEmpty(Controls.MaxGoldFormat)
                ? maxGold.ToString(CultureInfo.InvariantCulture)
                : string.Format(Controls.MaxGoldFormat, maxGold);
            Controls.GoldSlider.value = buildingProcessScenario.GetResourceFillRate(ResourceTypes.Gold);
            
            _currentManaAmount = buildingProcessScenario.GetResourceAmount(ResourceTypes.Mana);
            if (_previousManaAmount > _currentManaAmount)
            {
                _previousManaAmount = _currentManaAmount;
            }

            Controls.OilLabel.Text = _currentManaAmount.ToString(CultureInfo.InvariantCulture);
            int maxMana = buildingProcessScenario.GetTotalCapacity(ResourceTypes.Mana);
            Controls.ManaSlider.value = buildingProcessScenario.GetResourceFillRate(ResourceTypes.Mana);
            Controls.MaxElixirLabel.text = string.IsNullOrEmpty(Controls.MaxElixirFormat) ? maxMana.ToString(CultureInfo.InvariantCulture) : string.Format(Controls.MaxElixirFormat, maxMana);

            // Shows free over total builders, for example "2/5".
            Controls.BuildersLabel.Text = string.Format("{0}/{1}", BuildersManager.Instance.FreeBuildersCount, BuildersManager.Instance.TotalBuildersCount);
        }

        /// <summary>
        /// Sends the typed chat line: strips NGUI symbols, ignores empty text, adds the player's
        /// own entry locally, clears and deselects the input, then sends the text over the network.
        /// </summary>
        public void OnSubmit()
        {
            if (_scrollView != null)
            {
                var text = NGUIText.StripSymbols(_messageInput.value);
                if (string.IsNullOrEmpty(text))
                {
                    return;
                }
                
                CreateMessage(PlayerIdentityScenario.Instance.Player.Login, text, true);
                int childCount = _table.transform.childCount;
                // The new entry is the table's last child, so this picks the entry before it; the
                // table is repositioned and the scroll reset only when that entry's nickname label
                // is visible.
                Transform last = _table.transform.GetChild(childCount - 2);
                if (last.GetComponent<ChatMessageController>().Nickname.isVisible)
                {
                    _table.Reposition();
                    _scrollView.ResetPosition();
                }
                
                _messageInput.value = string.Empty;
                _messageInput.isSelected = false;
                NetworkLogic.Instance.Chat.SendMessage(text);
            }
        }

        /// <summary>
        /// Clones the template, enforces the message cap, fills nickname and text, enlarges the
        /// click colliders by the table paddings and attaches the entry to the table.
        /// </summary>
        private void CreateMessage(string nickname, string text, bool isPlayerMessage)
        {
            // The clone is made before the cap check, so the table briefly holds the new entry
            // while the oldest is destroyed.
            var message = (GameObject)Instantiate(_scrollChild);
            
            if (_messages.Count == MaxMessagesNumber)
            {
                var lastMessage = _messages.Dequeue();
                Destroy(lastMessage);
            }

            _messages.Enqueue(message);
                
            message.SetActive(true);
            var chatMessageController = message.GetComponent<ChatMessageController>();
            chatMessageController.Nickname.text = nickname;
            // The player's own nickname is coloured green and its button disabled; nicknames of
            // other players keep their button active.
            if (isPlayerMessage)
            {
                chatMessageController.Nickname.GetComponent<UIButton>().enabled = false;
                chatMessageController.Nickname.color = Color.green;
            }
            
            chatMessageController.Nickname.ResizeCollider();

            // Growing the size by 2p and moving the centre down by p keeps the top edge and
            // extends the bottom by 2p; with p = 4 the nickname collider reaches 8 units lower.
            Vector2 childPadding = _scrollChild.GetComponent<UITable>().padding;
            chatMessageController.Nickname.GetComponent<BoxCollider>().size += new Vector3(0, 2 * childPadding.y, 0);
            chatMessageController.Nickname.GetComponent<BoxCollider>().center -= new Vector3(0, childPadding.y, 0);
            
            chatMessageController.Message.text = text;
            chatMessageController.Message.ResizeCollider();
            
            Vector2 tablePadding = _table.padding;
            // Same approach for the text: with table padding 2 and child padding 4, size grows by
            // 8 and the centre drops by 4, so the top stays and the bottom reaches 8 lower.
            chatMessageController.Message.GetComponent<BoxCollider>().size += new Vector3(0, 2*tablePadding.y + childPadding.y, 0);
            chatMessageController.Message.GetComponent<BoxCollider>().center -= new Vector3(0, tablePadding.y + childPadding.y/2, 0);

            message.transform.parent = _table.transform;
            message.transform.localPosition = Vector3.zero;
            message.transform.localScale = Vector3.one;
            
            // The entry's own table is flagged at once, while the outer table is flagged by the
            // coroutine at the end of the current frame.
            message.GetComponent<UITable>().repositionNow = true;
            GameLogic.Instance.AddCoroutine(RepositionTable());
        }
        
        /// <summary>
        /// Waits for the end of the frame before asking the outer table to reposition, so the
        /// layout runs after this frame's changes.
        /// </summary>
        private IEnumerator RepositionTable()
        {
            yield return new WaitForEndOfFrame();
            _table.repositionNow = true;
        }

        /// <summary>
        /// Incoming lines are added as entries of other players; unlike OnSubmit, the table and
        /// scroll are reset on every received message.
        /// </summary>
        private void MessageRecievedHandler(ChatMessageContainer messageContainer)
        {
            CreateMessage(messageContainer.PlayerNickname, messageContainer.ChatMessage, false);
            _table.repositionNow = true;
            _scrollView.ResetPosition();
        }

        /// <summary>
        /// Switches each listed object; a null array, an empty array or null entries are skipped.
        /// </summary>
        private static void SetActive(GameObject[] gameObjects, bool isActive)
        {
            if (gameObjects != null && gameObjects.Length > 0)
            {
                for (int i = 0, objectsCount = gameObjects.Length; i < objectsCount; i++)
                {
                    GameObject gameObject = gameObjects[i];
                    if (gameObject != null)
                    {
                        gameObject.SetActive(isActive);
                    }
                }
            }
        }

        /// <summary>
        /// Used for both Closed and Accepted, so either button hides the box and detaches both
        /// subscriptions.
        /// </summary>
        private void UpgradeStoragesMessageBoxClosed(UIMessageBoxController messageBoxController)
        {
            messageBoxController.Hide();
            messageBoxController.Accepted -= UpgradeStoragesMessageBoxClosed;
            messageBoxController.Closed -= UpgradeStoragesMessageBoxClosed;
        }
    }
}
