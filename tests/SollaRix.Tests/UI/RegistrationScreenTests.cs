/*
 * Checks the registration screen's nickname rules by typing values into its input and reading, one
 * frame later, whether Done is enabled, without ever submitting.
 */
using Assets.Scripts.UIScreens;
using SollaRix.Tests.Game;
using UnityEngine;
using Xunit;

namespace SollaRix.Tests.UI
{
    public class RegistrationScreenTests
    {
        [Fact]
        public void Done_is_offered_only_for_a_nickname_of_three_to_fifteen_small_letters_or_digits()
        {
            using (var game = new GameSession().Start())
            {
                var controls = Object.FindObjectOfType<RegistrationScreen>().Controls;
                game.RunUntil(() => controls.Panel.activeSelf);
                var input = controls.NicknameInput;

                Assert.False(DoneWith(game, controls, ""));
                Assert.False(DoneWith(game, controls, "Al"));
                // Click reports false for the disabled Done button.
                Assert.False(UICamera.Click(controls.DoneButton.gameObject));
                Assert.True(DoneWith(game, controls, "Ali"));
                // Fifteen characters, eight letters, six digits and one more letter, is the
                // longest accepted.
                Assert.True(DoneWith(game, controls, "Percival123456X"));
                // A longer nickname can't be typed: the input stops at fifteen.
                Assert.True(DoneWith(game, controls, "Percival123456XYZ"));
                Assert.Equal("percival123456x", input.value);
                // Nor can spaces or signs, and capitals come out small: "A l!" is two letters.
                Assert.False(DoneWith(game, controls, "A l!"));
                Assert.Equal("al", controls.NicknameLabel.text);
                Assert.False(DoneWith(game, controls, "Al"));
                Assert.True(controls.Panel.activeSelf);
                // Nothing was submitted, so the server's profile state is still 0.
                Assert.Equal(0, game.Server.GetDevice(game.DeviceId).Player.ProfileState);
            }
        }

        static bool DoneWith(GameSession game, RegistrationScreen.RegistrationControls controls, string nickname)
        {
            controls.NicknameInput.value = nickname;
            // One frame lets the screen react to the new value before Done's state is read.
            game.Frames(1);
            return controls.DoneButton.Enabled;
        }
    }
}
