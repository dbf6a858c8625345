/*
 * Covers PvP raids from end to end against the server double: paying for the opponent search,
 * taking the next opponent, the run and its loot, and the server's raid record and ratings. It
 * also covers how the defender later sees the raid, a raid ended by the champion's death, and a
 * raid left before any champion ran. Changes to the server's device data are made under its
 * SyncRoot lock. Most tests build their state with the RaidPlay extension methods on GameSession.
 */
using System;
using System.Linq;
using SollaRix.Client.Character;
using SollaRix.Client.Mechanics.Raid;
using SollaRix.Client.Mechanics.TrapControllers.FloorMines;
using SollaRix.Client.Network.Scenarios;
using SollaRix.Client.UI;
using SollaRix.Services.Containers.Traps;
using SollaRix.Services.Enums;
using SollaRix.Tests.Game;
using UnityEngine;
using Xunit;

namespace SollaRix.Tests.Raid
{
    public class PvpRaidTests
    {
        [Fact]
        public void Opponent_search_takes_a_shield_instead_of_the_price_and_prices_missing_gold_in_gems()
        {
            using (var game = new GameSession().Registered())
            {
                game.AddRival();
                // With a shield that lasts another day, starting a search must first ask whether
                // to drop the shield.
                lock (game.Server.SyncRoot) game.Server.GetDevice(game.DeviceId).ShieldEnds = DateTime.UtcNow.AddDays(1);
                game.Champions(1).InCastle();
                var gold = BuildingProcessScenario.Instance.GetResourceAmount(ResourceTypes.Gold);

                var search = game.OpponentSearch();
                UICamera.Click(search.Controls.FindOpponentButton.gameObject);
                // After ten frames the preview still shows no rival, because the search waits on
                // the shield message box.
                game.Frames(10);
                Assert.NotEqual("Rival", GameUI.MapPreviewScreen.Controls.PvpView.MapName);

                UICamera.Click(search.Controls.DiscardShieldMessageBox.AcceptButtonController.gameObject);
                game.RunUntil(() => GameUI.MapPreviewScreen.Controls.PvpView.MapName == "Rival");
                Assert.Equal(TimeSpan.Zero, PlayerIdentityScenario.Instance.Player.ShieldRemains);
                // Accepting removes the shield and leaves gold unchanged, so the shield is taken
                // in place of the search price.
                Assert.Equal(gold, BuildingProcessScenario.Instance.GetResourceAmount(ResourceTypes.Gold));
            }

            using (var game = new GameSession().Registered())
            {
                game.AddRival();
                lock (game.Server.SyncRoot)
                {
                    var me = game.Server.GetDevice(game.DeviceId);
                    // The player's 10 gold and an empty gold storage leave the player exactly 10
                    // gold short of nothing, so the price is covered only in part.
                    me.Player.Gold = 10;
                    me.Buildings.First(b => b.TbType == SollaRix.Services.Enums.TowerBuildings.TbTypes.GoldStorage).Amount = 0;
                }
                game.Champions(1).InCastle();
                var crystals = PlayerIdentityScenario.Instance.Player.Crystals;
                var price = ReferenceDataScenario.Instance.GetOpponentLookupPrice(BuildingProcessScenario.Instance.TownHallLevel);
                // The gem price is worked out with the same conversion the game uses, applied to
                // the shortfall of the price minus the 10 gold held, and truncated to int.
                var gems = (int)SollaRix.Services.Gems.GemsResourcesMath.ConvertResourcesToGems(price - 10, ReferenceDataScenario.Instance.GemsResourcesPriceLevels);

                var search = game.OpponentSearch();
                UICamera.Click(search.Controls.FindOpponentButton.gameObject);
                game.Frames(10);
                Assert.NotEqual("Rival", GameUI.MapPreviewScreen.Controls.PvpView.MapName);
                // The missing-resource box's accept button shows that gem price as its text.
                Assert.Equal(gems.ToString(), search.Controls.ResourceMissingMessageBox.AcceptButtonController.Text);

                UICamera.Click(search.Controls.ResourceMissingMessageBox.AcceptButtonController.gameObject);
                game.RunUntil(() => GameUI.MapPreviewScreen.Controls.PvpView.MapName == "Rival");
                // Accepting spends exactly those gems from the player's crystals.
                Assert.Equal(crystals - gems, PlayerIdentityScenario.Instance.Player.Crystals);
            }
        }

        [Fact]
        public void Next_shows_another_opponent_for_the_search_price_and_then_the_one_passed_over()
        {
            using (var game = new GameSession().Registered())
            {
                game.AddRival();
                lock (game.Server.SyncRoot)
                {
                    // A second candidate device, set up with the same login and profile state as
                    // AddRival uses, so Next has another opponent to show.
                    var third = game.Server.GetOrCreateDevice("third").Player;
                    third.Login = "Third";
                    third.ProfileState = 1;
                }
                game.Champions(1).InCastle();
                game.FindOpponent();
                var view = GameUI.MapPreviewScreen.Controls.PvpView;
                var gold = BuildingProcessScenario.Instance.GetResourceAmount(ResourceTypes.Gold);

                // Next must move from the rival to the third player.
                UICamera.Click(view.NextButtonController.gameObject);
                game.RunUntil(() => view.MapName == "Third");
                Assert.Equal(gold - view.NextOpponentPrice, BuildingProcessScenario.Instance.GetResourceAmount(ResourceTypes.Gold));
                // On the server, the player's gold is the player's own amount plus what building 4
                // holds. Both sides must show the same deduction.
                Assert.Equal(gold - view.NextOpponentPrice, game.OnServer(d => d.Player.Gold + d.Buildings.Single(b => b.TowerBuildingClientId == 4).Amount));
                UICamera.Click(view.NextButtonController.gameObject);
                // A second Next goes back to the rival that was passed over.
                game.RunUntil(() => view.MapName == "Rival");
            }
        }

        [Fact]
        public void Pvp_raid_pays_the_search_runs_steered_through_a_mine_to_the_town_halls_loot_and_reports_the_result()
        {
            using (var game = new GameSession().Registered())
            {
                // The rival's 3000 gold is more than the loot cap, which is what the loot
                // assertions below rely on.
                game.AddRival(gold: 3000);
                game.Champions(1).InCastle();
                var gold = BuildingProcessScenario.Instance.GetResourceAmount(ResourceTypes.Gold);
                var price = ReferenceDataScenario.Instance.GetOpponentLookupPrice(BuildingProcessScenario.Instance.TownHallLevel);

                game.FindOpponent();
                // Finding an opponent charges the lookup price for the player's town hall level.
                Assert.Equal(gold - price, BuildingProcessScenario.Instance.GetResourceAmount(ResourceTypes.Gold));

                var champion = game.Attack(GameUI.MapPreviewScreen.Controls.PvpView);
                Assert.DoesNotContain(Debug.Entries, e => e.type == LogType.Error);
                // Single checks that the rival's castle holds exactly one floor mine, the road
                // building that AddRival turned into a trap.
                var mine = UnityEngine.Object.FindObjectsOfType<FloorminesTrapController>().Single();
                Assert.Equal(RaidPlay.MineId, mine.ClientId);
                Assert.NotNull(mine.TrapSettings);
                // The raid controller knows exactly three resource storages, with client ids 1, 4
                // and 5.
                Assert.Equal(new[] { 1, 4, 5 }, RaidController.Instance.ResourceStorageRaidControllers.Select(s => s.ClientId).OrderBy(i => i));

                RaidPlay.Swipe(SwipeType.Up);
                game.RunUntil(() => champion.CurrHealth < champion.MaxHealth);
                // The mine's hit costs the champion 20 health.
                Assert.Equal(champion.MaxHealth - 20, champion.CurrHealth);
                // The champion is hurt between rows 2 and 4 of column 10, around the mine at (10,
                // 3).
                Assert.InRange(champion.transform.position.z, RaidPlay.Cell(10, 2).z, RaidPlay.Cell(10, 4).z);
                // A triggered mine is deactivated.
                Assert.False(mine.gameObject.activeSelf);

                var stars = game.RunToTownHall();
                // The town hall's 3000 gold at the storage share of 0.2 is capped at 500; its 500 mana gives 100.
                Assert.Equal(500, RaidController.Instance.GoldCollected);
                Assert.Equal(100, RaidController.Instance.ManaCollected);
                Assert.Equal(1, stars);
                // One star, and a rating gain of 5 for this raid.
                Assert.Equal(5, RaidController.Instance.ObtainedRating);

                game.EndRaid();
                var raid = game.WaitForRaidRecord();
                Assert.Equal(1, raid.Total.StarsAmount);
                Assert.Equal(5, raid.Total.ObtainedRating);
                Assert.Equal(new[] { RaidPlay.MineId }, raid.Total.DamagedBuildingsClientIds);
                Assert.Equal(new[] { 1 }, raid.Total.UsedChampions);
                // Each looted entry is formatted as building:resource=amount and sorted, so the
                // comparison does not depend on the server's order. Both the gold and the mana
                // came from building 1.
                Assert.Equal(new[] { "1:Gold=500", "1:Mana=100" }, raid.Total.LootedBuildings.Select(l => l.RobberryTbClientId + ":" + l.ResourceType + "=" + l.Loot).OrderBy(l => l));
                lock (game.Server.SyncRoot)
                {
                    // The two ratings sit 5 points above and 5 below 100, matching the raid's
                    // obtained rating of 5.
                    Assert.Equal(105, game.Server.GetDevice(game.DeviceId).Player.Rating);
                    Assert.Equal(95, game.Server.GetDevice(RaidPlay.Rival).Player.Rating);
                }
                Assert.True(GameUI.VictoryDefeatPanelController.Controls.VictoryLabel.gameObject.activeSelf);
                Assert.Equal("5", GameUI.VictoryDefeatPanelController.Controls.RatingLabel.text);
                // After the raid no champion stays active.
                Assert.Null(CharacterManager.Character);
            }
        }

        [Fact]
        public void A_raid_ended_by_the_end_button_reaches_the_defenders_next_login_inbox_and_battle_log_whose_replay_starts()
        {
            using (var game = new GameSession().Registered())
            {
                game.AddRival();
                game.Champions(1).InCastle();
                game.FindOpponent();
                game.Attack(GameUI.MapPreviewScreen.Controls.PvpView);
                RaidPlay.Swipe(SwipeType.Up);
                // Three frames after the first swipe the champion has taken no loot, so ending the
                // raid now gives a defeat.
                game.Frames(3);
                game.EndRaid();
                game.WaitForRaidRecord();
                var result = GameUI.VictoryDefeatPanelController.Controls;
                Assert.True(result.DefeatLabel.gameObject.activeSelf);
                Assert.False(result.VictoryLabel.gameObject.activeSelf);
                // The defeat costs the attacker 15 rating.
                Assert.Equal("-15", result.RatingLabel.text);

                // The defender logs in on its own device.
                SystemInfo.deviceUniqueIdentifier = RaidPlay.Rival;
                // The new login uses the rival's device id, so the game now plays as the defender.
                game.Relogin();
                var inbox = GameUI.InboxNotificationWindow;
                game.RunUntil(() => inbox.gameObject.activeSelf);
                var notified = inbox.GetComponentsInChildren<SollaRix.UIScreens.Inbox.Notification.InboxRaidNotificationItemController>().Single();
                // The notification names the attacker and shows the 15 points the defender gained.
                Assert.Equal(("Knight", 15), (notified.PlayerNickname, notified.RatingDiff));
                // 115 is the defender's rating after that gain.
                Assert.Equal(115, PlayerIdentityScenario.Instance.Player.Rating);

                // The inbox button is found by its child name under the castle panel.
                UICamera.Click(GameUI.PlayerCastle.Controls.Panel.transform.FindChild("InboxButton").gameObject);
                game.Frames(1);
                var journal = GameUI.Instance.GetComponentsInChildren<InboxJournalPanelController>().Single();
                // The battle log is assumed to be the journal's first section. Single checks that
                // it holds exactly one entry, this raid.
                var row = ((SollaRix.UIScreens.Inbox.BattleLogSectionController)journal.sections[0].section).Grid.GetComponentsInChildren<BattleLogItemController>().Single();
                Assert.Equal("Knight", row.nicknameLabel.text);
                UICamera.Click(row.replayButton.gameObject);
                game.RunUntil(() => CharacterManager.Character != null);
                // Pressing replay starts a raid in Replay class instead of a live one.
                Assert.Equal(SollaRix.Services.Enums.Raid.RaidClass.Replay, RaidController.Instance.RaidClass);
            }
        }

        [Fact]
        public void A_raid_ends_itself_and_reports_when_the_last_champion_falls()
        {
            using (var game = new GameSession().Registered())
            {
                // After AddRival, the first trap container's damage is raised to 1000, so the mine
                // kills the champion in one hit.
                game.AddRival();
                ((FloorminesTrapContainer)game.Server.Data.Traps[0].TrapContainer).Damage = 1000;
                game.Champions(1).InCastle();
                game.FindOpponent();
                var champion = game.Attack(GameUI.MapPreviewScreen.Controls.PvpView);
                RaidPlay.Swipe(SwipeType.Up);
                game.RunUntil(() => champion.CurrHealth <= 0);
                // At the moment of death nothing has been reported yet; the raid record arrives
                // only afterwards.
                Assert.Empty(game.Server.Raids);

                var raid = game.WaitForRaidRecord();
                var grave = raid.Total.ChampionGraves.Single();
                Assert.Equal(1, grave.ChampionsCatalogId);
                // The grave lies in column 10, the road from the portal where the mine stands.
                Assert.Equal(10, grave.Position.X);
                // The grave is stored on the defender's device as well as in the raid record.
                lock (game.Server.SyncRoot) Assert.Equal(1, game.Server.GetDevice(RaidPlay.Rival).Graves.Single().ChampionCatalogId);
                Assert.Null(CharacterManager.Character);
            }
        }

        [Fact]
        public void A_raid_left_before_any_champion_ran_reports_nothing_and_returns_to_the_castle()
        {
            using (var game = new GameSession().Registered())
            {
                game.AddRival();
                game.Champions(1).InCastle();
                game.FindOpponent();
                game.Attack(GameUI.MapPreviewScreen.Controls.PvpView);
                var loaded = false;
                // The handler is added before ending the raid, so the castle's load-complete event
                // cannot fire before the test is listening.
                SollaRix.Client.CityBuilder.CityBuilderController.Instance.PlayerMapLoadComplete += () => loaded = true;

                game.EndRaid();
                game.RunUntil(() => loaded);
                // Leaving before any champion ran sends no raid to the server.
                Assert.Empty(game.Server.Raids);
                Assert.Null(CharacterManager.Character);
                // The champion was not spent, so its tavern still counts one prepared character.
                Assert.Equal(1, SollaRix.Client.Mechanics.Buildings.Taverns.TavernsManager.Instance.GetPreparedCharactersCount());
            }
        }
    }
}
