/*
 * Checks that GCM push registration starts only after login and that the token the plugin returns
 * is stored on the server for this device.
 */
using System.Linq;
using SollaRix.Client.Network.Scenarios;
using SollaRix.Tests.Game;
using Xunit;

namespace SollaRix.Tests.Tutorial
{
    public class PushTests
    {
        /// <summary>
        /// Reads the server's stored push token under the server lock; it is null until the client
        /// sends one.
        /// </summary>
        static string ServerPushToken(GameSession game)
        {
            lock (game.Server.SyncRoot)
                return game.Server.GetDevice(game.DeviceId).PushToken;
        }

        [Fact]
        public void Push_registration_after_login_hands_the_device_token_to_the_server()
        {
            using (var game = new GameSession().Registered())
            {
                PluginLog.Clear();
                game.Start();
                // One frame after start the player is not logged in yet, so no registration may
                // appear.
                game.Frames(1);
                Assert.DoesNotContain(PluginLog.Calls, c => c.Sdk == "GCM" && c.Method == "Register");

                game.RunUntil(() => PlayerIdentityScenario.Instance.IsPlayerLoggedIn);
                Assert.Contains(PluginLog.Calls, c => c.Sdk == "GCM" && c.Method == "Register");
                // The token reaches the server some time after registration, so frames are run
                // until it is set.
                game.RunUntil(() => ServerPushToken(game) != null);
                Assert.NotEmpty(ServerPushToken(game));
                Assert.Equal(GCM.GetRegistrationId(), ServerPushToken(game));
            }
        }
    }
}
