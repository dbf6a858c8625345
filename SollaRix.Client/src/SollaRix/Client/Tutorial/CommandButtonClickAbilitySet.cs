/*
 * Enables or disables the UIButtonController on the target object according to BoolArg1,
 * remembering its former state so that Undo can restore it.
 */
using UnityEngine;

namespace SollaRix.Client.Tutorial
{
    public sealed class CommandButtonClickAbilitySet : BaseCommand, ITutorialCommand
    {
        private UIButtonController _collider;
        private bool _prevState;

        public CommandButtonClickAbilitySet(ICommandRecord cmd, ITutorialCommandLinks links)
            : base(cmd)
        {}

        void ITutorialCommand.Execute()
        {
            // A missing target or controller is logged, and the command still marks itself done.
            if (_args.Target == null)
            {
                Debug.LogError("cant find button");
                _isDone = true;
                return;
            }

            _collider = _args.Target.GetComponent<UIButtonController>();
            if (_collider == null)
            {
                Debug.LogError("cant find button collider");
                _isDone = true;
                return;
            }

            _prevState = _collider.enabled;
            _collider.enabled = _args.BoolArg1;
            _isDone = true;
        }

        void ITutorialCommand.Undo()
        {
            // Undo does nothing when Execute found no controller, because _collider then stays
            // null.
            if (_collider != null)
            {
                _collider.enabled = _prevState;    
            }
        }
    }
}
