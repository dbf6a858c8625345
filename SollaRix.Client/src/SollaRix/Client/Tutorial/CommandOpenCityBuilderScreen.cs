/*
 * Loads the player's castle map. Once the map manager reports that the load is complete, it
 * switches to the city-builder camera, centres the camera over the default map size and opens the
 * player castle screen. The command reports done only after that callback has run.
 */
using SollaRix.Client.Camera;
using SollaRix.Client.CityBuilder;
using SollaRix.Client.GameMap;
using static SollaRix.Client.UI.GameUI;
using UnityEngine;

namespace SollaRix.Client.Tutorial
{
    public sealed class CommandOpenCityBuilderScreen : BaseCommand, ITutorialCommand
    {
        private readonly MapManager _mapManager;
        private readonly CameraController _cameraController;
        private readonly CityBuilderController _cityBuilderController;
        private bool _started = false;


        public CommandOpenCityBuilderScreen(ICommandRecord cmd, ITutorialCommandLinks links)
            :base(cmd)
        {
            _mapManager = links.MapManager;
            _cameraController = links.CameraController;
            _cityBuilderController = links.CityBuilderController;
        }

        void ITutorialCommand.Execute()
        {
            // Only the first call starts the load; later calls just wait for the callback.
            if (_started)
            {
                return;
            }

            _started = true;
            // The handler is attached before LoadPlayerMap, so a completion raised during the load
            // call is still seen.
            _mapManager.PlayerCastleMapLoadComplete += Callback;

      
            _cityBuilderController.LoadPlayerMap();
        }

        private void Callback()
        {
            // Detaching first means a later map load does not repeat the camera and screen steps.
            _mapManager.PlayerCastleMapLoadComplete -= Callback;
            _cameraController.RequestCityBuilderCamera();
            _cameraController.CenterCameraOverGrid(GameConst.PlayerDefaultMapSize);
            PlayerCastle.OpenScreen();
            _isDone = true;
        }
    }
}
