/*
 * Mirror of CommandBypassEnergyBurnGameMechanics: it expects RaidController.Instance to exist when
 * it runs.
 */
using SollaRix.Client.Mechanics.Energy.Raid;
using SollaRix.Client.Mechanics.Raid;
using SollaRix.Client.Tutorial.Game;

namespace SollaRix.Client.Tutorial
{
    /// <summary>
    /// Puts back the common raid energy handler and finishes at once.
    /// </summary>
    public sealed class CommandRestoreEnergyBurnGameMechanics : BaseCommand, ITutorialCommand
    {
        public CommandRestoreEnergyBurnGameMechanics(ICommandRecord cmd, ITutorialCommandLinks links)
            : base(cmd)
        {}

        void ITutorialCommand.Execute()
        {
            RaidController.Instance.EnergyHandler = new CommonRaidEnergyHandler();
            _isDone = true;
        }

        void ITutorialCommand.Undo()
        {
            // Undo creates a new tutorial handler rather than bringing back the handler that was
            // replaced.
            RaidController.Instance.EnergyHandler = new TutorialRaidEnergyHandler();
        }
    }
}
