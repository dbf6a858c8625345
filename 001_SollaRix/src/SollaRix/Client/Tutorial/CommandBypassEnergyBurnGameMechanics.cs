using SollaRix.Client.Mechanics.Energy.Raid;
using SollaRix.Client.Mechanics.Raid;
using SollaRix.Client.Tutorial.Game;

namespace SollaRix.Client.Tutorial
{
    /// <summary>
    /// Replaces the raid energy handler with the tutorial one; IsDone is never set here.
    /// </summary>
    public sealed class CommandBypassEnergyBurnGameMechanics : BaseCommand, ITutorialCommand
    {
        public CommandBypassEnergyBurnGameMechanics(ICommandRecord cmd)
            : base(cmd)
        {}

        void ITutorialCommand.Execute()
        {
            RaidController.Instance.EnergyHandler = new TutorialRaidEnergyHandler();
        }

        void ITutorialCommand.Undo()
        {
            // Undo installs a new common handler, not the one that was active before.
            RaidController.Instance.EnergyHandler = new CommonRaidEnergyHandler();
        }
    }
}
