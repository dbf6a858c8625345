/*
 * Sets the building selected in the drag controller from IntArg1: -1 clears the selection, and any
 * other value selects the tile with that id on the player's castle map.
 */
using SollaRix.Client.CityBuilder;
using SollaRix.Client.CityBuilder.Controllers;
using SollaRix.Client.GameMap.MapLoaders.PlayerCastle;

namespace SollaRix.Client.Tutorial
{
    public sealed class CommandSelectBuilding : BaseCommand, ITutorialCommand
    {
        private readonly PlayerMapLoader _playerMapLoader;
        private readonly ObjectsDragController _objectsDragController;


        public CommandSelectBuilding(ICommandRecord cmd, ITutorialCommandLinks links)
            : base(cmd)
        {
            _playerMapLoader = links.PlayerMapLoader;
            _objectsDragController = links.ObjectsDragController;
        }

        void ITutorialCommand.Execute()
        {
            // With no map loaded it returns without setting done, so the command keeps reporting
            // unfinished and can act on a later Execute.
            if (_playerMapLoader.MapContainer == null)
            {
                UnityEngine.Debug.Log("Error, map is null");
                return;
            }

            if (_args.IntArg1 == -1)
            {
                _objectsDragController.SelectedComponent = null;
            }
            else
            {
                var prevTile = _objectsDragController.SelectedComponent;
                var acitveTile = _playerMapLoader.MapContainer.TileComponent(_args.IntArg1);
                // Assigning only on a change leaves the selection untouched when that tile is
                // already selected.
                if (prevTile != acitveTile)
                {
                    _objectsDragController.SelectedComponent = acitveTile;
                }
            }

            _isDone = true;
        }
    }
}
