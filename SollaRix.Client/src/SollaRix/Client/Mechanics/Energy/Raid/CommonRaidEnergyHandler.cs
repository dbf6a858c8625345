/*
 * Links a raid to the player's energy restore activity. Starting a raid flags the player as being
 * in a raid. Running out of energy interrupts the raid. Stopping copies the raid's remaining
 * energy onto the player and reports the difference to the network as spent.
 */
using SollaRix.Client.Mechanics.Raid;
using SollaRix.Client.Network;
using SollaRix.Client.Network.Scenarios;
using SollaRix.Services.Containers.Credentials;

namespace SollaRix.Client.Mechanics.Energy.Raid
{
    public sealed class CommonRaidEnergyHandler : IRaidEnergyHandler
    {
        void IRaidEnergyHandler.OnRunOutOfEnergy(RaidController raidController)
        {
            raidController.InterruptRaid();
        }

        void IRaidEnergyHandler.StartRaid(RaidController raidController)
        {
            PlayerEnergyRestoreActivity.Instance.IsInRaid = true;
        }

        void IRaidEnergyHandler.StopRaid(RaidController raidController)
        {
            PlayerContainer player = PlayerEnergyRestoreActivity.Instance.Player;
            // The player's energy is read before it is overwritten so the difference can be
            // computed: with 50 before and 32 left in the raid, 18 is reported as spent.
            float playerEnergy = player.Energy;

            player.Energy = raidController.Energy;
            PlayerEnergyRestoreActivity.Instance.Player = player;
            PlayerEnergyRestoreActivity.Instance.IsInRaid = false;

            NetworkLogic.Instance.Raid.SpentEnergy(playerEnergy - raidController.Energy);
        }
    }
}
