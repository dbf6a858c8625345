/*
 * Drives a started game session through the raid inbox by seeding a device's event list with raid
 * events, then reading the notification window and the journal's sections. Seeding happens either
 * in the castle's setup callback or, under the server's lock, while the game runs. Viewed events
 * stand for raids the player has already seen, so only unviewed ones should reach the notification
 * window. Dates are relative to now, which fixes the newest-first order: Lancelot one hour ago,
 * Gawain two hours, Percival two days.
 */
using System;
using System.Linq;
using SollaRix.Client.Network.Scenarios;
using SollaRix.Client.UI;
using SollaRix.GameServer;
using SollaRix.Services.Containers.Events;
using SollaRix.Services.Containers.Events.Raid;
using SollaRix.Services.Enums.Events;
using SollaRix.UIScreens.Inbox;
using SollaRix.UIScreens.Inbox.Notification;
using UnityEngine;
using Xunit;
using SollaRix.Tests.Game;

namespace SollaRix.Tests.UI
{
    public class InboxTests
    {
        [Fact]
        public void Raids_since_the_last_visit_are_notified_on_the_next_login_and_marked_viewed()
        {
            using (var game = GameSession.OpenCastle(Seen))
            {
                // Waits for the client's copy of the two seeded events. Both are viewed, so five
                // frames later the notification window must still be hidden.
                game.RunUntil(() => InboxEventsScenario.Instance.EventItems.Count == 2);
                game.Frames(5);
                Assert.False(GameUI.InboxNotificationWindow.gameObject.activeSelf);

                // The device's event list is changed only while the server's SyncRoot is held, so
                // the change doesn't interleave with the server's own use of the list.
                lock (game.Server.SyncRoot)
                    NotSeen(game.Server.GetDevice(game.DeviceId));
                // The game starts over, as the lost connection screen's retry does.
                PlayerIdentityScenario.Instance.Restart();
                // The wait ends when every event on the server is marked viewed, the two new ones
                // included.
                game.RunUntil(() => game.OnServer(d => d.Events.All(e => e.Viewed)));

                var panel = GameUI.InboxNotificationWindow;
                Assert.True(panel.gameObject.activeSelf);
                Assert.Equal(new[] { "Lancelot", "Gawain" }, NotifiedRows(panel).Select(r => r.PlayerNickname));
                // Rows follow hierarchy order, newest first: Lancelot's -12 then Gawain's 5. The
                // rating label shows their sum, -12 + 5 = -7, and the already viewed Percival
                // raid's 4 is not counted.
                Assert.Equal(new[] { -12, 5 }, NotifiedRows(panel).Select(r => r.RatingDiff));
                Assert.Equal("-7", Castle.Field<UILabel>(panel, "_ratingLabel").text);
                Assert.All(InboxEventsScenario.Instance.EventItems, e => Assert.True(e.Viewed));

                game.Tap(Castle.Field<UIButtonController>(panel, "_acceptButton"));
                Assert.False(panel.gameObject.activeSelf);
            }
        }

        [Fact]
        public void The_journal_lists_the_defences_and_the_attacks_newest_first()
        {
            using (var game = GameSession.OpenCastle(d => { Seen(d); NotSeen(d); }))
            {
                game.RunUntil(() => InboxEventsScenario.Instance.EventItems.Count == 4);
                game.Tap(GameUI.PlayerCastle.Controls.Panel.transform.FindChild("InboxButton"));
                var journal = GameUI.Instance.GetComponentsInChildren<InboxJournalPanelController>().Single();

                // Section 0 holds the raids on the player's castle and section 1 the player's own
                // raids. Lancelot's two stars make his raid a success, while Gawain and Percival,
                // left at no stars, show as failures.
                var defence = (BattleLogSectionController)journal.sections[0].section;
                Assert.True(defence.gameObject.activeSelf);
                Assert.Equal(new[] { "Lancelot The attacker succeeded!", "Gawain The attacker failed!", "Percival The attacker failed!" }, Rows(defence));
                var lancelot = defence.Grid.GetComponentsInChildren<BattleLogItemController>().First();
                // AttackerStars 2 checks two stars of three. The gold comes from MinedGold 120,
                // and UsedChampions { 1 } lights only the Knight icon, catalog id 1 being what the
                // tavern tests see for a trained knight.
                Assert.Equal(new[] { true, true, false }, lancelot.stars.Select(s => s.Checked));
                Assert.Equal("120", lancelot.goldLabel.text);
                Assert.True(lancelot.championIcons.Single(i => i.name == "Knight").activeSelf);
                Assert.False(lancelot.championIcons.Single(i => i.name == "Ranger").activeSelf);

                game.Tap(journal.sections[1].tab);
                var attack = (BattleLogSectionController)journal.sections[1].section;
                Assert.False(defence.gameObject.activeSelf);
                Assert.True(journal.sections[1].activeView.activeSelf);
                Assert.Equal(new[] { "Mordred Your raid succeeded!" }, Rows(attack));
            }
        }

        /// <summary>
        /// Raids seen before: Percival raided the castle long ago, and the player raided Mordred.
        /// </summary>
        static void Seen(Device device)
        {
            var me = device.Player;
            var now = DateTime.UtcNow;
            device.Events.Add(Raid(9001, now.AddDays(-2), true, new EventRaidInfoContainer { AttackerId = 500, AttackerNickname = "Percival", DefenderId = me.Id, DefenderNickname = me.Login, DefenderRatingDiff = 4 }));
            // The player is the attacker here, so this event belongs in the journal's attack
            // section.
            device.Events.Add(Raid(9004, now.AddHours(-3), true, new EventRaidInfoContainer { AttackerId = me.Id, AttackerNickname = me.Login, DefenderId = 503, DefenderNickname = "Mordred",
                AttackerStars = 3, AttackerRatingDiff = 20 }));
        }

        /// <summary>
        /// Raids not seen yet: Lancelot and Gawain raided the castle in the last hours.
        /// </summary>
        static void NotSeen(Device device)
        {
            var me = device.Player;
            var now = DateTime.UtcNow;
            device.Events.Add(Raid(9002, now.AddHours(-1), false, new EventRaidInfoContainer { AttackerId = 501, AttackerNickname = "Lancelot", DefenderId = me.Id, DefenderNickname = me.Login,
                AttackerStars = 2, DefenderRatingDiff = -12, MinedGold = 120, UsedChampions = new[] { 1 } }));
            device.Events.Add(Raid(9003, now.AddHours(-2), false, new EventRaidInfoContainer { AttackerId = 502, AttackerNickname = "Gawain", DefenderId = me.Id, DefenderNickname = me.Login, DefenderRatingDiff = 5 }));
        }

        static EventItemContainer Raid(int id, DateTime date, bool viewed, EventRaidInfoContainer raid)
        {
            // The raid's own date and the event's date get the same value, so ordering by either
            // gives the same sequence.
            raid.RaidDateTime = date;
            return new EventItemContainer { Id = id, EventType = EventTypes.Raid, EventDate = date, Viewed = viewed, Content = raid };
        }

        static InboxRaidNotificationItemController[] NotifiedRows(InboxNotificationPanelController panel)
        {
            // GetComponentsInChildren walks the hierarchy in order, so the array follows the order
            // the rows are shown in.
            return panel.GetComponentsInChildren<InboxRaidNotificationItemController>().ToArray();
        }

        /// <summary>
        /// The log's rows that show, in order, as "opponent result".
        /// </summary>
        static string[] Rows(BattleLogSectionController log)
        {
            // Each row becomes one string such as "Lancelot The attacker succeeded!", joining the
            // nickname and result labels with a space.
            return log.Grid.GetComponentsInChildren<BattleLogItemController>().Select(r => r.nicknameLabel.text + " " + r.resultLabel.text).ToArray();
        }
    }
}
