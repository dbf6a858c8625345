/*
 * Adds an upgrade button to the rotate, swap and info buttons of RotatableContextUIController and
 * re-raises its clicks as the argument-free UpgradeClick event.
 */
using System;
using UnityEngine;

namespace Assets.Scripts.UIScreens.Builder.ContextUI.SubControllers
{
    public class CommonContextUIController : RotatableContextUIController
    {
        #region Public Fields

        public UIButtonController UpgradeButtonController;

        #endregion Public Fields

        #region Public Events

        public event Action UpgradeClick;

        #endregion Public Events

        #region Protected Methods

        protected override void Start()
        {
            // A missing upgrade button stops Start here, before base.Start, so none of the
            // inherited buttons get their click handlers either.
            if (UpgradeButtonController == null)
            {
                Debug.LogError("UpgradeButtonController reference missing", this);
                return;
            }
            base.Start();
            UpgradeButtonController.Click += UpgradeButtonControllerOnClick;
        }

        protected override void OnDestroy()
        {
            UpgradeButtonController.Click -= UpgradeButtonControllerOnClick;
            base.OnDestroy();
        }

        #endregion Protected Methods

        #region Private Methods

        /// <summary>
        /// The clicked button is ignored, and with no subscribers the click is dropped.
        /// </summary>
        private void UpgradeButtonControllerOnClick(UIButtonController uiButtonController)
        {
            if (UpgradeClick != null)
            {
                UpgradeClick();
            }
        }

        #endregion Private Methods
    }
}
