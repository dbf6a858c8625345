/*
 * Sends IntArg1 as the new profile state through the player identity scenario and finishes as soon
 * as that call returns; it has no Undo.
 */
using SollaRix.Client.Network.Scenarios;

namespace SollaRix.Client.Tutorial
{
    public sealed class CommandSaveProgress : BaseCommand, ITutorialCommand
    {
        private readonly PlayerIdentityScenario _playerIdentityScenario;
        public CommandSaveProgress(ICommandRecord cmd, ITutorialCommandLinks links)
            :base(cmd)
        {
            _playerIdentityScenario = links.PlayerIdentityScenario;
        }


        void ITutorialCommand.Execute()
        {
            _playerIdentityScenario.UpdateProfileState(_args.IntArg1);
            _isDone = true;
        }
    }
}
