/*
 * Turns the city builder's edit mode on or off according to BoolArg1, keeping the previous mode
 * for Undo.
 */
using SollaRix.Client.CityBuilder;
using UnityEngine;

namespace SollaRix.Client.Tutorial
{
    public sealed class CommandSetCityEditingMode : BaseCommand, ITutorialCommand
    {
        private readonly CityBuilderController _cityBuilderController;
        private bool _prevSelectedState;

        public CommandSetCityEditingMode(ICommandRecord cmd, ITutorialCommandLinks links) 
            :base(cmd)
        {
            _cityBuilderController = links.CityBuilderController;
        }


        void ITutorialCommand.Execute()
        {
            _prevSelectedState = _cityBuilderController.EditModeEnabled;
            _cityBuilderController.EditModeEnabled = _args.BoolArg1;
            _isDone = true;
        }



        void ITutorialCommand.Undo()
        {
            // When the mode already matched BoolArg1, Execute changed nothing, so Undo leaves the
            // mode as it is.
            if (_prevSelectedState != _args.BoolArg1)
            {
                _cityBuilderController.EditModeEnabled =_prevSelectedState;   
            }
        }
    }
}
