/*
 * Push provider backed by the GCM plugin. Construction initializes the plugin and wires the error
 * and unregister callbacks. Initialize registers with the sender id and reports the token once,
 * through a one-shot registered callback.
 */
using System;
using UnityEngine;
using SollaRix.Client.Extensions;

namespace SollaRix.Client.PushNotifications
{
    /// <summary>
    /// Android implementations of IPushNotificationsProvider.
    /// </summary>
    public sealed class AndroidPushNotificationsProvider : IPushNotificationsProvider
    {
        /// <summary>
        /// Keeps this text until registration succeeds, and becomes empty after unregistration.
        /// </summary>
        private string token = "Not initialized";

        public AndroidPushNotificationsProvider()
        {
            GCM.Initialize();

            GCM.SetErrorCallback(OnError);
            GCM.SetUnregisteredCallback(OnUnregister);
        }

        string IPushNotificationsProvider.Token
        {
            get { return token; }
        }

        void IPushNotificationsProvider.Initialize(System.Action<string> initialized, string senderId)
        {
            // The callback removes itself after reporting, so a later registration event does not
            // call initialized again.
            GCM.SetRegisteredCallback(id =>
                                          {
                                              token = GCM.GetRegistrationId();

                                              initialized.SafeInvoke(token);
                                              GCM.SetRegisteredCallback(null);
                                          });

            GCM.Register(new []{ senderId });
        }

        void IPushNotificationsProvider.Clear()
        {
            
        }

        #region Private

        private void OnError(string error)
        {
            UnityEngine.Debug.LogError("Push notifications error: " + error);
        }

        private void OnUnregister(string registrationId)
        {
            token = string.Empty;
        }
        #endregion 
    }

    
}
