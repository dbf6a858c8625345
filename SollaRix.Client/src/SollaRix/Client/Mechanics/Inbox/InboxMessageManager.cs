/*
 * A single shared activity that, once started, waits for the inbox events scenario to report
 * updated items. It passes the unviewed items to NewEventsOccured listeners, then marks each one
 * as viewed, both locally and through the network events handler. Only the first update after
 * Start is handled, because the handler unsubscribes itself on entry. Stop unsubscribes and clears
 * all listeners.
 */
using SollaRix.Client.Extensions;
using SollaRix.Client.Network;
using SollaRix.Client.Network.Handlers;
using SollaRix.Client.Network.Scenarios;
using SollaRix.Services.Containers.Credentials;
using SollaRix.Services.Containers.Events;
using System;
using System.Collections.Generic;

namespace SollaRix.Client.Mechanics.Inbox
{
    public sealed class InboxMessageManager : IGameLogicActivity
    {
        #region events

        public event Action<IList<EventItemContainer>> NewEventsOccured;

        #endregion

        #region Singleton implementation

        /// <summary>
        /// Created eagerly, and the private constructor keeps this the only instance.
        /// </summary>
        public static readonly InboxMessageManager Instance = new InboxMessageManager();
        private InboxMessageManager()
        { }

        #endregion

        #region IGameLogicActivity

        void IGameLogicActivity.Start()
        {
            InboxEventsScenario.Instance.EventItemsUpdated += OnEventItemsUpdated;
        }

        void IGameLogicActivity.Update()
        {
            //nop
        }

        void IGameLogicActivity.Stop()
        {
            InboxEventsScenario.Instance.EventItemsUpdated -= OnEventItemsUpdated;
            // Listeners are dropped with the game that started this, as the scenarios drop theirs,
            // so a restarted game's panel is not preceded by a destroyed one.
            NewEventsOccured = null;
        }

        #endregion

        private void OnEventItemsUpdated()
        {
            // Unsubscribing first means later updates are ignored until Start subscribes again.
            // This holds even when no unviewed events turn up.
            InboxEventsScenario.Instance.EventItemsUpdated -= OnEventItemsUpdated;

            var events = InboxEventsScenario.Instance.EventItems;

            var unviewedEvents = new List<EventItemContainer>();
            foreach (var eventItem in events)
            {
                if (!eventItem.Viewed)
                {
                    unviewedEvents.Add(eventItem);
                }
            }

            // With nothing unviewed, no listeners are called and nothing is sent to the network.
            if (unviewedEvents.Count <= 0)
                return;

            // Listeners run before the items are flagged, so they still see Viewed as false.
            NewEventsOccured.SafeInvoke(unviewedEvents);

            EventsHandler eventsHandler = NetworkLogic.Instance.Events;

            foreach (var eventItem in unviewedEvents)
            {
                // The local flag is set together with the network call for each item, in list
                // order.
                eventItem.Viewed = true;
                eventsHandler.CheckAsViewed(eventItem);
            }
        }
    }
}
