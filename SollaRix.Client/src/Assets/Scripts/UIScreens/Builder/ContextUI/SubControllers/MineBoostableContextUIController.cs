/*
 * Extends the mine panel's gold and elixir collect-all buttons with a boost button and three
 * labels for boost time, price and remains. Boost clicks come out as the argument-free BoostClick
 * event. The label properties read an empty string from an unassigned label and log an error
 * instead of writing to one. Start checks only the boost button and leaves the collect-all checks
 * to MineContextUIController.Start.
 */
using System;
using Assets.Scripts.UIScreens.Builder.ContextUI.SubControllers.Mines;
using UnityEngine;

namespace Assets.Scripts.UIScreens.Builder.ContextUI.SubControllers
{
    public sealed class MineBoostableContextUIController : MineContextUIController
    {
        #region Public Fields

        public UIButtonController BoostButtonController;

        public UILabel BoostTimeLabel;

        public UILabel BoostPriceLabel;

        public UILabel BoostRemainsLabel;

        #endregion Public Fields

        #region Public Events

        public event Action BoostClick;

        #endregion Public Events

        #region Public Properties

        public string BoostTime
        {
            get { return BoostTimeLabel != null ? BoostTimeLabel.text : string.Empty; }
            set
            {
                // The text lives only in the label, so a write without a label is lost.
                if (BoostTimeLabel != null) BoostTimeLabel.text = value;
                else Debug.LogError("BoostTimeLabel reference missing", this);
            }
        }

        public string BoostPrice
        {
            get { return BoostPriceLabel != null ? BoostPriceLabel.text : string.Empty; }
            set
            {
                if (BoostPriceLabel != null) BoostPriceLabel.text = value;
                else Debug.LogError("BoostPriceLabel reference missing", this);
            }
        }

        public string BoostRemains
        {
            get { return BoostRemainsLabel != null ? BoostRemainsLabel.text : string.Empty; }
            set
            {
                if (BoostRemainsLabel != null) BoostRemainsLabel.text = value;
                else Debug.LogError("BoostRemainsLabel reference missing", this);
            }
        }

        #endregion Public Properties

        #region Protected Methods

        protected override void Start()
        {
            // Returning here skips base.Start, so the collect-all buttons are not subscribed
            // either.
            if (BoostButtonController == null)
            {
                Debug.LogError("BoostButtonController reference missing", this);
                return;
            }
            base.Start();
            // Subscribed after base.Start returns, even when that call stopped early on a missing
            // collect-all button.
            BoostButtonController.Click += BoostButtonControllerOnClick;
        }

        protected override void OnDestroy()
        {
            BoostButtonController.Click -= BoostButtonControllerOnClick;
            base.OnDestroy();
        }

        #endregion Protected Methods

        #region Private Methods

        private void BoostButtonControllerOnClick(UIButtonController uiButtonController)
        {
            if (BoostClick != null)
            {
                BoostClick();
            }
        }

        #endregion Private Methods
    }
}
