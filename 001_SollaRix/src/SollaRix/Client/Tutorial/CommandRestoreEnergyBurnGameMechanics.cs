using SollaRix.Client.Mechanics.Energy.Raid;
using SollaRix.Client.Mechanics.Raid;
using SollaRix.Client.Tutorial.Game;

namespace SollaRix.Client.Tutorial
{
    /// <summary>
    /// Puts back the common raid energy handler; IsDone is never set here.
    /// </summary>
    public sealed class CommandRestoreEnergyBurnGameMechanics : BaseCommand, ITutorialCommand
    {
        public CommandRestoreEnergyBurnGameMechanics(ICommandRecord cmd)
            : base(cmd)
        {}

        void ITutorialCommand.Execute()
        {
            RaidController.Instance.EnergyHandler = new CommonRaidEnergyHandler();
        }

        void ITutorialCommand.Undo()
        {
            // Undo goes back to the tutorial handler, as a fresh instance.
            RaidController.Instance.EnergyHandler = new TutorialRaidEnergyHandler();
        }
    }
}
