/*
 * Adds boost and functional buttons to BaseContextUIController and re-raises their clicks as
 * BoostClick and FunctionalClick, both without arguments; BoostableContextUIController builds on
 * this with boost labels. Start needs both buttons before base.Start runs, and OnDestroy removes
 * both handlers before the base cleanup.
 */
using System;
using Assets.Scripts.UIScreens.Builder.ContextUI.SubControllers;
using UnityEngine;

namespace SollaRix.Client.UI.ContextUI.SubControllers
{
    public class UltimateContextUIController : BaseContextUIController
    {
        #region Public Fields

        public UIButtonController BoostButtonController;

        public UIButtonController FunctionalButtonController;

        #endregion Public Fields

        #region Public Events

        public event Action BoostClick;

        public event Action FunctionalClick;

        #endregion Public Events

        #region Protected Methods

        protected override void Start()
        {
            // The boost button is checked first, so only its error is logged when both are
            // missing. These messages carry no context object.
            if (BoostButtonController == null)
            {
                Debug.LogError("BoostButtonController reference missing");
                return;
            }

            if (FunctionalButtonController == null)
            {
                Debug.LogError("FunctionalButtonController reference missing");
                return;
            }

            base.Start();
            // Each button has its own handler, so the two events stay separate.
            BoostButtonController.Click += BoostButtonControllerOnClick;
            FunctionalButtonController.Click += FunctionalButtonControllerOnClick;
        }

        protected override void OnDestroy()
        {
            BoostButtonController.Click -= BoostButtonControllerOnClick;
            FunctionalButtonController.Click -= FunctionalButtonControllerOnClick;
            base.OnDestroy();
        }

        #endregion Protected Methods

        #region Private Methods

        private void FunctionalButtonControllerOnClick(UIButtonController uiButtonController)
        {
            if (FunctionalClick != null)
            {
                FunctionalClick();
            }
        }

        /// <summary>
        /// With no subscribers the click is dropped.
        /// </summary>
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
