/*
 * Writes StringArg1 to the log in yellow when it is not empty, and finishes in the same call.
 */
namespace SollaRix.Client.Tutorial
{
    using Assets.Scripts.Client;
    using UnityEngine;

    public sealed class CommandWriteToDebugLog : BaseCommand, ITutorialCommand
    {
        public CommandWriteToDebugLog(ICommandRecord cmd, ITutorialCommandLinks links) : base(cmd)
        {
        }

        void ITutorialCommand.Execute()
        {
            if (!string.IsNullOrEmpty(_args.StringArg1))
            {
                _args.StringArg1.LogColored(Color.yellow);
            }
            // The step is done even when nothing was written.
            _isDone = true;
        }
    }
}
