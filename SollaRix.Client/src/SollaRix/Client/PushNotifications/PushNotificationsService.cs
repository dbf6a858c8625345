/*
 * Unity singleton that registers the device for push notifications once the player is logged in.
 * Start either proceeds at once or subscribes to PlayerLogin. OnPlayerLoggedIn initializes the
 * provider, whose callback sends the token and device identifier to the server through the
 * Identity handler. Every subscription is removed either when its event has fired or in OnDestroy.
 * The provider is shared statically and created on first use.
 */
using System.Diagnostics;

using SollaRix.Client.ApplicationInfo;
using SollaRix.Client.Network;
using SollaRix.Client.Network.Scenarios;
using SollaRix.Services.Containers.Credentials;

using UnityEngine;
using Debug = UnityEngine.Debug;

namespace SollaRix.Client.PushNotifications
{
    /// <summary>
    /// Provides common interface to setup and manipulate with push notifications service.
    /// </summary>
    public sealed class PushNotificationsService : MonoSingleton<PushNotificationsService>, IPushNotificationsController
    {
        /// <summary>
        /// Static, so every instance of the component shares one provider.
        /// </summary>
        private static IPushNotificationsProvider _provider = null;
        private NetworkLogic networkLogic;

        [SerializeField]
        private string androidSenderId = "YOUR_GCM_SENDER_ID";

        private PlayerIdentityScenario player = PlayerIdentityScenario.Instance;

        void IPushNotificationsController.ProcessPushNotificationDialog()
        {
        }

        private void Start()
        {
            // Only the component for which IsInstance is true does any work, which keeps
            // duplicates from registering twice.
            if (IsInstance)
            {
                networkLogic = NetworkLogic.Instance;
                if (player != null)
                {
                    if (player.IsPlayerLoggedIn)
                    {
                        OnPlayerLoggedIn();
                    }
                    else
                    {
                        player.PlayerLogin += OnPlayerLoggedIn;
                    }
                }
            }
        }

        private void OnApplicationPause(bool pause)
        {
            // Runs on resume: pause is false when the app returns to the foreground.
            if (IsInstance && !pause)
            {
                Provider.Clear();
            }
        }

        protected override void OnDestroy()
        {
            if (IsInstance)
            {
                if (player != null)
                {
                    player.PlayerLogin -= OnPlayerLoggedIn;
                }
                if (networkLogic != null)
                {
                    networkLogic.Identity.SetPushNotificationsDeviceTokenResponse -= OnDeviceTokenSent;
                }
            }
            base.OnDestroy();
        }

        #region Private

        private void PushRegisterCallBack(string token)
        {
            Debug.Log(string.Format("Sending push token {0} to the server", token));
            // Subscribed before the request is sent, so the response cannot arrive unobserved.
            networkLogic.Identity.SetPushNotificationsDeviceTokenResponse += OnDeviceTokenSent;
            networkLogic.Identity.SetPushNotificationsDeviceToken(token, ApplicationInfoService.Provider.UniqueDeviceIdentifier);
        }

        private void OnDeviceTokenSent(SetPushTokenContainer container)
        {
            // Removes itself, so each token request is logged only once.
            networkLogic.Identity.SetPushNotificationsDeviceTokenResponse -= OnDeviceTokenSent;
            Debug.Log(string.Format("Push token {0} sent to the server", container.PushToken));
        }

        private void OnPlayerLoggedIn()
        {
            if (player != null)
            {
                // Unsubscribes first, so a repeated login event cannot initialize the provider
                // again.
                player.PlayerLogin -= OnPlayerLoggedIn;
            }
            Provider.Initialize(PushRegisterCallBack, androidSenderId);
        }

        private static IPushNotificationsProvider Provider
        {
            get
            {
                if (_provider == null)
                {
                    // Created lazily on first use, and always as the Android provider.
                    _provider = new AndroidPushNotificationsProvider();
                }

                return _provider;
            }
        }
        #endregion
    }
}
