/*
 * Swaps the character manager's active input policy: BoolArg1 true installs a new
 * RelayInputHandlingPolicy, and false restores the default policy taken from the links. Execute
 * finishes at once, and Undo applies the other branch.
 */
using SollaRix.Client.Character;
using SollaRix.Client.Character.InputHandling;

namespace SollaRix.Client.Tutorial
{
    public sealed class CommandBlockRaidInput : BaseCommand, ITutorialCommand
    {
        private bool _started;

        private readonly CharacterManager _charManager;
        private readonly DefaultInputHandlingPolicy _defaultPolicy;

        public CommandBlockRaidInput(ICommandRecord cmd, ITutorialCommandLinks links)
            : base(cmd)
        {
            _charManager = links.CharacterManager;
            _defaultPolicy = links.DefaultInputHandlingPolicy;
        }

        void ITutorialCommand.Execute()
        {
            if (_args.BoolArg1)
            {
                // A fresh relay policy is made on each call, so Execute and Undo never share one
                // instance.
                _charManager.ActiveInputHandlingPolicy = new RelayInputHandlingPolicy();
            }
            else
            {
                _charManager.ActiveInputHandlingPolicy = _defaultPolicy;
            }

            _isDone = true;
        }


        void ITutorialCommand.Undo()
        {
            // Undo mirrors Execute on the inverted flag, not on whichever policy was active
            // before.
            if (!_args.BoolArg1)
            {
                _charManager.ActiveInputHandlingPolicy = new RelayInputHandlingPolicy();
            }
            else
            {
                _charManager.ActiveInputHandlingPolicy = _defaultPolicy;
            }
        }
    }
}
