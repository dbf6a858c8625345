/*
 * Two tests drive the castle through the player's own clicks and taps, using Castle and
 * GameSession. They check the client's managers at once, and check the server's device state
 * through OnServer, waiting with RunUntil because the network answers in real time. The first
 * chains construction, a crystal-paid upgrade, an instant finish and a cancelled upgrade on one
 * castle; the second shows the single builder gating each placement.
 */
using System;
using System.Linq;
using SollaRix.Client.CityBuilder.Controllers;
using SollaRix.Client.CityBuilder.TileView;
using SollaRix.Client.GameMap;
using SollaRix.Client.Mechanics.Buildings.Builders;
using SollaRix.Client.Network.Scenarios;
using SollaRix.Client.UI;
using SollaRix.Client.UI.ContextUI;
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
        public void A_building_is_constructed_upgraded_with_a_shortfall_paid_in_crystals_finished_for_crystals_and_an_upgrade_is_cancelled()
        {
            using (var game = GameSession.OpenCastle())
            {
                var buildings = BuildingProcessScenario.Instance;
                var builders = BuildersManager.Instance;
                var menus = UnityEngine.Object.FindObjectOfType<ContextUIController>();
                var crystals = GameUI.PlayerCastle.Controls.CrystalsLabel;

                // Construction: the forge from the economy section takes the builder for its build
                // time, then stands finished.
                var forge = Castle.Buy<BuildingShopItemController>(game, "MagicForgeTier1Building");
                // The construction process and the view are checked only once the changes are
                // applied.
                Castle.Click(game, GameUI.PlayerCastle.Controls.ApplyChangesButton);
                Assert.Equal(TbOperations.Construction, buildings.GetProcess(forge.Id).TbOperation);
                Assert.Equal(TileViewComponentState.Construction, Castle.Look(forge));
                Assert.Equal(0, builders.FreeBuildersCount);
                // Pass moves the server clock two minutes and plays them as one long frame, so the
                // build ends without any real waiting.
                Castle.Pass(game, TimeSpan.FromMinutes(2));
                Assert.Null(buildings.GetProcess(forge.Id));
                Assert.Equal(61, buildings.GetFinished(forge.Id).TowerBuildingServerId);
                Assert.Equal(TileViewComponentState.Built, Castle.Look(forge));
                Assert.Equal(1, builders.FreeBuildersCount);

                // The town hall's upgrade: the 750 gold it lacks are paid in crystals, on the server.
                var hall = Castle.Tile(1);
                // The 250 gold held plus the 750 lacking puts the upgrade's cost at 1000 gold.
                Assert.Equal(250, buildings.GetResourceAmount(ResourceTypes.Gold));
                Castle.Upgrade(game, hall, menus.Basic.UpgradeButtonController);
                var shortfall = Castle.ShortfallBox;
                // The crystal price comes from the same conversion and price levels the client
                // uses, so the button's text must match it exactly.
                var topUp = ((long)750).ConvertResourcesToGems(ReferenceDataScenario.Instance.GemsResourcesPriceLevels);
                Assert.Equal(topUp.ToString(), shortfall.AcceptButtonController.Text);
                Castle.Click(game, shortfall.AcceptButtonController);
                // Waiting for the server's process on the hall keeps the crystal check from racing
                // the request.
                game.RunUntil(() => game.OnServer(d => d.Processes.Any(p => p.Dev.ClientId == hall.Id)));
                // The 250 crystals drop by the top-up alone while stored gold reaches 0, so the
                // 250 gold already held went into the upgrade too.
                Assert.Equal(250 - topUp, game.OnServer(d => d.Player.Crystals));
                Assert.Equal(0, Tests.UI.Castle.Stored(game, ResourceTypes.Gold));
                Assert.Equal(TileViewComponentState.Upgrading, Castle.Look(hall));

                // Finished at once from its menu: the crystals the remaining time is worth, taken
                // on the server and at once in the castle's count.
                Castle.Click(game, menus.Instant.ContextUI.InstantButtonController);
                // The price is read from the confirmation label, so the test follows whatever the
                // remaining time costs instead of fixing a number.
                var price = int.Parse(menus.Instant.ConfirmCrystalsMessageBox.AcceptButtonController.Text);
                Assert.True(price > 0);
                var before = PlayerIdentityScenario.Instance.Player.Crystals;
                Castle.Click(game, menus.Instant.ConfirmCrystalsMessageBox.AcceptButtonController);
                // The label drops at once, before the server answers; the wait below checks that
                // the server reaches the same 250 - topUp - price.
                Assert.Equal((before - price).ToString(), crystals.Text);
                Assert.Equal(2, buildings.TownHallLevel);
                Assert.Equal(TileViewComponentState.Built, Castle.Look(hall));
                game.RunUntil(() => game.OnServer(d => d.Player.Crystals) == 250 - topUp - price);

                // The gold storage's upgrade, which town hall level 2 allows, takes mana and the
                // builder; cancelled from its menu, half the mana and the builder come back.
                var storage = Castle.Tile(4);
                // Mana is read first so the cost and refund are checked as differences: 600 is
                // taken, and half of it, 300, comes back on cancel.
                var mana = buildings.GetResourceAmount(ResourceTypes.Mana);
                Castle.Upgrade(game, storage, menus.Basic.UpgradeButtonController);
                game.RunUntil(() => game.OnServer(d => d.Processes.Any(p => p.Dev.ClientId == storage.Id)));
                Assert.Equal(mana - 600, buildings.GetResourceAmount(ResourceTypes.Mana));
                Assert.Equal(0, builders.FreeBuildersCount);
                Castle.Click(game, menus.Instant.ContextUI.CancelButtonController);
                Castle.Click(game, menus.Instant.CancelUpgradeMessageBox.AcceptButtonController);
                Assert.Equal(mana - 300, buildings.GetResourceAmount(ResourceTypes.Mana));
                Assert.Equal(1, builders.FreeBuildersCount);
                // Catalog id 31 on the client and server id 31 on the server show that the cancel
                // left the storage as it was.
                Assert.Equal(31, storage.CatalogId);
                Assert.True(BuildingsManager.Instance.IsBuildFinished(storage));
                game.RunUntil(() => game.OnServer(d => d.Buildings.Any(b => b.TowerBuildingClientId == storage.Id && b.TowerBuildingServerId == 31)));
                Assert.Equal(mana - 300, Tests.UI.Castle.Stored(game, ResourceTypes.Mana));

                // After a new login the crystals come from the server, so they must equal the
                // total both sides agreed on above.
                game.Relogin();
                Assert.Equal(250 - topUp - price, PlayerIdentityScenario.Instance.Player.Crystals);
            }
        }

        [Fact]
        public void A_builder_is_needed_to_place_a_building_or_trap_and_comes_back_when_the_piece_is_removed_or_built()
        {
            using (var game = GameSession.OpenCastle())
            {
                // Every refusal below follows from this single builder.
                Assert.Equal(1, BuildersManager.Instance.FreeBuildersCount);

                // The trap takes the one builder, so the forge is refused.
                var trap = Castle.Buy<TrapShopItemController>(game, "FloorMinesTier1Trap");
                Assert.NotNull(trap);
                // Buy gives null when the click added no edit action, which is how the refusal
                // shows.
                Assert.Null(Castle.Buy<BuildingShopItemController>(game, "MagicForgeTier1Building"));

                // Removing the trap, still selected, gives the builder back, and the forge is placed.
                Castle.Click(game, TileUIController.Instance.RemoveButtonController);
                var forge = Castle.Buy<BuildingShopItemController>(game, "MagicForgeTier1Building");
                Assert.NotNull(forge);

                // While it is built no builder is free, not even for a road.
                Castle.Click(game, GameUI.PlayerCastle.Controls.ApplyChangesButton);
                Assert.Equal(0, BuildersManager.Instance.FreeBuildersCount);
                // The road comes from the defence section, since Buy picks the economy section
                // only for building entries.
                Assert.Null(Castle.Buy<TileShopItemController>(game, "RoadTier1TileB"));

                // Two minutes cover the forge's build time, as in the first test, so the builder
                // returns and the same road is accepted.
                Castle.Pass(game, TimeSpan.FromMinutes(2));
                Assert.Equal(1, BuildersManager.Instance.FreeBuildersCount);
                Assert.NotNull(Castle.Buy<TileShopItemController>(game, "RoadTier1TileB"));
            }
        }
    }
}
