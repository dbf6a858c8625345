/*
 * Holds one notification's text, display time and color, built from UINotificationSettings.
 */
using System;
using UnityEngine;

namespace SollaRix.UIScreens.Builder.Notifications
{
    public sealed class UINotification
    {
        public UINotification() : this(new UINotificationSettings())
        {
        }

        public UINotification(UINotificationSettings settings)
        {
            Text = settings.Text;
            // A settings Time of 2.5 becomes 2.5 seconds, and the default 0 gives TimeSpan.Zero.
            Time = TimeSpan.FromSeconds(settings.Time);
            Color = settings.Color;
        }

        public string Text { get; set; }

        public TimeSpan Time { get; set; }

        public Color Color { get; set; }
    }
}
