using System;
using SollaRix.Client.Extensions;

namespace SollaRix.Client.PushNotifications
{
    /// <summary>
    /// Implementation of IPushNotificationsProvider that ignores any push notification functionality.
    /// </summary>
    internal sealed class IgnorePushNotificationsProvider : IPushNotificationsProvider
    {
        private string token = "Editor: not inititalized";

        string IPushNotificationsProvider.Token
        {
            get { return token; }
        }

        #region Public methods

        /// <summary>
        /// The callback runs synchronously, before Initialize returns.
        /// </summary>
        void IPushNotificationsProvider.Initialize(Action<string> initialized, string id = null)
        {
            token = "Editor: inititalized";
            initialized.SafeInvoke(token);
        }

        void IPushNotificationsProvider.Clear()
        {
            UnityEngine.Debug.Log("Editor: pushes cleared.");
        }
        #endregion
    }
}
