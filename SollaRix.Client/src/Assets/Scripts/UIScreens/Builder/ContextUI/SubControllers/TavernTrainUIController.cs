/*
 * Serves a training panel that adds cancel, boost and instant-train buttons and three boost labels
 * to the info button of InformationContextUIController. Clicks come out as CancelTrainClick,
 * BoostClick and InstantTrainClick, without arguments. The label properties read an empty string
 * from an unassigned label and log an error on writes. InstantPrice works the same way through the
 * instant button's own Text. Start requires all three buttons before base.Start, and OnDestroy
 * removes its handlers before the base removes the info handler.
 */
using System;
using UnityEngine;

namespace Assets.Scripts.UIScreens.Builder.ContextUI.SubControllers
{
    public sealed class TavernTrainUIController : InformationContextUIController
    {
        #region Public Fields

        public UIButtonController CancelTrainButtonController;

        public UIButtonController BoostButtonController;

        public UIButtonController InstantTrainButtonController;

        public UILabel BoostTimeLabel;

        public UILabel BoostPriceLabel;

        public UILabel BoostRemainsLabel;

        #endregion Public Fields

        #region Public Events

        public event Action CancelTrainClick;

        public event Action BoostClick;

        public event Action InstantTrainClick;

        #endregion Public Events

        #region Public Properties

        public string BoostTime
        {
            get { return BoostTimeLabel != null ? BoostTimeLabel.text : string.Empty; }
            set
            {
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

        /// <summary>
        /// The price is shown as the instant button's caption, so no extra label is needed; a
        /// missing button reads as empty.
        /// </summary>
        public string InstantPrice
        {
            get { return InstantTrainButtonController != null ? InstantTrainButtonController.Text : string.Empty; }
            set
            {
                if (InstantTrainButtonController != null) InstantTrainButtonController.Text = value;
                else Debug.LogError("InstantTrainButtonController reference missing", this);
            }
        }

        #endregion Public Properties

        #region Protected Methods

        protected override void Start()
        {
            // The buttons are checked in the order cancel, boost, instant, so only the first
            // missing one is reported. Any gap skips base.Start and leaves every button, the info
            // one included, unsubscribed.
            if (CancelTrainButtonController == null)
            {
                // These errors are logged without this component as context, so the console entry
                // does not select it.
                Debug.LogError("CancelTrainButtonController reference missing");
                return;
            }

            if (BoostButtonController == null)
            {
                Debug.LogError("BoostButtonController reference missing");
                return;
            }

            if (InstantTrainButtonController == null)
            {
                Debug.LogError("InstantTrainButtonController reference missing");
                return;
            }

            base.Start();
            // Subscriptions happen after base.Start, which wires the info button.
            CancelTrainButtonController.Click += CancelTrainButtonControllerOnClick;
            BoostButtonController.Click += BoostButtonControllerOnClick;
            InstantTrainButtonController.Click += InstantTrainButtonControllerOnClick;
        }

        protected override void OnDestroy()
        {
            CancelTrainButtonController.Click -= CancelTrainButtonControllerOnClick;
            BoostButtonController.Click -= BoostButtonControllerOnClick;
            InstantTrainButtonController.Click -= InstantTrainButtonControllerOnClick;
            base.OnDestroy();
        }

        #endregion Protected Methods

        #region Private Methods

        private void InstantTrainButtonControllerOnClick(UIButtonController uiButtonController)
        {
            if (InstantTrainClick != null)
            {
                InstantTrainClick();
            }
        }

        /// <summary>
        /// Like the other two handlers, this ignores which button was clicked, and the click is
        /// dropped without subscribers.
        /// </summary>
        private void BoostButtonControllerOnClick(UIButtonController uiButtonController)
        {
            if (BoostClick != null)
            {
                BoostClick();
            }
        }

        private void CancelTrainButtonControllerOnClick(UIButtonController uiButtonController)
        {
            if (CancelTrainClick != null)
            {
                CancelTrainClick();
            }
        }

        #endregion Private Methods
    }
}
