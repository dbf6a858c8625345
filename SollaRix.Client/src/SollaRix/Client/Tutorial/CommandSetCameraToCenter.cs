/*
 * Shifts the city-builder camera to its centre through the camera controller and finishes at once;
 * there is no Undo.
 */
using SollaRix.Client.Camera;

namespace SollaRix.Client.Tutorial
{
    public sealed class CommandSetCameraToCenter : BaseCommand, ITutorialCommand
    {
        private readonly CameraController _cameraController;

        public CommandSetCameraToCenter(ICommandRecord cmd, ITutorialCommandLinks links)
            : base(cmd)
        {
            _cameraController = links.CameraController;
        }

        void ITutorialCommand.Execute()
        {
            _cameraController.CityBuilder.ShiftToCenter();
            _isDone = true;
        }
    }
}
