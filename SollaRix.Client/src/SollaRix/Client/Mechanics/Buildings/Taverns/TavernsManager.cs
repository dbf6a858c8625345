/*
 * Tracks one avatar per finished tavern building and advances the champion preparation timer in
 * each of them every frame. BuildingsOnLoadDataComplete builds and refreshes the avatar list from
 * finished buildings. OnPlayerChampionsUpdate copies each champion's preparation state onto the
 * avatar of its tavern. Update then advances those timers, and when any timer runs out it asks the
 * availability and identity scenarios to refresh. Start, instant-finish and upgrade requests
 * change local state and raise TavernsListUpdated first, then go to the server. An error reply
 * from the server restarts the player identity scenario.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SollaRix.Client;
using SollaRix.Client.Analytics;
using SollaRix.Client.CityBuilder.TilesRandomizer;
using SollaRix.Client.Extensions;
using SollaRix.Client.GameMap;
using SollaRix.Client.Mechanics.Raid.Champions;
using SollaRix.Client.Network;
using SollaRix.Client.Network.Scenarios;
using SollaRix.Services.Containers;
using SollaRix.Services.Containers.Champions;
using SollaRix.Services.Containers.TowerBuildings.Completed;
using SollaRix.Services.Enums.Network;
using UnityEngine;

namespace SollaRix.Client.Mechanics.Buildings.Taverns
{
	/// <summary>
	/// Singleton game-logic activity. The host calls Start once, then Update every frame and Stop
	/// at shutdown.
	/// </summary>
	public sealed class TavernsManager : IGameLogicActivity
	{
		/// <summary>
		/// Raised after avatars are added or changed, so tavern views can redraw.
		/// </summary>
		public event Action TavernsListUpdated;

		/// <summary>
		/// Avatars keyed by building ClientId. Entries are added or updated but never removed here.
		/// </summary>
		private readonly List<TavernAvatar> _taverns = new List<TavernAvatar>();

		/// <summary>
		/// Lets the first building load skip the availability refresh that later loads trigger.
		/// </summary>
		private bool _isFirstUpdate = true;

		readonly IStatistics statistics = Statistics.Instance;

		private TavernsManager()
		{
		}

		/// <summary>
		/// Subscribes to building data, player champion lists and every champion network reply.
		/// Avatars exist only after the first DataUpdated event.
		/// </summary>
		void IGameLogicActivity.Start()
		{
			BuildingsManager.Instance.DataUpdated += BuildingsOnLoadDataComplete;
			PlayerIdentityScenario.Instance.PlayerChampionsUpdate += OnPlayerChampionsUpdate;

			NetworkLogic.Instance.Champions.StartChampionPreparationResponse +=
				OnStartChampionPreparationResponse;
			NetworkLogic.Instance.Champions.FinishChampionPreparationResponse +=
				OnFinishChampionPreparationResponse;
			NetworkLogic.Instance.Champions.CancelChampionPreparationResponse +=
				OnCancelChampionPreparationResponse;

			NetworkLogic.Instance.Champions.ReleaseChampionResponse += ChampionsOnReleaseChampionResponse;
			NetworkLogic.Instance.Champions.CancelChampionPreparationResponse += ChampionsOnCancelChampionPreparationResponse;
		}

		void IGameLogicActivity.Update()
		{
			// Unscaled time, so preparation keeps running while game time is paused or slowed.
			var DeltaTime = TimeSpan.FromSeconds(Time.unscaledDeltaTime);
			var isInvalidate = false;

			for (int i = 0, n = _taverns.Count; i < n; i++)
			{
				TavernAvatar item = _taverns[i];

				// Если здание обновляется - ничего не делаем.
				if (item == null || item.IsUpgrading || !item.IsPreparingCharacter || item.PreparationFinished)
					continue;

				// A boosted tavern advances twice as fast. For example, a 0.02 s frame adds 0.04 s
				// to Elapsed and takes 0.04 s off Remains.
				TimeSpan timeToAdd = BoostProcessScenario.Instance.IsBoosted(item.ClientId) ? DeltaTime + DeltaTime : DeltaTime;

				item.PreparationTimeElapsed += timeToAdd;
				item.PreparationTimeRemains -= timeToAdd;

				// Mirrors the timers into the player's champion container, so both copies stay
				// equal between server updates.
				PlayerChampionContainer container = item.GetChampionContainer();
				if (container != null)
				{
					container.PreparationTimeRemains = item.PreparationTimeRemains;
					container.PreparationTimeElapsed = item.PreparationTimeElapsed;
				}

				// Remains can go below zero by up to one frame's step. Any non-positive value
				// marks the list for a refresh.
				if (item.PreparationTimeRemains <= TimeSpan.Zero)
				{
					isInvalidate = true;
				}
			}

			// The refresh runs at most once per frame, however many taverns finished in it.
			if (isInvalidate)
			{
				ChampionsAvailabilityManager.Instance.UpdateTaverns();
				PlayerIdentityScenario.Instance.UpdateChampions();
			}

		}

		/// <summary>
		/// Clears the singleton and removes all event subscribers. The next Instance access creates
		/// a fresh manager.
		/// </summary>
		void IGameLogicActivity.Stop()
		{
			_instance = null;
			TavernsListUpdated = null;
		}



		#region Private methods

		/// <summary>
		/// Each response handler ignores success. On an Error result, the player identity scenario
		/// restarts so that locally changed champion state is replaced by server data.
		/// </summary>
		private static void OnCancelChampionPreparationResponse(PlayerChampionContainer playerChampionContainer)
		{
			if (playerChampionContainer.OpResult != OperationResult.Error) return;

			PlayerIdentityScenario.Instance.Restart();
		}

		private static void OnFinishChampionPreparationResponse(PlayerChampionContainer playerChampionContainer)
		{
			if (playerChampionContainer.OpResult != OperationResult.Error) return;

			PlayerIdentityScenario.Instance.Restart();
		}

		private static void OnStartChampionPreparationResponse(PlayerChampionContainer playerChampionContainer)
		{
			if (playerChampionContainer.OpResult != OperationResult.Error) return;

			PlayerIdentityScenario.Instance.Restart();
		}

		private static void ChampionsOnReleaseChampionResponse(PlayerChampionContainer playerChampionContainer)
		{
			if (playerChampionContainer.OpResult != OperationResult.Error) return;

			PlayerIdentityScenario.Instance.Restart();
		}

		private static void ChampionsOnCancelChampionPreparationResponse(PlayerChampionContainer playerChampionContainer)
		{
			if (playerChampionContainer.OpResult != OperationResult.Error) return;

			PlayerIdentityScenario.Instance.Restart();
		}

		#endregion

		/// <summary>
		/// Синглтон
		/// </summary>
		private static TavernsManager _instance = new TavernsManager();

		/// <summary>
		/// Copies server champion data onto the avatar whose ClientId equals the champion's
		/// PreparationTavern. A champion with a tavern id of 0 or less is skipped. An avatar with
		/// no matching champion keeps its old values.
		/// </summary>
		private void OnPlayerChampionsUpdate(List<PlayerChampionContainer> playerChampionContainers)
		{
			// обновляем данные по Avatars

			foreach (PlayerChampionContainer item in playerChampionContainers)
			{
				if (item.PreparationTavern > 0) // если относится к таверне
				{
					for (int i = 0, n = _taverns.Count; i < n; i++)
					{
						TavernAvatar tavern = _taverns[i];
						if (tavern.ClientId != item.PreparationTavern) continue;

						tavern.ChampionId = item.CatalogId;
						tavern.PreparationTimeElapsed = item.PreparationTimeElapsed;
						tavern.PreparationTimeRemains = item.PreparationTimeRemains;
						tavern.PreparationGuid = item.TransactionId;
					}
				}
			}

			// Raised even if no avatar changed.
			TavernsListUpdated.SafeInvoke();
		}

		private void BuildingsOnLoadDataComplete()
		{
			// Reads all finished buildings, then keeps only those whose client type parses as a
			// tavern.
			var taverns = BuildingProcessScenario.Instance.Finished;

			for (int i = 0, n = taverns.Count; i < n; i++)
			{
				TbBuiltContainer item = taverns[i];
				var type = ReferenceDataScenario.Instance.GetClientType(item.TowerBuildingServerId);
				if (!TileNameParser.IsTavern(type)) continue;

				TavernAvatar avatar = null;
				foreach (TavernAvatar tavern in _taverns)
				{
					if (tavern.ClientId == item.TowerBuildingClientId)
					{
						avatar = tavern;
						break;
					}
				}

				// A known tavern only gets its CatalogId refreshed, for example after an upgrade
				// changes the catalog entry. An unknown tavern gets a new avatar.
				if (avatar != null)
				{
					avatar.CatalogId = item.TowerBuildingServerId;
				}
				else
				{
					avatar = new TavernAvatar
					{
						ClientId = item.TowerBuildingClientId,
						CatalogId = item.TowerBuildingServerId
					};

					_taverns.Add(avatar);
				}
			}

			TavernsListUpdated.SafeInvoke();

			// The first load only builds the list. Later loads also ask
			// ChampionsAvailabilityManager to update its taverns.
			if (_isFirstUpdate)
			{
				_isFirstUpdate = false;
			}
			else
			{
				ChampionsAvailabilityManager.Instance.UpdateTaverns();
			}
		}

		/// <summary>
		/// Возвращает таверну по clientId
		/// </summary>
		public TavernAvatar GetAvatar(int clientId)
		{
			// Linear scan that skips null entries. Returns null when no tavern has that clientId.
			for (int i = 0, n = _taverns.Count; i < n; i++)
			{
				TavernAvatar item = _taverns[i];
				if (item != null && item.ClientId == clientId)
				{
					return item;
				}
			}

			return null;
		}

		/// <summary>
		/// Возвращает список из ContainerId типов существующих чемпионов
		/// (таверны с уже готовыми чемпионами)
		/// </summary>
		public string[] GetPreparedChampionTypes()
		{
			// Holds one type per finished tavern, with no deduplication. The capacity of 3 is only
			// an initial size.
			var results = new List<string>(3);

			foreach (TavernAvatar tavernAvatar in _taverns)
			{
				if (tavernAvatar.PreparationFinished == false) continue;

				var championContainer = tavernAvatar.GetChampionsCatalogEntryContainer();
				if (championContainer == null) continue;

				results.Add(championContainer.Type);
			}

			return results.ToArray();
		}

		/// <summary>
		/// Возвращает данные для коллекции чемпионов
		/// </summary>
		internal RaidChampionsCollection GetPreparedCharactersCollection()
		{
			var descriptor = new RaidChampionsCollection();

			foreach (TavernAvatar tavernAvatar in _taverns)
			{
				if (tavernAvatar.PreparationFinished == false) continue;

				var championContainer = tavernAvatar.GetChampionsCatalogEntryContainer();
				if (championContainer == null) continue;

				// Health is not stored in the catalog entry. It comes from MaxHealth in the
				// UnitController on the character asset's runner prefab.
				var assetItem = Collections.Syncronized.SyncAssetCollections.Characters.GetItem(championContainer.Class);

				// A champion whose class has no asset is logged and left out, so the collection
				// can be shorter than GetPreparedChampionTypes.
				if (assetItem == null)
				{
					Debug.LogError(string.Format("Character {0} not found in characters collection!", championContainer.Class));
					continue;
				}

				var champController = assetItem.RunnerPrefab.GetComponent<UnitController>();
				int health = champController.Settings.MaxHealth;

				var model = new RaidChampionDescription
				{
					Class = championContainer.Class,
					Type = championContainer.Type,
					TavernId = tavernAvatar.ClientId,
					ChampionCatalogId = championContainer.Id,
					CurrentChampionHealth = health,
                    EnergyBurnSpeed = championContainer.EnergyBurnSpeed
				};

				descriptor.Add(model);
			}

			return descriptor;
		}

		// обновляем окна таверн
		internal void CharacterUpgradeFinished(TavernAvatar tavern)
		{
			// Moves both the avatar and the player container to the next-level catalog id. The
			// tavern must hold a champion whose catalog entry has a next level.
			var championContainer = tavern.GetChampionsCatalogEntryContainer();
			var nextLevelCatalog = championContainer.GetNextLevel();

			var playerChampionContainer = tavern.GetChampionContainer();

			tavern.ChampionId = nextLevelCatalog.Id;
			playerChampionContainer.CatalogId = nextLevelCatalog.Id;

			TavernsListUpdated.SafeInvoke();
		}

		public int GetPreparedCharactersCount()
		{
			// Builds the full collection, so the count excludes champions whose asset is missing.
			return GetPreparedCharactersCollection().Count;
		}

		internal void StartChampionPreparation(PlayerChampionContainer container)
		{
			// Adds the container locally and notifies listeners before the server request is sent.
			// A failed reply is handled by OnStartChampionPreparationResponse restarting the
			// identity scenario.
			PlayerIdentityScenario.Instance.PlayerChampions.Add(container);
			TavernsListUpdated.SafeInvoke();
			PlayerIdentityScenario.Instance.UpdateChampions();
            
			NetworkLogic.Instance.Champions.StartChampionPreparation(container);

			// Champion_Prep is sent only when the catalog entry is found. Champion_Avail below is
			// sent whenever statistics exist.
			var champion = ReferenceDataScenario.Instance.GetChampionsCatalogEntry(container.CatalogId);

			if (champion != null && statistics != null)
			{
				statistics.SendEvent(StatisticsEvents.Champion_Prep, new Dictionary<string, string>
						{
							// Champ ID is actually champion class i.e., archer boi, barbarian, scout
							{ "Champion_Id", champion.Class },
							{ "TH_Level", PlayerIdentityScenario.Instance.Player.TowerHouseLevel.ToString() },
							{ "Player_Level", PlayerIdentityScenario.Instance.Player.CurrentLevel.ToString() }
						});
			}

			if (statistics != null)
			{
				statistics.SendEvent(StatisticsEvents.Champion_Avail, new Dictionary<string, string>
						{
							{"TH_level", PlayerIdentityScenario.Instance.Player.TowerHouseLevel.ToString()},
							{ "Player_Level", PlayerIdentityScenario.Instance.Player.CurrentLevel.ToString() },
						});
			}
		}

		internal void InstantFinishChampionPreparation(TavernAvatar tavern)
		{
			// The tavern must already hold a champion container and a matching catalog entry.
			PlayerChampionContainer container = tavern.GetChampionContainer();
			ChampionsCatalogEntryContainer catalog =
				ReferenceDataScenario.Instance.GetChampionsCatalogEntry(container.CatalogId);

			// Sets the local state to finished: nothing remains and elapsed equals the catalog's
			// full preparation time. The server is told afterwards.
			container.InstantlyReady = true;
			container.PreparationTimeRemains = TimeSpan.Zero;
			container.PreparationTimeElapsed = catalog.PreparationTime;

			tavern.PreparationTimeElapsed = catalog.PreparationTime;
			tavern.PreparationTimeRemains = TimeSpan.Zero;

			TavernsListUpdated.SafeInvoke();

			NetworkLogic.Instance.Champions.InstantFinishChampionPreparation(container);
			PlayerIdentityScenario.Instance.UpdateChampions();
		}

		#region Probable realy obsolete stuff

		/// <summary>
		/// Возвращает здания чемпионов по clientId
		/// </summary>
		internal PlayerChampionBuildingContainer[] GetAvailableChampions(int clientId)
		{
			// Returns every champion building record whose PlayerTbClientId matches, or an empty
			// array if none match.
			var source = PlayerIdentityScenario.Instance.PlayerChampionBuildings;

			var results = new List<PlayerChampionBuildingContainer>();

			for (int i = 0, n = source.Count; i < n; i++)
			{
				var item = source[i];
				if (item.PlayerTbClientId == clientId)
				{
					results.Add(item);
				}
			}

			return results.ToArray();
		}


		#endregion

		/// <summary>
		/// Exposes the live list, so callers see later additions.
		/// </summary>
		public IEnumerable<TavernAvatar> Taverns
		{
			get { return _taverns; }
		}

		public static TavernsManager Instance
		{
			// Lazily recreates the instance after Stop has cleared it.
			get { return _instance ?? (_instance = new TavernsManager()); }
		}

		public int TavernsCount
		{
			get { return _taverns.Count; }
		}
	}
}
