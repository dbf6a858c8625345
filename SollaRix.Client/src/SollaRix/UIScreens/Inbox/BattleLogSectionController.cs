/*
 * Builds the inbox journal's battle log from raid events. Initialize keeps only events whose
 * content is raid info and that match raidType, then sorts them newest first. It makes sure enough
 * rows exist by cloning the hidden template, then fills and shows one row per event, while extra
 * rows stay hidden for reuse. Rows read the four result formats and the journal panel from this
 * controller, and Activate repositions the grid.
 */
namespace SollaRix.UIScreens.Inbox {
    using System.Collections.Generic;
    using Assets.Scripts.UIScreens.Inbox;
    using Services.Containers.Events.Raid;
    using UnityEngine;
    using Services.Containers.Events;
    using Services.Containers.Credentials;
    using System;
    using Services.Containers.Champions;
    using Journal;
    using SollaRix.Client.Network.Scenarios;

    public sealed class BattleLogSectionController : InboxJournalSectionControllerBase {
        /// <summary>
        /// Filters the log: Attack keeps raids the local player started, Defence keeps all others,
        /// and Any keeps everything.
        /// </summary>
        public enum RaidType {
            Any,
            Attack,
            Defence
        }

        public UIScrollView ScrollView;
        public UIGrid Grid;
        public GameObject ItemTemplate;
        public RaidType raidType = RaidType.Any;

        /// <summary>
        /// Default texts and colors, which inspector values can override. Each row picks one by the
        /// player's side and by whether the attacker won stars.
        /// </summary>
        public BattleLogTextFormat DefenceWonFormat = new BattleLogTextFormat { Text = "The attacker failed!", Color = Color.white };
        public BattleLogTextFormat DefenceLostFormat = new BattleLogTextFormat { Text = "The attacker succeeded!", Color = Color.red };
        public BattleLogTextFormat AttackWonFormat = new BattleLogTextFormat { Text = "Your raid succeeded!", Color = Color.white };
        public BattleLogTextFormat AttackLostFormat = new BattleLogTextFormat { Text = "Your raid failed!", Color = Color.red };

        /// <summary>
        /// Set at the end of Initialize, after the rows are filled; rows read it only when replay
        /// is clicked.
        /// </summary>
        private InboxJournalPanelController _inboxJournalPanelController;

        public InboxJournalPanelController InboxJournalPanelController {
            get { return _inboxJournalPanelController; }
        }

        /// <summary>
        /// Row pool that only grows. Rows are kept across Initialize calls and hidden when not
        /// needed.
        /// </summary>
        private readonly IList<BattleLogItemController> _items = new List<BattleLogItemController>();

        public override void Initialize(IList<EventItemContainer> eventItemContainers, InboxJournalPanelController inboxJournalPanelController) {
            // The filtered, sorted list replaces the argument, so the count and indices below
            // refer only to matching raid events.
            eventItemContainers = GetRaidInfoContainers(eventItemContainers);

            int count = eventItemContainers.Count;
            InitializeItems(count);

            // Bounding by _items covers a missing template, when no rows could be created.
            for (int i = 0; i < count && i < _items.Count; i++) {
                _items[i].Initialize(eventItemContainers[i], this);
                _items[i].gameObject.SetActive(true);
            }

            _inboxJournalPanelController = inboxJournalPanelController;
        }

        public override void Activate() {
            Grid.Reposition();
        }

        private void Awake() {
            if (ScrollView == null) {
                Debug.LogError("ScrollView reference missing", this);
            }
            if (Grid == null) {
                Debug.LogError("Grid reference missing", this);
            }
            if (ItemTemplate == null) {
                Debug.LogError("ItemTemplate reference missing", this);
            } else {
                // The template stays inactive so it never appears as a row of its own.
                ItemTemplate.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Hides every row, then clones the template until newCount rows exist. With 3 rows and
        /// newCount 5, two clones are added; with newCount 2, none are added or removed.
        /// </summary>
        private void InitializeItems(int newCount) {
            foreach (BattleLogItemController item in _items) {
                item.gameObject.SetActive(false);
            }

            if (ItemTemplate == null) {
                return;
            }

            int previousCount = _items.Count;
            if (previousCount >= newCount) {
                return;
            }

            // Cloning from an active template runs each clone's Awake at once, which attaches the
            // row's button handlers. Each clone is then deactivated until a row is filled.
            ItemTemplate.SetActive(true);

            for (int i = 0; i < newCount - previousCount; i++) {
                GameObject go = Instantiate(ItemTemplate) as GameObject;
                go.SetActive(false);

                Transform goT = go.transform;
                // Clones are placed under the template's parent with its position and scale, so
                // the grid lays them out beside it.
                goT.transform.parent = ItemTemplate.transform.parent;
                goT.transform.position = ItemTemplate.transform.position;
                goT.transform.localScale = ItemTemplate.transform.localScale;

                BattleLogItemController controller = go.GetComponent<BattleLogItemController>();
                _items.Add(controller);
            }

            ItemTemplate.SetActive(false);
        }

        private IList<EventItemContainer> GetRaidInfoContainers(IList<EventItemContainer> eventItemContainers) {
            List<EventItemContainer> result = new List<EventItemContainer>();

            for (int i = 0; i < eventItemContainers.Count; i++) {
                EventItemContainer itemContainer = eventItemContainers[i];
                EventRaidInfoContainer raidInfo = itemContainer.Content as EventRaidInfoContainer;
                if (itemContainer != null && raidInfo != null) {
                    if (IsValidRaid(raidInfo)) {
                        result.Add(itemContainer);
                    }
                }
            }

            // Newest first: the comparison compares the second item's raid time with the first's,
            // so a later RaidDateTime sorts earlier.
            result.Sort(SortComparison);

            return result;
        }

        private bool IsValidRaid(EventRaidInfoContainer r) {
            switch (raidType) {
            case RaidType.Attack:
                return r.AttackerId == PlayerIdentityScenario.Instance.Player.Id;
            case RaidType.Defence:
                return r.AttackerId != PlayerIdentityScenario.Instance.Player.Id;
            default:
                return true;
            }
        }

        /// <summary>
        /// Casts without checking, and is called only on the list built above, whose items all hold
        /// raid info.
        /// </summary>
        private int SortComparison(EventItemContainer itemContainer1, EventItemContainer itemContainer2) {
            EventRaidInfoContainer rif = (EventRaidInfoContainer)itemContainer1.Content;
            EventRaidInfoContainer sif = (EventRaidInfoContainer)itemContainer2.Content;
            return sif.RaidDateTime.CompareTo(rif.RaidDateTime);
        }
    }
}
