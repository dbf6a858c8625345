using System.Linq;
using System.Reflection;
using Assets.Scripts.UIScreens.BattleMap.PVE;
using SollaRix.Client.CityBuilder;
using SollaRix.Client.Mechanics.Raid;
using SollaRix.Client.Network.Scenarios;
using SollaRix.Client.UI;
using SollaRix.Tests.Game;
using Xunit;

namespace SollaRix.Tests.Raid
{
    public class PveRaidTests
    {
        [Fact]
        public void Pve_raid_from_the_battle_map_takes_the_maps_loot_and_updates_its_stars_which_a_new_login_keeps()
        {
            using (var game = new GameSession().Registered().Champions(1, 3).InCastle())
            {
                var battleMap = GameUI.BattleMapScreen.Controls.PvEMapController;
                UICamera.Click(GameUI.PlayerCastle.Controls.SelectPveMapButton.gameObject);
                game.RunUntil(() => battleMap.Selected != null && battleMap.Selected.gameObject.activeInHierarchy);
                Assert.Equal("0/3", battleMap.Controls.TotalStarsAmount.text);
                Assert.Equal("600", battleMap.Controls.AvailableGold.text);

                // The attack button of the level to play next, the one the map selects.
                var current = (CastleCurrentStateControls)typeof(CastleController).GetField("_currentStateControls", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(battleMap.Selected);
                Assert.True(UICamera.Click(current.AttackButton.gameObject));
                var preview = GameUI.MapPreviewScreen.Controls.PveView;
                game.RunUntil(() => preview.MapName == "PveMap1");
                game.Frames(2);
                Assert.Equal(600, preview.MapGold);
                var champion = game.Attack(preview);

                RaidPlay.Swipe(SwipeType.Up);
                game.RunUntil(() => champion.CurrHealth < champion.MaxHealth);
                Assert.Equal(1, game.RunToTownHall());
                // The whole of the map's town hall, without the storage share of a PvP raid.
                Assert.Equal(300, RaidController.Instance.GoldCollected);
                Assert.Equal(300, RaidController.Instance.ManaCollected);

                // The road ends at the town hall's door: a champion that jumps into it hits the
                // wall, bounces off and runs back, to be steered west to the gold storage. Its
                // loot earns the other two stars, which end the raid.
                var health = champion.CurrHealth;
                RaidPlay.Swipe(SwipeType.Up);
                game.RunUntil(() => champion.WallBounce.IsActive);
                Assert.Equal(health - champion.Settings.WallDamage, champion.CurrHealth);
                game.SteerAt(8, 6, SwipeType.Right);
                var stars = 0;
                RaidController.Instance.StarsAmountChanged += s => stars = s;
                game.SteerAt(3, 6, SwipeType.Right);
                // The player ends the won raid before it ends itself, two seconds on: it is
                // reported once.
                game.RunUntil(() => stars == 3);
                game.EndRaid();
                game.RunUntil(() => game.Server.Raids.Count > 0);
                game.Frames(90);
                Assert.Single(game.Server.Raids);
                var raid = game.Server.Raids[0];
                Assert.Equal(600, RaidController.Instance.GoldCollected);
                Assert.Equal(1, raid.Total.PlayerId);
                Assert.Equal(3, raid.Total.StarsAmount);
                var map = PveMapsScenario.Instance.GetPveMap(1);
                Assert.Equal(3, map.StarsAmount);
                Assert.Equal(0, map.Gold);

                var loaded = false;
                CityBuilderController.Instance.PlayerMapLoadComplete += () => loaded = true;
                game.RunUntil(() => GameUI.VictoryDefeatPanelController.Controls.ReturnButton.gameObject.activeInHierarchy);
                UICamera.Click(GameUI.VictoryDefeatPanelController.Controls.ReturnButton.gameObject);
                game.RunUntil(() => loaded);
                // A three-star win keeps its champion. After a new login the battle map shows
                // the stars, and the level's preview the town hall and the storage empty.
                game.Relogin();
                Assert.Equal(new[] { 1, 3 }, game.OnServer(d => d.Champions.Select(c => c.Champion.CatalogId).OrderBy(c => c).ToArray()));
                battleMap = GameUI.BattleMapScreen.Controls.PvEMapController;
                preview = GameUI.MapPreviewScreen.Controls.PveView;
                UICamera.Click(GameUI.PlayerCastle.Controls.SelectPveMapButton.gameObject);
                Assert.Equal("3/3", battleMap.Controls.TotalStarsAmount.text);
                Assert.Equal(0, PveMapsScenario.Instance.GetPveMap(1).Gold);

                // A second raid in one run of the game, on the level now visited, shows its result
                // too, and returns again.
                var level = battleMap.GetCastleObjectByIndex(0);
                game.RunUntil(() => level.activeInHierarchy);
                UICamera.Click(level);
                var visited = (CastleVisitedStateControls)typeof(CastleController).GetField("_visitedStateControls", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(battleMap.Selected);
                Assert.True(UICamera.Click(visited.AttackButton.gameObject));
                game.RunUntil(() => preview.MapName == "PveMap1" && preview.gameObject.activeInHierarchy);
                game.Frames(2);
                Assert.Equal(0, preview.MapGold);
                game.Attack(preview);
                RaidPlay.Swipe(SwipeType.Up);
                game.RunUntil(() => RaidController.Instance.RaidStarted);
                game.EndRaid();
                game.RunUntil(() => GameUI.VictoryDefeatPanelController.Controls.ReturnButton.gameObject.activeInHierarchy);
                loaded = false;
                CityBuilderController.Instance.PlayerMapLoadComplete += () => loaded = true;
                UICamera.Click(GameUI.VictoryDefeatPanelController.Controls.ReturnButton.gameObject);
                game.RunUntil(() => loaded);
            }
        }
    }
}
