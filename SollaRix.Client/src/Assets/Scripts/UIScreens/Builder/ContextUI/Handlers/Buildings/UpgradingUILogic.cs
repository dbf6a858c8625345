/*
 * Runs the context controls for a tile whose build is not yet finished. CanHandle points the
 * shared context UI at the tile and accepts it while BuildingsManager reports the build as
 * unfinished. Handle then shows the controls, wires the info, rotate, cancel and instant-finish
 * clicks, and starts a relay activity that writes the instant-finish gem price into the button
 * label and the confirmation box label. An instant click converts the remaining time to gems and
 * opens one of two boxes: a confirmation box if the player can pay, or a buy-crystals box if not.
 * Each message box gets its Accepted and Closed handlers when it is shown, and its Closed handler
 * removes them, so accepting also routes through Closed. Cancel hides the controls and removes the
 * click handlers that Handle added.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Assets.Scripts.UIControllers;
using SollaRix.Client;
using SollaRix.Client.Analytics;
using SollaRix.Client.CityBuilder;
using SollaRix.Client.Extensions;
using SollaRix.Client.GameMap;
using SollaRix.Client.UI.ContextUI.Handlers;
using SollaRix.Services.Containers.Credentials;
using SollaRix.Services.Containers.TowerBuildings.Develop;
using SollaRix.Services.Gems;

namespace Assets.Scripts.UIScreens.Builder.ContextUI.Handlers.Buildings
{
    public sealed class UpgradingUILogic : ContextUILogic
    {
        /// <summary>
        /// Activity that keeps the instant price labels current; Handle stops the previous one
        /// before replacing it.
        /// </summary>
        private IGameLogicActivity _activity;

        public override bool CanHandle(TileComponent tileComponent)
        {
            // The context UI is initialized with the tile even when this returns false.
            Controller.Instant.ContextUI.Initialize(tileComponent);
            return !BuildingsManager.Instance.IsBuildFinished(tileComponent);
        }

        /// <summary>
        /// Tile id captured in Handle (-1 before then); the price updater and the instant click use
        /// it to find the build process.
        /// </summary>
        private int _id = -1;

        public override void Handle()
        {
            _id = TileComponent.Id;

            var controls = Controller.Instant.ContextUI;
            controls.gameObject.SetActive(true);

            // Cancel removes these handlers, so every Handle must be matched by a Cancel or each
            // click would fire its handler more than once.
            controls.InfoClick += OnInfoClick;
            controls.RotateClick += OnRotateClick;
            controls.CancelClick += OnCancelClick;
            controls.InstantClick += OnInstantClick;

            // Stopping the old activity first keeps a single updater writing to the shared labels.
            _activity.StopExecution();
            // The Update delegate receives both labels, the instant button's label first and the
            // confirmation box's accept label second.
            _activity = new RelayActivity<UILabel, UILabel>(
                    controls.InstantButtonController.Label,
                    Controller.Instant.ConfirmCrystalsMessageBox.AcceptButtonController.Label)
            {
                Update = UpdateInstantPriceLabel
            };
            _activity.StartExecution();
        }

        /// <summary>
        /// Both labels get the same text, so the price on the button matches the one in the
        /// confirmation box; the text is "0" when there is no process or no time left.
        /// </summary>
        private void UpdateInstantPriceLabel(UILabel label0, UILabel label1)
        {
            var instantPrice =  "0";
            TBDevContainer process = BuildingsManager.Instance.GetProcess(_id);
            if (process != null)
            {
                TimeSpan time = process.BuildTimeRemains;
                instantPrice = time > TimeSpan.Zero
                                   ? GemsMath.ConvertToGems(time, SollaRix.Client.Network.Scenarios.ReferenceDataScenario.Instance.GemsTimePriceLevels).ToString()
                                   : 0.ToString(CultureInfo.InvariantCulture);
            }
            label0.text = instantPrice;
            label1.text = instantPrice;
        }

        private void OnInstantClick()
        {
            // The price is recomputed from the remaining time at click time instead of being read
            // from the label.
            TBDevContainer process = BuildingsManager.Instance.GetProcess(_id);
            if (process == null)
            {
                return;
            }
            int gems = GemsMath.ConvertToGems(process.BuildTimeRemains, SollaRix.Client.Network.Scenarios.ReferenceDataScenario.Instance.GemsTimePriceLevels);

            PlayerContainer player = SollaRix.Client.Network.Scenarios.PlayerIdentityScenario.Instance.Player;
            // An equal balance is enough: with 50 crystals and a 50-gem price, the confirmation
            // box opens.
            if (player.Crystals >= gems)
            {
                var messageBox = Controller.Instant.ConfirmCrystalsMessageBox;
                messageBox.AcceptButtonController.Text = gems.ToString();
                // ConfirmCrystalsMessageBoxOnClosed removes both handlers, so each Show adds them
                // only once per open.
                messageBox.Accepted += ConfirmCrystalsMessageBoxOnAccepted;
                messageBox.Closed += ConfirmCrystalsMessageBoxOnClosed;
                messageBox.Show();
            }
            else
            {
                var messageBox = Controller.Instant.BuyMissingCrystalsMessageBox;
                // The full price, not the shortfall, is passed as the %QUANTITY value.
                messageBox.SetMessageMaskValue("%QUANTITY", gems);
                messageBox.Accepted += BuyMissingCrystalsMessageBoxOnAccepted;
                messageBox.Closed += BuyMissingCrystalsMessageBoxOnClosed;
                messageBox.Show();
            }
        }

        /// <summary>
        /// Also called directly from the accept handler, so closing is the single cleanup path for
        /// this box.
        /// </summary>
        private void ConfirmCrystalsMessageBoxOnClosed(UIMessageBoxController messageBox)
        {
            messageBox.Accepted -= ConfirmCrystalsMessageBoxOnAccepted;
            messageBox.Closed -= ConfirmCrystalsMessageBoxOnClosed;
            messageBox.Hide();
        }

        private void ConfirmCrystalsMessageBoxOnAccepted(UIMessageBoxController messageBox)
        {
            // The process is looked up again because time has passed while the box was open; if
            // the build has already finished, the box simply closes.
            TBDevContainer process = SollaRix.Client.Network.Scenarios.BuildingProcessScenario.Instance.GetProcess(_id);
            if (process == null || process.BuildTimeRemains <= TimeSpan.Zero)
            {
                ConfirmCrystalsMessageBoxOnClosed(messageBox);
                return;
            }

            var item = SollaRix.Client.Network.Scenarios.ReferenceDataScenario.Instance.GetCatalogItem(TileComponent.Type);
            if (item == null)
            {
                UnityEngine.Debug.LogError("CatalogItem not found for " + TileComponent.Type, TileComponent);
                return;
            }

            // This process supplies the ids for the finish request, while the price below comes
            // from the process fetched above.
            var p = BuildingsManager.Instance.GetProcess(TileComponent.Id);

            if (p.BuildTimeRemains > TimeSpan.Zero)
            {
                // Recomputed at accept time, so the charge can differ from the price the label
                // last showed.
                var gems = GemsMath.ConvertToGems(process.BuildTimeRemains, SollaRix.Client.Network.Scenarios.ReferenceDataScenario.Instance.GemsTimePriceLevels);

                var player = SollaRix.Client.Network.Scenarios.PlayerIdentityScenario.Instance.Player;
                // Crystals are deducted locally and UpdatePlayerBill is called before the finish
                // request is sent.
                player.Crystals -= gems;
                SollaRix.Client.Network.Scenarios.PlayerIdentityScenario.Instance.UpdatePlayerBill();

                TimeSpan remains = process.BuildTimeRemains;
                // Amount is the remaining time in whole seconds, for example 90.6 s becomes "91".
                StatisticsArgValue.SendEvent(Statistics.Instance, StatisticsEvents.Crystals_spend,
                                             new Dictionary<string, string>
                                             { { "Item", "Instant_finish_building" }, 
                                               { "Cost", gems.ToString() },
                                               { "Amount", remains.TotalSeconds.ToString("f0") },
                                               { "Player_Level", player.CurrentLevel.ToString() },
                                               { "TH_Level", SollaRix.Client.Network.Scenarios.BuildingProcessScenario.Instance.TownHallLevel.ToString() }, });
                SollaRix.Client.Network.Scenarios.BuildingProcessScenario.Instance.InstantFinishBuilding(p.TowerBuildingId, p.ClientId);
            }
            // Reached whether or not a charge was made, so the box closes after any accept that
            // found the catalog item.
            ConfirmCrystalsMessageBoxOnClosed(messageBox);
        }

        private void BuyMissingCrystalsMessageBoxOnClosed(UIMessageBoxController messageBox)
        {
            messageBox.Accepted -= BuyMissingCrystalsMessageBoxOnAccepted;
            messageBox.Closed -= BuyMissingCrystalsMessageBoxOnClosed;
            messageBox.Hide();
        }

        private void BuyMissingCrystalsMessageBoxOnAccepted(UIMessageBoxController messageBox)
        {
            // Opens the shop's treasure section with false, then closes the box through its
            // cleanup handler.
            Controller.Shop.OpenTreasureSection(false);
            BuyMissingCrystalsMessageBoxOnClosed(messageBox);
        }

        private void OnCancelClick()
        {
            // Cancelling an upgrade is only requested after the player confirms in this box.
            UIMessageBoxController messageBox = Controller.Instant.CancelUpgradeMessageBox;
            messageBox.Closed += CancelUpgradeMessageBoxOnClosed;
            messageBox.Accepted += CancelUpgradeMessageBoxOnAccepted;
            messageBox.Show();
        }

        private void CancelUpgradeMessageBoxOnAccepted(UIMessageBoxController messageBox)
        {
            // The process may have ended while the box was open; CancelUpgrade runs only if it
            // still exists.
            if (SollaRix.Client.Network.Scenarios.BuildingProcessScenario.Instance.GetProcess(TileComponent.Id) != null)
            {
                CancelUpgrade();
            }

            CancelUpgradeMessageBoxOnClosed(messageBox);
        }

        private void CancelUpgradeMessageBoxOnClosed(UIMessageBoxController messageBox)
        {
            messageBox.Closed -= CancelUpgradeMessageBoxOnClosed;
            messageBox.Accepted -= CancelUpgradeMessageBoxOnAccepted;
            messageBox.Hide();
        }

        private void OnRotateClick()
        {
            Rotate();
        }

        private void OnInfoClick()
        {
            SollaRix.Client.UI.GameUI.InfoWindow.ShowInfo(TileComponent);
        }

        /// <summary>
        /// Mirrors Handle: hides the controls and removes the four click handlers it added.
        /// </summary>
        public override void Cancel()
        {
            var controls = Controller.Instant.ContextUI;
            controls.gameObject.SetActive(false);
            controls.InfoClick -= OnInfoClick;
            controls.RotateClick -= OnRotateClick;
            controls.CancelClick -= OnCancelClick;
            controls.InstantClick -= OnInstantClick;
        }
    }
}
