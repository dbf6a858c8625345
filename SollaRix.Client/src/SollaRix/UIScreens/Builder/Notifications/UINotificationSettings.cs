/*
 * Serializable settings for one notification: display time in seconds, plus text and color.
 */
using System;
using UnityEngine;

namespace SollaRix.UIScreens.Builder.Notifications
{
    [Serializable]
    public sealed class UINotificationSettings
    {
        #region Public Fields

        public float Time;

        public string Text = string.Empty;

        public Color Color = Color.white;

        #endregion Public Fields
    }
}
