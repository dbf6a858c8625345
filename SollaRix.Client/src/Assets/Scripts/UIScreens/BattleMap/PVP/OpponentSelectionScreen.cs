/*
 * Screen for paying to look up a PvP opponent. On enable it shows the lookup price for the town
 * hall level and the player's rating, and hooks the find button. On disable it closes the shield
 * dialog and unhooks the button. Finding checks three cases in order: an active shield asks to be
 * discarded, enough gold is charged at once, and a gold shortfall is offered for gems, with a
 * prompt to buy more when gems fall short too. Each dialog's handlers are attached when it is
 * shown and detached by its Closed handler, which the Accepted handlers also call.
 */
using System;
using System.Globalization;
using Assets.Scripts.UIControllers;
using SollaRix.Client.Extensions;
using SollaRix.Client.Network.Scenarios;
using SollaRix.Client.UI;
using SollaRix.Services.Enums;
using SollaRix.Services.Gems;
using UnityEngine;

namespace Assets.Scripts.UIScreens.BattleMap.PVP
{
    public class OpponentSelectionScreen : MonoBehaviour
    {
        public OpponentSelectionControls Controls;
        
        private void OnEnable()
        {
            var price = ReferenceDataScenario.Instance.GetOpponentLookupPrice(BuildingProcessScenario.Instance.TownHallLevel);
            Controls.OpponentLookupPrice.text = price.ToUIString();
            Controls.CurrentRating.text = PlayerIdentityScenario.Instance.Player.Rating.ToString();
            Controls.FindOpponentButton.Click += FindOpponentButtonClick;
        }

        private void OnDisable()
        {
            if (Controls.DiscardShieldMessageBox != null)
            {
                // Detaches the shield dialog's handlers and hides it whether or not it was shown;
                // removing a handler that was never added does nothing in C#.
                MessageBoxOnClosed(Controls.DiscardShieldMessageBox);
            }
            else
            {
                Debug.LogError("DiscardShieldMessageBox reference missing", this);
            }

            Controls.FindOpponentButton.Click -= FindOpponentButtonClick;
        }

        private void FindOpponentButtonClick(UIButtonController buttonController)
        {
            int goldAmount = BuildingProcessScenario.Instance.GetResourceAmount(ResourceTypes.Gold);

            // An active shield is handled before any gold check.
            if (PlayerIdentityScenario.Instance.Player.ShieldRemains > TimeSpan.Zero)
            {
                var uiMessageBoxController = Controls.DiscardShieldMessageBox;
                uiMessageBoxController.Accepted += MessageBoxOnAccepted;
                uiMessageBoxController.Closed += MessageBoxOnClosed;
                uiMessageBoxController.Show();

                return;
            }

            int lookUpPrice = ReferenceDataScenario.Instance.GetOpponentLookupPrice(BuildingProcessScenario.Instance.TownHallLevel);

            // Worked example: price 500 and gold 320 fall through to the shortfall dialog with 180
            // missing, which is converted to gems through the price levels.
            if (goldAmount >= lookUpPrice)
            {
                BuildingProcessScenario.Instance.DiscardResources(ResourceTypes.Gold, lookUpPrice);
                GameUI.MapDownloadScreen.ShowScreenPvp(false);
                return;
            }
        
            if (Controls.ResourceMissingMessageBox == null)
            {
                Debug.LogError("ResourceMissingMessageBox reference missing", this);
            }
            else
            {
                long resourcesAmount = lookUpPrice - goldAmount;
                long gemAmount = GemsResourcesMath.ConvertResourcesToGems(resourcesAmount, ReferenceDataScenario.Instance.GemsResourcesPriceLevels);
                var uiMessageBoxController = Controls.ResourceMissingMessageBox;

                // Fills the message's %QUANTITY mask with the shortfall, and puts the gem cost on
                // the accept button.
                uiMessageBoxController.SetMessageMaskValue("%QUANTITY", resourcesAmount);
                uiMessageBoxController.AcceptButtonController.Text = gemAmount.ToString(CultureInfo.InvariantCulture);
                uiMessageBoxController.Accepted += ResourceMissingMessageBoxOnAccepted;
                uiMessageBoxController.Closed += ResourceMissingMessageBoxOnClosed;
                uiMessageBoxController.Show();
            }
        }

        private void ResourceMissingMessageBoxOnAccepted(UIMessageBoxController messageBox)
        {
            var player = PlayerIdentityScenario.Instance.Player;
            int lookUpPrice = ReferenceDataScenario.Instance.GetOpponentLookupPrice(BuildingProcessScenario.Instance.TownHallLevel);
            // Price and shortfall are computed again when the dialog is accepted, from the
            // player's gold at that moment.
            long resourcesAmount = lookUpPrice - player.Gold;
            long gemAmount = GemsResourcesMath.ConvertResourcesToGems(resourcesAmount, ReferenceDataScenario.Instance.GemsResourcesPriceLevels);

            // Worked example: price 500 and gold 320 give a shortfall of 180, so 320 gold is
            // charged (500 minus 180) and the gems for 180 are taken from Crystals.
            if (player.Crystals >= gemAmount)
            {
                // The gold held is charged, along with the gems for the shortfall.
                BuildingProcessScenario.Instance.DiscardResources(ResourceTypes.Gold, (int)(lookUpPrice - resourcesAmount));
                player.Crystals -= (int)gemAmount;
                GameUI.MapDownloadScreen.ShowScreenPvp(true);
            }
            else
            {
                // Not enough gems: the dialog offering to buy more opens instead.
                Controls.BuyMissingResourcesMessageBox.Accepted += BuyMissingResourcesMessageBoxOnAccepted;
                Controls.BuyMissingResourcesMessageBox.Closed += BuyMissingResourcesMessageBoxOnClosed;
                Controls.BuyMissingResourcesMessageBox.Show();
            }
        
            // Both branches end by closing the shortfall dialog and detaching its handlers.
            ResourceMissingMessageBoxOnClosed(messageBox);
        }

        private void ResourceMissingMessageBoxOnClosed(UIMessageBoxController messageBox)
        {
            messageBox.Accepted -= ResourceMissingMessageBoxOnAccepted;
            messageBox.Closed -= ResourceMissingMessageBoxOnClosed;
            messageBox.Hide();
        }

        private void BuyMissingResourcesMessageBoxOnAccepted(UIMessageBoxController messageBox)
        {
            // Accepting leaves the battle map for the shop's treasure section.
            GameUI.BattleMapScreen.CloseScreen();
            GameUI.ShopController.OpenTreasureSection(false);

            BuyMissingResourcesMessageBoxOnClosed(messageBox);
        }
    
        /// <summary>
        /// Works on the dialog held in Controls rather than on the one passed in.
        /// </summary>
        private void BuyMissingResourcesMessageBoxOnClosed(UIMessageBoxController uiMessageBoxController)
        {
            Controls.BuyMissingResourcesMessageBox.Accepted -= BuyMissingResourcesMessageBoxOnAccepted;
            Controls.BuyMissingResourcesMessageBox.Closed -= BuyMissingResourcesMessageBoxOnClosed;
            Controls.BuyMissingResourcesMessageBox.Hide();
        }

        private void MessageBoxOnAccepted(UIMessageBoxController messageBox)
        {
            // Accepting drops the shield to zero before opening the download screen.
            PlayerIdentityScenario.Instance.Player.ShieldRemains = TimeSpan.Zero;
            GameUI.MapDownloadScreen.ShowScreenPvp(false);

            MessageBoxOnClosed(messageBox);
        }
            
        private void MessageBoxOnClosed(UIMessageBoxController messageBox)
        {
            messageBox.Accepted -= MessageBoxOnAccepted;
            messageBox.Closed -= MessageBoxOnClosed;
            messageBox.Hide();
        }
    }

    /// <summary>
    /// Inspector references used by OpponentSelectionScreen.
    /// </summary>
    [Serializable]
    public sealed class OpponentSelectionControls
    {
        public UIButtonController FindOpponentButton;
        public UILabel OpponentLookupPrice;
        public UILabel CurrentRating;
        public UIMessageBoxController DiscardShieldMessageBox;
        public UIMaskedMessageBoxController ResourceMissingMessageBox;
        public UIMessageBoxController BuyMissingResourcesMessageBox;
    }
}
