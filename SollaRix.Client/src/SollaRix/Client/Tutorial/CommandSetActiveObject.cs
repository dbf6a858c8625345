/*
 * Activates or deactivates the target GameObject according to BoolArg1 and finishes at once; a
 * null target is logged, not thrown.
 */
using UnityEngine;

namespace SollaRix.Client.Tutorial
{
    public sealed class CommandSetActiveObject : BaseCommand, ITutorialCommand
    {
        public CommandSetActiveObject(ICommandRecord record, ITutorialCommandLinks links)
            :base(record)
        {}

        bool ITutorialCommand.IsDone
        {
            get { return _isDone; }
        }

        void ITutorialCommand.Execute()
        {
            if (_args.Target != null)
            {
                _args.Target.SetActive(_args.BoolArg1);
            }
            else
            {
                Debug.LogError("Target to SetActive is NULL");
            }

            _isDone = true;
        }

        void ITutorialCommand.Undo()
        {
            if (_args.Target != null)
            {
                // Undo sets the opposite of BoolArg1 rather than the earlier state, so with
                // BoolArg1 false on an object that was already inactive, Undo activates it.
                _args.Target.SetActive(!_args.BoolArg1);
            }
            else
            {
                Debug.LogError("Target to SetActive is NULL");
            }
        }
    }
}
