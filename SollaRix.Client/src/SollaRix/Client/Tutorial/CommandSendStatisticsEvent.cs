/*
 * Sends StringArg1 as an event name to the statistics service and finishes at once; undoing does
 * nothing.
 */
using SollaRix.Client.Analytics;

namespace SollaRix.Client.Tutorial
{
    public sealed class CommandSendStatisticsEvent : BaseCommand, ITutorialCommand
    {
        private readonly IStatistics statistics;

        public CommandSendStatisticsEvent(ICommandRecord cmd, ITutorialCommandLinks links)
            : base(cmd)
        {
            statistics = links.Statistics;
        }

        void ITutorialCommand.Execute()
        {
            statistics.SendEvent(_args.StringArg1);
            _isDone = true;
        }
    }
}
