/*
 * Blocks input on the tutorial screen and waits for a click on its block panel. It then restores
 * the earlier block state and finishes. Setup runs once, on the first Execute.
 */
namespace SollaRix.Client.Tutorial
{
    using UI;

    public sealed class CommantWaitForAnyTap : BaseCommand, ITutorialCommand
    {
        private readonly ITutorialScreenController _tutorialScreen;
        private bool _started;
        private bool _lastBlockState;

        public CommantWaitForAnyTap(ICommandRecord cmd, ITutorialCommandLinks links) : base(cmd)
        {
            _tutorialScreen = links.TutorialScreen;
        }

        void ITutorialCommand.Execute()
        {
            if (_started)
            {
                return;
            }
            // Subscribes before blocking input, and saves the previous block state so the callback
            // can put it back.
            _tutorialScreen.OnBlockPanelClick += CallBackFunc;
            _lastBlockState = _tutorialScreen.IsInputBlocked();
            _tutorialScreen.BlockInput(true);
            _started = true;
        }

        private void CallBackFunc()
        {
            _tutorialScreen.OnBlockPanelClick -= CallBackFunc;
            // Restores the block state saved at setup, rather than simply unblocking.
            _tutorialScreen.BlockInput(_lastBlockState);
            _isDone = true;
        }
    }
}
