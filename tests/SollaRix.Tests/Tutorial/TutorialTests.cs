/*
 * Runs the tutorial from a fresh profile: the intro, the town hall upgrade, and the scripted raid.
 * It also checks that the server's ProfileState records each group reached (1, 2, 3) and that a
 * saved state resumes the tutorial. Part finds named children of the tutorial overlay. A step is
 * waiting for the player when both the hero and the input blocker are shown.
 */
using System.Linq;
using SollaRix.Client.Character;
using SollaRix.Client.Mechanics.Energy.Raid;
using SollaRix.Client.Mechanics.Raid;
using SollaRix.Client.Network.Scenarios;
using SollaRix.Client.Tutorial.UI;
using SollaRix.Client.UI;
using SollaRix.Client.UI.ContextUI;
using SollaRix.Services.Enums;
using SollaRix.Tests.Game;
using UnityEngine;
using Xunit;

namespace SollaRix.Tests.Tutorial
{
    public class TutorialTests
    {
        /// <summary>
        /// A part of the tutorial's overlay, by the name the scene gives it.
        /// </summary>
        static GameObject Part(string name)
        {
            // FindChild returns null for an unknown name, and reading gameObject from it then
            // throws.
            return Object.FindObjectOfType<TutorialScreenController>().transform.FindChild(name).gameObject;
        }

        static string HeroText
        {
            get { return Part("_heroText").GetComponent<UILabel>().text; }
        }

        /// <summary>
        /// The hero has spoken and the input blocker waits for the tap.
        /// </summary>
        static bool WaitsForTap()
        {
            // Both must be active: the hero alone can still be speaking without waiting for a tap.
            return Part("_hero").activeSelf && Part("_blockPanel").activeSelf;
        }

        /// <summary>
        /// Reads the server's saved tutorial state under the server lock.
        /// </summary>
        static int ProfileState(GameSession game)
        {
            lock (game.Server.SyncRoot)
                return game.Server.GetDevice(game.DeviceId).Player.ProfileState;
        }

        /// <summary>
        /// Writes the state under the server lock, before the game starts, so that login reads it.
        /// </summary>
        static void SetProfileState(GameSession game, int state)
        {
            lock (game.Server.SyncRoot)
                game.Server.GetDevice(game.DeviceId).Player.ProfileState = state;
        }

        [Fact]
        public void The_tutorial_runs_its_table_from_the_start_and_saves_the_progress()
        {
            using (var game = new GameSession().Registered().Start(tutorial: true))
            {
                game.RunUntil(WaitsForTap);
                Assert.Equal("TUTORIAL_INTRO", HeroText);
                // Gold is read before the first tap so the intro's reward can be measured.
                var gold = BuildingProcessScenario.Instance.GetResourceAmount(ResourceTypes.Gold);

                UICamera.Click(Part("_blockPanel"));
                game.RunUntil(() => WaitsForTap() && HeroText == "TUTORIAL_UPGRADE_TOWN_HALL");
                // Dismissing the intro grants exactly 500 gold.
                Assert.Equal(gold + 500, BuildingProcessScenario.Instance.GetResourceAmount(ResourceTypes.Gold));

                // The player dismisses the hero and upgrades the town hall from its menu; the
                // tutorial waits for the building's end.
                UICamera.Click(Part("_blockPanel"));
                // The upgrade goes through the context menu's own upgrade button on the town hall
                // tile, as a player would do it.
                City.Castle.Upgrade(game, City.Castle.Tile(1), Object.FindObjectOfType<ContextUIController>().Basic.UpgradeButtonController);
                Assert.NotNull(BuildingProcessScenario.Instance.GetProcess(1));
                game.Frames(30);
                Assert.False(Part("_hero").activeSelf);
                // Thirty frames later the hero is gone and the server has saved the first group as
                // done.
                Assert.Equal(1, ProfileState(game));

                // Passing ten minutes lets the upgrade finish, which moves the tutorial to the
                // raid group.
                City.Castle.Pass(game, System.TimeSpan.FromMinutes(10));
                game.RunUntil(() => ProfileState(game) == 2 && WaitsForTap());
                Assert.Equal("TUTORIAL_RAID", HeroText);

                // The scripted raid: the champion runs, the swipe hint waits for a swipe up,
                // which the tutorial hands to the champion as a jump.
                UICamera.Click(Part("_blockPanel"));
                game.RunUntil(() => Part("_swipeArrow").activeSelf);
                Assert.NotNull(CharacterManager.Character);
                // During the scripted raid the tutorial's own energy handler replaces the normal
                // one.
                Assert.IsType<Client.Tutorial.Game.TutorialRaidEnergyHandler>(RaidController.Instance.EnergyHandler);
                var jumps = 0;
                CharacterManager.Instance.OnSetJump += m => jumps++;
                EasyTouch.RaiseSwipe(new Gesture { swipe = global::SwipeType.Down });
                // A downward swipe is ignored: five frames later the hint is still waiting.
                game.Frames(5);
                Assert.True(Part("_swipeArrow").activeSelf);
                EasyTouch.RaiseSwipe(new Gesture { swipe = global::SwipeType.Up });
                game.RunUntil(() => !Part("_swipeArrow").activeSelf);
                // Only the upward swipe reaches the champion, as exactly one jump.
                Assert.Equal(1, jumps);

                UICamera.Click(GameUI.RaidScreen.Controls.EndRaidButton.gameObject);
                game.RunUntil(() => ProfileState(game) == 3);
                // Each saved step's answer reaches the game, not only the first.
                game.RunUntil(() => PlayerIdentityScenario.Instance.Player.ProfileState == 3);
                var playerId = PlayerIdentityScenario.Instance.Player.Id;
                // The server holds this player's raid against player 1 with three stars.
                Assert.Contains(game.Server.Raids, r => r.AttackerId == playerId && r.Total.PlayerId == 1 && r.Total.StarsAmount == 3);
                // After the raid the normal energy handler is back.
                Assert.IsType<CommonRaidEnergyHandler>(RaidController.Instance.EnergyHandler);
                Assert.False(Part("_blockPanel").activeSelf);

                game.Relogin();
                // After relogin the state comes from the server, which keeps the upgraded town
                // hall at level 2.
                Assert.Equal(2, BuildingProcessScenario.Instance.TownHallLevel);
                // No errors may be logged anywhere in the run.
                Assert.DoesNotContain(Debug.Entries, e => e.type == LogType.Error);
            }
        }

        [Fact]
        public void A_saved_pointer_resumes_the_tutorial_at_its_group_and_past_the_last_there_is_none()
        {
            using (var game = new GameSession().Registered())
            {
                // State 2 resumes the tutorial at the raid group, skipping the intro and the
                // upgrade.
                SetProfileState(game, 2);
                game.Start(tutorial: true);
                game.RunUntil(WaitsForTap);
                Assert.Equal("TUTORIAL_RAID", HeroText);
            }

            using (var game = new GameSession().Registered())
            {
                // State 3 lies past the last group, so no tutorial should start.
                SetProfileState(game, 3);
                game.Start(tutorial: true);
                game.UntilCastleLoaded();
                // Sixty frames give any overlay time to appear before its absence is checked.
                game.Frames(60);
                Assert.False(Part("_hero").activeSelf);
                Assert.False(Part("_blockPanel").activeSelf);
                // The server's state is left unchanged at 3.
                Assert.Equal(3, ProfileState(game));
            }
        }
    }
}
