/*
 * Runs the context menu for gold and mana mines. CanHandle rejects null tiles, tiles without a
 * catalog item and tiles the editor still treats as new, and then accepts only the two mine types.
 * Handle picks one of three mine controllers: the basic one below level 4, and from level 4 either
 * the boosted or the normal one, depending on whether production is boosted. The boosted variant
 * also runs an activity that refreshes the remaining boost time. Cancel hides and detaches all
 * three controllers and stops that activity, so it need not know which one Handle showed.
 */
using System;
using System.Globalization;
using Assets.Scripts.UIControllers;
using Assets.Scripts.UIScreens.Builder.ContextUI.SubControllers;
using Assets.Scripts.UIScreens.Builder.ContextUI.SubControllers.Mines;
using SollaRix;
using SollaRix.Client;
using SollaRix.Client.CityBuilder;
using SollaRix.Client.CityBuilder.Controllers;
using SollaRix.Client.Extensions;
using SollaRix.Client.Mechanics.Buildings.Boost;
using SollaRix.Client.Mechanics.Buildings.Resources.Production;
using SollaRix.Client.Mechanics.Buildings.Resources.Storage;
using SollaRix.Client.Network.Scenarios;
using SollaRix.Client.UI;
using SollaRix.Client.UI.ContextUI;
using SollaRix.Client.UI.ContextUI.Handlers;
using static SollaRix.Client.UI.GameUI;
using SollaRix.Services.Containers.TowerBuildings.Catalog;
using SollaRix.Services.Enums;
using SollaRix.Services.Enums.TowerBuildings;
using UnityEngine;

namespace Assets.Scripts.UIScreens.Builder.ContextUI.Handlers.Buildings
{
    public sealed class MineUILogic : ContextUILogic
    {
        /// <summary>
        /// Refreshes the boost countdown. It is set only while the boosted controller is shown and
        /// is cleared by Cancel.
        /// </summary>
        private IGameLogicActivity _currentActivity;

        public override bool CanHandle(TileComponent tileComponent)
        {
            if (tileComponent == null)
            {
                return false;
            }
            var catalogItem = ReferenceDataScenario.Instance.GetCatalogItem(tileComponent.Type);
            if (catalogItem == null)
            {
                Debug.LogError("CatalogItem not found for " + tileComponent.Type, tileComponent);
                return false;
            }

            // Tiles that the editor still treats as new are not given the mine menu.
            if (EditController.Instance.IsNew(tileComponent))
            {
                return false;
            }
            // Only gold and mana mines are handled; every other building type returns
            // false.
            return catalogItem.TowerBuildingType == TbTypes.GoldMine ||
                catalogItem.TowerBuildingType == TbTypes.ManaMine;
        }

        public override void Handle()
        {
            var production = ResourceProductionManager.Instance.GetProductionBuildingComponent(TileComponent);
            // If either lookup fails, Handle returns before subscribing anything or showing a
            // controller.
            if (production == null)
            {
                Debug.LogError("ResourceProductionBuildingComponent not found for " + TileComponent.Type, TileComponent);
                return;
            }
            var catalogItem = ReferenceDataScenario.Instance.GetCatalogItem(TileComponent.Type);
            if (catalogItem == null)
            {
                Debug.LogError("CatalogItem Bnot found for " + TileComponent.Type, TileComponent);
                return;
            }

            // Levels below 4 get the basic controller, which has no boost button; only level 4 and
            // above reach the boostable controllers.
            if (catalogItem.Level < 4)
            {
                var contextUIController = Controller.Mines.BasicContextUI;
                contextUIController.gameObject.SetActive(true);
                contextUIController.InfoClick += OnInfoClick;
                contextUIController.UpgradeClick += OnUpgradeClick;
                contextUIController.CollectAllClick += OnCollectAllClick;
                // Collect-all is enabled only while the player has free storage for this mine's
                // resource; with zero free capacity the button is still shown, but disabled.
                contextUIController.CollectAllEnabled = BuildingProcessScenario.Instance.GetFreeCapacity(catalogItem.ResourceType) > 0;
                contextUIController.ShowCollectAllButton(catalogItem.ResourceType);
            }
            else
            {
                MineBoostableContextUIController contextUIController;
                if (production.IsBoosted)
                {
                    contextUIController = Controller.Mines.BoostedContextUI;
                    // The boost button is disabled while a boost is running, and the remaining
                    // time is written once now so the label is filled before the first activity
                    // update.
                    contextUIController.BoostButtonController.Enabled = false;
                    OnUpdateBoostRemainsText(contextUIController);
                    // Any activity left from an earlier Handle is stopped before it is replaced,
                    // so two updaters never drive the same controller.
                    if (_currentActivity != null)
                    {
                        GameLogic.Instance.StopActivity(_currentActivity);
                    }
                    _currentActivity = new RelayActivity<MineBoostableContextUIController>(contextUIController)
                    {
                        Update = OnUpdateBoostRemainsText
                    };
                    GameLogic.Instance.StartActivity(_currentActivity);
                }
                else
                {
                    contextUIController = Controller.Mines.NormalContextUI;
                    // The boost price and duration shown come from the catalog item, with the
                    // price formatted in the invariant culture.
                    contextUIController.BoostPrice = catalogItem.BoostPrice.ToString(CultureInfo.InvariantCulture);
                    contextUIController.BoostTime = catalogItem.BoostTime.ToUIString();
                }
                contextUIController.gameObject.SetActive(true);
                contextUIController.InfoClick += OnInfoClick;
                contextUIController.UpgradeClick += OnUpgradeClick;
                contextUIController.CollectAllClick += OnCollectAllClick;
                contextUIController.BoostClick += OnBoostClick;
                contextUIController.ShowCollectAllButton(catalogItem.ResourceType);
            }
        }

        public override void Cancel()
        {
            var controller = Controller.Mines;
            // All three controllers are cleaned up whichever one was shown, so the menu ends up
            // hidden after any Handle path.
            CancelBasic(controller.BasicContextUI);
            CancelBoostable(controller.NormalContextUI);
            CancelBoostable(controller.BoostedContextUI);
            if (this._currentActivity != null)
            {
                GameLogic.Instance.StopActivity(this._currentActivity);
                this._currentActivity = null;
            }
        }

        private void OnUpdateBoostRemainsText(MineBoostableContextUIController controller)
        {
            var boostAvatr = BoostManager.Instance.GetAvatar(TileComponent.Id);
            // When the tile has no boost avatar, the label is set to an empty string.
            var text = boostAvatr != null ? boostAvatr.TimeRemains.ToUIString() : string.Empty;
            controller.BoostRemains = text;
        }

        private void OnCollectAllClick()
        {
            var production = ResourceProductionManager.Instance.GetProductionBuildingComponent(TileComponent);
            if (production == null)
            {
                Debug.LogError("ResourceProductionBuildingComponent not found for " + TileComponent.Type, TileComponent);
                return;
            }
            // Collects the mine's stored output through the storage manager; a missing production
            // component only logs an error.
            ResourceStorageManager.Instance.Harvest(production);
        }

        private void OnUpgradeClick()
        {
            // A running boost must be confirmed as discarded before upgrading; the discard box's
            // Accepted handler upgrades and then detaches both handlers.
            if (BoostManager.Instance.IsBoosted(TileComponent.Id))
            {
                UIMessageBoxController uiMessageBoxController = Controller.Mines.DiscardBoostMessageBox;
                uiMessageBoxController.Accepted += DiscardBoostMessageBoxOnAccepted;
                uiMessageBoxController.Closed += DiscardBooxtMessageBoxOnClosed;
                uiMessageBoxController.Show();
            }
            else
            {
                Upgrade();
            }
        }

        private void DiscardBooxtMessageBoxOnClosed(UIMessageBoxController uiMessageBoxController)
        {
            uiMessageBoxController.Accepted -= DiscardBoostMessageBoxOnAccepted;
            uiMessageBoxController.Closed -= DiscardBooxtMessageBoxOnClosed;
            uiMessageBoxController.Hide();
        }

        private void DiscardBoostMessageBoxOnAccepted(UIMessageBoxController uiMessageBoxController)
        {
            Upgrade();
            DiscardBooxtMessageBoxOnClosed(uiMessageBoxController);
        }

        private void OnInfoClick()
        {
            InfoWindow.ShowInfo(TileComponent);
        }

        private void OnBoostClick()
        {
            var catalogItem = ReferenceDataScenario.Instance.GetCatalogItem(TileComponent.Type);
            if (catalogItem == null)
            {
                Debug.LogError("CatalogItem not found for " + TileComponent.Type, TileComponent);
                return;
            }

            var player = PlayerIdentityScenario.Instance.Player;
            // A negative result is the shortfall. With 30 crystals and a boost price of 50,
            // crystalsLeft is -20 and the crystals box asks for 20. With exactly 50 crystals it is
            // 0 and the boost box opens.
            var crystalsLeft = player.Crystals - catalogItem.BoostPrice;
            if (crystalsLeft >= 0)
            {
                UIMaskedMessageBoxController uiMessageBouxController = Controller.Mines.BoostMessageBox;
                uiMessageBouxController.Accepted += BoostMessageBoxOnAccepted;
                uiMessageBouxController.Closed += BoostMessageBoxOnClosed;
                // Gold mines show "gold"; every other resource type is labelled "elixir".
                uiMessageBouxController.SetMessageMaskValue("%RESOURCE", catalogItem.ResourceType == ResourceTypes.Gold ? "gold" : "elixir");
                uiMessageBouxController.SetMessageMaskValue("%TIME", catalogItem.BoostTime.ToUIString());
                uiMessageBouxController.AcceptButtonController.Text = catalogItem.BoostPrice.ToString(CultureInfo.InvariantCulture);
                uiMessageBouxController.Show();
            }
            else
            {
                UIMaskedMessageBoxController uiMaskedMessageBoxController = Controller.Mines.CrystalsMessageBox;
                uiMaskedMessageBoxController.Accepted += CrystalsMessageBoxOnAccepted;
                uiMaskedMessageBoxController.Closed += CrystalsMessageBoxOnClosed;
                uiMaskedMessageBoxController.SetMessageMaskValue("%QUANTITY", (-crystalsLeft).ToString(CultureInfo.InvariantCulture));
                uiMaskedMessageBoxController.Show();
            }
        }

        private void CrystalsMessageBoxOnClosed(UIMessageBoxController uiMessageBoxController)
        {
            uiMessageBoxController.Accepted -= CrystalsMessageBoxOnAccepted;
            uiMessageBoxController.Closed -= CrystalsMessageBoxOnClosed;
        }

        private void CrystalsMessageBoxOnAccepted(UIMessageBoxController uiMessageBoxController)
        {
            Controller.Shop.OpenTreasureSection(false);
            // Hides the box here, then detaches both handlers through CrystalsMessageBoxOnClosed.
            uiMessageBoxController.Hide();
            CrystalsMessageBoxOnClosed(uiMessageBoxController);
        }

        private void BoostMessageBoxOnAccepted(UIMessageBoxController uiMessageBoxController)
        {
            // Starts the boost through the base class, then hides the box and removes both
            // handlers.
            Boost();
            BoostMessageBoxOnClosed(uiMessageBoxController);
        }

        private void BoostMessageBoxOnClosed(UIMessageBoxController uiMessageBoxController)
        {
            uiMessageBoxController.Hide();
            uiMessageBoxController.Accepted -= BoostMessageBoxOnAccepted;
            uiMessageBoxController.Closed -= BoostMessageBoxOnClosed;
        }

        private void CancelBasic(MineContextUIController controller)
        {
            controller.gameObject.SetActive(false);
            controller.InfoClick -= OnInfoClick;
            controller.UpgradeClick -= OnUpgradeClick;
            controller.CollectAllClick -= OnCollectAllClick;
            // The collect-all buttons are hidden so that the next Handle can show the one for its
            // own resource type.
            controller.HideCollectAllButtons();
        }

        private void CancelBoostable(MineBoostableContextUIController controller)
        {
            // The boostable controllers share the basic events, so the basic cleanup runs first
            // and only the boost click is removed here.
            CancelBasic(controller);
            controller.BoostClick -= OnBoostClick;
        }
    }
}
