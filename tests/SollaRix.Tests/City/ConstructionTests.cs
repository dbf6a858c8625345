using System;
using System.Linq;
using SollaRix.Client.CityBuilder.Controllers;
using SollaRix.Client.CityBuilder.TileView;
using SollaRix.Client.GameMap;
using SollaRix.Client.Mechanics.Buildings.Builders;
using SollaRix.Client.Network.Scenarios;
using SollaRix.Client.UI;
using SollaRix.Client.UIScreens.Builder;
using SollaRix.Services.Enums;
using SollaRix.Services.Enums.TowerBuildings;
using SollaRix.Services.Gems;
using Xunit;
using SollaRix.Tests.Game;

namespace SollaRix.Tests.City
{
    public class ConstructionTests
    {
        [Fact]
        public void A_building_is_constructed_from_its_catalog_entry_upgraded_finished_for_crystals_and_an_upgrade_is_cancelled()
        {
            using (var game = GameSession.OpenCastle(d => { d.Player.Gold = 2000; d.Player.Mana = 2000; }))
            {
                var buildings = BuildingProcessScenario.Instance;
                var builders = BuildersManager.Instance;

                // Construction: the forge from the economy section takes the builder for its build
                // time, then stands finished.
                var forge = Castle.Buy<BuildingShopItemController>(game, "MagicForgeTier1Building");
                Castle.Click(game, GameUI.PlayerCastle.Controls.ApplyChangesButton);
                Assert.Equal(TbOperations.Construction, buildings.GetProcess(forge.Id).TbOperation);
                Assert.Equal(TileViewComponentState.Construction, Castle.Look(forge));
                Assert.Equal(0, builders.FreeBuildersCount);
                Castle.Pass(game, TimeSpan.FromMinutes(2));
                Assert.Null(buildings.GetProcess(forge.Id));
                Assert.Equal(61, buildings.GetFinished(forge.Id).TowerBuildingServerId);
                Assert.Equal(TileViewComponentState.Built, Castle.Look(forge));
                Assert.Equal(1, builders.FreeBuildersCount);

                // Upgrade of the gold storage to its next level: mana paid, builder taken.
                var storage = Castle.Tile(4);
                var mana = buildings.GetResourceAmount(ResourceTypes.Mana);
                buildings.StartUpgrade(31, storage.Id);
                game.RunUntil(() => game.OnServer(d => d.Processes.Any(p => p.Dev.ClientId == storage.Id)));
                Assert.Equal(mana - 600, buildings.GetResourceAmount(ResourceTypes.Mana));
                Assert.Equal(TileViewComponentState.Upgrading, Castle.Look(storage));
                Assert.Equal(0, builders.FreeBuildersCount);

                // Finished at once: the server takes the crystals the remaining time is worth.
                var remains = buildings.GetProcess(storage.Id).BuildTimeRemains;
                var price = remains.ConvertToGems(ReferenceDataScenario.Instance.GemsTimePriceLevels);
                Assert.True(price > 0);
                buildings.InstantFinishBuilding(32, storage.Id);
                Assert.Equal(32, storage.CatalogId);
                Assert.Equal(TileViewComponentState.Built, Castle.Look(storage));
                Assert.Equal(1, builders.FreeBuildersCount);
                game.RunUntil(() => game.OnServer(d => d.Player.Crystals) == 250 - price);
                Assert.Equal(32, game.OnServer(d => d.Buildings.Single(b => b.TowerBuildingClientId == storage.Id).TowerBuildingServerId));

                // Cancelled upgrade of the mana mine: half its gold price and the builder come
                // back, and the mine is at its first level again.
                var mine = Castle.Tile(3);
                var gold = buildings.GetResourceAmount(ResourceTypes.Gold);
                buildings.StartUpgrade(21, mine.Id);
                Assert.Equal(gold - 300, buildings.GetResourceAmount(ResourceTypes.Gold));
                Assert.Equal(0, builders.FreeBuildersCount);
                buildings.CancelUpgrade(22, mine.Id);
                Assert.Equal(gold - 150, buildings.GetResourceAmount(ResourceTypes.Gold));
                Assert.Equal(1, builders.FreeBuildersCount);
                Assert.Equal(21, mine.CatalogId);
                Assert.True(BuildingsManager.Instance.IsBuildFinished(mine));
                game.RunUntil(() => game.OnServer(d => d.Buildings.Any(b => b.TowerBuildingClientId == mine.Id && b.TowerBuildingServerId == 21)));
                Assert.Equal(gold - 150, game.OnServer(d => d.Player.Gold + d.Buildings.Single(b => b.TowerBuildingClientId == 4).Amount));
            }
        }

        [Fact]
        public void A_builder_is_needed_to_place_a_building_or_trap_and_comes_back_when_the_piece_is_removed_or_built()
        {
            using (var game = GameSession.OpenCastle())
            {
                Assert.Equal(1, BuildersManager.Instance.FreeBuildersCount);

                // The trap takes the one builder, so the forge is refused.
                var trap = Castle.Buy<TrapShopItemController>(game, "FloorMinesTier1Trap");
                Assert.NotNull(trap);
                Assert.Null(Castle.Buy<BuildingShopItemController>(game, "MagicForgeTier1Building"));

                // Removing the trap, still selected, gives the builder back, and the forge is placed.
                Castle.Click(game, TileUIController.Instance.RemoveButtonController);
                var forge = Castle.Buy<BuildingShopItemController>(game, "MagicForgeTier1Building");
                Assert.NotNull(forge);

                // While it is built no builder is free, not even for a road.
                Castle.Click(game, GameUI.PlayerCastle.Controls.ApplyChangesButton);
                Assert.Equal(0, BuildersManager.Instance.FreeBuildersCount);
                Assert.Null(Castle.Buy<TileShopItemController>(game, "RoadTier1TileB"));

                Castle.Pass(game, TimeSpan.FromMinutes(2));
                Assert.Equal(1, BuildersManager.Instance.FreeBuildersCount);
                Assert.NotNull(Castle.Buy<TileShopItemController>(game, "RoadTier1TileB"));
            }
        }
    }
}
