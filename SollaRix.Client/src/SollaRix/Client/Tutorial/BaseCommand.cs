/*
 * Base for tutorial commands: it keeps the record's arguments and a done flag for derived classes,
 * and supplies empty Execute and Undo plus an Undonable flag that starts true.
 */
namespace SollaRix.Client.Tutorial
{
    public abstract class BaseCommand : ITutorialCommand
    {
        protected CommandArguments _args;
        protected bool _isDone;

        private bool _undonable = true;

        protected BaseCommand(ICommandRecord cmd)
        {
            _args = cmd.CommandArgs;
        }

        bool ITutorialCommand.IsDone
        {
            get { return _isDone; }
        }

        /// <summary>
        /// Derived classes name ITutorialCommand again in their base list, which lets their own
        /// explicit Execute and Undo replace these empty ones; a class that declares no Undo keeps
        /// this no-op.
        /// </summary>
        void ITutorialCommand.Execute()
        {}

        void ITutorialCommand.Undo()
        {}



        bool ITutorialCommand.Undonable
        {
            get { return _undonable; }
            set { _undonable = value; }
        }
    }
}
