/*
 * Wires an info button and passes its clicks on as InfoClick, with no argument; OnDestroy removes
 * that subscription. Subclasses run their own reference checks first and then call base.Start.
 * This runs after their checks but before their own subscriptions.
 */
using System;
using UnityEngine;

namespace Assets.Scripts.UIScreens.Builder.ContextUI.SubControllers
{
    public class InformationContextUIController : MonoBehaviour
    {
        #region Public Fields

        public UIButtonController InfoButtonController;

        #endregion Public Fields

        #region Public Events

        public event Action InfoClick;

        #endregion Public Events

        #region Protected Methods

        protected virtual void Start()
        {
            if (InfoButtonController == null)
            {
                Debug.LogError("InfoButtonController reference missing", this);
                return;
            }
            InfoButtonController.Click += InfoButtonControllerOnClick;
        }

        protected virtual void OnDestroy()
        {
            InfoButtonController.Click -= InfoButtonControllerOnClick;
        }

        /// <summary>
        /// Protected so derived controllers can reuse the same handler.
        /// </summary>
        protected void InfoButtonControllerOnClick(UIButtonController uiButtonController)
        {
            if (InfoClick != null)
            {
                InfoClick();
            }
        }

        #endregion Protected Methods
    }
}
