/*
 * Moves the camera to the tile whose id is IntArg1 in the player's loaded castle map and finishes
 * at once.
 */
using SollaRix.Client.Camera;
using SollaRix.Client.GameMap.MapLoaders.PlayerCastle;

namespace SollaRix.Client.Tutorial
{
    public sealed class CommandCenterCameraOnTile : BaseCommand, ITutorialCommand
    {
        private readonly PlayerMapLoader _playerMapLoader;
        private readonly CameraController _cameraController;


        public CommandCenterCameraOnTile(ICommandRecord cmd, ITutorialCommandLinks links)
            : base(cmd)
        {
            _playerMapLoader = links.PlayerMapLoader;
            _cameraController = links.CameraController;
        }

        
        
        /// <summary>
        /// No Undo is declared here, so undoing uses the empty one from BaseCommand and the camera
        /// stays where it is.
        /// </summary>
        void ITutorialCommand.Execute()
        {
            // Without a loaded map the error is logged and the command still finishes, leaving the
            // camera where it was.
            if (_playerMapLoader.MapContainer == null)
            {
                UnityEngine.Debug.LogError("Error, map is null");
                _isDone = true;
                return;
            }

            _cameraController.ShiftCameraToTile(_playerMapLoader.MapContainer.TileComponent(_args.IntArg1),false);

            _isDone = true;
        }
    }
}
