/*
 * Provider for platforms without push support. Its Token is always a fixed text, and both
 * Initialize and Clear only log a warning naming the operating system.
 */
using System;
using UnityEngine;

namespace SollaRix.Client.PushNotifications
{
    /// <summary>
    /// Default implementation of IPushNotificationsProvider for not implemented platforms.
    /// </summary>
    internal sealed class NotImplementedPushNotificationsProvider : IPushNotificationsProvider
    {
        public NotImplementedPushNotificationsProvider()
        {

        }

        string IPushNotificationsProvider.Token
        {
            get { return "Not implemented"; }
        }

        #region Public methods

        /// <summary>
        /// The initialized callback is never invoked, so nothing that waits on it continues.
        /// </summary>
        void IPushNotificationsProvider.Initialize(Action<string> initialized, string id = null)
        {
            UnityEngine.Debug.LogWarning(string.Format("Push notifications are not implemented for {0}!", SystemInfo.operatingSystem));
        }

        void IPushNotificationsProvider.Clear()
        {
            UnityEngine.Debug.LogWarning(string.Format("Push notifications are not implemented for {0}!", SystemInfo.operatingSystem));
        }
        #endregion
    }
}
