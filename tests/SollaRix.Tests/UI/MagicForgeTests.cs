using System.Linq;
using Assets.Scripts.UIScreens.Builder.Buildings.MagicForge;
using SollaRix.Client.CityBuilder.Controllers;
using SollaRix.Client.UI;
using SollaRix.Client.GameMap.MapLoaders.PlayerCastle;
using SollaRix.Client.Mechanics.Buildings.MagicForges;
using SollaRix.Client.Network.Scenarios;
using SollaRix.Client.UI.ContextUI;
using SollaRix.GameServer;
using SollaRix.Services;
using SollaRix.Services.Containers.TowerBuildings.Completed;
using SollaRix.Services.Enums;
using SollaRix.Services.Enums.TowerBuildings;
using SollaRix.Tests.Game;
using UnityEngine;
using Xunit;

namespace SollaRix.Tests.UI
{
    public class MagicForgeTests
    {
        /// <summary>
        /// The forge the setup builds by the fork.
        /// </summary>
        const int Forge = 60;

        [Fact]
        public void A_champion_upgrade_started_in_the_forge_window_is_finished_for_crystals()
        {
            using (var game = GameSession.OpenCastle(WithForge))
            {
                var menus = Object.FindObjectOfType<ContextUIController>();
                var gold = Castle.Stored(game, ResourceTypes.Gold);
                var crystals = game.OnServer(d => d.Player.Crystals);

                StartUpgrade(game, menus, "Knight");
                Assert.False(menus.MagicForge.MainWindow.gameObject.activeSelf);
                game.RunUntil(() => game.OnServer(d => d.Champions.Count) == 1);
                Assert.True(game.OnServer(d => d.Champions[0].Upgrade));
                Assert.Equal(gold - 500, Castle.Stored(game, ResourceTypes.Gold));
                Assert.Equal(gold - 500, BuildingProcessScenario.Instance.GetResourceAmount(ResourceTypes.Gold));
                game.RunUntil(() => menus.MagicForge.ProgressContextUI.gameObject.activeSelf);

                game.Tap(menus.MagicForge.ProgressContextUI.InstantCompleteProcessButtonController);
                var box = menus.MagicForge.ConfirmCrystalsMessageBox;
                var price = int.Parse(box.AcceptText);
                Assert.True(price > 0);
                game.Tap(box.AcceptButtonController);

                Assert.False(MagicForgesManager.Instance.GetAvatar(Forge).IsUpgradingCharacter);
                Assert.True(menus.MagicForge.StallContextUI.gameObject.activeSelf);
                Assert.Equal(crystals - price, PlayerIdentityScenario.Instance.Player.Crystals);
                game.RunUntil(() => game.OnServer(d => d.Player.Crystals) == crystals - price);
                Assert.True(game.OnServer(d => d.Champions[0].Duration) < System.TimeSpan.FromMinutes(10));
            }
        }

        [Fact]
        public void A_champion_upgrade_cancelled_from_the_forge_menu_gives_back_half_its_gold()
        {
            using (var game = GameSession.OpenCastle(WithForge))
            {
                var menus = Object.FindObjectOfType<ContextUIController>();
                var gold = Castle.Stored(game, ResourceTypes.Gold);
                StartUpgrade(game, menus, "Knight");
                game.RunUntil(() => menus.MagicForge.ProgressContextUI.gameObject.activeSelf);
                game.RunUntil(() => game.OnServer(d => d.Champions.Count) == 1);

                game.Tap(menus.MagicForge.ProgressContextUI.CancelProcessButtonController);
                var box = menus.MagicForge.CancelCharacterUpgradeMessageBox;
                Assert.True(box.Panel.gameObject.activeSelf);
                game.Tap(box.AcceptButtonController);
                game.RunUntil(() => game.OnServer(d => d.Champions.Count) == 0);

                Assert.False(MagicForgesManager.Instance.GetAvatar(Forge).IsUpgradingCharacter);
                Assert.Equal(gold - 500 + 250, Castle.Stored(game, ResourceTypes.Gold));
                game.RunUntil(() => BuildingProcessScenario.Instance.GetResourceAmount(ResourceTypes.Gold) == gold - 500 + 250);
                game.RunUntil(() => menus.MagicForge.StallContextUI.gameObject.activeSelf);
            }
        }

        [Fact]
        public void The_champion_window_opened_from_the_forge_upgrades_and_a_gold_shortfall_is_paid_in_crystals()
        {
            // 300 gold against the knight's 500.
            using (var game = GameSession.OpenCastle(d => { WithForge(d); d.Player.Gold = 300; d.Buildings.Single(b => b.TbType == TbTypes.GoldStorage).Amount = 0; }))
            {
                var menus = Object.FindObjectOfType<ContextUIController>();
                var window = menus.MagicForge.MainWindow;
                var info = menus.Tavern.ChampionInfoWindow;
                var forge = PlayerMapLoader.Instance.MapContainer.TileComponent(Forge);
                game.TapMap(forge.Position);
                game.Frames(1);
                game.Tap(menus.MagicForge.StallContextUI.FunctionalButtonController);
                var knight = window.ItemControllers.Single(s => s.ChampionType == "Knight");
                Assert.Equal(window.UnavailablePriceColor, knight.UpgradePrice.PriceLabel.color);

                game.Tap(knight.InfoButtonController);
                Assert.True(info.gameObject.activeSelf);
                Assert.False(window.gameObject.activeSelf);
                game.Tap(Castle.Field<UIButtonController>(info, "_backButtonController"));
                Assert.True(window.gameObject.activeSelf);
                Assert.False(info.gameObject.activeSelf);

                game.Tap(knight.InfoButtonController);
                var upgrade = Castle.Field<UIButtonController>(info, "_releaseButtonController");
                Assert.Equal("Upgrade", upgrade.Text);
                game.Tap(upgrade);
                Assert.False(info.gameObject.activeSelf);
                var box = window.ResourcesMessageBox;
                Assert.True(box.Panel.gameObject.activeSelf);
                Assert.Equal(window.AvailablePriceColor, box.AcceptButtonController.Label.color);
                game.Tap(box.AcceptButtonController);

                Assert.False(box.Panel.gameObject.activeSelf);
                Assert.True(MagicForgesManager.Instance.GetAvatar(Forge).IsUpgradingCharacter);
                game.RunUntil(() => game.OnServer(d => d.Champions.Count) == 1);
                Assert.True(game.OnServer(d => d.Champions[0].Champion.TopUpMissingResources));
                Assert.Equal(1, game.OnServer(d => d.Champions[0].Champion.CatalogId));
            }
        }

        /// <summary>
        /// The player's castle has a magic forge by the fork.
        /// </summary>
        static void WithForge(Device device)
        {
            Castle.ForkByTheStorages(device);
            device.Buildings.Add(new TbBuiltContainer
            {
                TowerBuildingServerId = 61, TowerBuildingClientId = Forge, TbType = TbTypes.Forge, Position = Castle.ByTheFork
            });
        }

        /// <summary>
        /// Taps the forge, opens its window and taps the slot of the champion type.
        /// </summary>
        static void StartUpgrade(GameSession game, ContextUIController menus, string type)
        {
            var forge = PlayerMapLoader.Instance.MapContainer.TileComponent(Forge);
            game.TapMap(forge.Position);
            Assert.Same(forge, ObjectsDragController.Instance.SelectedComponent);
            game.Frames(1);
            Assert.True(menus.MagicForge.StallContextUI.gameObject.activeSelf);
            game.Tap(menus.MagicForge.StallContextUI.FunctionalButtonController);
            var window = menus.MagicForge.MainWindow;
            Assert.True(window.gameObject.activeSelf);
            var slot = window.ItemControllers.Single(s => s.ChampionType == type);
            Assert.Equal("500", slot.UpgradePrice.PriceLabel.text);
            game.Tap(slot.MainButtonController);
        }
    }
}
