/*
 * Waits for RaidController.RaidComplete and finishes on the first one. If IntArg1 or IntArg2 is
 * non-zero, the mana and gold labels on the victory panel are overwritten with a fixed text before
 * the step ends.
 */
namespace SollaRix.Client.Tutorial
{
    using Mechanics.Raid;
    using Services.Containers.Raid;
    using UnityEngine;

    public sealed class CommandWaitForEndOfRaid : BaseCommand, ITutorialCommand
    {
        private const string ValueToSetOnVictoryScreen = "500";

        private bool _started;
        private readonly RaidController _raidController;
        private readonly VictoryDefeatPanelController _victoryDefeatPanel;

        public CommandWaitForEndOfRaid(ICommandRecord cmd, ITutorialCommandLinks links) : base(cmd)
        {
            _raidController = links.RaidController;
            _victoryDefeatPanel = links.VictoryDefeatPanelController;
        }

        void ITutorialCommand.Execute()
        {
            if (_started)
            {
                return;
            }

            _started = true;
            // Subscribed once; the callback removes itself, so only the first completion is
            // handled.
            _raidController.RaidComplete += CallBackFunc;
        }

        private void CallBackFunc(TotalRaidContainer total)
        {
            _raidController.RaidComplete -= CallBackFunc;
            // Either argument being non-zero is enough. For example, IntArg1 0 and IntArg2 5 still
            // overwrite both labels.
            if (_args.IntArg1 != 0 || _args.IntArg2 != 0)
            {
                _victoryDefeatPanel.Controls.ManaLabel.text = ValueToSetOnVictoryScreen;
                _victoryDefeatPanel.Controls.GoldLabel.text = ValueToSetOnVictoryScreen;
            }
            _isDone = true;
        }
    }
}
