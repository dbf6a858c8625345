/*
 * Drives a mine panel with two collect-all buttons, one for gold and one for elixir, of which
 * ShowCollectAllButton leaves at most one visible. That method hides both buttons and reveals the
 * one matching a resource type. CollectAllEnabled turns both on or off together, and clicks on
 * either button come out as the same argument-free CollectAllClick event. Start needs both buttons
 * assigned before base.Start and the subscriptions run.
 */
using System;
using SollaRix.Services.Enums;
using UnityEngine;

namespace Assets.Scripts.UIScreens.Builder.ContextUI.SubControllers.Mines
{
    public class MineContextUIController : BaseContextUIController
    {
        #region Public Fields

        public UIButtonController CollectAllButtonControllerGold;

        public UIButtonController CollectAllButtonControllerElixir;

        /// <summary>
        /// Backing store for CollectAllEnabled; it keeps the last value set even when a button
        /// reference is missing.
        /// </summary>
        private bool _collectAllEnabled;

        #endregion Public Fields

        #region Public Events

        public event Action CollectAllClick;

        #endregion Public Events

        #region Public Properties

        public bool CollectAllEnabled
        {
            get { return _collectAllEnabled; }
            set
            {
                // The flag is stored before the reference checks, so a read returns the new value
                // even if neither button was updated.
                _collectAllEnabled = value;

                if (CollectAllButtonControllerElixir != null)
                    CollectAllButtonControllerElixir.Enabled = value;
                else
                    Debug.LogError("CollectAllButtonControllerElixir reference missing", this);

                if (CollectAllButtonControllerGold != null)
                    CollectAllButtonControllerGold.Enabled = value;
                else
                    Debug.LogError("CollectAllButtonControllerGold reference missing", this);
            }
        }

        #endregion Public Properties

        #region Public Methods

        /// <summary>
        /// Example: Mana hides both buttons, then activates the elixir button and refreshes its
        /// sprite anchors. Gold does the same with the gold button.
        /// </summary>
        public void ShowCollectAllButton(ResourceTypes resourceTypes)
        {
            // Hiding first means a call leaves only the selected button active, whatever an
            // earlier call showed.
            HideCollectAllButtons();

            UIButtonController selectedCollectAllButtonController = null;

            switch (resourceTypes)
            {
                case ResourceTypes.Gold:
                    selectedCollectAllButtonController = CollectAllButtonControllerGold;
                    break;

                case ResourceTypes.Mana:
                    selectedCollectAllButtonController = CollectAllButtonControllerElixir;
                    break;
            }

            if (selectedCollectAllButtonController != null)
            {
                selectedCollectAllButtonController.gameObject.SetActive(true);
                // Anchors are refreshed after activation so the sprite is laid out against them
                // again in its now active state.
                selectedCollectAllButtonController.Sprite.UpdateAnchors();
            }
            else
            {
                // Any other resource type, or an unassigned button for Gold or Mana, ends here and
                // leaves both buttons hidden.
                Debug.LogError(string.Format("Collect all button for ResourceTypes.{0} is not implemented", resourceTypes), this);
            }
        }

        public void HideCollectAllButtons()
        {
            if (CollectAllButtonControllerGold != null)
                CollectAllButtonControllerGold.gameObject.SetActive(false);
            else
                Debug.LogError("CollectAllButtonControllerGold reference missing", this);

            if (CollectAllButtonControllerElixir != null)
                CollectAllButtonControllerElixir.gameObject.SetActive(false);
            else
                Debug.LogError("CollectAllButtonControllerElixir reference missing", this);
        }

        #endregion Public Methods

        #region Protected Methods

        protected override void Start()
        {
            if (CollectAllButtonControllerGold == null)
            {
                Debug.LogError("CollectAllButtonControllerGold reference missing", this);
                return;
            }

            if (CollectAllButtonControllerElixir == null)
            {
                Debug.LogError("CollectAllButtonControllerElixir reference missing", this);
                return;
            }

            base.Start();

            // Both buttons share one handler, so subscribers cannot tell from the event which
            // resource was clicked.
            CollectAllButtonControllerElixir.Click += CollectAllButtonControllerOnClick;
            CollectAllButtonControllerElixir.Sprite.UpdateAnchors();

            CollectAllButtonControllerGold.Click += CollectAllButtonControllerOnClick;
            CollectAllButtonControllerGold.Sprite.UpdateAnchors();
        }

        protected override void OnDestroy()
        {
            CollectAllButtonControllerElixir.Click -= CollectAllButtonControllerOnClick;
            CollectAllButtonControllerGold.Click -= CollectAllButtonControllerOnClick;
            base.OnDestroy();
        }

        #endregion Protected Methods

        #region Private Methods

        private void CollectAllButtonControllerOnClick(UIButtonController uiButtonController)
        {
            if (CollectAllClick != null)
            {
                CollectAllClick();
            }
        }

        #endregion Private Methods
    }
}
