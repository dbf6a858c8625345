/*
 * Adds cancel and instant buttons to the rotate, swap and info buttons from
 * RotatableContextUIController and re-raises their clicks as CancelClick and InstantClick. Start
 * needs both buttons assigned before it hands over to base.Start. OnDestroy removes this class's
 * handlers first and then lets the base remove its own.
 */
using System;
using UnityEngine;

namespace Assets.Scripts.UIScreens.Builder.ContextUI.SubControllers
{
    public sealed class InstantContextUIComponent : RotatableContextUIController
    {
        #region Public Fields

        public UIButtonController CancelButtonController;

        public UIButtonController InstantButtonController;

        #endregion Public Fields

        #region Public Events

        public event Action CancelClick;

        public event Action InstantClick;

        #endregion Public Events

        #region Protected Methods

        protected override void Start()
        {
            // The instant button is checked first, so when both are missing only its error is
            // logged. If either one is missing, base.Start is skipped and every button, inherited
            // ones included, stays unsubscribed.
            if (InstantButtonController == null)
            {
                Debug.LogError("InstantButtonController reference missing", this);
                return;
            }
            if (CancelButtonController == null)
            {
                Debug.LogError("CancelButtonController reference missing", this);
                return;
            }
            base.Start();
            // These run after base.Start returns, even if that call stopped early on one of its
            // own missing references.
            InstantButtonController.Click += InstantButtonControllerOnClick;
            CancelButtonController.Click += CancelButtonControllerOnClick;
        }

        protected override void OnDestroy()
        {
            InstantButtonController.Click -= InstantButtonControllerOnClick;
            CancelButtonController.Click -= CancelButtonControllerOnClick;
            base.OnDestroy();
        }

        #endregion Protected Methods

        #region Private Methods

        private void CancelButtonControllerOnClick(UIButtonController uiButtonController)
        {
            if (CancelClick != null)
            {
                CancelClick();
            }
        }

        private void InstantButtonControllerOnClick(UIButtonController uiButtonController)
        {
            if (InstantClick != null)
            {
                InstantClick();
            }
        }

        #endregion Private Methods
    }
}
