/*
 * One test seeds the server with a champion grave, an extra trap and three damaged pieces before
 * the castle opens. It then checks that a tap collects the grave and that the ruined pieces stand
 * again as game time passes. Both the grave's reward and the repairs show on the client at once
 * and are awaited on the server.
 */
using System;
using System.Linq;
using SollaRix.Client.CityBuilder.TileView;
using SollaRix.Client.Mechanics.ChampionGraves;
using SollaRix.Client.Network.Scenarios;
using SollaRix.Client.UI.ContextUI;
using SollaRix.Services;
using SollaRix.Services.Containers.Champions;
using SollaRix.Services.Containers.TowerBuildings.Completed;
using SollaRix.Services.Enums;
using SollaRix.Services.Enums.TowerBuildings;
using Xunit;
using SollaRix.Tests.Game;

namespace SollaRix.Tests.City
{
    public class RestoreTests
    {
        [Fact]
        public void A_champion_grave_is_collected_by_a_tap_and_a_ruined_building_and_trap_stand_again_after_their_repair_time()
        {
            var gravePlace = new IntVector2(16, 16);
            // The setup runs under the server's lock before the game starts, so the castle loads
            // already holding the grave, the trap and the damage.
            using (var game = GameSession.OpenCastle(d =>
            {
                // A ranger fell at (16,16); the raid ruined the town hall, the mana mine and the
                // trap on the portal road.
                d.Graves.Add(new ChampionGraveLocationContainer { Id = 1, ChampionCatalogId = 3, Position = gravePlace });
                d.Buildings.Add(new TbBuiltContainer { TowerBuildingServerId = 81, TowerBuildingClientId = 60, TbType = TbTypes.Trap, Position = new IntVector2(10, 3) });
                // Damaged takes client ids: 1 is the town hall, 3 the mana mine and 60 the trap
                // added just above.
                d.Damaged.Add(1);
                d.Damaged.Add(3);
                d.Damaged.Add(60);
            }))
            {
                var mine = Castle.Tile(3);
                var trap = Castle.Tile(60);
                Assert.Equal(TileViewComponentState.Ruined, Castle.Look(mine));
                Assert.Equal(TileViewComponentState.Ruined, Castle.Look(trap));

                var mana = BuildingProcessScenario.Instance.GetResourceAmount(ResourceTypes.Mana);
                var grave = UnityEngine.Object.FindObjectsOfType<ChampionGraveComponent>().Single();
                Castle.Tap(game, gravePlace);
                Assert.False(grave.gameObject.activeSelf);
                Assert.Equal(mana + 50, BuildingProcessScenario.Instance.GetResourceAmount(ResourceTypes.Mana));
                game.RunUntil(() => game.OnServer(d => d.Graves.Count) == 0);
                // On the server the mana is split between the player and the building with client
                // id 5, so their sum must match the client's total.
                Assert.Equal(mana + 50, game.OnServer(d => d.Player.Mana + d.Buildings.Single(b => b.TowerBuildingClientId == 5).Amount));

                // Both repair in a minute.
                Castle.Pass(game, TimeSpan.FromSeconds(30));
                Assert.Equal(TileViewComponentState.Ruined, Castle.Look(mine));
                // 30 s leaves the mine ruined; 31 s more makes 61 s, just past its minute.
                Castle.Pass(game, TimeSpan.FromSeconds(31));
                Assert.Equal(TileViewComponentState.Built, Castle.Look(mine));
                Assert.Equal(TileViewComponentState.Built, Castle.Look(trap));

                // The town hall stands again after its five minutes, and then shows its upgrade.
                var hall = Castle.Tile(1);
                Assert.Equal(TileViewComponentState.Ruined, Castle.Look(hall));
                // Four more minutes bring the hall's total to 5 min 1 s, past its five minutes.
                Castle.Pass(game, TimeSpan.FromMinutes(4));
                Assert.Equal(TileViewComponentState.Built, Castle.Look(hall));
                Assert.All(BuildingProcessScenario.Instance.Damaged, d => Assert.False(d.IsDamaged));
                Castle.Upgrade(game, hall, UnityEngine.Object.FindObjectOfType<ContextUIController>().Basic.UpgradeButtonController);
                // The upgrade goes through the crystal shortfall box, accepted here, and three
                // frames let the view switch to Upgrading.
                Castle.Click(game, Castle.ShortfallBox.AcceptButtonController);
                game.Frames(3);
                Assert.Equal(TileViewComponentState.Upgrading, Castle.Look(hall));
            }
        }
    }
}
