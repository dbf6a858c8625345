/*
 * Calls ProcessPushNotificationDialog on the push notifications controller and finishes as soon as
 * that call returns; there is no Undo.
 */
using SollaRix.Client.PushNotifications;
using UnityEngine;

namespace SollaRix.Client.Tutorial
{
    public sealed class CommandPushNotificationsPromt : BaseCommand, ITutorialCommand
    {
        private readonly IPushNotificationsController push;

        public CommandPushNotificationsPromt(ICommandRecord cmd, ITutorialCommandLinks links)
            : base(cmd)
        {
            push = links.PushNotificationsController;
        }

        void ITutorialCommand.Execute()
        {
            push.ProcessPushNotificationDialog();
            _isDone = true;
        }
    }
}
