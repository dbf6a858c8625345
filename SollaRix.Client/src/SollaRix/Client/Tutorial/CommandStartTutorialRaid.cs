/*
 * Launches a scripted raid. It opens the raid screen in tutorial mode, swaps in the tutorial
 * energy handler and starts the raid with one champion built from the arguments. A GameLogic
 * coroutine then waits until CharacterManager has a character, labels the screen with the map name
 * and sets the character's health from IntArg1 between stopping and restarting invincibility. Undo
 * puts back a CommonRaidEnergyHandler.
 */
namespace SollaRix.Client.Tutorial
{
    using System.Collections;
    using Character;
    using Mechanics.Energy.Raid;
    using Mechanics.Raid;
    using Mechanics.Raid.Champions;
    using Network.Scenarios;
    using Services.Enums.Raid;
    using SollaRix.Client.UI;
    using UnityEngine;

    public sealed class CommandStartTutorialRaid : BaseCommand, ITutorialCommand
    {
        private readonly RaidController _raidController;
        private readonly RaidScreen _raidScreen;
        private readonly GameLogic _gameLogic;
        private bool _started;

        public CommandStartTutorialRaid(ICommandRecord cmd, ITutorialCommandLinks links) : base(cmd)
        {
            _raidController = links.RaidController;
            _raidScreen = links.RaidScreen;
            _gameLogic = links.GameLogic;
        }

        void ITutorialCommand.Execute()
        {
            // Later calls return at once, so the raid is started only once.
            if (_started)
            {
                return;
            }

            _started = true;

            // A single champion is used: its class comes from StringArg1, its type from
            // StringArg2, with a fixed catalog id and TavernId -1.
            var collection = new RaidChampionsCollection();

            collection.Add(new RaidChampionDescription
            {
                TavernId = -1,
                ChampionCatalogId = 12,
                Class = _args.StringArg1,
                Type = _args.StringArg2
            });
            _raidScreen.OpenScreenTutorial();
            _raidController.EnergyHandler = new Tutorial.Game.TutorialRaidEnergyHandler();
            // BoolArg1 picks a PvP raid instead of Tutorial. An IntArg2 of 0 becomes -1, so 3
            // passes 3 and 0 passes -1.
            _raidController.StartRaidTutorial(collection,
                _args.BoolArg1 ? RaidClass.Pvp : RaidClass.Tutorial, _args.IntArg2 == 0 ? -1 : _args.IntArg2);
            _raidScreen.PrepareScreen();
            // IntArg1 carries the health value that is applied once the character exists.
            _gameLogic.StartCoroutine(WaitForChampionsLoad(_args.IntArg1));
        }

        void ITutorialCommand.Undo()
        {
            _raidController.EnergyHandler = new CommonRaidEnergyHandler();
        }

        private IEnumerator WaitForChampionsLoad(int healthToset)
        {
            // Checks at each frame end until the character has been spawned, with no time limit.
            yield return new WaitForEndOfFrame();
            while (CharacterManager.Character == null)
            {
                yield return new WaitForEndOfFrame();
            }

            // Looks up the map by the raw IntArg2, including 0. The label is left unchanged when
            // no map is found.
            var m = PveMapsScenario.Instance.GetMapByIndex(_args.IntArg2);
            if (m != null)
            {
                GameUI.RaidScreen.Controls.NicknameLabel.text = m.MapName;
            }

            // Invincibility is stopped before the health values change and started again
            // afterwards.
            CharacterManager.Character.SpeedRegulator.StopInvincibility();
            CharacterManager.Character.UpdateHealth(-healthToset, null);
            CharacterManager.Character.Settings.MaxHealth = healthToset;
            CharacterManager.Character.MaxHealth = -healthToset;
            CharacterManager.Character.CurrHealth = -healthToset;
            CharacterManager.Character.SpeedRegulator.StartInvincibility();
            _isDone = true;
        }
    }
}
