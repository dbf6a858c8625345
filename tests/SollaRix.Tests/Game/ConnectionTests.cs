using System.Linq;
using Lidgren.Network;
using SollaRix.Client.CityBuilder;
using SollaRix.Client.Network;
using SollaRix.Client.Network.Scenarios;
using SollaRix.UIScreens;
using Xunit;

namespace SollaRix.Tests.Game
{
    public class ConnectionTests
    {
        [Fact]
        public void Dropped_connection_is_reconnected_and_the_player_logged_in_again()
        {
            using (var game = new GameSession().Registered().Start())
            {
                game.UntilCastleLoaded();
                var logins = 0;
                PlayerIdentityScenario.Instance.PlayerLogin += () => logins++;

                lock (game.Server.SyncRoot)
                    game.Server.GetDevice(game.DeviceId).Connection.Disconnect("Server restarting");
                game.RunUntil(() => logins == 1);

                Assert.Equal(NetConnectionStatus.Connected, NetworkLogic.ConnectionStatus);
                Assert.Equal(1, Scripts.ApplicationController.Instance.ReconnectAttempts);
            }
        }

        [Fact]
        public void Client_older_than_the_server_accepts_shows_the_update_panel()
        {
            using (var game = new GameSession())
            {
                game.Server.Data.MinClientVersion = "1.0";
                game.Server.Data.ClientUrl = "https://updates.invalid/client";
                game.Start();
                var panel = UnityEngine.Object.FindObjectOfType<IncorrectClientVersionPanelController>();
                var shown = Serialized(panel, "uiObject");
                game.RunUntil(() => shown.activeSelf);

                Assert.Null(game.Server.GetDevice(game.DeviceId));
            }
        }

        static UnityEngine.GameObject Serialized(object target, string name)
        {
            return (UnityEngine.GameObject)Example.Serialized.Fields(target.GetType()).Single(f => f.Name == name).GetValue(target);
        }
    }
}
