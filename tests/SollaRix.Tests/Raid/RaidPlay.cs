using System;
using System.Linq;
using Assets.Scripts.UIScreens.BattleMap.PVP;
using SollaRix.Client;
using SollaRix.Client.Character;
using SollaRix.Client.CityBuilder;
using SollaRix.Client.Mechanics.Raid;
using SollaRix.Client.UI;
using SollaRix.Example;
using SollaRix.GameServer;
using SollaRix.Services.Containers.Champions;
using SollaRix.Services.Containers.TowerBuildings.Completed;
using SollaRix.Services.Enums.TowerBuildings;
using SollaRix.Tests.Game;
using UnityEngine;

namespace SollaRix.Tests.Raid
{
    /// <summary>
    /// The setting of a raid on the server and the player's moves in it, made through the game's
    /// own screens, touches and buttons.
    /// </summary>
    static class RaidPlay
    {
        public const string Rival = "other";

        /// <summary>
        /// The rival's road from the portal, (10, 3), turned into a floor mine.
        /// </summary>
        public const int MineId = 11;

        /// <summary>
        /// A rival for the election: a new player's castle with a nickname and a floor mine on the
        /// road from the portal.
        /// </summary>
        public static Device AddRival(this GameSession game, int gold = 500)
        {
            lock (game.Server.SyncRoot)
            {
                var rival = game.Server.GetOrCreateDevice(Rival);
                rival.Player.Login = "Rival";
                rival.Player.ProfileState = 1;
                rival.Player.Gold = gold;
                var road = rival.Buildings.First(b => b.TowerBuildingClientId == MineId);
                road.TowerBuildingServerId = 81;
                road.TbType = TbTypes.Trap;
                return rival;
            }
        }

        /// <summary>
        /// Champions ready in the player's taverns, in order: the castle's tavern, then a second
        /// one built for the purpose.
        /// </summary>
        public static GameSession Champions(this GameSession game, params int[] catalogIds)
        {
            lock (game.Server.SyncRoot)
            {
                var me = game.Server.GetOrCreateDevice(game.DeviceId);
                var taverns = new[] { 7, 60 };
                if (catalogIds.Length > 1)
                    me.Buildings.Add(new TbBuiltContainer { TowerBuildingServerId = 51, TowerBuildingClientId = 60, TbType = TbTypes.Tavern, Position = new SollaRix.Services.IntVector2(13, 3) });
                for (var i = 0; i < catalogIds.Length; i++)
                    me.Champions.Add(new ChampionRecord
                    {
                        Champion = new PlayerChampionContainer
                        {
                            Id = 100 + i, CatalogId = catalogIds[i], PreparationTavern = taverns[i], TowerBuildingId = 51,
                            PlayerTowerBuildingId = taverns[i], PreparationStart = DateTime.UtcNow.AddHours(-1)
                        },
                        Duration = TimeSpan.Zero
                    });
            }
            return game;
        }

        /// <summary>
        /// Starts the game and waits for the player's castle.
        /// </summary>
        public static GameSession InCastle(this GameSession game)
        {
            game.Start();
            game.UntilCastleLoaded();
            game.Frames(2);
            return game;
        }

        /// <summary>
        /// The opponent search screen, opened by taps: the castle's battle map button, then the
        /// battle map's PvP button.
        /// </summary>
        public static OpponentSelectionScreen OpponentSearch(this GameSession game)
        {
            UICamera.Click(GameUI.PlayerCastle.Controls.SelectPveMapButton.gameObject);
            game.Frames(2);
            UICamera.Click(GameUI.BattleMapScreen.Controls.BattleMapScreen.transform.FindChild("PvpButton").gameObject);
            game.Frames(2);
            return GameUI.BattleMapScreen.GetComponentsInChildren<OpponentSelectionScreen>().Single();
        }

        /// <summary>
        /// Searches for an opponent and waits for the preview of its castle.
        /// </summary>
        public static void FindOpponent(this GameSession game)
        {
            UICamera.Click(game.OpponentSearch().Controls.FindOpponentButton.gameObject);
            game.RunUntil(() => GameUI.MapPreviewScreen.Controls.PvpView.MapName == "Rival");
            game.Frames(2);
        }

        /// <summary>
        /// Clicks the preview's raid button and waits for the first champion on the raid map.
        /// </summary>
        public static UnitController Attack(this GameSession game, PveView view)
        {
            UICamera.Click(view.RaidButtonController.gameObject);
            game.RunUntil(() => CharacterManager.Character != null);
            return CharacterManager.Character;
        }

        public static void Swipe(SwipeType swipe)
        {
            EasyTouch.RaiseSwipeEnd(new Gesture { swipe = swipe });
        }

        public static Vector3 Cell(int x, int z)
        {
            return new Vector3(x * Scene.TileSize, 0f, z * Scene.TileSize);
        }

        /// <summary>
        /// Swipes once the running champion heads for the corner at the cell and is near enough
        /// to take a turn.
        /// </summary>
        public static void SteerAt(this GameSession game, int x, int z, SwipeType swipe)
        {
            var corner = Cell(x, z);
            game.RunUntil(() =>
            {
                var c = CharacterManager.Character;
                return c.Straight.IsActive && (c.TargetPosition - corner).sqrMagnitude < 0.01f
                       && (corner - c.transform.position).magnitude < c.Turn.TurnSwipeReceiveDist * 0.9f;
            });
            Swipe(swipe);
        }

        /// <summary>
        /// From the portal north, left at (10, 6) and right at (8, 6) to the town hall's door at
        /// (8, 8); waits for the town hall's loot and star, and gives the stars.
        /// </summary>
        public static int RunToTownHall(this GameSession game)
        {
            var stars = 0;
            Action<int> count = s => stars = s;
            RaidController.Instance.StarsAmountChanged += count;
            game.SteerAt(10, 6, SwipeType.Left);
            game.SteerAt(8, 6, SwipeType.Right);
            game.RunUntil(() => RaidController.Instance.GoldCollected > 0 && stars > 0);
            RaidController.Instance.StarsAmountChanged -= count;
            return stars;
        }

        /// <summary>
        /// Clicks the raid screen's end button.
        /// </summary>
        public static void EndRaid(this GameSession game)
        {
            UICamera.Click(GameUI.RaidScreen.Controls.EndRaidButton.gameObject);
            game.Frames(2);
        }

        /// <summary>
        /// Waits for the raid the server records, and for the release of the champions that
        /// raided, which the game sends with it.
        /// </summary>
        public static RaidRecord WaitForRaidRecord(this GameSession game)
        {
            game.RunUntil(() => game.Server.Raids.Count > 0);
            var raid = game.Server.Raids[0];
            var used = raid.Total.UsedChampions ?? new int[0];
            game.RunUntil(() => { lock (game.Server.SyncRoot) return !game.Server.GetDevice(game.DeviceId).Champions.Any(c => used.Contains(c.Champion.CatalogId)); });
            game.Frames(5);
            return raid;
        }
    }
}
