/*
 * Holds the client-side state of one tavern, meaning the champion it prepares and that
 * preparation's timing, and passes preparation actions to the managers. StartChampionPreparation
 * fills the local fields from the catalog entry and hands a new PlayerChampionContainer to
 * TavernsManager. StopChampionPreparation and ReleaseChampion drop the champion from
 * PlayerIdentityScenario.PlayerChampions, reset ChampionId and notify the server through
 * NetworkLogic. Every action ends with ChampionsAvailabilityManager.UpdateTaverns.
 */
using System;

using SollaRix.Client.GameMap;
using SollaRix.Client.Network;
using SollaRix.Client.Network.Scenarios;
using SollaRix.Services.Containers.Champions;

using UnityEngine;


namespace SollaRix.Client.Mechanics.Buildings.Taverns
{
    public sealed class TavernAvatar
    {
        /// <summary>
        /// db id
        /// </summary>
        public int ClientId;

        /// <summary>
        /// catalog tavern building id
        /// </summary>
        public int CatalogId;

        /// <summary>
        /// -1 marks an empty tavern. IsFree tests &lt;= 0 and IsPreparingCharacter tests &gt;= 0,
        /// so an id of 0 counts as both, while -1 counts only as free.
        /// </summary>
        public int ChampionId = -1;

        public Guid PreparationGuid;

        public TimeSpan PreparationTimeElapsed = TimeSpan.Zero;

        /// <summary>
        /// With MaxValue, PreparationFinished stays false until a preparation sets a real remaining
        /// time.
        /// </summary>
        public TimeSpan PreparationTimeRemains = TimeSpan.MaxValue;

        public bool IsUpgrading { get { return !BuildingsManager.Instance.IsBuildFinished(ClientId); } }

        public bool IsBoosted { get { return BoostProcessScenario.Instance.IsBoosted(ClientId); } }
        
        public bool IsFree { get { return ChampionId <= 0; } }

        public bool IsPreparingCharacter { get { return ChampionId >= 0; } }

        public bool PreparationFinished { get { return PreparationTimeRemains <= TimeSpan.Zero; } }

        public PlayerChampionContainer GetChampionContainer ()
        {
          // The lookup uses the tavern's ClientId, not ChampionId.
          return PlayerIdentityScenario.Instance.GetPlayerChampion(ClientId);
        }

        public ChampionsCatalogEntryContainer GetChampionsCatalogEntryContainer ()
        {
            var cont = GetChampionContainer();

            // Returns null when the tavern has no champion container, which Stop and Release use
            // as their guard.
            return cont != null
                           ? ReferenceDataScenario.Instance.GetChampionsCatalogEntry(cont.CatalogId)
                           : null;
        }

        public PlayerChampionBuildingContainer[] GetAvailableChampions ()
        {
            return TavernsManager.Instance.GetAvailableChampions(ClientId);
        }

        public void StartChampionPreparation(int championId, bool replenishResources = false, bool instant = false)
        {
            // The catalog entry's PreparationTime sets both the local remaining time and the
            // container sent to TavernsManager.
            var c = ReferenceDataScenario.Instance.GetChampionsCatalogEntry(championId);
            ChampionId = championId;
            PreparationTimeElapsed = TimeSpan.Zero;
            PreparationTimeRemains = c.PreparationTime;
            // A new GUID per start becomes the TransactionId, and StopChampionPreparation later
            // cancels by this same value.
            PreparationGuid = Guid.NewGuid();

            // PreparationTavern gets the tavern's ClientId, and TowerBuildingId gets its
            // CatalogId.
            var player = new PlayerChampionContainer
            {
                CatalogId = championId,
                PreparationTavern = ClientId,
                TowerBuildingId = CatalogId,
                TransactionId = PreparationGuid,
                TopUpMissingResources = replenishResources,
                InstantlyReady = instant,
                PreparationTimeElapsed = TimeSpan.Zero,
                PreparationTimeRemains = c.PreparationTime
            };
            TavernsManager.Instance.StartChampionPreparation(player);
            ChampionsAvailabilityManager.Instance.UpdateTaverns();
        }

        public void InstantFinishChampionPreparation()
        {
            TavernsManager.Instance.InstantFinishChampionPreparation(this);
            ChampionsAvailabilityManager.Instance.UpdateTaverns();
        }

        public void StopChampionPreparation()
        {

            var champion = GetChampionsCatalogEntryContainer();

            if (champion == null)
            {
                Debug.LogError("Catalog item not found");
                return;
            }

            var champ = GetChampionContainer();
            // The champion is removed locally before the server call, then UpdateChampions and
            // UpdateTaverns refresh dependent state.
            PlayerIdentityScenario.Instance.PlayerChampions.Remove(champ);
            ChampionId = -1;
            // Only elapsed time is reset, to MinValue. PreparationTimeRemains keeps its last
            // value.
            PreparationTimeElapsed = TimeSpan.MinValue;

            NetworkLogic.Instance.Champions.CancelChampionPreparation(PreparationGuid);
            PlayerIdentityScenario.Instance.UpdateChampions();
            ChampionsAvailabilityManager.Instance.UpdateTaverns();
        }

        public void ReleaseChampion ()
        {
            var champion = GetChampionsCatalogEntryContainer();

            if (champion == null)
            {
                Debug.LogError(String.Format("Not found champions catalog entry for " + ChampionId));
                return;
            }

            var champ = GetChampionContainer();
            PlayerIdentityScenario.Instance.PlayerChampions.Remove(champ);
            ChampionId = -1;
            PreparationTimeElapsed = TimeSpan.MinValue;

            // The tavern is identified by ClientId and the champion by the catalog entry's Id, not
            // by the preparation GUID.
            NetworkLogic.Instance.Champions.ReleaseChampion(ClientId, champion.Id);
            PlayerIdentityScenario.Instance.UpdateChampions();
            ChampionsAvailabilityManager.Instance.UpdateTaverns();
        }
    }
}
