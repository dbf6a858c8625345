/*
 * Drops the server connection repeatedly. Up to GameConst.MaxReconnectAttempts drops, the game
 * logs in again silently, with each reconnect counted through PlayerLogin. After that the
 * lost-connection screen appears, and its retry button rebuilds the session and resets the
 * counter. A harvest sent just before the final drop is checked to still count later. A second
 * test checks that an outdated client's update button opens the address sent by the server.
 */
using System.Linq;
using SollaRix.Client.CityBuilder;
using SollaRix.Client.Network.Scenarios;
using SollaRix.Client.UI;
using SollaRix.Scripts;
using SollaRix.Services.Enums;
using SollaRix.Tests.Game;
using UnityEngine;
using Xunit;

namespace SollaRix.Tests.UI
{
    public class ConnectionScreensTests
    {
        [Fact]
        public void Lost_connection_is_retried_silently_up_to_the_limit_then_the_screen_offers_a_restart()
        {
            using (var game = GameSession.OpenCastle())
            {
                var screen = GameUI.LostServerConnectionScreen;
                // The panel is the screen's serialized _panel field, read through Castle.Field.
                var panel = Castle.Field<GameObject>(screen, "_panel");
                var logins = 0;
                PlayerIdentityScenario.Instance.PlayerLogin += () => logins++;

                for (var attempt = 1; attempt <= SollaRix.Client.GameConst.MaxReconnectAttempts; attempt++)
                {
                    Drop(game);
                    // Each drop is followed by exactly one new login, while the panel stays
                    // hidden.
                    game.RunUntil(() => logins == attempt);
                    Assert.False(panel.activeSelf);
                    Assert.Equal(attempt, ApplicationController.Instance.ReconnectAttempts);
                }

                // The last drop comes with a harvest that is never answered.
                var gold = Castle.Stored(game, ResourceTypes.Gold);
                City.Castle.Pass(game, System.TimeSpan.FromHours(1));
                // Holding the server lock across both steps keeps the server from answering the
                // harvest before the connection drops.
                lock (game.Server.SyncRoot)
                {
                    City.ProductionTests.Harvest(game, 2);
                    Drop(game);
                }
                game.RunUntil(() => panel.activeSelf);
                game.Frames(30);
                // Once the limit is reached, no further automatic login happens.
                Assert.Equal(SollaRix.Client.GameConst.MaxReconnectAttempts, logins);

                var loaded = false;
                // The log is cleared so that only exceptions raised by the restart are checked.
                Debug.ClearEntries();
                game.Tap(Castle.Field<UIButtonController>(screen, "_retryButton"));
                CityBuilderController.Instance.PlayerMapLoadComplete += () => loaded = true;
                game.RunUntil(() => loaded);
                Assert.DoesNotContain(Debug.Entries, e => e.type == LogType.Exception);
                // The retry resets the reconnect counter and creates a new lost-connection screen.
                Assert.Equal(0, ApplicationController.Instance.ReconnectAttempts);
                Assert.NotSame(screen, GameUI.LostServerConnectionScreen);

                // The new connection sends the next harvest: the mine's two hours reach the storages.
                City.Castle.Pass(game, System.TimeSpan.FromHours(1));
                City.ProductionTests.Harvest(game, 2);
                // The two hours passed give 400 more gold in total, so the hour whose harvest went
                // unanswered is not lost.
                game.RunUntil(() => Castle.Stored(game, ResourceTypes.Gold) == gold + 400);
            }
        }

        [Fact]
        public void The_update_button_of_an_outdated_client_opens_the_address_the_server_sent()
        {
            using (var game = new GameSession())
            {
                // The server's minimum client version and update address are set before start, so
                // the first answer marks this client as outdated.
                game.Server.Data.MinClientVersion = "1.0";
                game.Server.Data.ClientUrl = "https://updates.invalid/client";
                game.Start();
                var panel = Object.FindObjectOfType<SollaRix.UIScreens.IncorrectClientVersionPanelController>();
                var prompt = Castle.Field<GameObject>(panel, "uiObject");
                Assert.False(prompt.activeSelf);
                // The prompt is hidden until the server's answer arrives.
                game.RunUntil(() => prompt.activeSelf);

                game.Tap(Castle.Field<UIButtonController>(panel, "updateButton"));
                // Application.openedURL records the address the button opened, which must be the
                // one the server sent.
                Assert.Equal("https://updates.invalid/client", Application.openedURL);
            }
        }

        /// <summary>
        /// Closes this device's connection from the server side, with a restart message.
        /// </summary>
        static void Drop(GameSession game)
        {
            lock (game.Server.SyncRoot)
                game.Server.GetDevice(game.DeviceId).Connection.Disconnect("Server restarting");
        }
    }
}
