/*
 * Adds cancel and instant-complete buttons to the info button of InformationContextUIController
 * and re-raises their clicks as CancelProgressClick and InstantCompleteProcessClick, neither
 * carrying an argument. Start requires both buttons before calling base.Start, so a missing one
 * leaves the info button unsubscribed as well. OnDestroy removes this class's handlers before the
 * base removes its own.
 */
using System;
using Assets.Scripts.UIScreens.Builder.ContextUI.SubControllers;
using UnityEngine;

namespace Assets.Scripts.UIScreens.Builder.ContextUI.SubControllers
{
    public sealed class ProgressContextUIController : InformationContextUIController
    {
        #region Public Fields

        public UIButtonController CancelProcessButtonController;

        public UIButtonController InstantCompleteProcessButtonController;

        #endregion Public Fields

        #region Public Events

        public event Action CancelProgressClick;

        public event Action InstantCompleteProcessClick;

        #endregion Public Events

        #region Protected Methods

        protected override void Start()
        {
            // The cancel button is checked first, so when both are missing only its error appears.
            if (CancelProcessButtonController == null)
            {
                Debug.LogError("CancelProcessButtonController reference missing", this);
                return;
            }

            if (InstantCompleteProcessButtonController == null)
            {
                Debug.LogError("InstantCompleteProcessButtonController reference missing", this);
                return;
            }
            base.Start();
            CancelProcessButtonController.Click += CancelProcessButtonControllerOnClick;
            InstantCompleteProcessButtonController.Click += InstantCompleteProcessButtonControllerOnClick;
        }

        protected override void OnDestroy()
        {
            CancelProcessButtonController.Click -= CancelProcessButtonControllerOnClick;
            InstantCompleteProcessButtonController.Click -= InstantCompleteProcessButtonControllerOnClick;
            base.OnDestroy();
        }

        #endregion Protected Methods

        #region Private Methods

        private void InstantCompleteProcessButtonControllerOnClick(UIButtonController uiButtonController)
        {
            if (InstantCompleteProcessClick != null)
            {
                InstantCompleteProcessClick();
            }
        }

        /// <summary>
        /// The cancel process button raises the event named CancelProgressClick, so subscribers
        /// must use that name rather than one matching the button.
        /// </summary>
        private void CancelProcessButtonControllerOnClick(UIButtonController uiButtonController)
        {
            if (CancelProgressClick != null)
            {
                CancelProgressClick();
            }
        }

        #endregion Private Methods
    }
}
