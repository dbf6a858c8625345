/*
 * Collects incoming inbox events, picks the raids on the local player made by someone else, and
 * shows them as rows in a popup with the summed defender rating change. Initialize subscribes to
 * the inbox manager's new-events event and the player identity's update event. Incoming events are
 * appended to cachedItems and processed once a player is known, either at once or on the next
 * player update. Processing fills pooled rows cloned from a hidden template, reports cached raids
 * to statistics and empties the cache. Accept, close and background clicks all hide the panel.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Assets.Scripts.UIControllers;
using SollaRix.Client.Analytics;
using SollaRix.Client.Extensions;
using SollaRix.Client.Mechanics.Inbox;
using SollaRix.Client.Network.Scenarios;
using SollaRix.Services.Containers.Credentials;
using SollaRix.Services.Containers.Events;
using SollaRix.Services.Containers.Events.Raid;
using SollaRix.Services.Enums.Events;
using UnityEngine;

namespace SollaRix.UIScreens.Inbox.Notification
{
    public sealed class InboxNotificationPanelController : MonoBehaviour
    {
        [SerializeField]
        private InboxRaidNotificationItemController _itemTemplate;
        [SerializeField] 
        private UIGrid _grid;
        [SerializeField]
        private UIScrollView _scrollView;
        [SerializeField]
        private UILabel _ratingLabel;
        [SerializeField]
        private UIButtonController _closeButton;
        [SerializeField]
        private UIButtonController _acceptButton;

        [SerializeField]
        private UIWindowBackgroundController _windowBackground;

        private bool _initialized;
        /// <summary>
        /// Events received but not yet processed, filled by ProcessNewItems; the list is cleared
        /// only after a run that found at least one raid to show, so other events stay and are
        /// checked again on the next run.
        /// </summary>
        private List<EventItemContainer> cachedItems = new List<EventItemContainer>();

        /// <summary>
        /// Pool of row controllers cloned from _itemTemplate; it only grows, and rows beyond the
        /// current result count are left inactive.
        /// </summary>
        private readonly IList<InboxRaidNotificationItemController> _items = new List<InboxRaidNotificationItemController>();

        /// <summary>
        /// Hides the template so it never shows as a row, hooks the three click handlers and logs
        /// each missing inspector reference; a handler whose button is missing is simply not wired.
        /// </summary>
        private void Awake()
        {
            if (_itemTemplate != null)
            {
                _itemTemplate.gameObject.SetActive(false);
            }
            else
            {
                Debug.LogError("ItemTemplate reference missing!", this);
            }

            if (_grid == null)
            {
                Debug.LogError("Grid reference missing!", this);
            }



            if (_scrollView == null)
            {
                Debug.LogError("ScrollView reference missing!", this);
            }

            if (_ratingLabel == null)
            {
                Debug.LogError("RatingLabel reference missing!", this);
            }

            if (_acceptButton != null)
            {
                _acceptButton.Click += AcceptButtonOnClick;
            }
            else
            {
                Debug.LogError("AcceptButton reference missing!", this);
            }

            if (_closeButton != null)
            {
                _closeButton.Click += CloseButtonOnClick;
            }
            else
            {
                Debug.LogError("CloseButton reference missing!", this);
            }

            if (_windowBackground != null)
            {
                _windowBackground.Click += WindowBackgroundOnClick;
            }
            else
            {
                Debug.LogError("WindowBackground reference missing!", this);
            }
        }

        /// <summary>
        /// Removes the subscriptions made in Awake and Initialize so the singletons and buttons no
        /// longer call into this destroyed object.
        /// </summary>
        private void OnDestroy()
        {
            InboxMessageManager.Instance.NewEventsOccured -= ProcessNewItems;
            PlayerIdentityScenario.Instance.PlayerUpdate -= OnPlayerUpdate;

            if (_acceptButton != null)
            {
                _acceptButton.Click -= AcceptButtonOnClick;
            }
            if (_closeButton != null)
            {
                _closeButton.Click -= CloseButtonOnClick;
            }
            if (_windowBackground != null)
            {
                _windowBackground.Click -= WindowBackgroundOnClick;
            }
        }

        /// <summary>
        /// Must run before any events can reach the panel; the flag keeps repeated calls from
        /// adding the handlers twice, which would process each batch twice.
        /// </summary>
        public void Initialize()
        {
            if (!_initialized)
            {
                InboxMessageManager.Instance.NewEventsOccured += ProcessNewItems;
                PlayerIdentityScenario.Instance.PlayerUpdate += OnPlayerUpdate;
                _initialized = true;
            }
        }

        /// <summary>
        /// The argument is not used; the player is read from the scenario singleton, and events
        /// cached while no player existed are processed now.
        /// </summary>
        private void OnPlayerUpdate(PlayerContainer player)
        {
            ProcessCachedItems(PlayerIdentityScenario.Instance.Player);
        }

        public void ProcessNewItems(IList<EventItemContainer> eventItems)
        {
            cachedItems.AddRange(eventItems);

            // hm... вдруг объект не успел инициализоваться.
            var player = PlayerIdentityScenario.Instance.Player;
            // Without a player the raids cannot be filtered by id, so the events wait in
            // cachedItems until OnPlayerUpdate runs.
            if (null == player)
            {
                return;
            }

            ProcessCachedItems(player);
        }

        private void ProcessCachedItems(PlayerContainer player)
        {
            var playerDefenceResults = GetPlayerDefenceResults(cachedItems, player.Id);
            // With no defence raids nothing is shown and the cache is kept as it is.
            if (playerDefenceResults.Count == 0)
            {
                return;
            }

            // Ensures the pool holds at least one row per result; every row is then hidden so
            // leftovers from an earlier, larger batch do not stay visible.
            CreateItems(_items, playerDefenceResults.Count, _itemTemplate);

            foreach (var item in _items)
            {
                item.gameObject.SetActive(false);
            }

            gameObject.SetActive(true);

            var now = DateTime.Now.ToUniversalTime();

            // Example: results with DefenderRatingDiff values of -12 and 4 give a total of -8,
            // written to the label as "-8".
            int totalRatingDiff = 0;
            for (int i = 0; i < playerDefenceResults.Count; i++)
            {
                var raidInfo = playerDefenceResults[i].Content as EventRaidInfoContainer;
                // GetPlayerDefenceResults keeps only items whose Content is an
                // EventRaidInfoContainer, so this check does not skip in practice and result i
                // maps to row i.
                if (raidInfo == null)
                {
                    continue;

                }
                totalRatingDiff += raidInfo.DefenderRatingDiff;
                var item = _items[i];

                if (item != null)
                {
                    item.gameObject.SetActive(true);
                    item.PlayerLevel = 0;
                    item.PlayerNickname = raidInfo.AttackerNickname;
                    // Age of the raid, measured against the current time converted to UTC.
                    item.ElapsedTime = now - raidInfo.RaidDateTime;
                    item.RatingDiff = raidInfo.DefenderRatingDiff;
                }
            }

            if (_ratingLabel != null)
            {
                _ratingLabel.text = totalRatingDiff.ToString(CultureInfo.InvariantCulture);
            }

            // Lays out the rows that were just activated.
            _grid.Reposition();

            // Отслеживание открытия отчета о RaId ________________________________
            foreach (var item in this.cachedItems)
            {
                // Every cached event of type Raid is reported, including raids whose attacker is
                // the local player and which were not shown as rows.
                if (item.EventType == EventTypes.Raid)
                {
                    StatisticsArgValue.SendEvent(
                        Statistics.Instance,
                        StatisticsEvents.Replay_new,
                        new Dictionary<String, String>()
                            {
                                { "Rep_ID", item.Id.ToString() },
                                { "TH_level", player.TowerHouseLevel.ToString() },
                                { "Player_Level", player.CurrentLevel.ToString() }
                            });
                }
            }
            // Очищаем список
            cachedItems.Clear();
        }

        /// <summary>
        /// Keeps, in input order, events whose Content is an EventRaidInfoContainer with an
        /// attacker other than playerId; a null sequence gives an empty list.
        /// </summary>
        private List<EventItemContainer> GetPlayerDefenceResults(IEnumerable<EventItemContainer> eventItems, int playerId)
        {
            List<EventItemContainer> result = new List<EventItemContainer>();

            if (eventItems != null)
            {
                foreach (var eventItem in eventItems)
                {
                    var eventRaidInfo = eventItem.Content as EventRaidInfoContainer;
                    if (eventRaidInfo != null && eventRaidInfo.AttackerId != playerId)
                    {
                        result.Add(eventItem);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Adds clones only for the shortfall: with 2 rows and a count of 5 it makes three, and
        /// with a count at or below the pool size it does nothing. The template is switched on
        /// while cloning so the clones start active, then switched off again.
        /// </summary>
        private static void CreateItems(ICollection<InboxRaidNotificationItemController> items, int count, InboxRaidNotificationItemController template)
        {
            if (items.Count >= count)
            {
                return;
            }

            template.gameObject.SetActive(true);

            for (int i = items.Count; i < count; i++)
            {
                var item = (InboxRaidNotificationItemController) Instantiate(template);

                // Assigning transform.parent keeps world scale, so the template's local scale is
                // copied to make the clone match it under the shared parent.
                item.transform.parent = template.transform.parent;
                item.transform.localScale = template.transform.localScale;
                items.Add(item);
            }

            template.gameObject.SetActive(false);
        }

        private void WindowBackgroundOnClick(UIWindowBackgroundController uiWindowBackgroundController)
        {
            this.gameObject.SetActive(false);
        }

        private void CloseButtonOnClick(UIButtonController uiButtonController)
        {
            this.gameObject.SetActive(false);
        }

        /// <summary>
        /// Accept has no action of its own; it closes the panel the same way the close button does.
        /// </summary>
        private void AcceptButtonOnClick(UIButtonController uiButtonController)
        {
            CloseButtonOnClick(uiButtonController);
        }
    }
}
