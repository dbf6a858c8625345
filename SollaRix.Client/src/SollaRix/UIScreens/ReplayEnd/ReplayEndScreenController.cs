/*
 * Shows the outcome of a finished replay and offers to replay it or return to the player's own
 * city. Show totals looted gold and mana from the raid result, fills both player panels, the stars
 * and the champions. It keeps the three containers so Play Again can restart ReplayScreen with the
 * same map and raid info. Both buttons cover the transition with clouds and do their work in a
 * one-shot CloudsShown callback.
 */
using System.Collections.Generic;
using SollaRix.Client;
using SollaRix.Client.Camera;
using SollaRix.Client.CityBuilder;
using SollaRix.Client.UI;
using SollaRix.Services.Containers.Events.Raid;
using SollaRix.Services.Containers.Raid;
using SollaRix.Services.Containers.Raid.Maps;
using SollaRix.Services.Enums;
using UnityEngine;
using SollaRix.UIScreens.Replay;

namespace SollaRix.UIScreens.ReplayEnd
{
    public sealed class ReplayEndScreenController : MonoBehaviour
    {
        #region Serialized Fields

        [SerializeField]
        private ReplayEndScreenControls _controls;

        #endregion

        #region Private Fields

        private TotalRaidContainer _totalRaidContainer;
        private ReplayRaidMapContainer _replayRaidMapContainer;
        private EventRaidInfoContainer _eventRaidInfoContainer;

        #endregion

        #region Monobehaviour

        /// <summary>
        /// Buttons are subscribed once for the component's lifetime, unlike the replay screen,
        /// which subscribes on every show. Missing buttons are logged by ValidateReferences and
        /// skipped here.
        /// </summary>
        private void Awake()
        {
            _controls.ValidateReferences(this);
            if (_controls.ExitButton != null)
                _controls.ExitButton.Click += ExitButtonOnClick;

            if (_controls.PlayAgainButton != null)
                _controls.PlayAgainButton.Click += PlayAgainButtonOnClick;
        }

        #endregion

        #region Public Methods

        public void Show(ReplayRaidMapContainer replayRaidMapContainer, EventRaidInfoContainer eventRaidInfoContainer,
            TotalRaidContainer totalRaidContainer)
        {
            _totalRaidContainer = totalRaidContainer;
            _replayRaidMapContainer = replayRaidMapContainer;
            _eventRaidInfoContainer = eventRaidInfoContainer;

            var goldLooted = GetLootedResource(ResourceTypes.Gold, totalRaidContainer.LootedBuildings);
            var elixirLooted = GetLootedResource(ResourceTypes.Mana, totalRaidContainer.LootedBuildings);

            _controls.Attacker.Nickname = replayRaidMapContainer.Attacker.Login;
            _controls.Attacker.Gold = goldLooted;
            _controls.Attacker.Elixir = elixirLooted;
            _controls.Attacker.Rating = eventRaidInfoContainer.AttackerRatingDiff;

            _controls.Defender.Nickname = replayRaidMapContainer.Defender.Login;
            // The defender's remaining stock is the map's available amount minus the loot: 1000
            // available and 400 looted leaves 600.
            _controls.Defender.Gold = replayRaidMapContainer.AvailableGold - goldLooted;
            _controls.Defender.Elixir = replayRaidMapContainer.AvailableMana - elixirLooted;
            _controls.Defender.Rating = eventRaidInfoContainer.DefenderRatingDiff;

            _controls.Progress.ShowStars(_totalRaidContainer.StarsAmount);

            // The champion list comes from the map container's UsedChampions, through the same
            // lookup the replay screen uses.
            _controls.Champions.ShowChampions(ReplayScreenController.GetChampionTypes(replayRaidMapContainer.UsedChampions));

            _controls.Panel.SetActive(true);
        }

        public void Hide()
        {
            _controls.Panel.SetActive(false);
        }

        #endregion

        #region Event Handlers

        private void PlayAgainButtonOnClick(UIButtonController uiButtonController)
        {
            GameUI.CloudsController.ShowClouds();
            // Work waits until the clouds cover the screen. The callback clears itself so it runs
            // once, and a later button press installs its own.
            GameUI.CloudsController.CloudsShown = () =>
            {
                Hide();
                GameUI.ReplayScreen.ShowScreen(_replayRaidMapContainer, _eventRaidInfoContainer);
                GameUI.CloudsController.CloudsShown = null;
                GameUI.CloudsController.HideClouds(3);
            };
        }

        private void ExitButtonOnClick(UIButtonController uiButtonController)
        {
            GameUI.CloudsController.ShowClouds();
            GameUI.CloudsController.CloudsShown = () =>
            {
                Hide();
                // Reloads the player's map and moves the camera back to the city builder before
                // opening the castle screen.
                CityBuilderController.Instance.LoadPlayerMap();
                CameraController.Instance.RequestCityBuilderCamera();
                CameraController.Instance.CityBuilder.ShiftToCenter();
                GameUI.PlayerCastle.OpenScreen();
                GameUI.CloudsController.CloudsShown = null;
                GameUI.CloudsController.HideClouds(3);
            };
        }

        #endregion

        #region Helper Methods

        /// <summary>
        /// Sums Loot over the entries whose ResourceType matches, whatever the variable's name
        /// suggests: entries of Gold 100, Mana 50 and Gold 30 give 130 for Gold. An empty list
        /// gives 0.
        /// </summary>
        static int GetLootedResource(ResourceTypes resourceType, IList<RobberryContainer> robberryContainers)
        {
            int goldLooted = 0;
            for (int i = 0, count = robberryContainers.Count; i < count; i++)
            {
                var raidBuildingFlow = robberryContainers[i];
                if (raidBuildingFlow.ResourceType == resourceType)
                {
                    goldLooted = goldLooted + raidBuildingFlow.Loot;
                }
            }

            return goldLooted;
        }

        #endregion
    }
}
