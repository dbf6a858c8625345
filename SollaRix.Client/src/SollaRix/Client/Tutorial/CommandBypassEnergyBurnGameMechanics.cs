/*
 * Works on the RaidController singleton, so RaidController.Instance must be set when Execute or
 * Undo runs; this command is the inverse of CommandRestoreEnergyBurnGameMechanics.
 */
using SollaRix.Client.Mechanics.Energy.Raid;
using SollaRix.Client.Mechanics.Raid;
using SollaRix.Client.Tutorial.Game;

namespace SollaRix.Client.Tutorial
{
    /// <summary>
    /// Replaces the raid energy handler with the tutorial one and finishes at once.
    /// </summary>
    public sealed class CommandBypassEnergyBurnGameMechanics : BaseCommand, ITutorialCommand
    {
        public CommandBypassEnergyBurnGameMechanics(ICommandRecord cmd, ITutorialCommandLinks links)
            : base(cmd)
        {}

        void ITutorialCommand.Execute()
        {
            RaidController.Instance.EnergyHandler = new TutorialRaidEnergyHandler();
            _isDone = true;
        }

        void ITutorialCommand.Undo()
        {
            // Undo builds a new common handler rather than restoring the object that was replaced.
            RaidController.Instance.EnergyHandler = new CommonRaidEnergyHandler();
        }
    }
}
