/*
 * Buys resources, a castle shield and a builders hut with crystals through the shop window, and
 * checks when a purchase is refused: too few crystals, or gold that would not fit. Each test opens
 * a castle and reaches a shop section through a button of the castle's controls. It then finds an
 * item with Item and confirms the message box, whose accept text gives the crystal price. Client
 * values are checked right away, while server values are waited for with RunUntil.
 */
using System.Linq;
using Assets.Scripts.UIControllers;
using Assets.Scripts.UIScreens.Builder.Shop;
using SollaRix.Client.CityBuilder.Controllers;
using SollaRix.Client.Network.Scenarios;
using SollaRix.Client.UI;
using SollaRix.Services.Enums;
using SollaRix.Services.Enums.TowerBuildings;
using Xunit;
using SollaRix.Tests.Game;

namespace SollaRix.Tests.UI
{
    public class ShopTests
    {
        [Fact]
        public void Crystals_buy_a_tenth_of_the_gold_capacity_and_then_a_fill_of_elixir()
        {
            using (var game = GameSession.OpenCastle())
            {
                var shop = GameUI.ShopController;
                var box = shop.ConfirmCrystalsMessageBox;
                var crystals = game.OnServer(d => d.Player.Crystals);
                var gold = Castle.Stored(game, ResourceTypes.Gold);
                // The bundle is a tenth of the total gold capacity read here: with 3500 capacity
                // it brings 350 gold.
                var goldCapacity = BuildingProcessScenario.Instance.GetTotalCapacity(ResourceTypes.Gold);

                game.Tap(GameUI.PlayerCastle.Controls.BuyCrystalsButtonController);
                // The crystals button opens the shop on its crystal section, whose tab toggle must
                // be on.
                Assert.True(shop.SectionActivator.TabItems.Single(t => t.AssociatedObject == shop.CrystalSection.gameObject).Toggle.value);
                game.Tap(Item<ResourceBundleShopItemController>(shop, "Gold"));
                var price = int.Parse(box.AcceptText);
                game.Tap(box.AcceptButtonController);
                // Waits until the server has charged the crystals, by any amount; the exact price
                // is checked afterwards.
                game.RunUntil(() => game.OnServer(d => d.Player.Crystals) != crystals);

                Assert.Equal(crystals - price, game.OnServer(d => d.Player.Crystals));
                Assert.Equal(gold + goldCapacity / 10, Castle.Stored(game, ResourceTypes.Gold));
                Assert.Equal(crystals - price, PlayerIdentityScenario.Instance.Player.Crystals);
                Assert.False(box.Panel.gameObject.activeSelf);
                // A confirmed purchase closes both the box and the shop.
                Assert.False(shop.gameObject.activeSelf);

                // The baseline moves to the new count, so the next wait ends on the second charge
                // and not the first.
                crystals -= price;
                game.Tap(GameUI.PlayerCastle.Controls.BuyCrystalsButtonController);
                game.Tap(Item<ResourceFillShopItemController>(shop, "Mana"));
                price = int.Parse(box.AcceptText);
                game.Tap(box.AcceptButtonController);
                game.RunUntil(() => game.OnServer(d => d.Player.Crystals) != crystals);

                Assert.Equal(crystals - price, game.OnServer(d => d.Player.Crystals));
                // A fill brings stored mana up to its whole capacity, and the scenario's amount is
                // then waited for until it agrees.
                Assert.Equal(BuildingProcessScenario.Instance.GetTotalCapacity(ResourceTypes.Mana), Castle.Stored(game, ResourceTypes.Mana));
                game.RunUntil(() => BuildingProcessScenario.Instance.GetResourceAmount(ResourceTypes.Mana) == Castle.Stored(game, ResourceTypes.Mana));
            }
        }

        [Fact]
        public void Crystals_buy_a_shield_whose_entry_then_waits_out_its_cooldown()
        {
            using (var game = GameSession.OpenCastle())
            {
                var shop = GameUI.ShopController;
                var crystals = game.OnServer(d => d.Player.Crystals);

                game.Tap(GameUI.PlayerCastle.Controls.BuyShieldButtonController);
                Assert.True(shop.ShieldSection.gameObject.activeInHierarchy);
                var shield = Item<CastleShieldShopItemController>(shop, "1 day");
                // The one-day shield is found by its item text and is first offered with its
                // price.
                Assert.True(shield.PricePanel.activeSelf);
                game.Tap(shield);
                game.Tap(shop.ConfirmCrystalsMessageBox.AcceptButtonController);
                game.RunUntil(() => game.OnServer(d => d.Player.Crystals) != crystals);

                // Shield entry 1 gives the price charged. The shield must end more than 23 hours
                // from now, leaving room for the time passed since buying.
                var entry = ReferenceDataScenario.Instance.GetShieldEntry(1);
                Assert.Equal(crystals - entry.PriceInGems, game.OnServer(d => d.Player.Crystals));
                Assert.True(game.OnServer(d => d.ShieldEnds) > System.DateTime.UtcNow.AddHours(23));
                Assert.False(shop.gameObject.activeSelf);

                game.Tap(GameUI.PlayerCastle.Controls.BuyShieldButtonController);
                // Reopened after the purchase, the same item turns inactive, shows its town hall
                // panel instead of the price, and refuses clicks.
                game.RunUntil(() => !shield.IsActive);
                Assert.True(shield.UpgradeTownHallPanel.activeSelf);
                Assert.False(shield.PricePanel.activeSelf);
                Assert.False(UICamera.Click(shield.gameObject));
            }
        }

        [Fact]
        public void Crystals_pay_for_a_builders_hut_placed_from_the_shop_when_the_changes_are_applied()
        {
            using (var game = GameSession.OpenCastle())
            {
                var shop = GameUI.ShopController;
                var castle = GameUI.PlayerCastle.Controls;
                var crystals = game.OnServer(d => d.Player.Crystals);
                var huts = game.OnServer(d => d.Buildings.Count(b => b.TbType == TbTypes.HutBuilder));

                game.Tap(castle.BuyBuildersButtonController);
                Assert.True(shop.EconomySection.gameObject.activeInHierarchy);
                // Inactive children are searched too, and Single requires exactly one hut item.
                var hut = shop.GetComponentsInChildren<BuildersRoomShopItemController>(true).Single();
                Assert.True(hut.PricePanel.activeSelf);
                game.Tap(hut);

                // Tapping the hut closes the shop and places it as one edit action; it is paid for
                // only when the changes are applied.
                Assert.False(shop.gameObject.activeSelf);
                Assert.True(EditController.Instance.Active);
                var placed = EditController.Instance.EditActions.Single().TileComponent;
                Assert.Equal("BuildersHutTier1Building", placed.Type);
                // Moved from under the camera to where its door meets the fork's free arm.
                Assert.Equal(new SollaRix.Services.IntVector2(11, 3), placed.Position);
                Assert.True(EditController.Instance.ChangesValid);
                game.Tap(castle.ApplyChangesButton);
                // The confirm box belongs to the castle's PayWithGemsScenario, and accepting it
                // charges 50 crystals.
                var box = Castle.Field<UIMessageBoxController>(castle.PayWithGemsScenario, "_confirmSpendGemsMessageBox");
                Assert.Equal("50", box.AcceptText);
                game.Tap(box.AcceptButtonController);
                // The server's hut count rising by one shows the purchase went through.
                game.RunUntil(() => game.OnServer(d => d.Buildings.Count(b => b.TbType == TbTypes.HutBuilder)) == huts + 1);

                Assert.Equal(crystals - 50, game.OnServer(d => d.Player.Crystals));
                Assert.False(EditController.Instance.Active);
            }
        }

        [Fact]
        public void A_shortfall_in_crystals_opens_the_crystal_section_instead_of_buying()
        {
            // With 40 crystals the one-day shield falls short: the box below asks for 60 more, so
            // its price is 100.
            using (var game = GameSession.OpenCastle(d => d.Player.Crystals = 40))
            {
                var shop = GameUI.ShopController;
                var missing = shop.BuyMissingCrystalsMessageBox;
                // The designer's text of the box, with the mask the shop fills.
                missing.Message = "%QUANTITY more crystals are needed";

                game.Tap(GameUI.PlayerCastle.Controls.BuyShieldButtonController);
                game.Tap(Item<CastleShieldShopItemController>(shop, "1 day"));
                game.Tap(shop.ConfirmCrystalsMessageBox.AcceptButtonController);
                Assert.True(missing.Panel.gameObject.activeSelf);
                // The shop replaces %QUANTITY with the shortfall, 100 - 40 = 60.
                Assert.Equal("60 more crystals are needed", missing.Message);
                game.Tap(missing.AcceptButtonController);

                Assert.True(shop.CrystalSection.gameObject.activeInHierarchy);
                Assert.False(shop.ShieldSection.gameObject.activeInHierarchy);
                Assert.False(missing.Panel.gameObject.activeSelf);

                // Paying for a placed builders hut falls short the same way.
                game.Tap(Castle.Field<UIWindowBackgroundController>(GameUI.Instance, "windowBackgroundController"));
                // Tapping the window background closes the shop before the hut is tried.
                Assert.False(shop.gameObject.activeSelf);
                game.Tap(GameUI.PlayerCastle.Controls.BuyBuildersButtonController);
                game.Tap(shop.GetComponentsInChildren<BuildersRoomShopItemController>(true).Single());
                var pay = GameUI.PlayerCastle.Controls.PayWithGemsScenario;
                game.Tap(GameUI.PlayerCastle.Controls.ApplyChangesButton);
                // The hut's 50 crystals exceed the 40 held, so accepting leads to the gems missing
                // box.
                game.Tap(Castle.Field<UIMessageBoxController>(pay, "_confirmSpendGemsMessageBox").AcceptButtonController);
                var gemsMissing = Castle.Field<UIMessageBoxController>(pay, "_gemsMissingMessageBox");
                Assert.True(gemsMissing.Panel.gameObject.activeSelf);
                game.Tap(gemsMissing.AcceptButtonController);

                Assert.True(shop.CrystalSection.gameObject.activeInHierarchy);
                // The crystal section opens while edit mode stays on.
                Assert.True(EditController.Instance.Active);
                game.Frames(10);
                // Ten frames give any stray request time to reach the server; the crystals must
                // still be 40 and no shield may be set.
                Assert.Equal(40, game.OnServer(d => d.Player.Crystals));
                Assert.Equal(System.DateTime.MinValue, game.OnServer(d => d.ShieldEnds));
            }
        }

        [Fact]
        public void Gold_for_crystals_is_not_offered_while_it_would_not_fit_in_the_storages()
        {
            // The gold storage is full and the town hall holds all but a twentieth of its share.
            using (var game = GameSession.OpenCastle(d => { d.Player.Gold = 1900; d.Buildings.Single(b => b.TbType == TbTypes.GoldStorage).Amount = 1500; }))
            {
                // The town hall holds 1900 of a 2000 share, so 100 more gold fits, and with the
                // storage full at 1500 the capacity is 3500. A bundle of a tenth, 350, would not
                // fit, so it is inactive. A fill of the last 100 is offered, and mana's bundle
                // stays available.
                var shop = GameUI.ShopController;
                game.Tap(GameUI.PlayerCastle.Controls.BuyCrystalsButtonController);

                var goldBundle = Item<ResourceBundleShopItemController>(shop, "Gold");
                Assert.False(goldBundle.IsActive);
                Assert.False(UICamera.Click(goldBundle.gameObject));
                var goldFill = Item<ResourceFillShopItemController>(shop, "Gold");
                Assert.True(goldFill.IsActive);
                Assert.True(Item<ResourceBundleShopItemController>(shop, "Mana").IsActive);

                game.Tap(goldFill);
                game.Tap(shop.ConfirmCrystalsMessageBox.AcceptButtonController);
                // The fill brings stored gold to the full 3500, after which the fill itself turns
                // inactive.
                game.RunUntil(() => Castle.Stored(game, ResourceTypes.Gold) == 3500);
                game.Tap(GameUI.PlayerCastle.Controls.BuyCrystalsButtonController);

                Assert.False(goldFill.IsActive);
                Assert.False(UICamera.Click(goldFill.gameObject));
                Assert.True(Item<ResourceFillShopItemController>(shop, "Mana").IsActive);
            }
        }

        static T Item<T>(ShopController shop, string item) where T : ShopItemController
        {
            // Inactive items are included, and Single throws unless exactly one item has the given
            // text, so each lookup also checks the item exists once.
            return shop.GetComponentsInChildren<T>(true).Single(i => i.Item == item);
        }
    }
}
