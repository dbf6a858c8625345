using System;

namespace SollaRix.Client.PushNotifications
{
    /// <summary>
    /// A platform's push notification service: registers the device and hands back its token.
    /// </summary>
    public interface IPushNotificationsProvider
    {
        string Token { get; }

        /// <summary>
        /// Registers the device; initialized gets the token once the platform gives it.
        /// </summary>
        void Initialize(Action<string> initialized, string senderId);

        /// <summary>
        /// Clears the notifications that are waiting.
        /// </summary>
        void Clear();
    }
}
