/*
 * Shows the tutorial bouncing arrow on the target object or hides it, according to BoolArg1, and
 * finishes on the first call.
 */
using SollaRix.Client.Tutorial.UI;
using UnityEngine;

namespace SollaRix.Client.Tutorial
{
    public sealed class CommandSetBouncingArrow : BaseCommand, ITutorialCommand
    {
        private readonly ITutorialScreenController _tutorialScreen;
        private bool _started = false;

        public CommandSetBouncingArrow(ICommandRecord cmd, ITutorialCommandLinks links )
            :base(cmd)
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
            if (_args.BoolArg1)
            {
                // Only y is set: FloatArg1 20 and FloatArg2 40 pass (0, 20, 0) and (0, 40, 0) as
                // the arrow's start and end positions.
                var localPos = new Vector3(0, _args.FloatArg1, 0);
                var endPos = new Vector3(0, _args.FloatArg2, 0);
                _tutorialScreen.SetArrowToObject(_args.Target, localPos, endPos);
            }
            else
            {
                _tutorialScreen.HideArrow();
            }
            _isDone = true;
        }


        void ITutorialCommand.Undo()
        {
            // Undo hides the arrow only if this command showed it; a hiding command does not bring
            // the arrow back.
            if (_args.BoolArg1)
            {
                _tutorialScreen.HideArrow();    
            }
        }
    }
}
