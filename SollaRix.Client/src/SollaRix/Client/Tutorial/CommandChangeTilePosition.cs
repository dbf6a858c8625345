/*
 * Moves a tile on the player's castle map to a new grid cell through the edit controller, then
 * shifts the camera onto it. The tile id arrives in FloatArg1, and the target cell arrives in
 * IntArg1 and IntArg2.
 */
using SollaRix.Client.Camera;
using SollaRix.Client.CityBuilder.Controllers;
using SollaRix.Client.GameMap.MapLoaders.PlayerCastle;
using SollaRix.Services;
using Debug = UnityEngine.Debug;


namespace SollaRix.Client.Tutorial
{
    public sealed class CommandChangeTilePosition : BaseCommand, ITutorialCommand
    {
        private readonly CameraController _cameraController;
        private readonly PlayerMapLoader _playerMapLoader;
        private readonly EditController _editController;

        public CommandChangeTilePosition(ICommandRecord cmd, ITutorialCommandLinks links)
            : base(cmd)
        {
            _cameraController = links.CameraController;
            _playerMapLoader = links.PlayerMapLoader;
            _editController = links.EditController;
        }


        void ITutorialCommand.Execute()
        {
            // The cast truncates toward zero, so 12.9 selects tile 12 and -0.5 selects tile 0.
            var tileId = (int) _args.FloatArg1;
            var tile = _playerMapLoader.MapContainer.TileComponent(tileId);
            if (tile != null)
            {
                // The tile's current position is passed as the source, and the cell comes from the
                // arguments, so IntArg1 4 and IntArg2 7 give cell (4, 7).
                _editController.Move(tile, tile.Position, new IntVector2(_args.IntArg1, _args.IntArg2));
                _cameraController.ShiftCameraToTile(tile, false);
            }
            else
            {
                Debug.LogError("cant find Tile");
            }
            
            // Done is set even when the tile was missing, so a bad id only logs an error.
            _isDone = true;
        }
    }
}
