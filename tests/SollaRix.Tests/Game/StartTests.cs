/*
 * Starts a registered session, waits for the castle, and checks that the client shows as many
 * finished buildings as the server's device record holds, knows the player's login, and has logged
 * no error.
 */
using System.Linq;
using SollaRix.Client.CityBuilder;
using SollaRix.Client.GameMap;
using SollaRix.Client.Network.Scenarios;
using Xunit;

namespace SollaRix.Tests.Game
{
    public class StartTests
    {
        [Fact]
        public void Start_reaches_the_players_castle_with_the_buildings_the_server_sent()
        {
            using (var game = new GameSession().Registered().Start())
            {
                game.UntilCastleLoaded();

                // The count is read from the server's own record for this session's device, so the
                // comparison is against what was sent and not against a fixed number.
                var sent = game.Server.GetDevice(game.DeviceId).Buildings.Count;
                Assert.Equal(sent, BuildingsManager.Instance.Finished.Count);
                Assert.Equal("Knight", PlayerIdentityScenario.Instance.Player.Login);
                Assert.DoesNotContain(UnityEngine.Debug.Entries, e => e.type == UnityEngine.LogType.Error);
            }
        }
    }
}
