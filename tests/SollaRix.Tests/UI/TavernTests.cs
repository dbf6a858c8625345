/*
 * Trains, finishes, releases, cancels and boosts champions in the new player's tavern, reached by
 * selecting its tile and tapping its menu's button to open the champions palette. Select, Slot and
 * Train are the shared steps. Select taps a tile and waits a frame for its menu, and Slot finds a
 * palette entry by champion type. Train chains them to start a training. Prices come from the
 * palette, knight 100 mana and ranger 120, and crystal prices from message boxes. Server state is
 * waited for with RunUntil.
 */
using System.Linq;
using Assets.Scripts.UIScreens.Builder.Buildings.Tavern.ChampionsPallete;
using SollaRix.Client.CityBuilder.Controllers;
using SollaRix.Client.GameMap.MapLoaders.PlayerCastle;
using SollaRix.Client.Network.Scenarios;
using SollaRix.Client.UI;
using SollaRix.Client.UI.ContextUI;
using SollaRix.Services.Enums;
using SollaRix.Tests.Game;
using UnityEngine;
using Xunit;

namespace SollaRix.Tests.UI
{
    public class TavernTests
    {
        /// <summary>
        /// The tavern of the new player's castle.
        /// </summary>
        const int Tavern = 7;

        [Fact]
        public void A_champion_chosen_in_the_tavern_trains_finishes_for_crystals_and_is_released()
        {
            using (var game = GameSession.OpenCastle())
            {
                var menus = Object.FindObjectOfType<ContextUIController>();
                var mana = Castle.Stored(game, ResourceTypes.Mana);
                var crystals = game.OnServer(d => d.Player.Crystals);

                Select(game, Tavern);
                Assert.True(menus.Tavern.NormalContextUI.gameObject.activeSelf);
                game.Tap(menus.Tavern.NormalContextUI.FunctionalButtonController);
                var palette = menus.Tavern.ChampionsPalleteWindow;
                Assert.True(palette.gameObject.activeSelf);
                var knight = Slot(palette, "Knight");
                // The level 1 knight costs 100 mana, taken from the castle's stored mana once the
                // server holds the champion.
                Assert.Equal("100", knight.PreparationReady.PriceLabel.text);
                game.Tap(knight.PortraitButtonController);

                Assert.False(palette.gameObject.activeSelf);
                game.RunUntil(() => game.OnServer(d => d.Champions.Count) == 1);
                Assert.Equal(1, game.OnServer(d => d.Champions[0].Champion.CatalogId));
                Assert.Equal(mana - 100, Castle.Stored(game, ResourceTypes.Mana));
                game.RunUntil(() => menus.Tavern.TrainNormalContextUI.gameObject.activeSelf);

                var train = menus.Tavern.TrainNormalContextUI;
                game.Tap(train.InstantTrainButtonController);
                var box = menus.Tavern.InstantTrainMessageBox;
                // The instant price is read from the box rather than fixed, so the later crystal
                // checks follow whatever it costs.
                var price = int.Parse(box.AcceptText);
                Assert.True(price > 0);
                game.Tap(box.AcceptButtonController);
                // Finishing for crystals leaves less than a minute on the server's duration.
                game.RunUntil(() => game.OnServer(d => d.Champions[0].Duration) < System.TimeSpan.FromMinutes(1));
                Assert.Equal(crystals - price, PlayerIdentityScenario.Instance.Player.Crystals);
                game.RunUntil(() => game.OnServer(d => d.Player.Crystals) == crystals - price);

                // Once trained, the normal menu returns, and its button now opens the champion
                // window with a dismiss button.
                game.RunUntil(() => menus.Tavern.NormalContextUI.gameObject.activeSelf);
                game.Tap(menus.Tavern.NormalContextUI.FunctionalButtonController);
                var info = menus.Tavern.ChampionInfoWindow;
                Assert.True(info.gameObject.activeSelf);
                var dismiss = Release(info);
                Assert.True(dismiss.gameObject.activeSelf);
                game.Tap(dismiss);
                game.RunUntil(() => game.OnServer(d => d.Champions.Count) == 0);
                // Releasing removes the champion from the server and shows the palette again, with
                // the knight's slot ready to train.
                Assert.True(palette.gameObject.activeSelf);
                Assert.True(Slot(palette, "Knight").PreparationReady.Container.activeSelf);
                // No error may have been logged over the whole flow.
                Assert.DoesNotContain(Debug.Entries, e => e.type == LogType.Error);
            }
        }

        [Fact]
        public void A_training_cancelled_from_the_tavern_menu_gives_back_half_its_mana()
        {
            using (var game = GameSession.OpenCastle())
            {
                var menus = Object.FindObjectOfType<ContextUIController>();
                var mana = Castle.Stored(game, ResourceTypes.Mana);
                // The ranger costs 120 mana.
                Train(game, Tavern, "Ranger");
                game.RunUntil(() => menus.Tavern.TrainNormalContextUI.gameObject.activeSelf);
                game.RunUntil(() => game.OnServer(d => d.Champions.Count) == 1);

                game.Tap(menus.Tavern.TrainNormalContextUI.CancelTrainButtonController);
                var box = menus.Tavern.DiscardCharacterPreparationMessageBox;
                Assert.True(box.Panel.gameObject.activeSelf);
                game.Tap(box.AcceptButtonController);
                game.RunUntil(() => game.OnServer(d => d.Champions.Count) == 0);

                Assert.False(box.Panel.gameObject.activeSelf);
                // Half of the 120 comes back: with 500 mana before, 500 - 120 + 60 = 440.
                Assert.Equal(mana - 120 + 60, Castle.Stored(game, ResourceTypes.Mana));
                game.RunUntil(() => BuildingProcessScenario.Instance.GetResourceAmount(ResourceTypes.Mana) == mana - 120 + 60);
                game.RunUntil(() => menus.Tavern.NormalContextUI.gameObject.activeSelf);
                Assert.False(menus.Tavern.TrainNormalContextUI.gameObject.activeSelf);
            }
        }

        [Fact]
        public void A_boost_bought_for_a_training_makes_it_twice_as_fast_and_lasts_across_a_new_login()
        {
            using (var game = GameSession.OpenCastle())
            {
                var menus = Object.FindObjectOfType<ContextUIController>();
                Train(game, Tavern, "Knight");
                game.RunUntil(() => menus.Tavern.TrainNormalContextUI.gameObject.activeSelf);
                game.RunUntil(() => game.OnServer(d => d.Champions.Count) == 1);

                game.Tap(menus.Tavern.TrainNormalContextUI.BoostButtonController);
                var box = menus.Tavern.BoostMessageBox;
                // The boost costs 5 crystals of the starting 250.
                Assert.Equal("5", box.AcceptButtonController.Text);
                game.Tap(box.AcceptButtonController);
                game.RunUntil(() => game.OnServer(d => d.Boosts.Count) == 1);
                Assert.Equal(250 - 5, game.OnServer(d => d.Player.Crystals));

                // The knight's minute is half a minute while boosted.
                game.Relogin();
                Assert.True(BoostProcessScenario.Instance.IsBoosted(Tavern));
                // The knight's minute of training lasts half a minute while boosted. The range
                // allows for the seconds already used since it started.
                Assert.InRange(PlayerIdentityScenario.Instance.PlayerChampions.Single().PreparationTimeRemains.TotalSeconds, 20, 30);
            }
        }

        [Fact]
        public void The_champion_window_shows_a_palette_champion_and_goes_back_to_the_palette()
        {
            using (var game = GameSession.OpenCastle())
            {
                var menus = Object.FindObjectOfType<ContextUIController>();
                var palette = menus.Tavern.ChampionsPalleteWindow;
                var info = menus.Tavern.ChampionInfoWindow;
                Select(game, Tavern);
                game.Tap(menus.Tavern.NormalContextUI.FunctionalButtonController);
                game.Tap(Slot(palette, "Knight").InfoButtonController);

                Assert.True(info.gameObject.activeSelf);
                Assert.False(palette.gameObject.activeSelf);
                // Opened from the palette, the window shows level 1 and hides the release button,
                // and the server's champion count stays 0.
                Assert.Equal("Knight (Level 1)", Castle.Field<UILabel>(info, "_titleLabel").text);
                Assert.False(Castle.Field<UIButtonController>(info, "_releaseButtonController").gameObject.activeSelf);
                game.Tap(Castle.Field<UIButtonController>(info, "_backButtonController"));

                Assert.False(info.gameObject.activeSelf);
                Assert.True(palette.gameObject.activeSelf);
                Assert.Equal(0, game.OnServer(d => d.Champions.Count));
            }
        }

        [Fact]
        public void An_elixir_shortfall_is_offered_for_crystals_and_without_them_the_crystal_section_opens()
        {
            // 30 elixir against the knight's 100: 70 are missing, a crystal's worth.
            using (var game = GameSession.OpenCastle(d => { d.Player.Mana = 30; d.Buildings.Single(b => b.TbType == SollaRix.Services.Enums.TowerBuildings.TbTypes.ManaStorage).Amount = 0; }))
            {
                var menus = Object.FindObjectOfType<ContextUIController>();
                var palette = menus.Tavern.ChampionsPalleteWindow;
                Select(game, Tavern);
                game.Tap(menus.Tavern.NormalContextUI.FunctionalButtonController);
                game.Tap(Slot(palette, "Knight").PortraitButtonController);
                var box = palette.ResourcesMessageBox;
                Assert.True(box.Panel.gameObject.activeSelf);
                // One crystal covers the 70 missing.
                Assert.Equal("1", box.AcceptText);
                game.Tap(box.AcceptButtonController);

                Assert.False(palette.gameObject.activeSelf);
                // All 30 were spent, so the scenario's mana is 0.
                Assert.Equal(0, BuildingProcessScenario.Instance.GetResourceAmount(ResourceTypes.Mana));
                game.RunUntil(() => game.OnServer(d => d.Champions.Count) == 1);
                Assert.True(game.OnServer(d => d.Champions[0].Champion.TopUpMissingResources));
                Assert.Equal(1, game.OnServer(d => d.Champions[0].Champion.CatalogId));
            }

            // The same shortfall with no crystals: accepting the top-up opens the crystals box,
            // and accepting that opens the shop's crystal section.
            using (var game = GameSession.OpenCastle(d => { d.Player.Mana = 30; d.Player.Crystals = 0; d.Buildings.Single(b => b.TbType == SollaRix.Services.Enums.TowerBuildings.TbTypes.ManaStorage).Amount = 0; }))
            {
                var menus = Object.FindObjectOfType<ContextUIController>();
                var palette = menus.Tavern.ChampionsPalleteWindow;
                Select(game, Tavern);
                game.Tap(menus.Tavern.NormalContextUI.FunctionalButtonController);
                game.Tap(Slot(palette, "Knight").PortraitButtonController);
                game.Tap(palette.ResourcesMessageBox.AcceptButtonController);
                Assert.False(palette.ResourcesMessageBox.Panel.gameObject.activeSelf);
                Assert.True(palette.CrystalsMessageBox.Panel.gameObject.activeSelf);
                game.Tap(palette.CrystalsMessageBox.AcceptButtonController);

                Assert.False(palette.gameObject.activeSelf);
                Assert.True(GameUI.ShopController.CrystalSection.gameObject.activeInHierarchy);
                // Ten frames give any request time to arrive; nothing may be trained and the 30
                // mana must remain.
                game.Frames(10);
                Assert.Equal(0, game.OnServer(d => d.Champions.Count));
                Assert.Equal(30, Castle.Stored(game, ResourceTypes.Mana));
            }
        }

        /// <summary>
        /// Taps the tavern, its menu's button that opens the palette, and the champion's slot.
        /// </summary>
        internal static void Train(GameSession game, int tavern, string champion)
        {
            // It is internal, so other test classes in this assembly can start a training the same
            // way.
            var menus = Object.FindObjectOfType<ContextUIController>();
            Select(game, tavern);
            game.Tap(menus.Tavern.NormalContextUI.FunctionalButtonController);
            game.Tap(Slot(menus.Tavern.ChampionsPalleteWindow, champion).PortraitButtonController);
        }

        static void Select(GameSession game, int clientId)
        {
            // The tile is found by its client id. After the tap it must be the selection, and one
            // frame lets its menu update.
            var tile = PlayerMapLoader.Instance.MapContainer.TileComponent(clientId);
            game.TapMap(tile.Position);
            Assert.Same(tile, ObjectsDragController.Instance.SelectedComponent);
            game.Frames(1);
        }

        static ChampionsPalleteItemController Slot(ChampionsPalleteWindowController palette, string type)
        {
            // Single throws unless exactly one slot has the type.
            return palette.ItemControllers.Single(s => s.ChampionType == type);
        }

        static UIButtonController Release(Assets.Scripts.UIScreens.Builder.Buildings.Tavern.ChampionInfo.ChampionInfoWindowController info)
        {
            // The champion window's release button, reached by its field name; the same button
            // dismisses a trained champion.
            return Castle.Field<UIButtonController>(info, "_releaseButtonController");
        }
    }
}
