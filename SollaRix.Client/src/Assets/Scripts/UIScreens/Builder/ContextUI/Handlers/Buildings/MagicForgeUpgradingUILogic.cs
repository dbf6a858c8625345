/*
 * Drives the instant context menu for a magic forge whose champion upgrade is running. CanHandle
 * claims a tile only when its forge avatar reports an upgrade in progress. Handle then wires the
 * menu's four buttons and starts a per-update activity that keeps the instant-finish price label
 * current; Cancel undoes both and relies on Handle having run first. The instant button opens
 * either a confirm box or a buy-crystals box, and each box's handlers remove themselves when it
 * closes.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.UIControllers;
using Assets.Scripts.UIScreens.Builder.ContextUI.SubControllers;
using SollaRix.Client;
using SollaRix.Client.Analytics;
using SollaRix.Client.CityBuilder;
using SollaRix.Client.Extensions;
using SollaRix.Client.Mechanics.Buildings.MagicForges;
using SollaRix.Client.Network.Scenarios;
using SollaRix.Client.UI;
using SollaRix.Client.UI.ContextUI.Handlers;
using static SollaRix.Client.UI.GameUI;
using SollaRix.Services.Gems;
using UnityEngine;

namespace Assets.Scripts.UIScreens.Builder.ContextUI.Handlers.Buildings
{
    public sealed class MagicForgeUpgradingUILogic : ContextUILogic
    {
        private IGameLogicActivity _activity;

        public override bool CanHandle(TileComponent tileComponent)
        {
            // The shared context UI is initialized with the tile before the check, so this happens
            // even when the method returns false.
            Controller.Instant.ContextUI.Initialize(tileComponent);

            MagicForgeAvatar avatar = MagicForgesManager.Instance.GetAvatar(tileComponent.Id);
            // A tile with no forge avatar gives null here and is rejected, as is a forge that
            // exists but is not upgrading.
            return avatar != null && avatar.IsUpgradingCharacter;
        }

        public override void Handle()
        {
            InstantContextUIComponent contextUIComponent = Controller.Instant.ContextUI;
            contextUIComponent.InfoClick += OnInfoClick;
            contextUIComponent.RotateClick += OnRotateClick;
            contextUIComponent.CancelClick += OnCancelClick;
            contextUIComponent.InstantClick += OnInstantClick;
            // The relay passes the instant button's label to UpdateInstantPriceLabel on each
            // update, so the shown price follows the remaining upgrade time.
            _activity = new RelayActivity<UILabel>(contextUIComponent.InstantButtonController.Label)
            {
                Update = UpdateInstantPriceLabel
            };

            _activity.StartExecution();
        }

        private void UpdateInstantPriceLabel(UILabel uiLabel)
        {
            MagicForgeAvatar forgeAvatar = MagicForgesManager.Instance.GetAvatar(TileComponent.Id);
            // GemsMath maps the remaining upgrade time to a gem cost using the reference price
            // levels; OnInstantClick repeats the same calculation to decide which box to open.
            int price = GemsMath.ConvertToGems(forgeAvatar.UpgradeTimeRemains, ReferenceDataScenario.Instance.GemsTimePriceLevels);
            uiLabel.text = price.ToString();
        }

        private void OnInstantClick()
        {
            MagicForgeAvatar forgeAvatar = MagicForgesManager.Instance.GetAvatar(TileComponent.Id);
            int gemPrice = GemsMath.ConvertToGems(forgeAvatar.UpgradeTimeRemains, ReferenceDataScenario.Instance.GemsTimePriceLevels);
            PlayerIdentityScenario identityScenario = PlayerIdentityScenario.Instance;
            // Equality counts as affordable: with 120 crystals and a price of 120 the confirm box
            // opens, while 119 crystals lead to the buy-crystals box.
            if (identityScenario.Player.Crystals >= gemPrice)
            {
                // The boxes come from the shared Instant controller, so handlers added here are
                // removed by the matching Closed handler; left attached, they would fire again the
                // next time the box is shown.
                UIMaskedMessageBoxController messageBoxController = Controller.Instant.ConfirmCrystalsMessageBox;
                messageBoxController.AcceptButtonController.Text = gemPrice.ToString();
                messageBoxController.Accepted += ConfirmCrystalsMessageBoxOnAccepted;
                messageBoxController.Closed += ConfirmCrystalsMessageBoxOnClosed;
                messageBoxController.Show();
                return;
            }

            UIMaskedMessageBoxController buyMissingCrystalsMessageBox = Controller.Instant.BuyMissingCrystalsMessageBox;
            // %QUANTITY in the message text is replaced with the computed gem price.
            buyMissingCrystalsMessageBox.SetMessageMaskValue("%QUANTITY", gemPrice);
            buyMissingCrystalsMessageBox.Accepted += BuyMissingCrystalsMessageBoxOnAccepted;
            buyMissingCrystalsMessageBox.Closed += BuyMissingCrystalsMessageBoxOnClosed;
            buyMissingCrystalsMessageBox.Show();
        }

        private void BuyMissingCrystalsMessageBoxOnClosed(UIMessageBoxController messageBox)
        {
            messageBox.Accepted -= BuyMissingCrystalsMessageBoxOnAccepted;
            messageBox.Closed -= BuyMissingCrystalsMessageBoxOnClosed;
            messageBox.Hide();
        }

        private void BuyMissingCrystalsMessageBoxOnAccepted(UIMessageBoxController messageBox)
        {
            // Opens the shop's treasure section, then reuses the Closed handler to detach both
            // handlers and hide the box.
            Controller.Shop.OpenTreasureSection(false);
            BuyMissingCrystalsMessageBoxOnClosed(messageBox);
        }

        private void ConfirmCrystalsMessageBoxOnClosed(UIMessageBoxController messageBox)
        {
            messageBox.Accepted -= ConfirmCrystalsMessageBoxOnAccepted;
            messageBox.Closed -= ConfirmCrystalsMessageBoxOnClosed;
            messageBox.Hide();
        }

        private void ConfirmCrystalsMessageBoxOnAccepted(UIMessageBoxController messageBox)
        {
            var forgeAvatar = MagicForgesManager.Instance.GetAvatar(TileComponent.Id);
            // The upgrade is finished first; the price, bought time and champion entry are then
            // read from the same avatar for the analytics event below.
            forgeAvatar.FinishChampionUpgradeInstantly();
            int gemPrice = GemsMath.ConvertToGems(forgeAvatar.UpgradeTimeRemains, ReferenceDataScenario.Instance.GemsTimePriceLevels); 
            var timeBuyed = forgeAvatar.UpgradeTimeRemains;
            var championContainer = forgeAvatar.GetChampionCatalogEntryContainer();

            ConfirmCrystalsMessageBoxOnClosed(messageBox);
            // Removes the training progress display for this forge.
            Controller.ChampionTrainingProgressManager.HideProgress(forgeAvatar);

            // Reports the spend with the champion class as the item, the cost with no decimals,
            // the bought time in whole seconds, and the player and town hall levels.
            StatisticsArgValue.SendEvent(
                Statistics.Instance,
                StatisticsEvents.Crystals_spend,
                new Dictionary<string, string>()
                    {
                        { "Item", String.Format("Upgrade_{0}", championContainer.Class)},
                        { "Cost", gemPrice.ToString("F0")},
                        { "Amount", timeBuyed.TotalSeconds.ToString("f0")},
                        { "Player_Level", PlayerIdentityScenario.Instance.Player.CurrentLevel.ToString()},
                        { "TH_Level", BuildingProcessScenario.Instance.TownHallLevel.ToString()}
                    });
        }

        private void OnCancelClick()
        {
            UIMessageBoxController cancelUpgradeMessageBox = Controller.Instant.CancelUpgradeMessageBox;
            cancelUpgradeMessageBox.Closed += CancelUpgradeMessageBoxOnClosed;
            cancelUpgradeMessageBox.Accepted += CancelUpgradeMessageBoxOnAccepted;
            cancelUpgradeMessageBox.Show();
        }

        private void CancelUpgradeMessageBoxOnAccepted(UIMessageBoxController messageBox)
        {
            Debug.LogWarning("Not implemented yet");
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
            InfoWindow.ShowInfo(TileComponent);
        }

        public override void Cancel()
        {
            InstantContextUIComponent component = Controller.Instant.ContextUI;
            component.InfoClick -= OnInfoClick;
            component.RotateClick -= OnRotateClick;
            component.CancelClick -= OnCancelClick;
            component.InstantClick -= OnInstantClick;
            // The activity is stopped and cleared so that a later Handle starts a fresh one.
            _activity.StopExecution();
            _activity = null;
        }
    }
}
