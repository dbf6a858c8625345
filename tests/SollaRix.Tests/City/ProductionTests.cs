using System;
using System.Linq;
using SollaRix.Client.Mechanics.Buildings.Boost;
using SollaRix.Client.Mechanics.Buildings.Resources.Production;
using SollaRix.Client.Network.Scenarios;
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

        [Fact]
        public void A_boosted_mine_produces_twice_as_fast_until_the_server_ends_the_boost()
        {
            using (var game = GameSession.OpenCastle())
            {
                var goldMine = Mine(2);
                var manaMine = Mine(3);

                BoostProcessScenario.Instance.StartBoost(11, goldMine.ClientId);
                game.RunUntil(() => game.OnServer(d => d.Boosts.Any(b => b.ClientId == goldMine.ClientId)));
                Assert.True(BoostManager.Instance.IsBoosted(goldMine.ClientId));
                Assert.Equal(250 - 5, game.OnServer(d => d.Player.Crystals));

                // 200 an hour each, doubled while boosted.
                Castle.Pass(game, TimeSpan.FromMinutes(30));
                Assert.Equal(100, manaMine.ResourceAmount);
                Assert.Equal(200, goldMine.ResourceAmount);

                // The boost lasts an hour; when it is over the server says so and production is
                // back to its rate.
                Castle.Pass(game, TimeSpan.FromMinutes(31));
                game.RunUntil(() => !goldMine.IsBoosted);
                Assert.Null(BoostManager.Instance.GetAvatar(goldMine.ClientId));
                var gold = goldMine.ResourceAmount;
                var mana = manaMine.ResourceAmount;
                Castle.Pass(game, TimeSpan.FromMinutes(15));
                Assert.Equal(50, manaMine.ResourceAmount - mana);
                Assert.Equal(50, goldMine.ResourceAmount - gold);
            }
        }

        [Fact]
        public void A_mine_fills_over_time_and_a_tap_on_its_sack_harvests_into_the_storages_up_to_their_capacity()
        {
            // Town hall 1990 of 2000 gold, storage 1500 of 1500: room for 10.
            using (var game = GameSession.OpenCastle(d => { d.Player.Gold = 1990; d.Buildings.Find(b => b.TowerBuildingClientId == 4).Amount = 1500; }))
            {
                var mine = Mine(2);
                Assert.Equal(0, mine.ResourceAmount);
                Assert.Empty(mine.ResourceSacks);

                Castle.Pass(game, TimeSpan.FromHours(1));
                Assert.Equal(200, mine.ResourceAmount);
                var sack = mine.ResourceSacks.Single();

                Castle.Tap(game, sack.TileComponent.Position);
                Assert.Equal(190, mine.ResourceAmount);
                Assert.Equal(0, BuildingProcessScenario.Instance.GetFreeCapacity(ResourceTypes.Gold));
                Assert.Equal(2000, PlayerIdentityScenario.Instance.Player.Gold);
                Assert.Equal(1500, BuildingProcessScenario.Instance.GetFinished(4).Amount);
            }
        }
    }
}
