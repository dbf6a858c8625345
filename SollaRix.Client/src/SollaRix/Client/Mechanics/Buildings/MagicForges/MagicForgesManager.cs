/*
 * Keeps the player's magic forges as MagicForgeAvatar objects and runs champion upgrades in them.
 * The list is built from finished and in-progress building data whenever buildings data updates,
 * and champion updates from the player identity are matched to forges by the preparation tavern
 * id. Each frame, Update advances the forges that are upgrading, copies their timers into the
 * champion container and finishes any forge whose time has run out. Start, instant-finish and
 * cancel requests send a network call and then refresh champion lists, availability and listeners.
 * Handlers are subscribed in Start and removed in Stop.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SollaRix.Client.CityBuilder;
using SollaRix.Client.CityBuilder.TilesRandomizer;
using SollaRix.Client.Extensions;
using SollaRix.Client.GameMap;
using SollaRix.Client.Mechanics.Buildings.Taverns;
using SollaRix.Client.Network;
using SollaRix.Client.Network.Scenarios;
using SollaRix.Services.Containers.Champions;
using SollaRix.Services.Containers.TowerBuildings.Catalog;
using UnityEngine;

namespace SollaRix.Client.Mechanics.Buildings.MagicForges
{
    public sealed class MagicForgesManager : IGameLogicActivity
    {
        private MagicForgesManager()
        {
        }

        /// <summary>
        /// Created eagerly, but Stop sets this to null, so the Instance getter builds a fresh
        /// manager with an empty forge list on the next access.
        /// </summary>
        private static MagicForgesManager _instance = new MagicForgesManager();

        public static MagicForgesManager Instance
        {
            get { return _instance ?? (_instance = new MagicForgesManager()); }
        }

        /// <summary>
        /// Raised after the forge list or any forge's champion state changes. Stop clears all
        /// subscribers.
        /// </summary>
        public event Action MagicForgesListUpdated;

        /// <summary>
        /// Returns the live list rather than a copy, so it reflects avatars added later by
        /// OnLoadDataComplete.
        /// </summary>
        public IEnumerable<MagicForgeAvatar> MagicForges
        {
            get { return _magicForges; }
        }

        void IGameLogicActivity.Start()
        {
            BuildingsManager.Instance.DataUpdated += OnLoadDataComplete;
            PlayerIdentityScenario.Instance.PlayerChampionsUpdate += OnPlayerChampionsUpdate;
            NetworkLogic.Instance.Champions.CancelChampionPreparationResponse += OnCancelChampionUpgrade;
            BuildingProcessScenario.Instance.BuildingFinished += OnBuildingFinished;
        }

        void IGameLogicActivity.Update()
        {
            // Unscaled time keeps upgrade timers running even when Time.timeScale is lowered or
            // set to zero.
            var elapsed = TimeSpan.FromSeconds(Time.unscaledDeltaTime);
            // Lets the champion and availability refresh run once per frame, however many forges
            // finish in that frame.
            bool gotAnyFinished = false;
            foreach (var magicForge in _magicForges)
            {
                if (magicForge.IsUpgradingCharacter)
                {
                    magicForge.Tick(elapsed);
                    // Mirrors the forge timers into the player's champion container, so anything
                    // that reads the container sees the current progress.
                    PlayerChampionContainer championContainer = magicForge.GetChampionContainer();
                    if (championContainer != null)
                    {
                        championContainer.PreparationTimeElapsed = magicForge.UpgradeTimeElapsed;
                        championContainer.PreparationTimeRemains = magicForge.UpgradeTimeRemains;
                    }
                    // Uses <= because a frame can overshoot: with 0.2 s remaining, a 0.5 s tick
                    // leaves -0.3 s, and that still finishes the upgrade.
                    if (magicForge.UpgradeTimeRemains <= TimeSpan.Zero)
                    {
                        FinishChampionUpgrade(magicForge);
                        gotAnyFinished = true;
                    }
                }
            }
            if (gotAnyFinished)
            {
                PlayerIdentityScenario.Instance.UpdateChampions();
                ChampionsAvailabilityManager.Instance.UpdateMagicForges();
            }
        }

        void IGameLogicActivity.Stop()
        {
            // Nulling the singleton makes the next Instance access start from scratch, not reuse
            // this manager's forges.
            _instance = null;
            MagicForgesListUpdated = null;
            NetworkLogic.Instance.Champions.CancelChampionPreparationResponse -= OnCancelChampionUpgrade;
            BuildingsManager.Instance.DataUpdated -= OnLoadDataComplete;
            PlayerIdentityScenario.Instance.PlayerChampionsUpdate -= OnPlayerChampionsUpdate;
            BuildingProcessScenario.Instance.BuildingFinished -= OnBuildingFinished;
        }

        private readonly List<MagicForgeAvatar> _magicForges = new List<MagicForgeAvatar>();

        /// <summary>
        /// Does a linear search and returns the first forge with that client id, or null if none
        /// has it.
        /// </summary>
        public MagicForgeAvatar GetAvatar(int clientId)
        {
            for (int i = 0, count = _magicForges.Count; i < count; i++)
            {
                var magicForge = _magicForges[i];
                if (magicForge.ClientId == clientId)
                    return magicForge;
            }
            return null;
        }

        public void StartChampionUpdate(PlayerChampionContainer container)
        {
            // The container is added locally before the refresh calls below, so they already
            // include the new champion.
            PlayerIdentityScenario.Instance.PlayerChampions.Add(container);
            NetworkLogic.Instance.Champions.StartChampionUpgrade(container);
            ChampionsAvailabilityManager.Instance.UpdateMagicForges();
            ChampionsAvailabilityManager.Instance.UpdateTaverns();
            PlayerIdentityScenario.Instance.UpdateChampions();
            PlayerIdentityScenario.Instance.UpdateChampionsForBuildings();
            MagicForgesListUpdated.SafeInvoke();
        }

        public void FinishChampionUpgradeInstantly(MagicForgeAvatar magicForge)
        {
            // Read before any state changes, because FinishChampionUpgrade below clears the
            // forge's champion.
            var oldCatalogEntry = magicForge.GetChampionCatalogEntryContainer();
            var container = magicForge.GetChampionContainer();
            container.InstantlyReady = true;
            container.PreparationTimeRemains = TimeSpan.Zero;
            // Elapsed time is set to the entry's full upgrade time. If no catalog entry exists, it
            // falls back to TimeSpan.MaxValue.
            container.PreparationTimeElapsed = oldCatalogEntry != null
                ? oldCatalogEntry.UpgradeTime
                : TimeSpan.MaxValue;
            NetworkLogic.Instance.Champions.InstantFinishChampionUpgrade(container);
            // Finishes locally right away, without waiting for a server response.
            FinishChampionUpgrade(magicForge);
            ChampionsAvailabilityManager.Instance.UpdateMagicForges();
            ChampionsAvailabilityManager.Instance.UpdateTaverns();
            PlayerIdentityScenario.Instance.UpdateChampions();
            PlayerIdentityScenario.Instance.UpdateChampionsForBuildings();
            MagicForgesListUpdated.SafeInvoke();
        }

        public void CancelChampionUpgrade(MagicForgeAvatar magicForge)
        {
            var container = magicForge.GetChampionContainer();
            // Captured before ChampionId is cleared on the following lines, and passed to
            // ResetTime.
            var oldCatalogEntry = magicForge.GetChampionCatalogEntryContainer();
            // The server is identified by the transaction id. An error response arrives later in
            // OnCancelChampionUpgrade.
            NetworkLogic.Instance.Champions.CancelChampionUpgrade(container.TransactionId);
            // -1 is the value these methods store for a forge with no champion.
            magicForge.ChampionId = -1;
            magicForge.ResetTime(oldCatalogEntry);
            PlayerIdentityScenario.Instance.PlayerChampions.Remove(container);
            ChampionsAvailabilityManager.Instance.UpdateMagicForges();
            ChampionsAvailabilityManager.Instance.UpdateTaverns();
            PlayerIdentityScenario.Instance.UpdateChampions();
            PlayerIdentityScenario.Instance.UpdateChampionsForBuildings();
            MagicForgesListUpdated.SafeInvoke();
        }

        /// <summary>
        /// When a forge building finishes a level-up, champions recorded against the previous
        /// level's tower building id are moved to the new level's id.
        /// </summary>
        private void OnBuildingFinished(TileComponent tileComponent)
        {
            if (tileComponent == null)
                return;
            var magicForge = GetAvatar(tileComponent.Id);
            if (magicForge == null)
                return;
            TbCatalogItemContainer tbItem = ReferenceDataScenario.Instance.GetCatalogItem(tileComponent.CatalogId);
            if (tbItem == null)
            {
                Debug.LogError(string.Format("CatalogItem not found for {0}", tileComponent.CatalogId), tileComponent);
                return;
            }
            // A level 1 building has no previous level, so there is no champion to move.
            if (tbItem.Level == 1)
                return;
            TbCatalogItemContainer prevTbItem = tbItem.GetPrevLevel();
            if (prevTbItem == null)
            {
                Debug.LogError(string.Format("PrevLevel CatalogItem not found for {0}", tileComponent.CatalogId), tileComponent);
                return;
            }
            // Only a property of each container changes, not the list being filtered, so iterating
            // the lazy Where is fine.
            var playerChampionContainers = PlayerIdentityScenario.Instance.PlayerChampions
                .Where(c => c.TowerBuildingId == prevTbItem.TowerBuildingId);
            foreach (var playerChampionContainer in playerChampionContainers)
            {
                playerChampionContainer.TowerBuildingId = tbItem.TowerBuildingId;
            }
        }

        private void FinishChampionUpgrade(MagicForgeAvatar magicForge)
        {
            // Takes the entry one level below the champion's entry. If there is none, only
            // ChampionId is cleared and no timer reset or tavern notification happens.
            var championCatalogEntry = magicForge.GetChampionCatalogEntryContainer().GetPreviousLevel();
            if (championCatalogEntry != null)
            {
                magicForge.ResetTime(championCatalogEntry);
                var taverns = TavernsManager.Instance.Taverns;
                // Only the first tavern whose champion entry matches is told the upgrade finished.
                var taverm = taverns.FirstOrDefault(t => t.GetChampionsCatalogEntryContainer() == championCatalogEntry);
                if (taverm != null)
                    TavernsManager.Instance.CharacterUpgradeFinished(taverm);
            }
            magicForge.ChampionId = -1;
        }

        /// <summary>
        /// Merges finished and in-progress buildings into the forge list. An existing avatar with
        /// the same client id keeps its state and only gets a new CatalogId. Unknown ids are
        /// appended. Avatars are never removed here.
        /// </summary>
        private void OnLoadDataComplete()
        {
            var buildedList = BuildingProcessScenario.Instance.Finished;
            for (int i = 0, count = buildedList.Count; i < count; i++)
            {
                var builTBInfo = buildedList[i];
                // Finished entries are typed by their server tower building id, which also becomes
                // the avatar's CatalogId.
                var clientType = ReferenceDataScenario.Instance.GetClientType(builTBInfo.TowerBuildingServerId);
                bool magicForge = TileNameParser.IsMagicForge(clientType);
                if (!magicForge)
                    continue;
                MagicForgeAvatar avatar = null;
                // Linear match on client id. Duplicate ids across both lists update the same
                // avatar, so no second one is created.
                foreach (var heroAvatar in _magicForges)
                {
                    if (heroAvatar.ClientId == builTBInfo.TowerBuildingClientId)
                    {
                        avatar = heroAvatar;
                        break;
                    }
                }
                if (avatar != null)
                    avatar.CatalogId = builTBInfo.TowerBuildingServerId;
                else
                {
                    avatar = new MagicForgeAvatar { 
                        ClientId = builTBInfo.TowerBuildingClientId,
                        CatalogId = builTBInfo.TowerBuildingServerId
                    };
                    _magicForges.Add(avatar);
                }
            }

            // Runs after the finished list, so for a client id in both lists the in-progress id
            // wins. For example, forge 7 finished with catalog A and upgrading to B ends with
            // CatalogId B.
            var progressList = BuildingProcessScenario.Instance.Progress;
            for (int i = 0, count = progressList.Count; i < count; i++)
            {
                var builTBInfo = progressList[i];
                var clientType = ReferenceDataScenario.Instance.GetClientType(builTBInfo.TowerBuildingId);
                bool magicForge = TileNameParser.IsMagicForge(clientType);
                if (!magicForge)
                    continue;
                MagicForgeAvatar avatar = null;
                foreach (var heroAvatar in _magicForges)
                {
                    if (heroAvatar.ClientId == builTBInfo.ClientId)
                    {
                        avatar = heroAvatar;
                        break;
                    }
                }
                if (avatar != null)
                    avatar.CatalogId = builTBInfo.TowerBuildingId;
                else
                {
                    avatar = new MagicForgeAvatar { 
                        ClientId = builTBInfo.ClientId,
                        CatalogId = builTBInfo.TowerBuildingId
                    };
                    _magicForges.Add(avatar);
                }
            }
            // Availability is refreshed after both lists are merged, then listeners are notified.
            ChampionsAvailabilityManager.Instance.UpdateMagicForges();
            MagicForgesListUpdated.SafeInvoke();
        }

        private void OnPlayerChampionsUpdate(List<PlayerChampionContainer> playerChampionContainers)
        {
            // PreparationTavern holds the client id of the building preparing the champion. A
            // negative value means no preparation, and ids that match no forge are skipped, since
            // they may belong to taverns.
            foreach (var container in playerChampionContainers)
            {
                if (container.PreparationTavern < 0)
                    continue;
                var magicForge = GetAvatar(container.PreparationTavern);
                if (magicForge == null)
                    continue;
                magicForge.UpdateState(container);
            }
            // - уведомить все MagicForges
            MagicForgesListUpdated.SafeInvoke();
            // - обновить список доступных улучшений (ChampionsAvailabilityManager)
            ChampionsAvailabilityManager.Instance.UpdateMagicForges();
        }

        private void OnCancelChampionUpgrade(PlayerChampionContainer playerChampionContainer)
        {
            // Only an error is handled. Restarting player identity resyncs with the server
            // after the local cancel already removed the champion.
            if (playerChampionContainer.OpResult == Services.Enums.Network.OperationResult.Error)
            {
                Debug.LogError("Cancell champion preparation response error");
                PlayerIdentityScenario.Instance.Restart();
            }
        }
    }
}
