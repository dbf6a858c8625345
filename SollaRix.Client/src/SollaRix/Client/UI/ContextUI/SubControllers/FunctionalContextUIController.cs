/*
 * Adds a single functional button to BaseContextUIController and re-raises its clicks as the
 * argument-free FunctionalClick event.
 */
using System;
using Assets.Scripts.UIScreens.Builder.ContextUI.SubControllers;
using UnityEngine;

namespace SollaRix.Client.UI.ContextUI.SubControllers
{
    public sealed class FunctionalContextUIController : BaseContextUIController
    {
        #region Public Fields

        public UIButtonController FunctionalButtonController;

        #endregion Public Fields

        #region Public Events

        public event Action FunctionalClick;

        #endregion Public Events

        #region Protected Methods

        protected override void Start()
        {
            // Without the button, Start returns before base.Start, so the base class's Start is
            // never called.
            if (FunctionalButtonController == null)
            {
                Debug.LogError("FunctionalButtonController reference missing", this);
                return;
            }
            base.Start();
            FunctionalButtonController.Click += FunctionalButtonControllerOnClick;
        }

        protected override void OnDestroy()
        {
            // Unsubscribes before base.OnDestroy, the reverse of the order in Start.
            FunctionalButtonController.Click -= FunctionalButtonControllerOnClick;
            base.OnDestroy();
        }

        #endregion Protected Methods

        #region Private Methods

        /// <summary>
        /// With no subscribers the click is dropped.
        /// </summary>
        private void FunctionalButtonControllerOnClick(UIButtonController uiButtonController)
        {
            if (FunctionalClick != null)
            {
                FunctionalClick();
            }
        }

        #endregion Private Methods
    }
}
