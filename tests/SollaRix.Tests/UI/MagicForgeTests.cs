/*
 * Exercises the magic forge's champion upgrade from a freshly opened castle. BuildForge buys a
 * forge and passes two hours, optionally collecting the gold mine's output. StartUpgrade then
 * opens the forge's window and taps a champion's slot, whose upgrade price is 500 gold. The tests
 * finish the upgrade for crystals, cancel it, or start it from the champion window with too little
 * gold. After each step they check the client's stored amounts, the resource scenario's amounts
 * and the server's device. Client values are compared at once, while server values are waited for
 * with RunUntil.
 */
using System.Linq;
using Assets.Scripts.UIScreens.Builder.Buildings.MagicForge;
using Assets.Scripts.UIScreens.Builder.Shop;
using SollaRix.Client.CityBuilder;
using SollaRix.Client.CityBuilder.Controllers;
using SollaRix.Client.Mechanics.Buildings.Resources.Production;
using SollaRix.Client.UI;
using SollaRix.Client.GameMap.MapLoaders.PlayerCastle;
using SollaRix.Client.Mechanics.Buildings.MagicForges;
using SollaRix.Client.Network.Scenarios;
using SollaRix.Client.UI.ContextUI;
using SollaRix.Services.Enums;
using SollaRix.Tests.Game;
using UnityEngine;
using Xunit;

namespace SollaRix.Tests.UI
{
    public class MagicForgeTests
    {
        [Fact]
        public void A_champion_upgrade_started_in_the_forge_window_is_finished_for_crystals_and_the_tavern_then_trains_its_level()
        {
            using (var game = GameSession.OpenCastle())
            {
                var menus = Object.FindObjectOfType<ContextUIController>();
                var forge = BuildForge(game, harvest: true);
                // Gold is read after the harvest, so the 500 spent on the upgrade is the only
                // change the later asserts expect.
                var gold = Castle.Stored(game, ResourceTypes.Gold);
                var crystals = game.OnServer(d => d.Player.Crystals);

                StartUpgrade(game, menus, forge, "Knight");
                Assert.False(menus.MagicForge.MainWindow.gameObject.activeSelf);
                game.RunUntil(() => game.OnServer(d => d.Champions.Count) == 1);
                Assert.True(game.OnServer(d => d.Champions[0].Upgrade));
                game.Frames(3);
                // The three frames give the client time to log anything it fails on about the
                // upgrade. No error naming CharOpTypes may appear.
                Assert.DoesNotContain(Debug.Entries, e => e.type == LogType.Error && e.ToString().Contains("CharOpTypes"));
                // Both the castle's stored gold and the scenario's amount must fall by exactly the
                // 500 upgrade price.
                Assert.Equal(gold - 500, Castle.Stored(game, ResourceTypes.Gold));
                Assert.Equal(gold - 500, BuildingProcessScenario.Instance.GetResourceAmount(ResourceTypes.Gold));
                game.RunUntil(() => menus.MagicForge.ProgressContextUI.gameObject.activeSelf);

                game.Tap(menus.MagicForge.ProgressContextUI.InstantCompleteProcessButtonController);
                var box = menus.MagicForge.ConfirmCrystalsMessageBox;
                // The crystal price is read from the box's accept label rather than fixed, so the
                // asserts below hold whatever finishing the remaining time costs.
                var price = int.Parse(box.AcceptText);
                Assert.True(price > 0);
                game.Tap(box.AcceptButtonController);

                Assert.False(MagicForgesManager.Instance.GetAvatar(forge.Id).IsUpgradingCharacter);
                Assert.True(menus.MagicForge.StallContextUI.gameObject.activeSelf);
                // The client deducts the crystals at once; the server's count is waited for on the
                // next line.
                Assert.Equal(crystals - price, PlayerIdentityScenario.Instance.Player.Crystals);
                game.RunUntil(() => game.OnServer(d => d.Player.Crystals) == crystals - price);
                Assert.True(game.OnServer(d => d.Champions[0].Duration) < System.TimeSpan.FromMinutes(10));

                // After a new login the tavern trains the knight's level 2, at its price.
                game.Relogin();
                menus = Object.FindObjectOfType<ContextUIController>();
                // Tile 7 is the tavern, as in the tavern tests. Its palette must now price the
                // knight at 150 rather than the 100 it asks at level 1.
                game.TapMap(PlayerMapLoader.Instance.MapContainer.TileComponent(7).Position);
                game.Tap(menus.Tavern.NormalContextUI.FunctionalButtonController);
                Assert.Equal("150", menus.Tavern.ChampionsPalleteWindow.ItemControllers.Single(s => s.ChampionType == "Knight").PreparationReady.PriceLabel.text);
            }
        }

        [Fact]
        public void A_champion_upgrade_cancelled_from_the_forge_menu_gives_back_half_its_gold()
        {
            using (var game = GameSession.OpenCastle())
            {
                var menus = Object.FindObjectOfType<ContextUIController>();
                var forge = BuildForge(game, harvest: true);
                var gold = Castle.Stored(game, ResourceTypes.Gold);
                StartUpgrade(game, menus, forge, "Knight");
                game.RunUntil(() => menus.MagicForge.ProgressContextUI.gameObject.activeSelf);
                game.RunUntil(() => game.OnServer(d => d.Champions.Count) == 1);

                game.Tap(menus.MagicForge.ProgressContextUI.CancelProcessButtonController);
                var box = menus.MagicForge.CancelCharacterUpgradeMessageBox;
                Assert.True(box.Panel.gameObject.activeSelf);
                game.Tap(box.AcceptButtonController);
                game.RunUntil(() => game.OnServer(d => d.Champions.Count) == 0);

                Assert.False(MagicForgesManager.Instance.GetAvatar(forge.Id).IsUpgradingCharacter);
                // Cancelling returns half the 500 spent: with 1000 gold before, 1000 - 500 + 250 =
                // 750 remain.
                Assert.Equal(gold - 500 + 250, Castle.Stored(game, ResourceTypes.Gold));
                // The scenario's amount is waited for rather than asserted, since it may settle
                // later than the castle's storages.
                game.RunUntil(() => BuildingProcessScenario.Instance.GetResourceAmount(ResourceTypes.Gold) == gold - 500 + 250);
                game.RunUntil(() => menus.MagicForge.StallContextUI.gameObject.activeSelf);
            }
        }

        [Fact]
        public void The_champion_window_opened_from_the_forge_upgrades_and_a_gold_shortfall_is_paid_in_crystals()
        {
            // The forge leaves 250 gold against the knight's 500.
            using (var game = GameSession.OpenCastle())
            {
                var menus = Object.FindObjectOfType<ContextUIController>();
                var window = menus.MagicForge.MainWindow;
                var info = menus.Tavern.ChampionInfoWindow;
                // Without the harvest the castle keeps only 250 gold, so the knight's 500 shows in
                // the unavailable price color.
                var forge = BuildForge(game, harvest: false);
                game.Frames(1);
                game.Tap(menus.MagicForge.StallContextUI.FunctionalButtonController);
                var knight = window.ItemControllers.Single(s => s.ChampionType == "Knight");
                Assert.Equal(window.UnavailablePriceColor, knight.UpgradePrice.PriceLabel.color);

                game.Tap(knight.InfoButtonController);
                Assert.True(info.gameObject.activeSelf);
                Assert.False(window.gameObject.activeSelf);
                // Back returns from the champion window to the forge window instead of closing
                // both.
                game.Tap(Castle.Field<UIButtonController>(info, "_backButtonController"));
                Assert.True(window.gameObject.activeSelf);
                Assert.False(info.gameObject.activeSelf);

                game.Tap(knight.InfoButtonController);
                // Opened from the forge, the champion window's release button reads Upgrade and
                // starts the upgrade.
                var upgrade = Castle.Field<UIButtonController>(info, "_releaseButtonController");
                Assert.Equal("Upgrade", upgrade.Text);
                game.Tap(upgrade);
                Assert.False(info.gameObject.activeSelf);
                var box = window.ResourcesMessageBox;
                Assert.True(box.Panel.gameObject.activeSelf);
                Assert.Equal(window.AvailablePriceColor, box.AcceptButtonController.Label.color);
                var topUp = int.Parse(box.AcceptText);
                // The 250 missing gold costs one crystal.
                Assert.Equal(1, topUp);
                game.Tap(box.AcceptButtonController);

                Assert.False(box.Panel.gameObject.activeSelf);
                Assert.True(MagicForgesManager.Instance.GetAvatar(forge.Id).IsUpgradingCharacter);
                game.RunUntil(() => game.OnServer(d => d.Champions.Count) == 1);
                // The server records that the missing gold was topped up, and the champion is
                // catalog id 2, where the tavern's level 1 knight is id 1.
                Assert.True(game.OnServer(d => d.Champions[0].Champion.TopUpMissingResources));
                Assert.Equal(2, game.OnServer(d => d.Champions[0].Champion.CatalogId));
                // The castle starts with 250 crystals, the same figure the tavern's boost test
                // uses, so one crystal leaves 249.
                Assert.Equal(250 - topUp, game.OnServer(d => d.Player.Crystals));
            }
        }

        /// <summary>
        /// The player buys a magic forge in the shop and waits for it, two hours in which the gold
        /// mine fills; a tap on its sack brings that gold in. The forge is left selected.
        /// </summary>
        static TileComponent BuildForge(GameSession game, bool harvest)
        {
            // The shop places the forge and returns its tile; applying the changes buys it.
            var forge = City.Castle.Buy<BuildingShopItemController>(game, "MagicForgeTier1Building");
            game.Tap(GameUI.PlayerCastle.Controls.ApplyChangesButton);
            // The two hours let the forge's building finish and the gold mine on tile 2 fill.
            City.Castle.Pass(game, System.TimeSpan.FromHours(2));
            if (harvest)
            {
                game.TapMap(ResourceProductionManager.Instance.GetProductionBuildingComponent(City.Castle.Tile(2)).ResourceSacks.First().TileComponent.Position);
                // The wait ends when the castle's stored gold matches the scenario's amount, so
                // the harvest has fully settled before any gold is read.
                game.RunUntil(() => Castle.Stored(game, ResourceTypes.Gold) == BuildingProcessScenario.Instance.GetResourceAmount(ResourceTypes.Gold));
            }
            // The forge is tapped only when it isn't already selected, so StartUpgrade's
            // Assert.Same holds either way.
            if (ObjectsDragController.Instance.SelectedComponent != forge)
                game.TapMap(forge.Position);
            return forge;
        }

        /// <summary>
        /// Opens the selected forge's window and taps the slot of the champion type.
        /// </summary>
        static void StartUpgrade(GameSession game, ContextUIController menus, TileComponent forge, string type)
        {
            Assert.Same(forge, ObjectsDragController.Instance.SelectedComponent);
            // One frame lets the forge's context menu show for the current selection.
            game.Frames(1);
            Assert.True(menus.MagicForge.StallContextUI.gameObject.activeSelf);
            game.Tap(menus.MagicForge.StallContextUI.FunctionalButtonController);
            var window = menus.MagicForge.MainWindow;
            Assert.True(window.gameObject.activeSelf);
            var slot = window.ItemControllers.Single(s => s.ChampionType == type);
            // Every upgrade test relies on this 500 gold price.
            Assert.Equal("500", slot.UpgradePrice.PriceLabel.text);
            game.Tap(slot.MainButtonController);
        }
    }
}
