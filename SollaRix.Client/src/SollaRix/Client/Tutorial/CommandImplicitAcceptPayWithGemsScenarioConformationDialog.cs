/*
 * Makes the pay-with-gems dialog on the target object accept by itself through
 * TutorialImplicitAccept, and finishes at once.
 */
using Assets.Scripts.UIControllers.Scenarios;
using UnityEngine;

namespace SollaRix.Client.Tutorial
{
    public sealed class CommandImplicitAcceptPayWithGemsScenarioConformationDialog : BaseCommand, ITutorialCommand
    {
        public CommandImplicitAcceptPayWithGemsScenarioConformationDialog(ICommandRecord cmd, ITutorialCommandLinks links)
            : base(cmd)
        {
        }


        void ITutorialCommand.Execute()
        {
            var dialog = _args.Target.GetComponent<UIPayWithGemsScenario>();
            if (dialog != null)
            {
                dialog.TutorialImplicitAccept();
            }

            // A target without that dialog component is skipped without a log, and the command
            // still completes.
            _isDone = true;
        }
    }
}
