/*
 * Passes the gold amount in IntArg1 and the mana amount in IntArg2 to DiscardResources with their
 * signs flipped, so IntArg1 500 becomes a discard of -500 gold; it finishes at once and has no
 * Undo.
 */
using SollaRix.Client.Network.Scenarios;
using SollaRix.Services.Enums;

namespace SollaRix.Client.Tutorial
{
    public sealed class CommandGiveResourcesToPlayer : BaseCommand, ITutorialCommand
    {
        private readonly BuildingProcessScenario _buildingProcessScenario;


        public CommandGiveResourcesToPlayer(ICommandRecord cmd, ITutorialCommandLinks links)
            :base(cmd)
        {
            _buildingProcessScenario = links.BuildingProcessScenario;
        }

        void ITutorialCommand.Execute()
        {
            _buildingProcessScenario.DiscardResources(ResourceTypes.Gold,-_args.IntArg1);
            _buildingProcessScenario.DiscardResources(ResourceTypes.Mana,-_args.IntArg2);

            _isDone = true;
        }
    }
}
