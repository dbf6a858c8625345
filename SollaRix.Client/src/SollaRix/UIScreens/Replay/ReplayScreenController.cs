/*
 * Drives the replay HUD while RaidController plays back a recorded raid. ShowScreen fills the
 * raider and defender panels, subscribes to button, CharacterManager and RaidController events,
 * starts a RelayActivity that runs UpdateUi, and only then starts the replay. HideScreen removes
 * each of those subscriptions and stops the activity. When the raid completes, this screen hides
 * itself and hands the stored map and raid info to the replay end screen.
 */
using System;
using SollaRix.Client;
using SollaRix.Client.Character;
using SollaRix.Client.Extensions;
using SollaRix.Client.Mechanics.Raid;
using SollaRix.Client.Network.Scenarios;
using SollaRix.Client.UI;
using SollaRix.Services.Containers.Raid;
using SollaRix.Services.Containers.Raid.Maps;
using UnityEngine;

namespace SollaRix.UIScreens.Replay
{
    public sealed class ReplayScreenController : MonoBehaviour
    {
        #region Serialized Fields

        public ReplayScreenControls Controls;

        #endregion

        #region Private Fields

        /// <summary>
        /// Kept so resource updates can subtract collected amounts from the map's totals, and so
        /// the end screen gets the same map.
        /// </summary>
        private ReplayRaidMapContainer _mapContainer;
        /// <summary>
        /// Position in Controls.ReplaySpeedTimescales; ShowScreen resets it to 0 to match the "1x"
        /// label.
        /// </summary>
        private int _timeScaleIndex;
        private IGameLogicActivity _activity;
        private Services.Containers.Events.Raid.EventRaidInfoContainer _raidInfo;
        private string[] _championTypes;
        /// <summary>
        /// Index in _championTypes of the champion last reported by ChampionChanged; health and
        /// ultimate updates go to this item.
        /// </summary>
        private int _championIndex;

        #endregion

        #region Public Methods

        /// <summary>
        /// Each call adds handlers and creates a new activity, so HideScreen must run before the
        /// next call or every event is handled twice.
        /// </summary>
        public void ShowScreen(ReplayRaidMapContainer mapContainer, Services.Containers.Events.Raid.EventRaidInfoContainer raidInfo)
        {
            GameLogic.Instance.GameScreen = Services.Screen.Replay;
            _mapContainer = mapContainer;
            _raidInfo = raidInfo;
            _timeScaleIndex = 0;

            MusicManager.PlayRaidMusic();
            _championTypes = GetChampionTypes(raidInfo.UsedChampions);

            // The raider starts with nothing collected and the defender with the map's full gold
            // and mana; OnResourceCollected moves amounts across as loot comes in.
            Controls.Panel.SetActive(true);
            Controls.Attacker.Nickname = mapContainer.Attacker.Login;
            Controls.Attacker.Gold = 0;
            Controls.Attacker.Elixir = 0;
            Controls.Attacker.ShowStars(0);

            Controls.Defender.Nickname = mapContainer.Defender.Login;
            Controls.Defender.Gold = mapContainer.AvailableGold;
            Controls.Defender.Elixir = mapContainer.AvailableMana;

            Controls.ExitButton.Click += ExitButtonOnClick;
            Controls.SpeedButton.Click += SpeedButtonOnClick;
            Controls.SpeedButton.Text = "1x";

            Controls.Champions.ShowChampions(_championTypes);
            Controls.Champions.SelectChampion(0);

            CharacterManager.Instance.HealthUpdate += OnHealthUpdate;
            CharacterManager.Instance.OnUltStart += OnOnUltStart;

            _activity = new RelayActivity { Update = UpdateUi };
            _activity.StartExecution();

            var raidController = RaidController.Instance;
            raidController.RaidComplete += OnRaidComplete;
            raidController.ResourceCollected += OnResourceCollected;
            raidController.StarsAmountChanged += OnStarsAmountChanged;
            raidController.ChampionChanged += OnChampionChanged;

            // Started after every handler is attached, so events raised by the replay reach this
            // screen.
            raidController.StartReplay(mapContainer, raidInfo);
        }

        private void OnOnUltStart()
        {
            var controls = Controls.Champions.Items[_championIndex];

            controls.ShowCooldown(CharacterManager.Instance.GetUltimateTotalCooldownTime);
        }

        /// <summary>
        /// Both controls are optional. The label shows how long the remaining energy lasts: 30
        /// energy burning at 2 per second gives 15 seconds, formatted by ToTimeStringFromSeconds. A
        /// burn speed of zero or less shows "never" and avoids dividing by zero.
        /// </summary>
        private void UpdateUi()
        {
            var raidController = RaidController.Instance;

            if (Controls.EnergyBar != null)
                Controls.EnergyBar.value = raidController.Energy/raidController.MaxEnergy;

            if (Controls.EnergyLabel != null)
            {
                var runTime = raidController.EnergyBurnSpeed > 0
                    ? (raidController.Energy/raidController.EnergyBurnSpeed).ToTimeStringFromSeconds()
                    : "never";

                Controls.EnergyLabel.text = runTime;
            }
        }

        /// <summary>
        /// Removes exactly the handlers ShowScreen added, so a later ShowScreen, such as one from
        /// the end screen's play-again button, starts with single subscriptions.
        /// </summary>
        public void HideScreen()
        {
            Controls.Panel.SetActive(false);

            Controls.ExitButton.Click -= ExitButtonOnClick;
            Controls.SpeedButton.Click -= SpeedButtonOnClick;

            var raidController = RaidController.Instance;
            raidController.RaidComplete -= OnRaidComplete;
            raidController.ResourceCollected -= OnResourceCollected;
            raidController.StarsAmountChanged -= OnStarsAmountChanged;
            raidController.ChampionChanged -= OnChampionChanged;

            CharacterManager.Instance.HealthUpdate -= OnHealthUpdate;
            CharacterManager.Instance.OnUltStart -= OnOnUltStart;

            _activity.StopExecution();
        }

        #endregion

        #region Monobehaviour

        private void Awake()
        {
            Controls.ValidateReferences(this);
        }

        #endregion

        #region Raid

        private void OnHealthUpdate(float health)
        {
            var pair = Controls.Champions.Items[_championIndex];

            pair.Health = health;
        }

        private void OnStarsAmountChanged(int starsAmount)
        {
            Controls.Attacker.ShowStars(starsAmount);
        }

        private void OnChampionChanged(SollaRix.Client.Mechanics.Raid.Champions.RaidChampionDescription championDescription)
        {
            _championIndex = Array.IndexOf(_championTypes, championDescription.Type);
            Controls.Champions.SelectChampion(_championIndex);

            RaidController.Instance.UseSelectedChampion(false);
        }

        /// <summary>
        /// The event's arguments are ignored and the controller's running totals are reread. With
        /// 1000 gold available and 250 collected, the raider shows 250 and the defender 750.
        /// </summary>
        private void OnResourceCollected(Services.Enums.ResourceTypes resourceTypes, int amount)
        {
            var raidController = RaidController.Instance;

            Controls.Attacker.Gold = raidController.GoldCollected;
            Controls.Attacker.Elixir = raidController.ManaCollected;

            Controls.Defender.Gold = _mapContainer.AvailableGold - raidController.GoldCollected;
            Controls.Defender.Elixir = _mapContainer.AvailableMana - raidController.ManaCollected;
        }

        #endregion

        #region Event Handlers

        private void OnRaidComplete(TotalRaidContainer totalRaidContainer)
        {
            HideScreen();
            GameUI.ReplayEndScreen.Show(_mapContainer, _raidInfo, totalRaidContainer);
        }

        /// <summary>
        /// Cycles through the configured scales and wraps: with three entries the index goes 0, 1,
        /// 2, 0. Time.timeScale is global, so the whole game runs at the chosen speed.
        /// </summary>
        private void SpeedButtonOnClick(UIButtonController uiButtonController)
        {
            _timeScaleIndex++;
            if (_timeScaleIndex >= Controls.ReplaySpeedTimescales.Length)
                _timeScaleIndex = 0;

            Time.timeScale = Controls.ReplaySpeedTimescales[_timeScaleIndex];
            uiButtonController.Text = Time.timeScale + "x";
        }

        /// <summary>
        /// Only asks the raid controller to stop; hiding happens in OnRaidComplete, not here.
        /// </summary>
        private void ExitButtonOnClick(UIButtonController uiButtonController)
        {
            RaidController.Instance.InterruptRaid();
        }

        #region Replay

        /// <summary>
        /// Static so the end screen can reuse it. An identifier with no catalog entry leaves null
        /// at its position, so the output keeps the input's length and order.
        /// </summary>
        public static string[] GetChampionTypes(int[] championIdentifiers)
        {
            var length = championIdentifiers.Length;
            var championTypes = new string[length];

            for (int i = 0, count = length; i < count; i++)
            {
                var replayChampion = championIdentifiers[i];

                var champion = ReferenceDataScenario.Instance.GetChampionsCatalogEntry(replayChampion);

                if (champion != null)
                    championTypes[i] = champion.Type;
            }

            return championTypes;
        }

        #endregion

        #endregion
    }
}
