/*
 * Waits for the player's character to die, then interrupts the raid, hides the victory/defeat
 * panel and finishes. The callback replaces CharacterManager.CharacterDied rather than adding to
 * it, so any previous handler is dropped while this step waits.
 */
namespace SollaRix.Client.Tutorial
{
    using Character;
    using Extensions;
    using Mechanics.Raid;
    using Services.Containers.Raid;
    using SollaRix.Client.UI;

    public sealed class CommandWaitForChampionDeath:BaseCommand, ITutorialCommand
    {
        private readonly CharacterManager _characterManager;
        private readonly RaidController _raidController;
        private bool _started;
        public  CommandWaitForChampionDeath(ICommandRecord cmd, ITutorialCommandLinks links):base(cmd)
        {
            _characterManager = links.CharacterManager;
            _raidController = links.RaidController;
        }

        void ITutorialCommand.Execute()
        {
            if (_started)
            {
                return;
            }

            _started = true;
            // Assignment, not +=, so this step's callback is the only death handler.
            _characterManager.CharacterDied = CallBackFunc;
        }

        private void CallBackFunc(TotalRaidContainer total)
        {
            // Resets the handler to a no-op so later deaths do not run this step again.
            _characterManager.CharacterDied = (con) => { };
            _raidController.InterruptRaid();
            GameUI.VictoryDefeatPanelController.Controls.Panel.gameObject.SetActive(false);
            _isDone = true;
        }
    }
}
