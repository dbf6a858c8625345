/*
 * Runs the context menu for any tile whose catalog entry is a tavern, and picks a boosted or a
 * normal menu depending on whether BoostManager holds a boost record for the tile. Handle shows
 * one of the two Controller.Tavern controllers, attaches click handlers and fills labels from the
 * catalog entry. Cancel hides both controllers and detaches the same handlers, so each Handle must
 * be followed by Cancel before the next one, or handlers get attached twice. While the boosted
 * menu is shown, a relay activity keeps the remaining boost time current. Boost and upgrade clicks
 * go through shared confirmation boxes, and their handlers remove themselves on accept or close so
 * no stale subscriber stays on a box.
 */
using System.Globalization;
using Assets.Scripts.UIControllers;
using Assets.Scripts.UIScreens.Builder.ContextUI.SubControllers;
using UnityEngine;
using SollaRix.Client;
using SollaRix.Client.CityBuilder;
using SollaRix.Client.Extensions;
using SollaRix.Client.GameMap;
using SollaRix.Client.Mechanics.Buildings.Boost;
using SollaRix.Client.Mechanics.Buildings.Taverns;
using SollaRix.Client.Network.Scenarios;
using SollaRix.Client.UI.ContextUI.Handlers;
using static SollaRix.Client.UI.GameUI;
using SollaRix.Services.Containers.Boost;
using SollaRix.Services.Containers.Champions;
using SollaRix.Services.Containers.Credentials;
using SollaRix.Services.Containers.TowerBuildings.Catalog;
using SollaRix.Services.Enums.TowerBuildings;

namespace Assets.Scripts.UIScreens.Builder.ContextUI.Handlers.Buildings
{
    public sealed class TavernFreeUILogic : ContextUILogic
    {
        /// <summary>
        /// The relay activity that refreshes the boost countdown while the boosted menu is open.
        /// Handle replaces it and Cancel stops it and sets it to null.
        /// </summary>
        private IGameLogicActivity _currentActivity;

        /// <summary>
        /// The catalog entry is looked up by the tile's Type. A tile with no entry logs an error
        /// and is declined, so it never reaches Handle; otherwise only the tavern building type is
        /// accepted.
        /// </summary>
        public override bool CanHandle(TileComponent tileComponent)
        {
            var cid = tileComponent.Type;
            var catalogItem = ReferenceDataScenario.Instance.GetCatalogItem(cid);
            if (catalogItem == null)
            {
                Debug.LogError("CatalogItem not found for " + tileComponent.Type, tileComponent);
                return false;
            }

            return catalogItem.TowerBuildingType == TbTypes.Tavern;
        }

        /// <summary>
        /// Handles UiLogic
        /// </summary>
        public override void Handle()
        {
            // The catalog entry is read again here because the normal menu takes its boost price
            // and time from it. A missing entry logs an error and returns before either menu is
            // activated.
            TbCatalogItemContainer catalogItem = ReferenceDataScenario.Instance.GetCatalogItem(TileComponent.Type);
            if (catalogItem == null)
            {
                Debug.LogError("CatalogItem not found for " + TileComponent.Type, TileComponent);
                return;
            }

            // Whether the tile counts as boosted depends only on the BoostManager record. The
            // BoostProcessScenario info below can still be null, and then the remaining-time label
            // is set to empty.
            var boost = BoostManager.Instance.GetAvatar(TileComponent.Id);
            if (boost != null)
            {
                // Show boost
                var boostInfo = BoostProcessScenario.Instance.GetBoostInfo((int) TileComponent.Id);

                var contextUI = Controller.Tavern.BoostedContextUI;
                contextUI.gameObject.SetActive(true);
                contextUI.InfoClick += OnInfoClick;
                // Upgrading is turned off while boosted, and UpgradeClick is not attached in this
                // branch. The functional button is enabled only after construction of the tile has
                // finished.
                contextUI.UpgradeButtonController.Enabled = false;
                contextUI.FunctionalButtonController.Enabled = BuildingsManager.Instance.IsBuildFinished(TileComponent);
                contextUI.FunctionalClick += OnFunctionalClick;
                contextUI.BoostRemains = boostInfo != null ? boostInfo.RamainsTime.ToUIString() : string.Empty;
            

                // Start update activity
                _currentActivity.StopExecution();
                // On each update the activity calls OnUpdateBoostRemainsText with this controller,
                // so the label follows the live boost record instead of the one-off value set
                // above.
                _currentActivity = new RelayActivity<BoostableContextUIController>(contextUI)
                {
                    Update = OnUpdateBoostRemainsText
                };
                _currentActivity.StartExecution();
            }
            else
            {
                // Show regilar logic
                var contextUI = Controller.Tavern.NormalContextUI;
                contextUI.gameObject.SetActive(true);
                contextUI.InfoClick += OnInfoClick;
                contextUI.UpgradeClick += OnUpgradeClick;
                contextUI.BoostClick += OnBoostClick;
                contextUI.FunctionalButtonController.Enabled = BuildingsManager.Instance.IsBuildFinished(TileComponent);
                contextUI.FunctionalClick += OnFunctionalClick;
                // Formatting with the invariant culture keeps the number's text the same whatever
                // the device locale is.
                contextUI.BoostPrice = catalogItem.BoostPrice.ToString(CultureInfo.InvariantCulture);
                contextUI.BoostTime = catalogItem.BoostTime.ToUIString();
            }
        }

        /// <summary>
        /// Handle does not record which branch it took, so both controllers are hidden and
        /// detached. Removing a handler that was never added to an ordinary event leaves that event
        /// unchanged.
        /// </summary>
        public override void Cancel()
        {
            Cancel(Controller.Tavern.NormalContextUI);
            Cancel(Controller.Tavern.BoostedContextUI);
            _currentActivity.StopExecution();
            _currentActivity = null;
        }

        /// <summary>
        /// Hides the controller and detaches all four click handlers that either branch of Handle
        /// may have attached.
        /// </summary>
        private void Cancel(global::SollaRix.Client.UI.ContextUI.SubControllers.UltimateContextUIController controller)
        {
            controller.gameObject.SetActive(false);
            controller.InfoClick -= OnInfoClick;
            controller.UpgradeClick -= OnUpgradeClick;
            controller.BoostClick -= OnBoostClick;
            controller.FunctionalClick -= OnFunctionalClick;
        }

        /// <summary>
        /// Reads the boost record again on each update. Once the record is gone the label becomes
        /// empty, and nothing here switches the menu back to the normal one.
        /// </summary>
        private void OnUpdateBoostRemainsText(BoostableContextUIController contextUI)
        {
            var boost = BoostManager.Instance.GetAvatar(TileComponent.Id);
            contextUI.BoostRemains = boost != null ? boost.TimeRemains.ToUIString() : string.Empty;
        }

        /// <summary>
        /// While a tavern avatar is preparing a character, the info window for that champion is
        /// shown; otherwise the champion palette opens so one can be chosen. A missing avatar logs
        /// an error and does nothing.
        /// </summary>
        private void OnFunctionalClick()
        {
            var tavern = TavernsManager.Instance.GetAvatar(TileComponent.Id);
            if (tavern == null)
            {
                Debug.LogError("Tavern avatar not found for tavern " + TileComponent.Id, TileComponent);
                return;
            }

            if (tavern.IsPreparingCharacter)
            {
                // The container is only checked, not used. If it is missing, an error is logged
                // and no window opens.
                PlayerChampionContainer championContainer = tavern.GetChampionContainer();
                if (championContainer == null)
                {
                    Debug.LogError("Champion container not found for tavern " + tavern.ClientId);
                    return;
                }

                Controller.Tavern.ChampionInfoWindow.ShowInfo(tavern);
            }
            else
            {
                Controller.Tavern.ChampionsPalleteWindow.Show(tavern);
            }
        }

        private void OnBoostClick()
        {
            TbCatalogItemContainer catalogIdItem = ReferenceDataScenario.Instance.GetCatalogItem(TileComponent.Type);
            if (catalogIdItem == null)
            {
                Debug.LogError("CatalogItem not found for " + TileComponent.Type, TileComponent);
                return;
            }

            PlayerContainer player = PlayerIdentityScenario.Instance.Player;
            // Crystals minus the boost price. For example, 100 crystals and a price of 80 leave
            // 20, so the boost confirmation opens; 50 crystals leave -30, so the crystals box
            // opens instead.
            var remains = player.Crystals - catalogIdItem.BoostPrice;
            if (remains >= 0)
            {
                // Action
                UIMaskedMessageBoxController messageBoxController = Controller.Tavern.BoostMessageBox;
                messageBoxController.Accepted += BoostMessgeBoxOnAccepted;
                messageBoxController.Closed += BoostMessgeBoxOnClosed;
                messageBoxController.SetMessageMaskValue("%TIME", catalogIdItem.BoostTime.ToUIString());
                messageBoxController.AcceptButtonController.Text = catalogIdItem.BoostPrice.ToString(CultureInfo.InvariantCulture);
                messageBoxController.Show();
            }
            else
            {
                UIMaskedMessageBoxController messageBoxController = Controller.Tavern.CrystalsMessageBox;
                messageBoxController.Accepted += CrystalsMessageBoxOnAccepted;
                messageBoxController.Closed += CrystalsMessageBoxOnClosed;
                // The shortfall is shown as a positive number: a remains value of -30 puts 30 in
                // the title.
                messageBoxController.SetTitleMaskValue("%QUANTITY", (-remains).ToString(CultureInfo.InvariantCulture));
                messageBoxController.Show();
            }
        }

        /// <summary>
        /// Only detaches the handlers. Unlike the other close handlers in this class, it does not
        /// call Hide.
        /// </summary>
        private void CrystalsMessageBoxOnClosed(UIMessageBoxController uiMessageBoxController)
        {
            uiMessageBoxController.Accepted -= CrystalsMessageBoxOnAccepted;
            uiMessageBoxController.Closed -= CrystalsMessageBoxOnClosed;
        }

        /// <summary>
        /// Sends the player to the shop's treasure section, hides the box, and then reuses the
        /// close handler to detach.
        /// </summary>
        private void CrystalsMessageBoxOnAccepted(UIMessageBoxController uiMessageBoxController)
        {
            Controller.Shop.OpenTreasureSection(false);
            uiMessageBoxController.Hide();
            CrystalsMessageBoxOnClosed(uiMessageBoxController);
        }

        /// <summary>
        /// Declining or closing the boost confirmation hides the box and removes both handlers, so
        /// the next OnBoostClick attaches them once again.
        /// </summary>
        private void BoostMessgeBoxOnClosed(UIMessageBoxController uiMessageBoxController)
        {
            uiMessageBoxController.Hide();
            uiMessageBoxController.Accepted -= BoostMessgeBoxOnAccepted;
            uiMessageBoxController.Closed -= BoostMessgeBoxOnClosed;
        }

        /// <summary>
        /// Runs the inherited Boost, then hides and detaches through the close handler.
        /// </summary>
        private void BoostMessgeBoxOnAccepted(UIMessageBoxController uiMessageBoxController)
        {
            Boost();

            BoostMessgeBoxOnClosed(uiMessageBoxController);
        }

        /// <summary>
        /// While the tile is boosted, upgrading first asks the player to confirm through the
        /// discard-boost box; otherwise the inherited Upgrade runs at once.
        /// </summary>
        private void OnUpgradeClick()
        {
            var isBoosted = BoostManager.Instance.IsBoosted(TileComponent.Id);
            if (isBoosted)
            {
                UIMessageBoxController messageBoxController = Controller.Tavern.DiscardBoostMessageBox;
                messageBoxController.Accepted += DiscardBoostMessageBoxOnAccepted;
                messageBoxController.Closed += DiscardBoostMessageBoxOnClosed;
                messageBoxController.Show();
            }
            else
            {
                Upgrade();
            }
        }

        private void DiscardBoostMessageBoxOnClosed(UIMessageBoxController uiMessageBoxController)
        {
            uiMessageBoxController.Accepted -= DiscardBoostMessageBoxOnAccepted;
            uiMessageBoxController.Closed -= DiscardBoostMessageBoxOnClosed;
            uiMessageBoxController.Hide();
        }

        /// <summary>
        /// Upgrade runs before the box is hidden and detached.
        /// </summary>
        private void DiscardBoostMessageBoxOnAccepted(UIMessageBoxController uiMessageBoxController)
        {
            Upgrade();
            DiscardBoostMessageBoxOnClosed(uiMessageBoxController);
        }

        /// <summary>
        /// Opens the shared info window for this tile.
        /// </summary>
        private void OnInfoClick()
        {
            InfoWindow.ShowInfo(TileComponent);
        }
    }
}
