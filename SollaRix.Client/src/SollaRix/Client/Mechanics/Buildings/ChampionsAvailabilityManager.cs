/*
 * Keeps the shared list PlayerIdentityScenario.PlayerChampionBuildings in step with what each
 * tavern and magic forge may offer right now, and reloads player state when a champion request
 * fails on the server. Entries are grouped by the building's ClientId: each rebuild first removes
 * that building's entries through ClearEntries and then, if the building is idle, adds fresh ones.
 * UpdateTaverns and UpdateMagicForges walk every building, while StartChampionUpgrade,
 * StopChampionUpgrade and ChampionUpgradeFinished handle one forge; once the list changes,
 * PlayerIdentityScenario.UpdateChampionsForBuildings is called. Start attaches seven network
 * handlers and Stop detaches the same seven, so a second Start without a Stop would attach each
 * handler twice.
 */
using System;
using System.Collections.Generic;

using SollaRix.Client.Mechanics.Buildings.MagicForges;
using SollaRix.Client.Mechanics.Buildings.Taverns;
using SollaRix.Client.Network;
using SollaRix.Client.Network.Scenarios;
using SollaRix.Services.Containers.Champions;
using SollaRix.Services.Containers.References.Chars;
using SollaRix.Services.Containers.TowerBuildings.Catalog;
using SollaRix.Services.Enums.TowerBuildings;

namespace SollaRix.Client.Mechanics.Buildings
{
	public sealed class ChampionsAvailabilityManager : IGameLogicActivity
	{
		/// <summary>
		/// Single shared instance; MagicForgeAvatar.Tick reaches the manager through this field.
		/// </summary>
		public static readonly ChampionsAvailabilityManager Instance = new ChampionsAvailabilityManager();

		#region IGameLogicActivity

		void IGameLogicActivity.Start()
		{
			NetworkLogic.Instance.Champions.CancelChampionPreparationResponse += OnCancelChampionPreparationResponse;
			NetworkLogic.Instance.Champions.CancelChampionUpgradeResponse += OnCancelChampionUpgradeResponse;
			NetworkLogic.Instance.Champions.FinishChampionPreparationResponse += OnFinishChampionPreparationResponse;
			NetworkLogic.Instance.Champions.FinishChampionUpgradeResponse += OnFinishChampionUpgradeResponse;
			NetworkLogic.Instance.Champions.ReleaseChampionResponse += OnReleaseChampionResponse;
			NetworkLogic.Instance.Champions.StartChampionPreparationResponse += OnStartChampionPreparationResponse;
			NetworkLogic.Instance.Champions.StartChampionUpgradeResponse += OnStartChampionUpgradeResponse;
		}

		/// <summary>
		/// No per-frame work: all updates come from explicit calls and network responses.
		/// </summary>
		void IGameLogicActivity.Update()
		{
		}

		void IGameLogicActivity.Stop()
		{
			NetworkLogic.Instance.Champions.CancelChampionPreparationResponse -= OnCancelChampionPreparationResponse;
			NetworkLogic.Instance.Champions.CancelChampionUpgradeResponse -= OnCancelChampionUpgradeResponse;
			NetworkLogic.Instance.Champions.FinishChampionPreparationResponse -= OnFinishChampionPreparationResponse;
			NetworkLogic.Instance.Champions.FinishChampionUpgradeResponse -= OnFinishChampionUpgradeResponse;
			NetworkLogic.Instance.Champions.ReleaseChampionResponse -= OnReleaseChampionResponse;
			NetworkLogic.Instance.Champions.StartChampionPreparationResponse -= OnStartChampionPreparationResponse;
			NetworkLogic.Instance.Champions.StartChampionUpgradeResponse -= OnStartChampionUpgradeResponse;
		}

		#endregion

		#region Local Methods

		/// <summary>
		/// A tavern busy preparing offers nothing, so its entries are only removed and none are
		/// added.
		/// </summary>
		private void StartChampionPreparation(TavernAvatar tavern)
		{
			List<PlayerChampionBuildingContainer> championBuildings = PlayerIdentityScenario.Instance.PlayerChampionBuildings;

			ClearEntries(championBuildings, tavern.ClientId);
		}

		private void StopChampionPreparation(TavernAvatar tavern)
		{
			// Char items the tavern's catalog entry allows; items are removed from this list
			// below, so it is edited in place.
			List<TowerBuildingCharItemContainer> availableChars = ReferenceDataScenario.Instance.GetAvailableCharItems(tavern.CatalogId);
			List<PlayerChampionBuildingContainer> championBuildings = PlayerIdentityScenario.Instance.PlayerChampionBuildings;
			List<PlayerChampionContainer> champions = PlayerIdentityScenario.Instance.PlayerChampions;
			// Distinct champion types; at most one entry per type is added later.
			HashSet<string> championsTypes = new HashSet<string>();

			// Old entries for this tavern go first, so a rebuild never leaves duplicates behind.
			ClearEntries(championBuildings, tavern.ClientId);

			// discard champion types that are being prepared in other taverns

			foreach (PlayerChampionContainer champion in champions)
				if (IsTavern(champion.TowerBuildingId) && champion.PreparationTavern != tavern.ClientId)
				{
					// Only champions held by some other tavern reach here. The match below is by
					// Type, so every level of that type is dropped: a level-1 type-X champion
					// preparing elsewhere removes the level 1, 2 and 3 X items here.
					ChampionsCatalogEntryContainer catalogEntry = ReferenceDataScenario.Instance.GetChampionsCatalogEntry(champion.CatalogId);

					// The index advances only when nothing is removed, so the item that shifts
					// into slot i is still checked.
					for (int i = 0; i < availableChars.Count; )
					{
						TowerBuildingCharItemContainer charItem = availableChars[i];
						ChampionsCatalogEntryContainer catalogEntry2 = ReferenceDataScenario.Instance.GetChampionsCatalogEntry(charItem.CharId);

						if (catalogEntry2.Type == catalogEntry.Type)
							availableChars.RemoveAt(i);
						else
							i++;
					}
				}

			// available 
			foreach (TowerBuildingCharItemContainer entry in availableChars)
			{
				ChampionsCatalogEntryContainer championsCatalogEntry = ReferenceDataScenario.Instance.GetChampionsCatalogEntry(entry.CharId);

				// Each type is recorded once, even when several char items, such as levels 1 to 3,
				// share it.
				if (!championsTypes.Contains(championsCatalogEntry.Type))
					championsTypes.Add(championsCatalogEntry.Type);
			}

			foreach (string championType in championsTypes)
			{
				// The offered level comes from champions held in forges, not from the char item
				// itself.
				ChampionsCatalogEntryContainer catalogEntry = GetMaxAvailableLevel(champions, championType);

				// Null when the type has no finished forge champion and no level-1 catalog entry;
				// the type is then not offered.
				if (catalogEntry != null)
				{
					championBuildings.Add(new PlayerChampionBuildingContainer
					{
						CharId = catalogEntry.Id,
						PlayerTbClientId = tavern.ClientId,
						PlayerTbId = tavern.CatalogId,
						TbCatalogId = tavern.CatalogId
					});
				}
			}
		}

		/// <summary>
		/// Rebuilds the entries for every tavern, then refreshes champion data once at the end
		/// rather than once per tavern.
		/// </summary>
		public void UpdateTaverns()
		{
			foreach (TavernAvatar tavern in TavernsManager.Instance.Taverns)
				if (tavern.IsPreparingCharacter)
					StartChampionPreparation(tavern);
				else
					StopChampionPreparation(tavern);

			PlayerIdentityScenario.Instance.UpdateChampionsForBuildings();
		}

		#endregion

		#region Semi-Local Methods

		/// <summary>
		/// A forge that is mid-upgrade offers nothing, so its entries are removed and the change is
		/// pushed at once.
		/// </summary>
		public void StartChampionUpgrade(MagicForgeAvatar magicForge)
		{
			List<PlayerChampionBuildingContainer> championBuildings = PlayerIdentityScenario.Instance.PlayerChampionBuildings;

			ClearEntries(championBuildings, magicForge.ClientId);

			PlayerIdentityScenario.Instance.UpdateChampionsForBuildings();
		}

		/// <summary>
		/// Offers every char item the forge's catalog allows, except those whose id matches the
		/// CatalogId of a champion now in any magic forge. For example, if the forge allows A and B
		/// and a champion with CatalogId A is in some forge, only B is added.
		/// </summary>
		public void StopChampionUpgrade(MagicForgeAvatar magicForge)
		{
			List<TowerBuildingCharItemContainer> availableChars = ReferenceDataScenario.Instance.GetAvailableCharItems(magicForge.CatalogId);
			List<PlayerChampionBuildingContainer> championBuildings = PlayerIdentityScenario.Instance.PlayerChampionBuildings;
			List<PlayerChampionContainer> champions = PlayerIdentityScenario.Instance.PlayerChampions;

			ClearEntries(championBuildings, magicForge.ClientId);

			foreach (TowerBuildingCharItemContainer catalogEntry in availableChars)
			{
				bool notInUpdate = true;

				foreach (PlayerChampionContainer champion in champions)
					if (champion.CatalogId == catalogEntry.CharId && IsMagicForge(champion.TowerBuildingId))
					{
						notInUpdate = false;
						break;
					}

				if (notInUpdate)
					championBuildings.Add(new PlayerChampionBuildingContainer
					{
						CharId = catalogEntry.CharId,
						PlayerTbClientId = magicForge.ClientId,
						TbCatalogId = magicForge.CatalogId
					});
			}

			PlayerIdentityScenario.Instance.UpdateChampionsForBuildings();
		}

		/// <summary>
		/// Called from MagicForgeAvatar.Tick when the timer reaches zero; the forge is then idle,
		/// so its offer list is rebuilt.
		/// </summary>
		public void ChampionUpgradeFinished(MagicForgeAvatar magicForge)
		{
			StopChampionUpgrade(magicForge);
		}

		/// <summary>
		/// Unlike UpdateTaverns, the refresh runs inside each Start or Stop call, so it happens
		/// once per forge.
		/// </summary>
		public void UpdateMagicForges()
		{
			foreach (MagicForgeAvatar magicForge in MagicForgesManager.Instance.MagicForges)
				if (magicForge.IsUpgradingCharacter)
					StartChampionUpgrade(magicForge);
				else
					StopChampionUpgrade(magicForge);
		}

		#endregion

		#region Private Methods

		/// <summary>
		/// A null catalog item yields false rather than an exception.
		/// </summary>
		private static bool IsMagicForge(int catalogId)
		{
			TbCatalogItemContainer catalogItem = ReferenceDataScenario.Instance.GetCatalogItem(catalogId);

			return catalogItem != null && catalogItem.TowerBuildingType == TbTypes.Forge;
		}

		private static bool IsTavern(int catalogId)
		{
			TbCatalogItemContainer catalogItem = ReferenceDataScenario.Instance.GetCatalogItem(catalogId);

			return catalogItem != null && catalogItem.TowerBuildingType == TbTypes.Tavern;
		}

		/// <summary>
		/// Picks the highest-level entry of the given type among champions in magic forges whose
		/// timer has run out. For example, forge champions of type X at levels 2 and 3, with level
		/// 3 still upgrading, give level 2. Because level starts at 0 and the test is strict, ties
		/// keep the first match and level-0 entries never win.
		/// </summary>
		private static ChampionsCatalogEntryContainer GetMaxAvailableLevel(IList<PlayerChampionContainer> champions, string championType)
		{
			int level = 0;
			ChampionsCatalogEntryContainer result = null;

			foreach (PlayerChampionContainer champion in champions)
				if (IsMagicForge(champion.TowerBuildingId))
				{
					ChampionsCatalogEntryContainer catalogEntry = ReferenceDataScenario.Instance.GetChampionsCatalogEntry(champion.CatalogId);

					if (catalogEntry.Type == championType && level < catalogEntry.Level && champion.PreparationTimeRemains <= TimeSpan.Zero)
					{
						level = catalogEntry.Level;
						result = catalogEntry;
					}
				}

			if (result == null) // попробуем найти предмет первого уровня
				foreach (ChampionsCatalogEntryContainer entry in ReferenceDataScenario.Instance.ChampionsCatalog)
					if (entry.Type == championType && entry.Level == 1)
					{
						result = entry;
						break;
					}

			return result;
		}

		/// <summary>
		/// Removes every entry whose PlayerTbClientId matches, moving the index only when an entry
		/// is kept. For example, ids [5,5,7] cleared for 5 remove slot 0 twice and leave [7].
		/// </summary>
		private static void ClearEntries(IList<PlayerChampionBuildingContainer> buildings, int buildingClientId)
		{
			for (int i = 0; i < buildings.Count; )
			{
				PlayerChampionBuildingContainer entry = buildings[i];

				if (entry.PlayerTbClientId == buildingClientId)
					buildings.RemoveAt(i);
				else
					i++;
			}
		}

		#endregion

		#region Network Events

		private void OnStartChampionUpgradeResponse(PlayerChampionContainer container)
		{
			// On an error the local player state may no longer match the server, so it
			// is reloaded in full through Restart; any other result is ignored here.
			if (container.OpResult == Services.Enums.Network.OperationResult.Error)
				PlayerIdentityScenario.Instance.Restart();
		}

		/// <summary>
		/// Every handler below follows the same rule: an Error result reloads player state through
		/// Restart.
		/// </summary>
		private void OnStartChampionPreparationResponse(PlayerChampionContainer container)
		{
			if (container.OpResult == Services.Enums.Network.OperationResult.Error)
				PlayerIdentityScenario.Instance.Restart();
		}

		private void OnReleaseChampionResponse(PlayerChampionContainer container)
		{
			if (container.OpResult == Services.Enums.Network.OperationResult.Error)
				PlayerIdentityScenario.Instance.Restart();
		}

		private void OnFinishChampionUpgradeResponse(PlayerChampionContainer container)
		{
			if (container.OpResult == Services.Enums.Network.OperationResult.Error)
				PlayerIdentityScenario.Instance.Restart();
		}

		private void OnFinishChampionPreparationResponse(PlayerChampionContainer container)
		{
			if (container.OpResult == Services.Enums.Network.OperationResult.Error)
				PlayerIdentityScenario.Instance.Restart();
		}

		private void OnCancelChampionUpgradeResponse(PlayerChampionContainer container)
		{
			if (container.OpResult == Services.Enums.Network.OperationResult.Error)
				PlayerIdentityScenario.Instance.Restart();
		}

		private void OnCancelChampionPreparationResponse(PlayerChampionContainer container)
		{
			if (container.OpResult == Services.Enums.Network.OperationResult.Error)
				PlayerIdentityScenario.Instance.Restart();
		}

		#endregion
	}
}
