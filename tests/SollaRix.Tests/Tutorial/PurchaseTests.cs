/*
 * Drives the crystal shop against the test billing plugin and PluginLog to check purchases. An
 * unpaid purchase fails without the server, and a paid one that the server refuses is consumed
 * without crystals. IAPManager's PurchaseFinished results are collected in order. Crystals are
 * compared on the client and on the server.
 */
using System.Collections.Generic;
using System.Linq;
using OnePF;
using SollaRix.Client.CityBuilder;
using SollaRix.Client.Network.Scenarios;
using SollaRix.Client.UI;
using SollaRix.Purchases;
using SollaRix.Tests.Game;
using Xunit;

namespace SollaRix.Tests.Tutorial
{
    public class PurchaseTests
    {
        /// <summary>
        /// Reads the server's crystal count under the server lock.
        /// </summary>
        static int ServerCrystals(GameSession game)
        {
            lock (game.Server.SyncRoot)
                return game.Server.GetDevice(game.DeviceId).Player.Crystals;
        }

        /// <summary>
        /// Matches OpenIAB calls by method name and by the SKU passed as the first argument.
        /// </summary>
        static bool Logged(string method, string sku)
        {
            return PluginLog.Calls.Any(c => c.Sdk == "OpenIAB" && c.Method == method && Equals(c.Args[0], sku));
        }

        [Fact]
        public void Buying_a_crystal_pack_gives_no_crystals_unpaid_nor_when_the_server_refuses_the_paid_one()
        {
            using (var game = new GameSession().Registered())
            {
                // Billing marks and logged plugin calls are cleared first, so nothing from earlier
                // sessions counts here.
                OpenIAB.Reset();
                PluginLog.Clear();
                game.Start();
                game.UntilCastleLoaded();
                var crystals = PlayerIdentityScenario.Instance.Player.Crystals;
                var results = new List<bool>();
                // Each finished purchase appends its success flag, so results[0] and results[1]
                // are the two attempts in order.
                IAPManager.Instance.PurchaseFinished += results.Add;

                UICamera.Click(GameUI.PlayerCastle.Controls.BuyCrystalsButtonController.gameObject);
                // Two frames let the shop open and lay out its packs.
                game.Frames(2);
                var packs = GameUI.ShopController.CrystalSection.GetComponentsInChildren<GemShopItemController>()
                    .Where(p => p.gameObject.activeInHierarchy).ToArray();
                // One visible pack is expected for each crystal pack description.
                Assert.Equal(IAPManager.Instance.GetCrystalPackDescriptions().Length, packs.Length);
                var sku = IAPManager.Instance.GetCrystalPackDescriptions()[0].Id;

                // Billing answers unpaid: the purchase fails at once and the server is not asked.
                UICamera.Click(packs[0].gameObject);
                game.Frames(2);
                Assert.Equal(new[] { false }, results);
                Assert.True(Logged("purchaseProduct", sku));
                Assert.False(Logged("consumeProduct", sku));

                // Paid at billing: the server verifies it, refuses, and the purchase is consumed
                // unrewarded. While it is verified the packs take no clicks.
                OpenIAB.MarkPaid(sku);
                UICamera.Click(packs[0].gameObject);
                // This second tap lands while the first purchase is being verified, so it must not
                // start a billing request.
                UICamera.Click(packs[1].gameObject);
                Assert.False(Logged("purchaseProduct", IAPManager.Instance.GetCrystalPackDescriptions()[1].Id));
                // The second result arrives only after the server answers, so frames are run until
                // it does.
                game.RunUntil(() => results.Count == 2);
                Assert.False(results[1]);
                Assert.True(Logged("consumeProduct", sku));
                // After the refusal the pack takes clicks again, and the shop stays open.
                Assert.True(packs[0].IsActive);
                Assert.True(GameUI.ShopController.uiObject.activeSelf);

                // Thirty more frames give any late reward time to show; none may appear.
                game.Frames(30);
                Assert.Equal(crystals, PlayerIdentityScenario.Instance.Player.Crystals);
                Assert.Equal(crystals, ServerCrystals(game));
                // A refused purchase must not be reported as a business event to analytics.
                Assert.DoesNotContain(PluginLog.Calls, c => c.Sdk == "GA" && c.Method == "Business.NewEvent");
            }
        }
    }
}
