/*
 * Finishes once any champion type prepared in the taverns matches StringArg1, ignoring case. The
 * check is recomputed on every Execute call.
 */
namespace SollaRix.Client.Tutorial
{
    using System;
    using System.Linq;
    using Mechanics.Buildings.Taverns;

    public sealed class CommandWaitChampionTraining : BaseCommand, ITutorialCommand
    {
        private readonly TavernsManager _tavernsManager;
        public CommandWaitChampionTraining(ICommandRecord cmd, ITutorialCommandLinks links) : base(cmd)
        {
            _tavernsManager = links.TavernsManager;
        }

        void ITutorialCommand.Execute()
        {
            var names = _tavernsManager.GetPreparedChampionTypes();
            var type = _args.StringArg1;
            // For example, "Archer" matches a prepared type "archer".
            _isDone = names.Any(t => t.Equals(type, StringComparison.OrdinalIgnoreCase));
        }
    }
}
