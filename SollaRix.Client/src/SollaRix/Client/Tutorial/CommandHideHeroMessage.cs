/*
 * Hides the tutorial hero and its text according to BoolArg1, and reports done only after the
 * screen raises HeroMovementDone.
 */
using SollaRix.Client.Tutorial.UI;

namespace SollaRix.Client.Tutorial
{
    public sealed class CommandHideHeroMessage : BaseCommand, ITutorialCommand
    {
        private readonly ITutorialScreenController _tutorialScreen;
        private bool _started = false;

        public CommandHideHeroMessage(ICommandRecord cmd,ITutorialCommandLinks links)
            :base(cmd)
        {
            _tutorialScreen = links.TutorialScreen;
        }

        void ITutorialCommand.Execute()
        {
            // Repeat calls return here, so the handler is added and the hide is started only once.
            if (_started)
            {
                return;
            }

            _tutorialScreen.HeroMovementDone += CallbackFunc;
            _tutorialScreen.HideHeroWithText(_args.BoolArg1,false);
            _started = true;
        }

        private void CallbackFunc()
        {
            // Unsubscribing first keeps later hero movements from reaching this finished command.
            _tutorialScreen.HeroMovementDone -= CallbackFunc;
            _isDone = true;
        }
    }
}
