/*
 * Checks the first login of a device never registered on the server: the nickname screen appears,
 * and its Done button leads to the castle and stores the nickname on the server.
 */
using Assets.Scripts.UIScreens;
using SollaRix.Client.CityBuilder;
using Xunit;

namespace SollaRix.Tests.Game
{
    public class RegistrationTests
    {
        [Fact]
        public void New_player_registers_a_nickname_and_goes_on_to_the_castle()
        {
            using (var game = new GameSession().Start())
            {
                var registration = UnityEngine.Object.FindObjectOfType<RegistrationScreen>().Controls;
                game.RunUntil(() => registration.Panel.activeSelf);

                // The handler is added before Done is clicked so the load event cannot fire
                // unseen.
                var loaded = false;
                CityBuilderController.Instance.PlayerMapLoadComplete += () => loaded = true;
                registration.NicknameInput.value = "lancelot";
                game.Frames(2);
                Assert.True(UICamera.Click(registration.DoneButton.gameObject));
                game.RunUntil(() => loaded);

                var player = game.Server.GetDevice(game.DeviceId).Player;
                Assert.Equal("lancelot", player.Login);
                Assert.NotEqual(0, player.ProfileState);
            }
        }
    }
}
