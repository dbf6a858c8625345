/*
 * Runs a two-step gem payment dialog: StartScenario shows a confirmation box priced at the given
 * gem count, and accepting it checks the player's Crystals against that price. If the balance
 * covers it, Accept is raised; otherwise a missing-gems box is shown. Accepting the missing-gems
 * box opens the shop's treasure section, and discarding or closing it ends the flow; each of these
 * raises Decline. Each box's handlers are added just before Show and removed in its close helper
 * before Hide, so the same instance can be started again without stacking handlers.
 */
using System;
using SollaRix.Client.Extensions;
using SollaRix.Client.Network.Scenarios;
using SollaRix.Client.UI;
using UnityEngine;

namespace Assets.Scripts.UIControllers.Scenarios
{
    public sealed class UIPayWithGemsScenario : MonoBehaviour
    {
        [SerializeField]
        private UIMessageBoxController _confirmSpendGemsMessageBox;
        [SerializeField]
        private UIMessageBoxSettings _confirmSpendGemsMessageBoxSettings;
        [SerializeField]
        private UIMessageBoxController _gemsMissingMessageBox;
        [SerializeField]
        private UIMessageBoxSettings _gemsMissingMessageBoxSettings;
        /// <summary>
        /// The price set by StartScenario and read when the confirmation is accepted; a later
        /// StartScenario overwrites it.
        /// </summary>
        private int _gemsCount;
        [SerializeField]
        private Color _gemsEnoughColor = Color.white;
        [SerializeField]
        private Color _gemsNotEnoughColor = Color.red;

        public event Action<UIPayWithGemsScenario> Accept;
        public event Action<UIPayWithGemsScenario> Decline;

        public void StartScenario(int gemsCount)
        {
            // Only the confirmation box is checked here; the missing-gems box is checked only once
            // the balance turns out to be short.
            if (_confirmSpendGemsMessageBox == null)
            {
                Debug.LogError("ConfirmSpendGemsMessageBox reference missing!", this);
                return;
            }
            var player = PlayerIdentityScenario.Instance.Player;
            _gemsCount = gemsCount;
            _confirmSpendGemsMessageBoxSettings.ApplyTo(_confirmSpendGemsMessageBox);
            _confirmSpendGemsMessageBox.AcceptText = gemsCount.ToUIString();
            // The colour is only a hint: with 50 crystals and a price of 80 the label gets
            // _gemsNotEnoughColor, yet the player can still press accept, which then leads to the
            // missing-gems box.
            _confirmSpendGemsMessageBox.AcceptButtonController.Label.color = player.Crystals >= gemsCount ? _gemsEnoughColor : _gemsNotEnoughColor;
            _confirmSpendGemsMessageBox.Accepted += ConfirmSpendGemsMessageBoxOnAccepted;
            _confirmSpendGemsMessageBox.Discard += ConfirmSpendGemsMessageBoxOnDiscard;
            // Closing the box counts as declining, so it goes through the same handler and
            // unsubscribe path as Discard.
            _confirmSpendGemsMessageBox.Closed += ConfirmSpendGemsMessageBoxOnDiscard;
            _confirmSpendGemsMessageBox.Show();
        }

        /// <summary>
        /// Goes straight down the accept path using the _gemsCount from the latest StartScenario;
        /// removing handlers that were never added is a no-op in C#.
        /// </summary>
        public void TutorialImplicitAccept()
        {
            ConfirmSpendGemsMessageBoxOnAccepted(_confirmSpendGemsMessageBox);
        }

        #region Spend Gems MessageBox

        private void CloseConfirmSpendGemsMessageBox(UIMessageBoxController messageBox)
        {
            messageBox.Accepted -= ConfirmSpendGemsMessageBoxOnAccepted;
            messageBox.Discard -= ConfirmSpendGemsMessageBoxOnDiscard;
            messageBox.Closed -= ConfirmSpendGemsMessageBoxOnDiscard;
            messageBox.Hide();
        }

        private void ConfirmSpendGemsMessageBoxOnDiscard(UIMessageBoxController messageBox)
        {
            CloseConfirmSpendGemsMessageBox(messageBox);
            Decline.SafeInvoke(this);
        }

        private void ConfirmSpendGemsMessageBoxOnAccepted(UIMessageBoxController uiMessageBoxController)
        {
            // Handlers are removed before Accept or Decline is raised, so a subscriber that
            // restarts the scenario gets fresh subscriptions.
            CloseConfirmSpendGemsMessageBox(uiMessageBoxController);
            var player = PlayerIdentityScenario.Instance.Player;
            // The balance is read again here rather than reused from StartScenario, so a change
            // while the box was open is taken into account.
            if (player.Crystals < _gemsCount)
            {
                if (_gemsMissingMessageBox == null)
                {
                    Debug.LogError("GemsMissingMessageBox reference missing!", this);
                    // Returns without raising either Accept or Decline.
                    return;
                }
                _gemsMissingMessageBoxSettings.ApplyTo(_gemsMissingMessageBox);
                _gemsMissingMessageBox.Accepted += GemsMissingMessageBoxOnAccepted;
                _gemsMissingMessageBox.Discard += GemsMissingMessageBoxOnDiscard;
                _gemsMissingMessageBox.Closed += GemsMissingMessageBoxOnDiscard;
                _gemsMissingMessageBox.Show();
                return;
            }
            Accept.SafeInvoke(this);
        }
        #endregion

        #region Gems missing MessageBox
        private void GemsMissingMessageBoxOnDiscard(UIMessageBoxController uiMessageBoxController)
        {
            CloseGemsMissingMessageBox(uiMessageBoxController);
            Decline.SafeInvoke(this);
        }

        private void GemsMissingMessageBoxOnAccepted(UIMessageBoxController uiMessageBoxController)
        {
            CloseGemsMissingMessageBox(uiMessageBoxController);
            // Sends the player to the shop, but this payment still ends as Decline.
            GameUI.ShopController.OpenTreasureSection(false);
            Decline.SafeInvoke(this);
        }

        private void CloseGemsMissingMessageBox(UIMessageBoxController messageBox)
        {
            // Undoes exactly the three subscriptions made when the missing-gems box was shown.
            messageBox.Accepted -= GemsMissingMessageBoxOnAccepted;
            messageBox.Discard -= GemsMissingMessageBoxOnDiscard;
            messageBox.Closed -= GemsMissingMessageBoxOnDiscard;
            messageBox.Hide();
        }
        #endregion
    }
}
