namespace SollaRix.Client.PushNotifications
{
    /// <summary>
    /// What the game asks of the push notifications service.
    /// </summary>
    public interface IPushNotificationsController
    {
        /// <summary>
        /// Asks the player about push notifications.
        /// </summary>
        void ProcessPushNotificationDialog();
    }
}
