/*
 * Sets input blocking on the tutorial screen to BoolArg1 and finishes at once; Undo applies the
 * opposite value rather than the state from before Execute.
 */
using SollaRix.Client.Tutorial.UI;


namespace SollaRix.Client.Tutorial
{
    public sealed class CommandBlockInput : BaseCommand, ITutorialCommand
    {
        private readonly ITutorialScreenController _tutorialScreen;

        public CommandBlockInput(ICommandRecord cmd, ITutorialCommandLinks links)
            : base(cmd)
        {
            _tutorialScreen = links.TutorialScreen;
        }

        void ITutorialCommand.Execute()
        {
            _tutorialScreen.BlockInput(_args.BoolArg1);
            _isDone = true;
        }

        void ITutorialCommand.Undo()
        {
            // With BoolArg1 true, Undo unblocks input even if it was already blocked before
            // Execute.
            _tutorialScreen.BlockInput(! _args.BoolArg1);
        }
    }
}
