/*
 * Plays edit mode on the player's castle the way a player would: buying pieces in the shop, then
 * moving, turning and removing them, and finally applying or reverting. Each test checks both the
 * client's map and the server's device data. A test opens a fresh session with
 * GameSession.OpenCastle, which may change the device first. It acts only through Castle's tap,
 * drag and click helpers, each of which runs frames before returning. Apply reaches the server
 * later, so the tests wait with RunUntil on a server-side count before reading the server through
 * game.OnServer.
 */
using System;
using System.Linq;
using Assets.Scripts.UIControllers;
using SollaRix.Client.CityBuilder;
using SollaRix.Client.CityBuilder.Controllers;
using SollaRix.Client.CityBuilder.TileView;
using SollaRix.Client.Network.Scenarios;
using SollaRix.Client.UI;
using SollaRix.Client.UIScreens.Builder;
using SollaRix.Services;
using SollaRix.Services.Enums;
using SollaRix.Services.Enums.TowerBuildings;
using SollaRix.Services.Gems;
using Xunit;
using SollaRix.Tests.Game;

namespace SollaRix.Tests.City
{
    public class EditModeTests
    {
        /// <summary>
        /// The cell where the corrector puts a bought road, at the free end of the fork; the tests
        /// below assert this for every road bought.
        /// </summary>
        static readonly IntVector2 FreeEnd = new IntVector2(11, 4);

        [Fact]
        public void A_road_a_building_and_a_trap_bought_in_the_shop_go_where_the_rules_allow_and_apply_builds_them_on_the_server()
        {
            // Castle.SecondBuilder turns the tavern (client id 7) into a second builders hut
            // before the castle opens.
            using (var game = GameSession.OpenCastle(Castle.SecondBuilder))
            {
                // Read before buying, so the asserts can show that the pieces did not stay at the
                // camera's cell.
                var camera = CityBuilderController.Instance.CameraCenterCell;

                // Buy gives null when the click adds no edit action, so a failed purchase shows up
                // later as a null tile.
                var road = Castle.Buy<TileShopItemController>(game, "RoadTier1TileB");
                var forge = Castle.Buy<BuildingShopItemController>(game, "MagicForgeTier1Building");
                var trap = Castle.Buy<TrapShopItemController>(game, "FloorMinesTier1Trap");

                // At the camera's cell the road and the trap would connect to nothing and the forge
                // would overlap roads: the correctors moved the road to the fork's free end, the
                // forge to the new road's end and the trap onto a straight road.
                Assert.Equal(new IntVector2(10, 10), camera);
                Assert.Equal(FreeEnd, road.Position);
                Assert.True(road.ConnectedToStart);
                Assert.True(forge.ConnectedToStart);
                var under = Castle.Map.Cell(trap.Position).GetTile();
                Assert.True(under.IsStraightAlley);
                Assert.True(EditController.Instance.ChangesValid);
                // The castle opens with 53 objects; adding the three bought pieces gives 56
                // distinct ids, so each new piece got an id of its own.
                Assert.Equal(53 + 3, Castle.Map.TileComponents.Select(t => t.Id).Distinct().Count());
                // The client's gold before apply, so the charge can be checked afterwards.
                var gold = BuildingProcessScenario.Instance.GetResourceAmount(ResourceTypes.Gold);

                Castle.Click(game, GameUI.PlayerCastle.Controls.ApplyChangesButton);
                // Apply is not answered at once. The forge goes to the server as a construction
                // process rather than a building, so the wait is on buildings and processes
                // together reaching 53 + 3 = 56.
                game.RunUntil(() => game.OnServer(d => d.Processes.Count + d.Buildings.Count) == 53 + 3);

                Assert.False(EditController.Instance.Active);
                Assert.Equal(TileViewComponentState.Construction, Castle.Look(forge));
                // The three pieces cost 10 + 500 + 100 = 610 gold in all.
                Assert.Equal(gold - 10 - 500 - 100, BuildingProcessScenario.Instance.GetResourceAmount(ResourceTypes.Gold));
                // Single also proves that the forge is the only process, so the road and the trap
                // were stored as finished buildings.
                var process = game.OnServer(d => d.Processes.Single().Dev);
                Assert.Equal(forge.Id, process.ClientId);
                Assert.Equal(forge.Position, process.Position);
                Assert.Equal(TbOperations.Construction, process.TbOperation);
                var built = game.OnServer(d => d.Buildings.Where(b => b.TowerBuildingClientId == road.Id || b.TowerBuildingClientId == trap.Id).ToList());
                // Sorted by client id, the road must come before the trap.
                Assert.Equal(new[] { road.Position, trap.Position }, built.OrderBy(b => b.TowerBuildingClientId).Select(b => b.Position));
                // The server's gold is the player's gold plus the amount held by the storage
                // (client id 4): 750 before apply, less the 610 charged, leaves 140.
                Assert.Equal(750 - 610, game.OnServer(d => d.Player.Gold + d.Buildings.Single(b => b.TowerBuildingClientId == 4).Amount));
            }
        }

        [Fact]
        public void Apply_with_less_gold_stored_than_the_new_pieces_cost_asks_crystals_for_the_missing_gold_alone()
        {
            // The town hall's gold is spent; the storage holds its 250.
            using (var game = GameSession.OpenCastle(d => d.Player.Gold = 0))
            {
                // The forge costs 500 gold, but with the player's gold at 0 only the storage's 250
                // is on hand.
                Assert.NotNull(Castle.Buy<BuildingShopItemController>(game, "MagicForgeTier1Building"));
                var crystals = game.OnServer(d => d.Player.Crystals);
                Castle.Click(game, GameUI.PlayerCastle.Controls.ApplyChangesButton);
                var box = Tests.UI.Castle.Field<UIMessageBoxController>(GameUI.PlayerCastle.Controls.PayWithGemsScenario, "_confirmSpendGemsMessageBox");
                // A worked check: 500 - 250 = 250 gold is missing. It is converted to crystals
                // with the same price levels the client uses, so the box must offer exactly that
                // many.
                var topUp = ((long)500 - 250).ConvertResourcesToGems(ReferenceDataScenario.Instance.GemsResourcesPriceLevels);
                Assert.Equal(topUp.ToString(), box.AcceptText);

                Castle.Click(game, box.AcceptButtonController);
                // Accepting the box pays and applies; the forge's construction process reaching
                // the server marks the end.
                game.RunUntil(() => game.OnServer(d => d.Processes.Count) == 1);
                // Only the top-up for the missing gold is taken from crystals.
                Assert.Equal(crystals - topUp, game.OnServer(d => d.Player.Crystals));
            }
        }

        [Fact]
        public void Moving_a_building_and_turning_and_removing_new_pieces_are_all_undone_by_revert()
        {
            using (var game = GameSession.OpenCastle())
            {
                // Client id 4 is the storage.
                var storage = Castle.Tile(4);
                var home = storage.Position;
                Castle.Move(game, storage, new IntVector2(16, 16));
                Assert.Equal(new IntVector2(16, 16), storage.Position);

                // The bin's free count of mines before buying, to check that removing the trap
                // gives it back.
                var trapsFree = ObjectsSequenceManager.Instance.TrapsBin.FreeCountOf("FloorMinesTier1Trap");
                var trap = Castle.Buy<TrapShopItemController>(game, "FloorMinesTier1Trap");
                var trapId = trap.Id;
                // Remove and rotate act on the selected piece, which Buy leaves selected.
                Castle.Click(game, TileUIController.Instance.RemoveButtonController);
                Assert.Null(Castle.Map.TileComponent(trapId));
                Assert.Equal(trapsFree, ObjectsSequenceManager.Instance.TrapsBin.FreeCountOf("FloorMinesTier1Trap"));

                var road = Castle.Buy<TileShopItemController>(game, "RoadTier1TileB");
                Assert.Equal(FreeEnd, road.Position);
                var rotation = road.Rotation;
                Castle.Click(game, TileUIController.Instance.RotateButtonController);
                Assert.NotEqual(rotation, road.Rotation);

                Castle.Click(game, GameUI.PlayerCastle.Controls.RevertChangesButton);

                Assert.False(EditController.Instance.Active);
                Assert.Equal(home, storage.Position);
                Assert.Null(Castle.Map.TileComponent(road.Id));
                // The 53 objects of the castle as opened, with all alleys still joined to the
                // start.
                Assert.Equal(53, Castle.Map.TileComponents.Count());
                Assert.True(Castle.Map.AllAlleysConnectedToStart());
                // After ten more frames the server still holds 53, so revert sent nothing to
                // build.
                game.Frames(10);
                Assert.Equal(53, game.OnServer(d => d.Buildings.Count + d.Processes.Count));
            }
        }

        [Fact]
        public void Placement_rules_flag_an_overlap_as_a_conflict_and_an_unconnected_path_as_an_issue_and_the_corrector_turns_a_road_to_connect()
        {
            using (var game = GameSession.OpenCastle())
            {
                var editor = EditController.Instance;
                var apply = GameUI.PlayerCastle.Controls.ApplyChangesButton;

                // Onto the town hall: a conflict, the storage stays lifted; a tap elsewhere puts it
                // back where the drag began, and with nothing left to apply edit mode ends.
                var storage = Castle.Tile(4);
                var home = storage.Position;
                // Tile 1 is the town hall, so the storage is dropped onto it.
                Castle.Move(game, storage, Castle.Tile(1).Position);
                Assert.True(editor.HaveConflicts(storage));
                Assert.False(editor.ChangesValid);
                Castle.Tap(game, new IntVector2(17, 2));
                Assert.Equal(home, storage.Position);
                Assert.False(editor.Active);

                // A road turned away from the fork's free arm connects to nothing: an issue, and
                // the apply button takes no click.
                var road = Castle.Buy<TileShopItemController>(game, "RoadTier1TileB");
                Assert.Equal(FreeEnd, road.Position);
                Castle.Click(game, TileUIController.Instance.RotateButtonController);
                Assert.True(editor.HaveIssues(road));
                Assert.False(editor.HaveConflicts(road));
                // UICamera.Click gives false when the button takes no click, which is how the
                // refused apply is observed.
                Assert.False(UICamera.Click(apply.gameObject));

                // Dragged away it still connects to nothing; dragged back onto the free end the
                // corrector turns it to meet the fork.
                Castle.Move(game, road, new IntVector2(12, 4));
                Assert.True(editor.HaveIssues(road));
                Castle.Move(game, road, FreeEnd);
                Assert.True(editor.NoProblems(road));
                Assert.True(road.ConnectedToStart);
                Assert.True(editor.ChangesValid);
                // With the road connected and no conflicts left, apply takes the click again.
                Assert.True(UICamera.Click(apply.gameObject));
            }
        }
    }
}
