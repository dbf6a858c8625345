using System;
using System.Linq;
using SollaRix.Client;
using SollaRix.Client.Camera;
using SollaRix.Client.CityBuilder;
using SollaRix.Client.CityBuilder.Controllers;
using SollaRix.Services;
using SollaRix.Services.Enums;
using SollaRix.Services.Enums.TowerBuildings;
using SollaRix.Tests.Game;
using UnityEngine;
using Xunit;

namespace SollaRix.Tests.UI
{
    /// <summary>
    /// The registered player's castle, opened and loaded, for the UI tests; the player taps through NGUI.
    /// </summary>
    static class Castle
    {
        /// <summary>
        /// Taps the button and lets a frame pass, as between two taps of a player.
        /// </summary>
        public static void Tap(this GameSession game, Component button)
        {
            Assert.True(UICamera.Click(button.gameObject), button.name + " can't be tapped");
            game.Frames(1);
        }

        /// <summary>
        /// The middle of the screen area that shows the map cell, found through the game's own
        /// projection of a screen point to the grid.
        /// </summary>
        public static Vector2 ScreenPointOf(IntVector2 cell)
        {
            var sum = Vector2.zero;
            var count = 0;
            for (var x = 0; x < UnityEngine.Screen.width; x += 4)
                for (var y = 0; y < UnityEngine.Screen.height; y += 4)
                {
                    var ray = CameraController.Camera.ScreenPointToRay(new Vector3(x, y, 0));
                    if (GameMath.MapPosition(GridController.Instance.ProjectToGrid(ray)) == cell)
                    {
                        sum += new Vector2(x, y);
                        count++;
                    }
                }
            Assert.True(count > 0, cell + " is not on the screen");
            return sum / count;
        }

        /// <summary>
        /// A tap on the map, through EasyTouch.
        /// </summary>
        public static void TapMap(this GameSession game, IntVector2 cell)
        {
            EasyTouch.RaiseSimpleTap(new Gesture { position = ScreenPointOf(cell) });
            game.Frames(1);
        }

        /// <summary>
        /// What the server holds of a resource: the town hall's share and the storages'.
        /// </summary>
        public static int Stored(GameSession game, ResourceTypes type)
        {
            lock (game.Server.SyncRoot)
            {
                var device = game.Server.GetDevice(game.DeviceId);
                var storage = type == ResourceTypes.Gold ? TbTypes.GoldStorage : TbTypes.ManaStorage;
                return (type == ResourceTypes.Gold ? device.Player.Gold : device.Player.Mana)
                    + device.Buildings.Where(b => b.TbType == storage).Sum(b => b.Amount);
            }
        }

        /// <summary>
        /// A serialized field of a game object, as the prefab links it.
        /// </summary>
        public static T Field<T>(object owner, string name)
        {
            return (T)Example.Serialized.Fields(owner.GetType()).Single(f => f.Name == name).GetValue(owner);
        }
    }
}
