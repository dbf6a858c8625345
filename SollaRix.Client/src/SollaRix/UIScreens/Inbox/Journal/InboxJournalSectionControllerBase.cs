/*
 * Base MonoBehaviour for journal sections: a subclass receives event containers and the owning
 * panel through Initialize, and shows itself in Activate.
 */
using System.Collections.Generic;
using SollaRix.Services.Containers.Events;
using UnityEngine;

namespace SollaRix.UIScreens.Inbox.Journal
{
	public abstract class InboxJournalSectionControllerBase : MonoBehaviour 
	{
	    public abstract void Activate();

		public abstract void Initialize(IList<EventItemContainer> eventItemContainers, InboxJournalPanelController inboxJournalPanelController);
	}
}
