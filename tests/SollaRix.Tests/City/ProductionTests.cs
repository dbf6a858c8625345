using System;
using System.Linq;
using SollaRix.Client.Mechanics.Buildings.Boost;
using SollaRix.Client.Mechanics.Buildings.Resources.Production;
using SollaRix.Client.Network.Scenarios;
using SollaRix.Client.UI.ContextUI;
using SollaRix.Services.Enums;
using Xunit;
using SollaRix.Tests.Game;

namespace SollaRix.Tests.City
{
    public class ProductionTests
    {
        static ResourceProductionBuildingComponent Mine(int clientId)
        {
            return ResourceProductionManager.Instance.GetProductionBuildingComponent(Castle.Tile(clientId));
        }

        /// <summary>
        /// A tap on the mine's sack harvests it.
        /// </summary>
        internal static void Harvest(GameSession game, int clientId)
        {
            Castle.Tap(game, Mine(clientId).ResourceSacks.First().TileComponent.Position);
        }

        [Fact]
        public void A_mine_raised_to_level_four_sells_a_boost_that_doubles_its_production_until_the_server_ends_it()
        {
            using (var game = GameSession.OpenCastle())
            {
                var menus = UnityEngine.Object.FindObjectOfType<ContextUIController>();
                // The first tap on the level 1 gold mine shows its menu alone.
                Castle.Tap(game, Castle.Tile(2).Position);
                Assert.Equal(new[] { "BasicContextUI", "MinesSceneUiManager" }, menus.transform.Cast<UnityEngine.Transform>().Where(t => t.gameObject.activeSelf).Select(t => t.name));
                // Two hours of mining pay for the town hall's level 2, under which the gold mine
                // rises to level 4.
                Castle.Pass(game, TimeSpan.FromHours(2));
                Harvest(game, 2);
                Harvest(game, 3);
                Castle.Upgrade(game, Castle.Tile(1), menus.Basic.UpgradeButtonController);
                Castle.Pass(game, TimeSpan.FromMinutes(10));
                foreach (var minutes in new[] { 5, 10, 15 })
                {
                    Castle.Upgrade(game, Castle.Tile(2), menus.Mines.BasicContextUI.UpgradeButtonController);
                    Castle.Pass(game, TimeSpan.FromMinutes(minutes));
                }
                var goldMine = Mine(2);
                Assert.Equal(14, goldMine.ServerId);

                // The mine, still selected, is emptied from its menu and boosted.
                Castle.Click(game, menus.Mines.NormalContextUI.CollectAllButtonControllerGold);
                Assert.Equal(0, goldMine.ResourceAmount);
                Castle.Click(game, menus.Mines.NormalContextUI.BoostButtonController);
                Castle.Click(game, menus.Mines.BoostMessageBox.AcceptButtonController);
                game.RunUntil(() => game.OnServer(d => d.Boosts.Any(b => b.ClientId == goldMine.ClientId)));
                Assert.True(goldMine.IsBoosted);
                Assert.Equal(250 - 20, game.OnServer(d => d.Player.Crystals));
                Assert.Equal("230", SollaRix.Client.UI.GameUI.PlayerCastle.Controls.CrystalsLabel.Text);

                // 800 an hour at level 4, doubled while boosted.
                Castle.Pass(game, TimeSpan.FromMinutes(30));
                Assert.Equal(800, goldMine.ResourceAmount);

                // The boost lasts an hour; when it is over the server says so and production is
                // back to its rate. A new login finds what the mine holds.
                // The frames that wait for the server's answer are game time too: a unit at most.
                Castle.Pass(game, TimeSpan.FromMinutes(30));
                game.RunUntil(() => !goldMine.IsBoosted);
                Assert.Null(BoostManager.Instance.GetAvatar(goldMine.ClientId));
                Castle.Pass(game, TimeSpan.FromMinutes(15));
                Assert.InRange(goldMine.ResourceAmount, 1800, 1801);
                game.Relogin();
                Assert.InRange(Mine(2).ResourceAmount, 1800, 1801);
            }
        }

        [Fact]
        public void A_mine_fills_over_time_and_a_tap_on_its_sack_harvests_into_the_storages_which_a_new_login_keeps()
        {
            using (var game = GameSession.OpenCastle())
            {
                var mine = Mine(2);
                var gold = BuildingProcessScenario.Instance.GetResourceAmount(ResourceTypes.Gold);
                Assert.Equal(0, mine.ResourceAmount);
                Assert.Empty(mine.ResourceSacks);

                Castle.Pass(game, TimeSpan.FromHours(1));
                Assert.Equal(200, mine.ResourceAmount);
                Harvest(game, 2);
                Assert.Equal(0, mine.ResourceAmount);
                Assert.Equal(gold + 200, BuildingProcessScenario.Instance.GetResourceAmount(ResourceTypes.Gold));

                game.Relogin();
                Assert.Equal(0, Mine(2).ResourceAmount);
                Assert.Equal(gold + 200, BuildingProcessScenario.Instance.GetResourceAmount(ResourceTypes.Gold));
            }
        }
    }
}
