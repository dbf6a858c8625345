/*
 * Holds the client-side state of one magic forge: which champion it is upgrading (ChampionId, -1
 * when free), a transaction id and an upgrade timer. StartChampionUpgrade sets this state locally,
 * charges gold and hands a request container to MagicForgesManager. Tick then counts the timer
 * down and copies it onto the player's champion record. At zero, Tick frees the forge and asks
 * ChampionsAvailabilityManager to rebuild its offer list. UpdateState and ResetTime let server
 * data or a reset overwrite the timer.
 */
using System;
using SollaRix.Client.Network.Scenarios;
using SollaRix.Services.Containers.Champions;

namespace SollaRix.Client.Mechanics.Buildings.MagicForges
{
	public sealed class MagicForgeAvatar
	{
		public int ClientId;
		public int CatalogId;

		/// <summary>
		/// -1 marks a free forge; IsFree and IsUpgradingCharacter both test the sign.
		/// </summary>
		public int ChampionId = -1;
		public Guid TransactionGuid;

		#region Local Properties

		public bool IsUpgradingCharacter
		{
			// True only while a champion is assigned and time is left; a forge whose timer hit
			// zero but still holds a ChampionId reads as not upgrading.
			get { return ChampionId >= 0 && UpgradeTimeRemains > TimeSpan.Zero; }
		}

		public bool IsFree
		{
			get { return ChampionId < 0; }
		}

		public bool IsCharacterUpgradeFinished
		{
			// Checks the timer alone, so a free forge reset through ResetTime also reads as
			// finished.
			get { return UpgradeTimeRemains <= TimeSpan.Zero; }
		}

		public TimeSpan UpgradeTimeElapsed { get; private set; }
		public TimeSpan UpgradeTimeRemains { get; private set; }

		#endregion

		#region Semi-Public Methods

		public PlayerChampionContainer GetChampionContainer()
		{
			return PlayerIdentityScenario.Instance.GetPlayerChampion(ChampionId, ClientId);
		}

		public ChampionsCatalogEntryContainer GetChampionCatalogEntryContainer()
		{
			PlayerChampionContainer playerChampionContainer = GetChampionContainer();

			return playerChampionContainer == null ? null : ReferenceDataScenario.Instance.GetChampionsCatalogEntry(playerChampionContainer.CatalogId);
		}

		public PlayerChampionBuildingContainer[] GetAvailableChampions()
		{
			// Works on a copy of the shared list and keeps only this forge's entries, matched by
			// ClientId.
			PlayerChampionBuildingContainer[] containers = PlayerIdentityScenario.Instance.PlayerChampionBuildings.ToArray();
			System.Collections.Generic.List<PlayerChampionBuildingContainer> championBuildings = new System.Collections.Generic.List<PlayerChampionBuildingContainer>();

			foreach (PlayerChampionBuildingContainer container in containers)
				if (container.PlayerTbClientId == ClientId)
					championBuildings.Add(container);

			return championBuildings.ToArray();
		}

		#endregion

		#region Local Methods

		public void StartChampionUpgrade(int championCatalogId, bool replenishResources = false, bool instant = false)
		{
			ChampionsCatalogEntryContainer entry = ReferenceDataScenario.Instance.GetChampionsCatalogEntry(championCatalogId);

			TransactionGuid = Guid.NewGuid();

			// local logic
			if (instant)
			{
				ChampionId = -1;
				UpgradeTimeElapsed = entry.UpgradeTime;
				UpgradeTimeRemains = TimeSpan.Zero;
			}
			else
			{
				ChampionId = championCatalogId;
				UpgradeTimeElapsed = TimeSpan.Zero;
				UpgradeTimeRemains = entry.UpgradeTime;
			}

			// server logic
			PlayerChampionContainer container = new PlayerChampionContainer
			{
				Id = championCatalogId,
				CatalogId = championCatalogId,
				PreparationTavern = ClientId,
				TowerBuildingId = CatalogId,
				TransactionId = TransactionGuid,
				TopUpMissingResources = replenishResources,
				InstantlyReady = instant,
				PreparationTimeElapsed = UpgradeTimeElapsed,
				PreparationTimeRemains = UpgradeTimeRemains
			};

			// Gold is charged locally before the server answers; an Error response later triggers
			// a full reload in ChampionsAvailabilityManager. The int cast drops any fraction of
			// the price.
			BuildingProcessScenario.Instance.DiscardResources(Services.Enums.ResourceTypes.Gold, (int) entry.UpgradePrice);

			if(CityBuilder.CityBuilderController.Instance.IsPlayerMap)
				GameMap.BuildingsManager.Instance.UpdateData(
					BuildingProcessScenario.Instance.Finished,
					BuildingProcessScenario.Instance.Progress,
					BuildingProcessScenario.Instance.Damaged,
					PlayerIdentityScenario.Instance.ChampionGraves);

			MagicForgesManager.Instance.StartChampionUpdate(container);
		}

		public void FinishChampionUpgradeInstantly()
		{
			MagicForgesManager.Instance.FinishChampionUpgradeInstantly(this);
		}

		public void CancelChampionUpgrade()
		{
			// With no champion record found, nothing is refunded, but the cancel is still sent to
			// MagicForgesManager.
			ChampionsCatalogEntryContainer entry = GetChampionCatalogEntryContainer();

			//local
			if(entry != null)
			{
				// Refunds half the price, truncated: an UpgradePrice of 75 returns 37 gold.
				BuildingProcessScenario.Instance.DispenceResources(Services.Enums.ResourceTypes.Gold, (int) (entry.UpgradePrice/2.0f));

				if(CityBuilder.CityBuilderController.Instance.IsPlayerMap)
					GameMap.BuildingsManager.Instance.UpdateData(
						BuildingProcessScenario.Instance.Finished,
						BuildingProcessScenario.Instance.Progress,
						BuildingProcessScenario.Instance.Damaged,
						PlayerIdentityScenario.Instance.ChampionGraves);
			}

			MagicForgesManager.Instance.CancelChampionUpgrade(this);
		}

		internal void Tick(TimeSpan deltaTime)
		{
			// Both values move by the same delta, so their sum stays at the starting total.
			UpgradeTimeElapsed += deltaTime;
			UpgradeTimeRemains -= deltaTime;

			PlayerChampionContainer playerChampionContainer = GetChampionContainer();

			if (playerChampionContainer != null)
			{
				playerChampionContainer.PreparationTimeElapsed = UpgradeTimeElapsed;
				playerChampionContainer.PreparationTimeRemains = UpgradeTimeRemains;
			}

			// The forge is freed and champion data refreshed before this forge's offer list is
			// rebuilt.
			if (UpgradeTimeRemains <= TimeSpan.Zero)
			{
				ChampionId = -1;
				PlayerIdentityScenario.Instance.UpdateChampions();
				ChampionsAvailabilityManager.Instance.ChampionUpgradeFinished(this);
			}
		}

		internal void ResetTime(ChampionsCatalogEntryContainer entry)
		{
			UpgradeTimeRemains = TimeSpan.Zero;
			// Leaves the timer finished; elapsed becomes the full upgrade time, or
			// TimeSpan.MaxValue when no catalog entry is given.
			UpgradeTimeElapsed = entry == null ? TimeSpan.MaxValue : entry.UpgradeTime;
		}

		internal void UpdateState(PlayerChampionContainer container)
		{
			// Takes server state as-is, with the preparation fields serving as the upgrade timer;
			// a CatalogId below zero leaves the forge free.
			ChampionId = container.CatalogId;
			TransactionGuid = container.TransactionId;
			UpgradeTimeElapsed = container.PreparationTimeElapsed;
			UpgradeTimeRemains = container.PreparationTimeRemains;
		}

		#endregion
	}
}
