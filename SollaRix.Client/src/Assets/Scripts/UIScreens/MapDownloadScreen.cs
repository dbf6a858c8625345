/*
 * Moves from the city view to a raid map behind a cloud transition, for PvE maps, a random PvP
 * opponent, or a raid replay. Each Show method shows the clouds and, once CloudsShown fires,
 * subscribes a response handler and starts the request. The handler unsubscribes itself so
 * repeated requests do not stack handlers, then hides the clouds. On failure it returns to the
 * player's own map if that map is not already loaded; otherwise it opens the preview or replay
 * screen.
 */
using SollaRix.Client.CityBuilder;
using SollaRix.Client.Network;
using SollaRix.Client.Network.Scenarios;
using static SollaRix.Client.UI.GameUI;
using SollaRix.Services.Containers.Events.Raid;
using SollaRix.Services.Containers.Raid.Maps;
using SollaRix.Services.Enums.Network;
using UnityEngine;

namespace Assets.Scripts.UIScreens
{
    public sealed class MapDownloadScreen
    {
        /// <summary>
        /// Kept so the instance handler for the replay response can pass the raid info on to the
        /// replay screen.
        /// </summary>
        private EventRaidInfoContainer _raidInfo;

        public void ShowScreenPve(string mapName)
        {
            CloudsController.ShowClouds();

            // CloudsShown is assigned, not added to, so a later Show call replaces a callback that
            // has not yet fired.
            CloudsController.CloudsShown = () =>
            {
                PveMapsScenario.Instance.LoadMap(mapName);
                PveMapsScenario.Instance.PveMapLoadComplete += PveMapLoadComplete;
            };
        }

        private static void PveMapLoadComplete(PveRaidMapContainer mapContainer)
        {
            PveMapsScenario.Instance.PveMapLoadComplete -= PveMapLoadComplete;
            CloudsController.HideClouds(3);

            if (mapContainer == null)
            {
                Debug.LogError("mapContainer is null");

                if (!CityBuilderController.Instance.IsPlayerMap)
                {
                    CityBuilderController.Instance.LoadPlayerMap();
                }

                return;
            }
            
            MapPreviewScreen.OpenScreenPve(mapContainer);
            BattleMapScreen.CloseScreen();
        }

        public void ShowScreenPvp(bool replenishMissingResources = false)
        {
            CloudsController.ShowClouds();

            CloudsController.CloudsShown = () =>
            {
                NetworkLogic.Instance.OpponentElection.GetRandomOpponentFromRatingRangeResponse += GetRandomOpponentResponse;
                NetworkLogic.Instance.OpponentElection.GetRandomOpponentFromRatingRange(replenishMissingResources);
            };
        }

        private static void GetRandomOpponentResponse(PlayerRaidMapContainer container)
        {
            NetworkLogic.Instance.OpponentElection.GetRandomOpponentFromRatingRangeResponse -= GetRandomOpponentResponse;
            CloudsController.HideClouds(3);

            // A missing container, a missing opponent login, or a NoOpponent result all count as
            // no opponent found.
            if (container == null || container.PlayerLogin == null || container.OpResult == OperationResult.NoOpponent)
            {
                if (!CityBuilderController.Instance.IsPlayerMap)
                {
                    CityBuilderController.Instance.LoadPlayerMap();
                }
                return;
            }
            
            MapPreviewScreen.OpenScreenPvp(container);
            BattleMapScreen.CloseScreen();
        }

        public void ShowScreenReplay(EventRaidInfoContainer raidInfo)
        {
            _raidInfo = raidInfo;
            CloudsController.ShowClouds();

            CloudsController.CloudsShown = () =>
            {
                NetworkLogic.Instance.Raid.GetReplayDataResponse += OnGetReplayData;
                NetworkLogic.Instance.Raid.GetReplayData(raidInfo.RaidId);
            };
        }

        /// <summary>
        /// Not static, unlike the other handlers, because it reads _raidInfo. It hides the clouds
        /// only after the replay screen is shown.
        /// </summary>
        private void OnGetReplayData(ReplayRaidMapContainer replayRaidMapContainer)
        {
            NetworkLogic.Instance.Raid.GetReplayDataResponse -= OnGetReplayData;

            ReplayScreen.ShowScreen(replayRaidMapContainer, _raidInfo);
            CloudsController.HideClouds(3);
        }
    }
}
