/*
 * Declares what an inbox section supplies: an Initialize that takes the event items and the inbox
 * panel, and an Activate with no arguments.
 */
namespace SollaRix.UIScreens.Inbox {
    using System.Collections.Generic;
    using Services.Containers.Events;
    using UnityEngine;

    public abstract class InboxSectionControllerBase : MonoBehaviour {
        public abstract void Activate();

        public abstract void Initialize(IList<EventItemContainer> eventItemContainers, InboxPanelController inboxPanelController);
    }
}
