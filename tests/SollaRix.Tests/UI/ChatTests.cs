/*
 * Drives the castle's chat through its own input field, send button and scroll table, against the
 * in-process server, whose Say puts a message into the chat from a nickname. Rows reads what the
 * panel shows, and each test polls it with RunUntil, since the network answers in real time. The
 * tests cover sending and receiving, input made only of markup, the thirty-row limit, and rows
 * shown after a reconnect and after a restart.
 */
using System.Linq;
using SollaRix.Client.CityBuilder;
using SollaRix.Client.Network.Scenarios;
using SollaRix.Client.UI;
using SollaRix.Tests.Game;
using SollaRix.Tests.Raid;
using Xunit;

namespace SollaRix.Tests.UI
{
    public class ChatTests
    {
        [Fact]
        public void The_player_sends_a_message_and_the_panel_shows_a_row_for_each_received_one()
        {
            using (var game = GameSession.OpenCastle())
            {
                game.Server.Say("Lancelot", "Anyone raiding tonight?");
                var controls = GameUI.PlayerCastle.Controls;
                game.RunUntil(() => Rows().Length == 1);
                Assert.Equal(new[] { "Lancelot: Anyone raiding tonight?" }, Rows());

                controls.ChatMessageInput.value = "Count me in";
                game.Tap(controls.MessageButton);
                // Two entries: Lancelot's and the player's. Index 1 is the player's, sent as
                // "Knight", the nickname OpenCastle registers by default.
                game.RunUntil(() => game.Server.ChatHistory.Count == 2);

                Assert.Equal("Knight", game.Server.ChatHistory[1].PlayerNickname);
                Assert.Equal("Count me in", game.Server.ChatHistory[1].ChatMessage);
                Assert.Equal(new[] { "Lancelot: Anyone raiding tonight?", "Knight: Count me in" }, Rows());
                // The input is emptied once the message is sent.
                Assert.Equal("", controls.ChatMessageInput.value);

                game.Server.Say("Gawain", "Me too");
                game.RunUntil(() => Rows().Length == 3);
                Assert.Equal("Gawain: Me too", Rows()[2]);
            }
        }

        [Fact]
        public void Markup_alone_is_not_sent_and_the_panel_keeps_the_last_thirty_rows()
        {
            using (var game = GameSession.OpenCastle())
            {
                var input = GameUI.PlayerCastle.Controls.ChatMessageInput;
                // Only markup tags and no text. Submit goes the input's own way rather than the
                // button's, and ten frames leave time for anything to reach the server or the
                // panel.
                input.value = "[ff0000][b][/b][-]";
                input.Submit();
                game.Frames(10);
                Assert.Empty(game.Server.ChatHistory);
                Assert.Empty(Rows());

                // Thirty-one messages against a limit of thirty rows: 31 - 30 = 1, so "Message 1"
                // is dropped and row 0 holds "Message 2".
                for (var i = 1; i <= 31; i++)
                    game.Server.Say("Lancelot", "Message " + i);
                game.RunUntil(() => Rows().LastOrDefault() == "Lancelot: Message 31");
                game.Frames(1);

                Assert.Equal(30, Rows().Length);
                Assert.Equal("Lancelot: Message 2", Rows()[0]);
            }
        }

        [Fact]
        public void Each_received_message_gets_one_row_after_a_reconnect_and_after_a_restart()
        {
            using (var game = new GameSession().Registered().Champions(1).InCastle())
            {
                // Said before the castle is left for the battle map and opened again.
                game.Server.Say("Lancelot", "Hello");
                game.RunUntil(() => Rows().Contains("Lancelot: Hello"));
                game.Tap(GameUI.PlayerCastle.Controls.SelectPveMapButton);
                var close = GameUI.BattleMapScreen.Controls.CloseButton;
                game.RunUntil(() => close.gameObject.activeInHierarchy);
                game.Tap(close);

                var logins = 0;
                PlayerIdentityScenario.Instance.PlayerLogin += () => logins++;
                // The server state is read and changed under SyncRoot, as elsewhere in these
                // tests. The client logs in again by itself, and the logins counter waits for
                // exactly that one login.
                lock (game.Server.SyncRoot)
                    game.Server.GetDevice(game.DeviceId).Connection.Disconnect("Server restarting");
                game.RunUntil(() => logins == 1);
                game.Frames(5);
                game.Server.Say("Lancelot", "Welcome back");
                game.RunUntil(() => Rows().Contains("Lancelot: Welcome back"));
                game.Frames(5);
                // xUnit's Single with an expected value passes only if exactly one row equals it.
                Assert.Single(Rows(), "Lancelot: Welcome back");
                // The history the new login asks for shows the earlier message once more.
                Assert.Equal(2, Rows().Count(r => r == "Lancelot: Hello"));

                var loaded = false;
                // Same steps as GameSession.Relogin. The load handler is attached after one frame,
                // as UntilCastleLoaded does there.
                PlayerIdentityScenario.Instance.Restart();
                game.Frames(1);
                CityBuilderController.Instance.PlayerMapLoadComplete += () => loaded = true;
                game.RunUntil(() => loaded);
                game.Frames(5);
                game.Server.Say("Gawain", "Still here?");
                game.RunUntil(() => Rows().Contains("Gawain: Still here?"));
                game.Frames(5);
                Assert.Single(Rows(), "Gawain: Still here?");
            }
        }

        /// <summary>
        /// The rows of the chat's table that show, in order, as "nickname: message".
        /// </summary>
        static string[] Rows()
        {
            // The table is the scroll's first child. Inactive rows are left out.
            var table = GameUI.PlayerCastle.Controls.ChatScroll.transform.GetChild(0);
            return Enumerable.Range(0, table.childCount).Select(i => table.GetChild(i).gameObject)
                .Where(row => row.activeSelf)
                .Select(row => row.GetComponent<ChatMessageController>())
                .Select(row => row.Nickname.text + ": " + row.Message.text).ToArray();
        }
    }
}
