/*
 * Plays one raid in which a second champion is swapped in mid-run, then checks that its ultimate
 * is gated by the cooldown. TrainInTwoTaverns prepares both champions through the castle's own
 * screens and server round trips, instead of writing them onto the server directly. The cooldown
 * check counts the frames in the raid policy's recorded history that carry an UltStart command. It
 * compares that count before and after each button press, so it measures what input the game
 * accepted rather than what the button did visually.
 */
using System.Linq;
using Assets.Scripts.UIScreens.Builder.Shop;
using SollaRix.Client.Character;
using SollaRix.Client.Mechanics.Raid;
using SollaRix.Client.Mechanics.Raid.CommandsHandling;
using SollaRix.Client.Mechanics.Raid.Modes;
using SollaRix.Client.UI;
using SollaRix.Client.UI.ContextUI;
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
                game.InCastle();
                TrainInTwoTaverns(game);
                game.FindOpponent();
                var warrior = game.Attack(GameUI.MapPreviewScreen.Controls.PvpView);
                Assert.StartsWith("Warrior", warrior.name);
                // Single throws unless the palette holds exactly one item for "Archer", so this
                // also checks that the second trained champion reached the raid screen.
                var archerButton = GameUI.RaidScreen.GetComponentsInChildren<ChampionsPalleteItemController>().Single(i => i.Champion == "Archer");
                // The cast assumes the raid controller runs a RaidProcessPolicy; any other policy
                // type makes it throw before the raid starts.
                var history = ((RaidProcessPolicy)SollaRix.GameLogic.Instance.GetComponent<RaidControllerComponent>().Policy).History;

                RaidPlay.Swipe(SwipeType.Up);
                // Waits until the warrior has moved past row 1 of the road, so the swap happens
                // while it is running and not at the portal.
                game.RunUntil(() => warrior.transform.position.z > RaidPlay.Cell(10, 1).z);
                var at = warrior.transform.position;
                UICamera.Click(archerButton.gameObject);
                game.RunUntil(() => CharacterManager.Character != warrior);
                var archer = CharacterManager.Character;
                Assert.StartsWith("Archer", archer.name);
                // The archer takes over within half a tile of the warrior's last position, so the
                // run continues from where the warrior was.
                Assert.True((archer.transform.position - at).magnitude < SollaRix.Example.Scene.TileSize / 2);
                Assert.Equal("Archer", RaidController.Instance.CurentChampionDescription.Class);
                // Two frames after the swap the archer's dash is already active without a press,
                // so the swap itself starts the ultimate.
                game.Frames(2);
                Assert.True(archer.UltimateDashTrack.IsActive);

                // The dash ends in its cooldown: the button starts no ultimate until it has run out.
                game.RunUntil(() => !archer.UltimateDashTrack.IsActive);
                // A normalized cooldown below 1 means the time has not yet run out; the test uses
                // 1 as the point where the ultimate becomes available again.
                Assert.True(CharacterManager.Instance.GetUltimateCurrentCooldownTimeNormalized < 1f);
                // Turns left at (10, 6), as RunToTownHall does, while the cooldown is still
                // running.
                game.SteerAt(10, 6, SwipeType.Left);
                // This is the baseline number of UltStart frames. A press during the cooldown must
                // leave it unchanged, and a press after the cooldown must raise it by exactly one.
                var ultimates = history.Frames.Count(f => f.Commands.Contains(InputCommandType.UltStart));
                UICamera.Click(archerButton.gameObject);
                game.Frames(3);
                Assert.Equal(ultimates, history.Frames.Count(f => f.Commands.Contains(InputCommandType.UltStart)));
                Assert.False(archer.UltimateDashTrack.IsActive);

                // Once the normalized cooldown reaches 1, the same button press is accepted and
                // records one more UltStart frame.
                game.RunUntil(() => CharacterManager.Instance.GetUltimateCurrentCooldownTimeNormalized >= 1f);
                UICamera.Click(archerButton.gameObject);
                game.Frames(3);
                Assert.Equal(ultimates + 1, history.Frames.Count(f => f.Commands.Contains(InputCommandType.UltStart)));
                Assert.True(archer.UltimateDashTrack.IsActive);

                game.EndRaid();
                // The server's record lists both champions' catalog ids. They are sorted before
                // comparing, so the order in the record does not matter.
                Assert.Equal(new[] { 1, 3 }, game.WaitForRaidRecord().Total.UsedChampions.OrderBy(c => c));
            }
        }

        /// <summary>
        /// Three hours of mining pay for the town hall's level 2, which allows a second tavern,
        /// bought in the shop; the castle's tavern trains a knight and the new one a ranger.
        /// </summary>
        static void TrainInTwoTaverns(GameSession game)
        {
            // This is looked up once so that its Basic menu's upgrade button can be passed to the
            // castle upgrade below.
            var menus = UnityEngine.Object.FindObjectOfType<ContextUIController>();
            City.Castle.Pass(game, System.TimeSpan.FromHours(3));
            City.ProductionTests.Harvest(game, 2);
            City.ProductionTests.Harvest(game, 3);
            City.Castle.Upgrade(game, City.Castle.Tile(1), menus.Basic.UpgradeButtonController);
            City.Castle.Pass(game, System.TimeSpan.FromMinutes(10));
            // The returned shop item carries the id of the new tavern, which the second Train call
            // uses.
            var tavern = City.Castle.Buy<BuildingShopItemController>(game, "TavernTier1Building");
            City.Castle.Click(game, GameUI.PlayerCastle.Controls.ApplyChangesButton);
            City.Castle.Pass(game, System.TimeSpan.FromMinutes(1));
            // Tavern 7 is the castle's own tavern, the same id RaidPlay.Champions uses for the
            // first champion.
            UI.TavernTests.Train(game, 7, "Knight");
            UI.TavernTests.Train(game, tavern.Id, "Ranger");
            // Waits until the server lists both champions, so the trainings are recorded before
            // the next hour of game time passes.
            game.RunUntil(() => game.OnServer(d => d.Champions.Count) == 2);
            // An hour more trains both and mines the search's price.
            City.Castle.Pass(game, System.TimeSpan.FromHours(1));
            City.ProductionTests.Harvest(game, 2);
        }
    }
}
