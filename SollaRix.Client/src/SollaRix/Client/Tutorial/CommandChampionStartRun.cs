/*
 * Tells the character manager to start the run and finishes at once; it declares no Undo, so
 * undoing does nothing.
 */
using SollaRix.Client.Character;

namespace SollaRix.Client.Tutorial
{
    public sealed class CommandChampionStartRun : BaseCommand, ITutorialCommand
    {
        private readonly CharacterManager _characterManager;

        public CommandChampionStartRun(ICommandRecord cmd, ITutorialCommandLinks links)
            : base(cmd)
        {
            _characterManager = links.CharacterManager;
        }

        void ITutorialCommand.Execute()
        {
            _characterManager.StartRun();
            _isDone = true;
        }
    }
}
