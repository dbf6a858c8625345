/*
 * Keeps the client's list of inbox event items. Start creates an empty list and appends each event
 * the server pushes, raising EventItemsUpdated each time; GetEvents asks for the full list, and
 * its reply replaces the contents. EventItems is null until Start runs.
 */
using System.Collections.Generic;
using SollaRix.Client.Extensions;
using SollaRix.Services.Containers.Events;

namespace SollaRix.Client.Network.Scenarios
{
    public sealed class InboxEventsScenario : INetworkScenario
    {
        private InboxEventsScenario()
        {
            
        }
        public static readonly InboxEventsScenario Instance = new InboxEventsScenario();
        public event System.Action EventItemsUpdated;
        public List<EventItemContainer> EventItems { get; private set; }
        
        void INetworkScenario.Start()
        {
            EventItems = new List<EventItemContainer>();
            NetworkLogic.Instance.Events.NewEventResponse += OnNewEventResponse;
        }

        void INetworkScenario.Stop()
        {
            // Subscribers are dropped; EventItems keeps its contents.
            EventItemsUpdated = null;
            NetworkLogic.Instance.Events.NewEventResponse -= OnNewEventResponse;
        }

        public void GetEvents()
        {
            // OnGetEventsResponse removes this subscription itself when the reply arrives.
            NetworkLogic.Instance.Events.GetEventsResponse += OnGetEventsResponse;
            NetworkLogic.Instance.Events.GetEvents();
        }

        private void OnNewEventResponse(EventItemContainer container)
        {
            EventItems.Add(container);
            EventItemsUpdated.SafeInvoke();
        }

        private void OnGetEventsResponse(EventListContainer container)
        {
            NetworkLogic.Instance.Events.GetEventsResponse -= OnGetEventsResponse;
            // Cleared even when the reply has no items, so a null list leaves EventItems empty
            // rather than stale.
            EventItems.Clear();

            if (container.EventItemContainers != null)
            {
                EventItems.AddRange(container.EventItemContainers);
            }

            EventItemsUpdated.SafeInvoke();
        }
    }
}
