using System.Linq;
using SollaRix.Client.CityBuilder;
using SollaRix.Client.CityBuilder.Controllers;
using SollaRix.Client.UI;
using SollaRix.Client.UIScreens.Builder;
using SollaRix.Example;
using SollaRix.Services;
using SollaRix.Tests.City;
using UnityEngine;
using Xunit;

namespace SollaRix.Tests.Game
{
    public class EditorTests
    {
        [Fact]
        public void The_editor_start_lists_pieces_places_them_from_its_lists_and_moves_and_deletes_them_by_taps()
        {
            using (var game = new GameSession())
            {
                game.Logic = EditorScene.Load();
                game.Frames(3);
                var editor = GameUI.CityEditor.Controls;

                Castle.Click(game, editor.DisplayShopButtonController);
                Assert.Contains("TownHallTier1Building", Entries().Select(e => e.Label.text));
                Castle.Click(game, editor.CloseItemsListButtonController);
                var first = Place(game, editor.ShowTilesListButtonController, "RoadTier1TileB");
                var second = Place(game, editor.ShowTilesListButtonController, "RoadTier1TileB");
                var trap = Place(game, editor.ShowTrapsListButtonController, "FloorMinesTier1Trap");
                // Each piece went to the nearest place its rules allow: the roads on from the start
                // tile, the trap onto the last road.
                Assert.Equal(new[] { new IntVector2(10, 1), new IntVector2(10, 2), new IntVector2(10, 2) },
                    new[] { first.Position, second.Position, trap.Position });
                Assert.False(EditController.Instance.Active);

                Castle.Move(game, trap, new IntVector2(10, 1));
                Assert.Equal(new IntVector2(10, 1), trap.Position);
                Assert.False(EditController.Instance.Active);

                var id = trap.Id;
                Castle.Click(game, TileUIController.Instance.RemoveButtonController);
                Assert.True(trap == null);
                Assert.Null(Castle.Map.Cell(new IntVector2(10, 1)).GetTrap());
                Assert.Same(first, Castle.Map.Cell(new IntVector2(10, 1)).GetTile());
                // The deleted piece's id goes to the next piece placed.
                Assert.Equal(id, Place(game, editor.ShowTrapsListButtonController, "FloorMinesTier1Trap").Id);
                // "Run castle" leaves the editor: its raid is compiled out of the game.
                Castle.Click(game, editor.RunCastleButtonController);
                Assert.False(editor.Panel.activeSelf);
                Assert.DoesNotContain(Debug.Entries, e => e.type == LogType.Exception);
            }
        }

        /// <summary>
        /// Opens the shop and the list, and taps the list's entry for the item; gives what was placed.
        /// </summary>
        static TileComponent Place(GameSession game, UIButtonController list, string item)
        {
            Castle.Click(game, GameUI.CityEditor.Controls.DisplayShopButtonController);
            Castle.Click(game, list);
            Castle.Click(game, Entries().First(e => e.Label.text == item));
            game.Frames(3);
            return ObjectsDragController.Instance.SelectedComponent;
        }

        static UIButtonController[] Entries()
        {
            var grid = GameUI.CityEditor.Controls.ItemsSection.Grid.transform;
            return Enumerable.Range(0, grid.childCount).Select(i => grid.GetChild(i).gameObject)
                .Where(e => e.activeSelf).Select(e => e.GetComponent<UIButtonController>()).ToArray();
        }
    }
}
