/*
 * Runs a list of tutorial commands in order as a single command. Each Execute runs the head of the
 * list. A command that finishes is removed, and the next one runs at once in the same call, until
 * one is still pending or the list is empty. Undoable commands are collected the first time they
 * execute; Undo undoes them in run order and clears that list.
 */
namespace SollaRix.Client.Tutorial
{
    using System.Collections.Generic;
    using System.Linq;

    public sealed class GateExecutor : ITutorialCommand
    {
        private readonly ICollection<ITutorialCommand> _commands;
        private readonly ICollection<ITutorialCommand> _undoCommands;

        public GateExecutor(IList<ITutorialCommand> cmds)
        {
            // The caller's list is kept by reference and emptied as commands finish.
            _commands = cmds;
            _undoCommands = new List<ITutorialCommand>();
        }

        bool ITutorialCommand.IsDone
        {
            // True only once every command has finished and been removed.
            get { return !_commands.Any(); }
        }

        void ITutorialCommand.Execute()
        {
            if (!_commands.Any())
            {
                return;
            }
            ExecuteWithCheck(_commands.First());
        }

        void ITutorialCommand.Undo()
        {
            foreach (var cmd in _undoCommands)
            {
                cmd.Undo();
            }
            _undoCommands.Clear();
        }

        /// <summary>
        /// Always reports true; the setter ignores the value.
        /// </summary>
        bool ITutorialCommand.Undonable { get { return true; } set { } }

        private void ExecuteWithCheck(ITutorialCommand cmd)
        {
            cmd.Execute();
            // The Contains check stops a command that runs over several calls from being added
            // twice.
            if ( cmd.Undonable && !_undoCommands.Contains(cmd) )
            {
                _undoCommands.Add(cmd);
            }
            if (cmd.IsDone)
            {
                _commands.Remove(cmd);
                if (_commands.Any())
                {
                    // Recursion depth grows with the number of commands that finish within the
                    // same call.
                    ExecuteWithCheck(_commands.First());
                }
            }
        }
    }
}
