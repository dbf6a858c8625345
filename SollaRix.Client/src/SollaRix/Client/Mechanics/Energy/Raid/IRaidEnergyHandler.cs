using SollaRix.Client.Mechanics.Raid;

namespace SollaRix.Client.Mechanics.Energy.Raid
{
    /// <summary>
    /// Decides what the raid's energy means for the player: when the raid starts, when energy runs
    /// out and when the raid stops.
    /// </summary>
    public interface IRaidEnergyHandler
    {
        void OnRunOutOfEnergy(RaidController raidController);
        void StartRaid(RaidController raidController);
        void StopRaid(RaidController raidController);
    }
}
