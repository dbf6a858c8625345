/*
 * Shows a preview of an opponent's map before a raid, either a PvP player map or a PvE map, and
 * sends the player on to the raid, to another opponent or back to the battle map. An Open method
 * loads the map into the shared city builder and positions the camera. It then starts a coroutine
 * on GameLogic that refreshes resource production, fills the matching view with loot, resource and
 * champion data, and subscribes to that view's buttons. CloseScreen undoes this: it hides the map
 * and both views and removes every view and button handler that the Open and Show methods added,
 * so each Open should be paired with one CloseScreen. Asking for the next PvP opponent costs gold,
 * and a shortfall can be paid in crystals through a chain of message boxes.
 */
using System;
using System.Collections;
using System.Globalization;
using Assets.Scripts.UIControllers;
using SollaRix;
using SollaRix.Client.CityBuilder;
using SollaRix.Client.Network.Scenarios;
using SollaRix.Client.GameMap;
using SollaRix.Client.Camera;
using SollaRix.Client.Mechanics;
using SollaRix.Client.Mechanics.Raid;
using SollaRix.Client.Mechanics.Buildings.Resources.Production;
using SollaRix.Client.Mechanics.Buildings.Taverns;
using SollaRix.Client.UI;
using SollaRix.Services;
using SollaRix.Services.Algorithms.Rating;
using SollaRix.Services.Containers.Credentials;
using SollaRix.Services.Containers.Raid.Maps;
using SollaRix.Services.Gems;
using UnityEngine;
using SollaRix.Client.Network;
using SollaRix.Services.Enums;

namespace Assets.Scripts.UIScreens.MapPreview
{
    /// <summary>
    /// The component is required because Start fetches it and every Open and CloseScreen call shows
    /// or hides the energy display through it.
    /// </summary>
    [RequireComponent(typeof(EnergyUpdateComponent))]
    public sealed class MapPreviewScreen : MonoBehaviour
    {
        /// <summary>
        /// Inspector-assigned references. The two message boxes are null-checked before use; Panel,
        /// both views and the back button are used without checks.
        /// </summary>
        [Serializable]
        public sealed class MapPreviewControls
        {
            public GameObject Panel;
            public PveView PveView;
            public PvpView PvpView;
            public UIButtonController PlayMapButtonController;
            public UIButtonController BackToLevelSelectController;
            public UIMaskedMessageBoxController GoldMissingMessageBox;
            public UIMessageBoxController CrystalsMissingMessageBox;
        }

        public MapPreviewControls Controls;

        /// <summary>
        /// Cached in Awake so the raid click handlers can hand the current map container to the
        /// raid screen.
        /// </summary>
        private RaidScreen _raidScreen;

        /// <summary>
        /// Holds the opened map's PlayerId for PvP or its MapId for PvE.
        /// </summary>
        private int _playerId;
        /// <summary>
        /// Each Open method sets only its own container and leaves the other at any earlier value,
        /// so ShowPvpData and ShowPveData each read only their own field.
        /// </summary>
        private PlayerRaidMapContainer _pvpContainer;
        private PveRaidMapContainer _pveContainer;

        private EnergyUpdateComponent _energyUpdateComponent;

        private void Awake()
        {
            _raidScreen = GameUI.RaidScreen;
        }

        /// <summary>
        /// Resolves the energy component and subscribes to player updates on the singleton.
        /// OnDestroy removes that subscription so the singleton stops calling this screen once it
        /// is destroyed.
        /// </summary>
        private void Start()
        {
            _energyUpdateComponent = GetComponent<EnergyUpdateComponent>();
            if (_energyUpdateComponent == null)
                Debug.LogError("Energy update component is missing");

            PlayerIdentityScenario.Instance.PlayerUpdate += OnPlayerUpdate;
        }

        private void OnDestroy()
        {
            PlayerIdentityScenario.Instance.PlayerUpdate -= OnPlayerUpdate;
        }

        /// <summary>
        /// Forwards player data to the energy display whenever this object is alive, not only while
        /// the preview is open.
        /// </summary>
        private void OnPlayerUpdate(PlayerContainer playerContainer)
        {
            _energyUpdateComponent.OnPlayerUpdate(playerContainer);
        }

        /// <summary>
        /// Prepares the city builder and camera, loads the opponent's map, then defers filling the
        /// PvP view until the coroutine has refreshed production.
        /// </summary>
        public void OpenScreenPvp(PlayerRaidMapContainer mapContainer)
        {
            _playerId = mapContainer.PlayerId;
            _pvpContainer = mapContainer;

            // The city builder is switched to a non-player, non-editable state before the preview
            // map is loaded into it.
            CityBuilderController.Instance.IsPlayerMap = false;
            CityBuilderController.Instance.EditModeEnabled = false;
            CityBuilderController.Instance.MapGameObject.SetActive(true);

            MapManager.Instance.LoadPreviewMap(mapContainer);
            // The camera is restored over the grid here and saved again in CloseScreen, so its
            // position over the grid carries over from one preview to the next.
            CameraController.Instance.RestoreCameraOverGrid();

			CameraController.Instance.CityBuilder.ShiftToCenter();
            // PvP previews set 2 and PvE previews set 1; the value is in place before the delayed
            // coroutine refreshes resource production.
            ResourceProductionManager.DispenceResourceDevider = 2;

			// ShowPvpData runs only after the coroutine's frame waits and production refresh.
			// Running the coroutine on GameLogic ties its lifetime to that object rather than to
			// this screen.
			GameLogic.Instance.StartCoroutine(InitializeMapDelayed(ShowPvpData));
            // Each Open adds this handler once and CloseScreen removes it once, so opens and
            // closes must alternate.
            Controls.BackToLevelSelectController.Click += BackToLevelSelectControllerOnClick;
            Controls.Panel.SetActive(true);
            _energyUpdateComponent.Show(true);
        }

        /// <summary>
        /// Same sequence as OpenScreenPvp, but it stores the MapId, uses 1 instead of 2 and fills
        /// the PvE view.
        /// </summary>
        public void OpenScreenPve(PveRaidMapContainer mapContainer)
        {
            _playerId = mapContainer.MapId;
            _pveContainer = mapContainer;

            CityBuilderController.Instance.IsPlayerMap = false;
            CityBuilderController.Instance.EditModeEnabled = false;
            CityBuilderController.Instance.MapGameObject.SetActive(true);

            MapManager.Instance.LoadPreviewMap(mapContainer);
            CameraController.Instance.RestoreCameraOverGrid();

			CameraController.Instance.CityBuilder.ShiftToCenter();
            ResourceProductionManager.DispenceResourceDevider = 1;

			GameLogic.Instance.StartCoroutine(InitializeMapDelayed(ShowPveData));
            Controls.Panel.SetActive(true);
            Controls.BackToLevelSelectController.Click += BackToLevelSelectControllerOnClick;
            _energyUpdateComponent.Show(true);
        }

        public void SetPanelActive(bool isTrue)
        {
            Controls.Panel.SetActive(isTrue);
        }

        /// <summary>
        /// Fills the PvE view after the production refresh and subscribes to its Raid and Back
        /// events.
        /// </summary>
        private void ShowPveData()
        {
            BuildingProcessScenario buildingActor = BuildingProcessScenario.Instance;
            PveRaidMapContainer mapContainer = _pveContainer;

            PveView pveView = Controls.PveView;
            pveView.gameObject.SetActive(true);
            pveView.MapName = mapContainer.MapName;
            // PvE loot is computed with arguments 1f and false, while PvP loot uses 0.5f and true.
            pveView.MapGold = RaidController.CalculateAvailableLoot(ResourceTypes.Gold, 1f, false);
            pveView.MapMana = RaidController.CalculateAvailableLoot(ResourceTypes.Mana, 1f, false);
            pveView.PlayerGoldCapacity = buildingActor.GetTotalCapacity(ResourceTypes.Gold);
            pveView.PlayerManaCapacity = buildingActor.GetTotalCapacity(ResourceTypes.Mana);
            pveView.PlayerGoldAmount = buildingActor.GetResourceAmount(ResourceTypes.Gold);
            pveView.PlayerManaAmount = buildingActor.GetResourceAmount(ResourceTypes.Mana);
            pveView.PlayerGemsAmount = PlayerIdentityScenario.Instance.Player.Crystals;

            // Slot i shows champion type i, or an empty string when fewer types are prepared, and
            // stays active only if i is below TavernsCount. For example, with 3 slots, 2 prepared
            // types and 3 taverns, slots 0 and 1 get portraits and slot 2 stays active with an
            // empty type; with 2 taverns, slot 2 is hidden.
            string[] championTypes = TavernsManager.Instance.GetPreparedChampionTypes();
            int availableChampions = TavernsManager.Instance.TavernsCount;
            for (int i = 0, iMax = pveView.ChampionIconControllers.Length; i < iMax; i++)
            {
                string championType = string.Empty;
                if (i < championTypes.Length)
                {
                    championType = championTypes[i];
                }
                ChampionIconController championIconController = pveView.ChampionIconControllers[i];
                if (championIconController != null)
                {
                    championIconController.ShowPortrait(championType);
                    championIconController.gameObject.SetActive(i < availableChampions);
                }
            }

            // Removed again in CloseScreen.
            pveView.BackClick += OnBackClick;
            pveView.RaidClick += PveOnRaidClick;
        }

        /// <summary>
        /// Fills the PvP view with the opponent's login, level, loot and rating changes, the
        /// player's resources and the next-opponent price, then subscribes to Back, Raid and Next.
        /// </summary>
        private void ShowPvpData()
        {
            PlayerContainer player = PlayerIdentityScenario.Instance.Player;
            BuildingProcessScenario buildingActor = BuildingProcessScenario.Instance;
            PlayerRaidMapContainer mapContainer = _pvpContainer;
            RatingFactors ratingFactors = ReferenceDataScenario.Instance.RatingFactors;
            // The lookup price depends on the player's town hall level; PvpOnNextClick charges the
            // same price in gold.
            int nextOpponentPrice = ReferenceDataScenario.Instance.GetOpponentLookupPrice((BuildingProcessScenario.Instance.TownHallLevel));

            PvpView pvpView = Controls.PvpView;
            pvpView.gameObject.SetActive(true);
            pvpView.MapName = mapContainer.PlayerLogin;
            pvpView.MapGold = RaidController.CalculateAvailableLoot(ResourceTypes.Gold, 0.5f, true);
            pvpView.MapMana = RaidController.CalculateAvailableLoot(ResourceTypes.Mana, 0.5f, true);
            pvpView.MapLevel = mapContainer.PlayerLevel;
            // Gain and loss are both computed from the attacker's rating, the opponent's rating
            // and the reference rating factors.
            pvpView.MapRatingGain = RatingMath.AttackingPlayerAchievedRating(player.Rating, mapContainer.PlayerRating, 3, ratingFactors);
            pvpView.MapRatingLoss = RatingMath.AttackingPlayerLostRating(player.Rating, mapContainer.PlayerRating, ratingFactors);
            int goldAmount = buildingActor.GetResourceAmount(ResourceTypes.Gold);
            pvpView.PlayerGoldCapacity = buildingActor.GetTotalCapacity(ResourceTypes.Gold);
            pvpView.PlayerManaCapacity = buildingActor.GetTotalCapacity(ResourceTypes.Mana);
            pvpView.PlayerGoldAmount = goldAmount;
            pvpView.PlayerManaAmount = buildingActor.GetResourceAmount(ResourceTypes.Mana);
            pvpView.PlayerGemsAmount = PlayerIdentityScenario.Instance.Player.Crystals;

            pvpView.NextOpponentPrice = nextOpponentPrice;
            // The price turns the available color when gold covers it. For example, gold 800
            // against price 500 is available, and gold 320 against 500 is not.
            pvpView.NextOpponentPriceLabel.color = goldAmount >= nextOpponentPrice ? pvpView.PriceAvailableColor : pvpView.PriceUnavailableColor;

            string[] championTypes = TavernsManager.Instance.GetPreparedChampionTypes();
            int availableChampions = TavernsManager.Instance.TavernsCount;
            for (int i = 0, iMax = pvpView.ChampionIconControllers.Length; i < iMax; i++)
            {
                string championType = string.Empty;
                if (i < championTypes.Length)
                {
                    championType = championTypes[i];
                }
                ChampionIconController championIconController = pvpView.ChampionIconControllers[i];
                if (championIconController != null)
                {
                    championIconController.ShowPortrait(championType);
                    championIconController.gameObject.SetActive(i < availableChampions);
                }
            }

            pvpView.BackClick += OnBackClick;
            pvpView.RaidClick += PvpOnRaidClick;
            // Only the PvP view has NextClick; CloseScreen and ShowNextOpponent both remove it.
            pvpView.NextClick += PvpOnNextClick;
        }

        /// <summary>
        /// Opens the raid only when CanStartRaid allows it; otherwise the click does nothing and
        /// the preview stays open.
        /// </summary>
        private void PveOnRaidClick(PveView pveView)
        {
            if (CanStartRaid())
            {
                _raidScreen.OpenScreenPve(_pveContainer);
                CloseScreen();
            }
        }

        /// <summary>
        /// Typed on PveView because RaidClick is declared on the base view as
        /// Action&lt;PveView&gt;; the sender is not used.
        /// </summary>
        private void PvpOnRaidClick(PveView pveView)
        {
			if(CanStartRaid())
			{
				_raidScreen.OpenScreenPvp(_pvpContainer);
				CloseScreen();
			}
        }

        /// <summary>
        /// Charges the lookup price in gold when the player can pay, or else offers to cover the
        /// shortfall in crystals.
        /// </summary>
        private void PvpOnNextClick(PvpView pvpView)
        {
            int nextOpponentPrice = ReferenceDataScenario.Instance.GetOpponentLookupPrice(BuildingProcessScenario.Instance.TownHallLevel);
            BuildingProcessScenario buildingActor = BuildingProcessScenario.Instance;
            int goldAmount = buildingActor.GetResourceAmount(ResourceTypes.Gold);

            // When gold covers the price, it is discarded and the download screen takes over
            // without replenishing resources.
            if (goldAmount >= nextOpponentPrice)
            {
                BuildingProcessScenario.Instance.DiscardResources(ResourceTypes.Gold, nextOpponentPrice);
                ShowNextOpponent(false);

                PveView pveView = Controls.PveView;
                pveView.PlayerGoldAmount = goldAmount;
                pveView.PlayerManaAmount = buildingActor.GetResourceAmount(ResourceTypes.Mana);
                pveView.PlayerGemsAmount = buildingActor.GetResourceAmount(ResourceTypes.Gems);
            }
            else if (Controls.GoldMissingMessageBox == null)
            {
                Debug.LogError("GoldMissingMessageBox reference missing");
            }
            else
            {
                // Example: price 500 with 320 gold gives 180 missing gold. GemsResourcesMath
                // converts that amount with the reference price levels, and the result is shown on
                // the accept button.
                long missingGold = nextOpponentPrice - goldAmount;
                long gemsConvertedPrice = GemsResourcesMath.ConvertResourcesToGems(missingGold, ReferenceDataScenario.Instance.GemsResourcesPriceLevels);

                UIMaskedMessageBoxController goldMissingMessageBox = Controls.GoldMissingMessageBox;
                // Replaces %QUANTITY in the box text with the missing gold amount.
                goldMissingMessageBox.SetMessageMaskValue("%QUANTITY", missingGold);
                goldMissingMessageBox.AcceptButtonController.Text = gemsConvertedPrice.ToString(CultureInfo.InvariantCulture);
                // Both handlers are detached in GoldMissingMessageBoxOnClosed, so each showing of
                // the box adds them once.
                goldMissingMessageBox.Accepted += GoldMissingMessageBoxOnAccepted;
                goldMissingMessageBox.Closed += GoldMissingMessageBoxOnClosed;
                goldMissingMessageBox.Show();
            }
        }

        /// <summary>
        /// Recomputes the price and shortfall from current data, using player.Gold rather than the
        /// building scenario's gold amount.
        /// </summary>
        private void GoldMissingMessageBoxOnAccepted(UIMessageBoxController uiMessageBoxController)
        {
            PlayerContainer player = PlayerIdentityScenario.Instance.Player;
            int nextOpponentPrice = ReferenceDataScenario.Instance.GetOpponentLookupPrice(BuildingProcessScenario.Instance.TownHallLevel);
            long missingGold = nextOpponentPrice - player.Gold;
            long gemsConvertedPrice = GemsResourcesMath.ConvertResourcesToGems(missingGold, ReferenceDataScenario.Instance.GemsResourcesPriceLevels);

            // When crystals cover the converted price, the gold price is discarded, crystals are
            // reduced, and the next opponent is requested with replenishMissingResources set to
            // true. Otherwise the crystals-missing box is shown.
            if (player.Crystals >= gemsConvertedPrice)
            {
                BuildingProcessScenario.Instance.DiscardResources(ResourceTypes.Gold, nextOpponentPrice);
                // The long gem price is cast to int before it is subtracted from Crystals.
                player.Crystals -= (int)gemsConvertedPrice;
                ShowNextOpponent(true);
            }
            else if (Controls.CrystalsMissingMessageBox == null)
            {
                Debug.LogError("CrystalsMissingMessageBox reference missing");
                return;
            }
            else
            {
                UIMessageBoxController crystalsMissingMessageBox = Controls.CrystalsMissingMessageBox;
                crystalsMissingMessageBox.Accepted += CrystalsMissingMessageBoxOnAccepted;
                crystalsMissingMessageBox.Closed += CrystalsMissingMessageBoxOnClosed;
                crystalsMissingMessageBox.Show();
            }

            // Detaches and hides the gold box after either outcome above; the missing-reference
            // branch returns before reaching this.
            GoldMissingMessageBoxOnClosed(uiMessageBoxController);
        }

        /// <summary>
        /// Opens the shop's treasure section, then detaches and hides the crystals box.
        /// </summary>
        private void CrystalsMissingMessageBoxOnAccepted(UIMessageBoxController uiMessageBoxController)
        {
            GameUI.ShopController.OpenTreasureSection(false);
            CrystalsMissingMessageBoxOnClosed(uiMessageBoxController);
        }

        /// <summary>
        /// Shared by the accept path and the close event, so the handlers are removed whichever way
        /// the box ends.
        /// </summary>
        private void CrystalsMissingMessageBoxOnClosed(UIMessageBoxController messageBox)
        {
            messageBox.Accepted -= CrystalsMissingMessageBoxOnAccepted;
            messageBox.Closed -= CrystalsMissingMessageBoxOnClosed;
            messageBox.Hide();
        }

        void GoldMissingMessageBoxOnClosed(UIMessageBoxController messageBox)
        {
            messageBox.Accepted -= GoldMissingMessageBoxOnAccepted;
            messageBox.Closed -= GoldMissingMessageBoxOnClosed;
            messageBox.Hide();
        }

        /// <summary>
        /// Detaches this screen from the PvP view's buttons before handing over to the map download
        /// screen, so clicks stop reaching it meanwhile. The panel and views themselves are left as
        /// they are.
        /// </summary>
        private void ShowNextOpponent(bool replenishMissingResources = false)
        {
            Controls.PvpView.BackClick -= OnBackClick;
            Controls.PvpView.RaidClick -= PvpOnRaidClick;
            Controls.PvpView.NextClick -= PvpOnNextClick;

            GameUI.MapDownloadScreen.ShowScreenPvp(replenishMissingResources);
        }

        /// <summary>
        /// Both views' back buttons lead here. Unlike the level-select button, this path also
        /// unlocks the elected opponent before returning to the battle map.
        /// </summary>
        private void OnBackClick(PveView pveView)
        {
            // Both back paths turn off fog before leaving.
            RenderSettings.fog = false;

            NetworkLogic.Instance.OpponentElection.UnlockOpponent();
            GameUI.BattleMapScreen.OpenScreeen();
            CloseScreen();
        }

        private void BackToLevelSelectControllerOnClick(UIButtonController uiButtonController)
        {
            RenderSettings.fog = false;

            GameUI.BattleMapScreen.OpenScreeen();
            CloseScreen();
        }

		/// <summary>
		/// True only when the current game screen is PlayerCastle and at least one prepared
		/// champion type exists; a null or empty array gives false.
		/// </summary>
		public static bool CanStartRaid()
		{
            if (GameLogic.Instance.GameScreen == SollaRix.Services.Screen.PlayerCastle)
            {
                string[] championTypes = TavernsManager.Instance.GetPreparedChampionTypes();
                return championTypes != null && championTypes.Length > 0;
            }

			return false;
    	}

        /// <summary>
        /// Reverses the Open and Show methods: it saves the camera, hides the map, removes the view
        /// and button handlers, and hides the panel and energy display.
        /// </summary>
        public void CloseScreen()
        {
            CameraController.Instance.SaveCameraOverGrid();
            CityBuilderController.Instance.MapGameObject.SetActive(false);

            Controls.BackToLevelSelectController.Click -= BackToLevelSelectControllerOnClick;

            Controls.PvpView.gameObject.SetActive(false);
            Controls.PvpView.BackClick -= OnBackClick;
            Controls.PvpView.RaidClick -= PvpOnRaidClick;
            Controls.PvpView.NextClick -= PvpOnNextClick;

            Controls.PveView.gameObject.SetActive(false);
            Controls.PveView.BackClick -= OnBackClick;
            Controls.PveView.RaidClick -= PveOnRaidClick;

            Controls.Panel.SetActive(false);
            _energyUpdateComponent.Show(false);
        }

        /// <summary>
        /// Refreshes resource production for the loaded map a short time after opening, then runs
        /// the optional callback.
        /// </summary>
        private static IEnumerator InitializeMapDelayed(Action action = null)
        {
            // Waits one frame and then until the end of the following frame before touching
            // production state.
            yield return null;
            yield return new WaitForEndOfFrame();

            ResourceProductionManager.Instance.LoadActualState();
            // Engages cells of the player's castle map container from PlayerMapLoader, not the
            // preview container passed to LoadPreviewMap.
            ResourceProductionManager.Instance.EngageCells(
                SollaRix.Client.GameMap.MapLoaders.PlayerCastle.PlayerMapLoader.Instance.MapContainer, true, true, 1);
            ResourceProductionManager.Instance.Discharge();

            // With a null action, only the production refresh runs.
            if (action != null)
                action();
        }
    }
}
