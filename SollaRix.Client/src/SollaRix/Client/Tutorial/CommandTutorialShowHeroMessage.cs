/*
 * Shows the tutorial hero with a text and finishes when the screen reports HeroMovementDone. The
 * icon comes from StringArg1 and the text from StringArg2. BoolArg1 is passed to both the show and
 * the hide call.
 */
namespace SollaRix.Client.Tutorial
{
    using UI;
    using UnityEngine;

    public sealed class CommandTutorialShowHeroMessage : BaseCommand, ITutorialCommand
    {
        private readonly ITutorialScreenController _tutorialScreen;
        private bool _started;

        public CommandTutorialShowHeroMessage(ICommandRecord cmd, ITutorialCommandLinks links) : base(cmd)
        {
            _tutorialScreen = links.TutorialScreen;
        }

        void ITutorialCommand.Execute()
        {
            if (_started)
            {
                return;
            }

            _started = true;
            // Subscribed before showing, so a movement-done event raised during the show call is
            // still caught.
            _tutorialScreen.HeroMovementDone += CallbackFunc;
            if (string.IsNullOrEmpty(_args.StringArg1))
            {
                // Only logged; the hero is still shown with the empty icon.
                Debug.LogError("Icon for tutorial character is not set!");
            }

            _tutorialScreen.ShowHeroWithText(_args.StringArg1, _args.StringArg2, _args.BoolArg1);
        }

        /// <summary>
        /// Undo hides the hero again, passing false as the second flag.
        /// </summary>
        void ITutorialCommand.Undo()
        {
            _tutorialScreen.HideHeroWithText(_args.BoolArg1, false);
        }

        private void CallbackFunc()
        {
            // Unsubscribes so that later hero movements do not run this step again.
            _tutorialScreen.HeroMovementDone -= CallbackFunc;
            _isDone = true;
        }
    }
}
