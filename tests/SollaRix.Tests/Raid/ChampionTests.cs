using System.Linq;
using SollaRix.Client.Character;
using SollaRix.Client.Mechanics.Raid;
using SollaRix.Client.Mechanics.Raid.CommandsHandling;
using SollaRix.Client.Mechanics.Raid.Modes;
using SollaRix.Client.UI;
using SollaRix.Client.UIScreens.Raid;
using SollaRix.Tests.Game;
using Xunit;

namespace SollaRix.Tests.Raid
{
    public class ChampionTests
    {
        [Fact]
        public void A_champion_swapped_in_mid_run_strikes_with_its_ultimate_which_then_cools_down()
        {
            using (var game = new GameSession().Registered())
            {
                game.AddRival();
                game.Champions(1, 3).InCastle();
                game.FindOpponent();
                var warrior = game.Attack(GameUI.MapPreviewScreen.Controls.PvpView);
                Assert.StartsWith("Warrior", warrior.name);
                var archerButton = GameUI.RaidScreen.GetComponentsInChildren<ChampionsPalleteItemController>().Single(i => i.Champion == "Archer");
                var history = ((RaidProcessPolicy)SollaRix.GameLogic.Instance.GetComponent<RaidControllerComponent>().Policy).History;

                RaidPlay.Swipe(SwipeType.Up);
                game.RunUntil(() => warrior.transform.position.z > RaidPlay.Cell(10, 1).z);
                var at = warrior.transform.position;
                UICamera.Click(archerButton.gameObject);
                game.RunUntil(() => CharacterManager.Character != warrior);
                var archer = CharacterManager.Character;
                Assert.StartsWith("Archer", archer.name);
                Assert.True((archer.transform.position - at).magnitude < SollaRix.Example.Scene.TileSize / 2);
                Assert.Equal("Archer", RaidController.Instance.CurentChampionDescription.Class);
                game.Frames(2);
                Assert.True(archer.UltimateDashTrack.IsActive);

                // The dash ends in its cooldown: the button starts no ultimate until it has run out.
                game.RunUntil(() => !archer.UltimateDashTrack.IsActive);
                Assert.True(CharacterManager.Instance.GetUltimateCurrentCooldownTimeNormalized < 1f);
                game.SteerAt(10, 6, SwipeType.Left);
                var ultimates = history.Frames.Count(f => f.Commands.Contains(InputCommandType.UltStart));
                UICamera.Click(archerButton.gameObject);
                game.Frames(3);
                Assert.Equal(ultimates, history.Frames.Count(f => f.Commands.Contains(InputCommandType.UltStart)));
                Assert.False(archer.UltimateDashTrack.IsActive);

                game.RunUntil(() => CharacterManager.Instance.GetUltimateCurrentCooldownTimeNormalized >= 1f);
                UICamera.Click(archerButton.gameObject);
                game.Frames(3);
                Assert.Equal(ultimates + 1, history.Frames.Count(f => f.Commands.Contains(InputCommandType.UltStart)));
                Assert.True(archer.UltimateDashTrack.IsActive);

                game.EndRaid();
                Assert.Equal(new[] { 1, 3 }, game.WaitForRaidRecord().Total.UsedChampions.OrderBy(c => c));
            }
        }
    }
}
