using System;
using System.Linq;
using Assets.Scripts.UIControllers;
using Assets.Scripts.UIControllers.Scenarios;
using Assets.Scripts.UIScreens.Builder.Shop;
using Assets.Scripts.UIScreens.Info;
using SollaRix.Client;
using SollaRix.Client.Camera;
using SollaRix.Client.CityBuilder;
using SollaRix.Client.CityBuilder.Controllers;
using SollaRix.Client.CityBuilder.TileView;
using SollaRix.Client.CityBuilder.TileView.Controllers;
using SollaRix.Client.GameMap.MapLoaders.PlayerCastle;
using SollaRix.Client.UI;
using SollaRix.Example;
using SollaRix.GameServer;
using SollaRix.Services;
using SollaRix.Services.Enums.TowerBuildings;
using SollaRix.Tests.Game;
using UnityEngine;

namespace SollaRix.Tests.City
{
    /// <summary>
    /// The player's castle opened in the game, and the player's hands on it: taps and drags on the
    /// map through EasyTouch, clicks through NGUI, purchases through the shop's entries.
    /// </summary>
    public static class Castle
    {
        /// <summary>
        /// The tavern at (3,3) is a second builders hut.
        /// </summary>
        public static void SecondBuilder(Device d)
        {
            var tavern = d.Buildings.Find(b => b.TowerBuildingClientId == 7);
            tavern.TowerBuildingServerId = 71;
            tavern.TbType = TbTypes.HutBuilder;
        }

        public static MapContainer Map
        {
            get { return PlayerMapLoader.Instance.MapContainer; }
        }

        public static TileComponent Tile(int clientId)
        {
            return Map.TileComponent(clientId);
        }

        /// <summary>
        /// What the object's view shows: built, under construction, upgrading or ruined.
        /// </summary>
        public static TileViewComponentState Look(TileComponent tile)
        {
            return ((ViewComponentBase)tile.View).State;
        }

        public static void Click(GameSession game, Component button)
        {
            if (!UICamera.Click(button.gameObject))
                throw new InvalidOperationException(button.name + " cannot be clicked");
            game.Frames(1);
        }

        /// <summary>
        /// Opens the shop with the castle's shop button, taps the tab of its defence section
        /// (traps, roads) or economy section (buildings) and the section's entry for the item;
        /// gives what was placed, or null.
        /// </summary>
        public static TileComponent Buy<T>(GameSession game, string item) where T : ShopItemController
        {
            var shop = GameUI.ShopController;
            var section = typeof(T) == typeof(BuildingShopItemController) ? shop.EconomySection : shop.DefenceSection;
            Click(game, GameUI.PlayerCastle.Controls.ShopButtonGameObject.transform);
            Click(game, shop.SectionActivator.TabItems.Single(t => t.AssociatedObject == section.gameObject).Toggle);
            var entry = section.GetComponentsInChildren<T>().Single(e => e.Item == item);
            var before = EditController.Instance.EditActions.Count();
            Click(game, entry);
            return EditController.Instance.EditActions.Count() > before ? ObjectsDragController.Instance.SelectedComponent : null;
        }

        /// <summary>
        /// Taps the building, unless it is selected, then the upgrade button of its menu and the
        /// info window's upgrade button.
        /// </summary>
        public static void Upgrade(GameSession game, TileComponent building, UIButtonController menuButton)
        {
            if (ObjectsDragController.Instance.SelectedComponent != building)
                Tap(game, building.Position);
            Click(game, menuButton);
            var upgrade = Tests.UI.Castle.Field<InfoWindowControls>(GameUI.InfoWindow, "_controls").UpgradeControls;
            if (!upgrade.UpgradeControlsContainer.gameObject.activeSelf)
                throw new InvalidOperationException("The info window offers no upgrade of " + building.Type);
            Click(game, upgrade.UpgardeButton);
        }

        /// <summary>
        /// The box in which the info window's upgrade offers the resources it lacks for crystals.
        /// </summary>
        public static UIMaskedMessageBoxController ShortfallBox
        {
            get
            {
                var scenario = Tests.UI.Castle.Field<UIUpgradeBuildingScenario>(GameUI.InfoWindow, "_upgradeBuildingScenario");
                return Tests.UI.Castle.Field<UIMaskedMessageBoxController>(scenario, "_confirmCrystalsMessageBox");
            }
        }

        /// <summary>
        /// Time goes by for the server and the game alike, in one long frame, which the game runs
        /// before the server can act on its new clock (a boost it ends, say).
        /// </summary>
        public static void Pass(GameSession game, TimeSpan span)
        {
            lock (game.Server.SyncRoot)
            {
                var clock = game.Server.Clock;
                game.Server.Clock = () => clock() + span;
                EngineLoop.Frame((float)span.TotalSeconds);
            }
            game.Frames(3);
        }

        /// <summary>
        /// Where a point of the world is seen on the screen through the castle's camera.
        /// </summary>
        public static Vector2 ScreenPoint(IntVector2 cell)
        {
            var camera = CameraController.Camera;
            var t = camera.transform;
            var local = Quaternion.Inverse(t.rotation) * (GameMath.RealPosition(cell) - t.position);
            float nx, ny;
            if (camera.isOrthoGraphic)
            {
                nx = local.x / (camera.orthographicSize * camera.aspect);
                ny = local.y / camera.orthographicSize;
            }
            else
            {
                var tan = Mathf.Sin(camera.fieldOfView * 0.5f * Mathf.Deg2Rad) / Mathf.Cos(camera.fieldOfView * 0.5f * Mathf.Deg2Rad);
                nx = local.x / (local.z * tan * camera.aspect);
                ny = local.y / (local.z * tan);
            }
            return new Vector2((nx + 1f) * 0.5f * UnityEngine.Screen.width, (ny + 1f) * 0.5f * UnityEngine.Screen.height);
        }

        public static void Tap(GameSession game, IntVector2 cell)
        {
            EasyTouch.RaiseSimpleTap(new Gesture { position = ScreenPoint(cell) });
            game.Frames(1);
        }

        /// <summary>
        /// A finger put on the cell, moved to the other cell and lifted.
        /// </summary>
        public static void Drag(GameSession game, IntVector2 from, IntVector2 to)
        {
            EasyTouch.RaiseTouchStart(new Gesture { position = ScreenPoint(from) });
            game.Frames(1);
            EasyTouch.RaiseTouchDown(new Gesture { position = ScreenPoint(to) });
            game.Frames(1);
            EasyTouch.RaiseTouchUp(new Gesture { position = ScreenPoint(to) });
            game.Frames(1);
        }

        /// <summary>
        /// Taps the object to select it, unless it is selected, and drags it to the cell.
        /// </summary>
        public static void Move(GameSession game, TileComponent tile, IntVector2 to)
        {
            if (ObjectsDragController.Instance.SelectedComponent != tile)
                Tap(game, tile.Position);
            Drag(game, tile.Position, to);
        }
    }
}
