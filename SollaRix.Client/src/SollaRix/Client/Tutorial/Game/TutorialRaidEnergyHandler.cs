using SollaRix.Client.Mechanics.Energy.Raid;
using SollaRix.Client.Mechanics.Raid;

namespace SollaRix.Client.Tutorial.Game
{
    /// <summary>
    /// Energy handling of the tutorial's scripted raid: running out of energy does not end it, and
    /// the player's energy is neither marked as in a raid, nor changed, nor reported as spent.
    /// </summary>
    public sealed class TutorialRaidEnergyHandler : IRaidEnergyHandler
    {
        void IRaidEnergyHandler.OnRunOutOfEnergy(RaidController raidController)
        {
        }

        void IRaidEnergyHandler.StartRaid(RaidController raidController)
        {
        }

        void IRaidEnergyHandler.StopRaid(RaidController raidController)
        {
        }
    }
}
