/*
 * Adds an upgrade button to the information context controller and raises its click as the
 * UpgradeClick event. Start checks for the button reference, then runs the base startup and the
 * subscription. OnDestroy removes the subscription before the base teardown.
 */
using System;

namespace Assets.Scripts.UIScreens.Builder.ContextUI.SubControllers
{
    public class BaseContextUIController : InformationContextUIController
    {
        public UIButtonController UpgradeButtonController;
        public event Action UpgradeClick;

        protected override void Start()
        {
            if (UpgradeButtonController == null)
            {
                UnityEngine.Debug.LogError("UpgradeButtonController reference missing", this);
                // Returning here skips base.Start as well as the subscription.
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

        private void UpgradeButtonControllerOnClick(UIButtonController uiButtonController)
        {
            // The event is null when it has no subscribers, so it is checked before raising.
            if (UpgradeClick != null)
            {
                UpgradeClick();
            }
        }
    }
}
