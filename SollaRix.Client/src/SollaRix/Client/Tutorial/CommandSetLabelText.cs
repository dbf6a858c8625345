/*
 * Replaces the text of the UILabel on the target object with StringArg1, keeping the old text so
 * Undo can put it back.
 */
using UnityEngine;

namespace SollaRix.Client.Tutorial
{
    public sealed class CommandSetLabelText : BaseCommand, ITutorialCommand
    {
        private string _prevtext;
        private UILabel _label;

        public CommandSetLabelText(ICommandRecord cmd, ITutorialCommandLinks links)
            :base(cmd)
        {}

        void ITutorialCommand.Execute()
        {
            _label = _args.Target.GetComponent<UILabel>();
            // A target with no label is logged and the command finishes; Undo then does nothing,
            // since _label stays null.
            if (_label == null)
            {
                Debug.LogError("cant find label");
                _isDone = true;
                return;
            }

            _prevtext = _label.text;
            _label.text = _args.StringArg1;
            _isDone = true;
        }



        void ITutorialCommand.Undo()
        {
            if (_label != null)
            {
                _label.text = _prevtext;    
            }
        }
    }
}
