/*
 * Holds the client's reference data as one shared instance and offers lookups over it. That data
 * covers the building catalog, the trap catalog, sequence items split into tiles, traps and
 * buildings, champion types and catalog, ultimates, gem price tables, storage robbery limits,
 * char-to-building links, shields and common properties. Start seeds default gem price tables and
 * hooks the login event. On each login, the building-catalog and trap-catalog requests are sent.
 * The building-catalog reply then starts a chain in which each handler unsubscribes itself, stores
 * its result, subscribes to the next reply and sends the next request. The chain ends in the
 * common-properties handler, which raises LoadComplete.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using SollaRix.Services.Algorithms.Rating;
using SollaRix.Services.Containers.Champions;
using SollaRix.Services.Containers.References.Chars;
using SollaRix.Services.Containers.References.CommonProperties;
using SollaRix.Services.Containers.References.Gems;
using SollaRix.Services.Containers.References.Raid;
using SollaRix.Services.Containers.References.Shield;
using SollaRix.Services.Containers.Sequences;
using SollaRix.Services.Containers.Traps;
using SollaRix.Services.Containers.TowerBuildings.Catalog;
using SollaRix.Services.Enums.CommonProperties;
using SollaRix.Services.Enums.TowerBuildings;
using SollaRix.Services.Gems;
using SollaRix.Client.Extensions;
using SollaRix.Client.Mechanics.Bins.Quantity;
using SollaRix.Client.Mechanics.Bins.Tiles;
using UnityEngine;
using SollaRix.Services.Containers.Ultimates;

namespace SollaRix.Client.Network.Scenarios
{
	public sealed class ReferenceDataScenario : INetworkScenario
	{
		/// <summary>
		/// The constructor is private, so every caller reads the data held by this one instance.
		/// </summary>
		public static readonly ReferenceDataScenario Instance = new ReferenceDataScenario();

		/// <summary>
		/// Raised at the end of the request chain, after common properties are applied; Stop drops
		/// all of its listeners.
		/// </summary>
		public event Action LoadComplete;

		private ReferenceDataScenario() {}

		void INetworkScenario.Start()
		{
			// Default time-to-gems table; each level pairs a duration with a gem price, and the
			// server's gem-time reply replaces it only when that reply is non-empty.
			GemsTimePriceLevels = new GemsPriceLevel[] {
				new GemsPriceLevel() {TimeSpan = TimeSpan.FromMinutes(1), Price = 1},
				new GemsPriceLevel() {TimeSpan = TimeSpan.FromHours(1), Price = 20},
				new GemsPriceLevel() {TimeSpan = TimeSpan.FromDays(1), Price = 260},
				new GemsPriceLevel() {TimeSpan = TimeSpan.FromDays(7), Price = 1000}
				};
			// Default resources-to-gems table, replaced the same way by a non-empty gem-resources
			// reply.
			GemsResourcesPriceLevels = new GemsResourcesPriceLevel[] {
				new GemsResourcesPriceLevel() {Resources = 100, Price = 1},
				new GemsResourcesPriceLevel() {Resources = 1000, Price = 5},
				new GemsResourcesPriceLevel() {Resources = 10000, Price = 25},
				new GemsResourcesPriceLevel() {Resources = 100000, Price = 125},
				new GemsResourcesPriceLevel() {Resources = 1000000, Price = 600},
				new GemsResourcesPriceLevel() {Resources = 10000000, Price = 3000}
				};

			// Loading starts only on login, and each login reruns the whole chain, overwriting
			// every property below.
			PlayerIdentityScenario.Instance.PlayerLogin += OnPlayerLogin;
		}

		void INetworkScenario.Stop()
		{
			PlayerIdentityScenario.Instance.PlayerLogin -= OnPlayerLogin;

			LoadComplete = null;
		}

		/// <summary>
		/// Building catalog, one entry per building type and level; null until the buildings-table
		/// reply arrives.
		/// </summary>
		public TbCatalogItemContainer[] Catalog { get; private set; }
		public TrapsDataCatalogEntryContainer[] TrapsCatalog { get; private set; }
		/// <summary>
		/// These three arrays are filled by partitioning the sequence reply by building type.
		/// </summary>
		internal SequenceItemContainer[] TilesSequenceItems { get; private set; }
		internal SequenceItemContainer[] TrapsSequenceItems { get; private set; }
		internal SequenceItemContainer[] BuildingsSequenceItems { get; private set; }
		/// <summary>
		/// Built from every sequence item in the reply, including items whose type the partition
		/// only logged.
		/// </summary>
		public LevelingList TotalLevelingList { get; private set; }
		public TilesLevelingList TilesLevelingList { get; private set; }
		public ChampionTypeContainer[] ChampionTypes { get; private set; }
		public ChampionsCatalogEntryContainer[] ChampionsCatalog { get; private set; }
		public UltimatesDataCatalogEntryContainer[] UltimatesCatalog { get; private set; }
		public GemsPriceLevel[] GemsTimePriceLevels { get; private set; }
		public GemsResourcesPriceLevel[] GemsResourcesPriceLevels { get; private set; }
		public TowerBuildingCharItemContainer[] CharItems { get; private set; }
		public StorageRobberyLimitEntryContainer[] StorageRobberyLimits { get; private set; }
		public ShieldEntryContainer[] ShieldsCatalog { get; private set; }
		public CommonPropertyListContainer CommonProperties { get; private set; }
		/// <summary>
		/// Each factor is set by reading the current value, changing one field and assigning the
		/// whole value back.
		/// </summary>
		public RatingFactors RatingFactors { get; private set; }

		/// <summary>
		/// Linear scan for the first entry whose Title matches; returns null when nothing matches
		/// or the catalog has not been received.
		/// </summary>
		public TbCatalogItemContainer GetCatalogItem(string title)
		{
			if (Catalog != null)
			{
				for (int i = 0, j = Catalog.Length; i < j; i++)
				{
					var catalogItem = Catalog[i];
					if (catalogItem.Title == title)
						return catalogItem;
				}
			}
			return null;
		}

		/// <summary>
		/// First entry matching both type and level, or null when there is none.
		/// </summary>
		public TbCatalogItemContainer GetCatalogItem(TbTypes type, int level)
		{
			return Catalog.FirstOrDefault(i => (i.TowerBuildingType == type) && (i.Level == level));
		}

		/// <summary>
		/// Matches on TowerBuildingId and returns the first hit or null; Catalog must already be
		/// set.
		/// </summary>
		public TbCatalogItemContainer GetCatalogItem(int catalogId)
		{
			for (int i = 0, j = Catalog.Length; i < j; i++)
			{
				var catalogItem = Catalog[i];
				if (catalogItem.TowerBuildingId == catalogId)
					return catalogItem;
			}
			return null;
		}

		/// <summary>
		/// Returns null both when the id is unknown and when the trap catalog has not arrived yet.
		/// </summary>
		public TrapsDataCatalogEntryContainer GetTrapsCatalogItem(int catalogId)
		{
			if (TrapsCatalog != null)
			{
				foreach (var catalogItem in TrapsCatalog)
				{
					if (catalogItem.TowerBuildingId == catalogId)
						return catalogItem;
				}
			}
			return null;
		}

		/// <summary>
		/// First entry with the given Id, or null; ChampionsCatalog must already be set.
		/// </summary>
		public ChampionsCatalogEntryContainer GetChampionsCatalogEntry (int catalogId)
		{
			for (int i = 0, j = ChampionsCatalog.Length; i < j; i++)
			{
				var catalogEntry = ChampionsCatalog[i];
				if (catalogEntry.Id == catalogId)
					return catalogEntry;
			}
			return null;
		}

		/// <summary>
		/// Same scan as the id overload, but matched on the Type string.
		/// </summary>
		public ChampionsCatalogEntryContainer GetChampionsCatalogEntry (string catalogType)
		{
			for (int i = 0, j = ChampionsCatalog.Length; i < j; i++)
			{
				var catalogEntry = ChampionsCatalog[i];
				if (catalogEntry.Type == catalogType)
					return catalogEntry;
			}
			return null;
		}

		/// <summary>
		/// Returns null when the ultimates catalog is unset or no entry has the id.
		/// </summary>
		public UltimatesDataCatalogEntryContainer GetUltimatesCatalogEntry(int catalogId)
		{
			if (UltimatesCatalog == null)
				return null;
			foreach (var entry in UltimatesCatalog)
			{
				if (entry.Id == catalogId)
					return entry;
			}
			return null;
		}

		/// <summary>
		/// Returns -1 when no champion entry has that type.
		/// </summary>
		public int GetChampionsCatalogId(string catalogType)
		{
			var catalogEntry = GetChampionsCatalogEntry(catalogType);
			return catalogEntry != null ? catalogEntry.Id : -1;
		}

		public string GetChampionsCatalogType(string catalogId)
		{
			var catalogEntry = GetChampionsCatalogEntry(catalogId);
			return catalogEntry != null ? catalogEntry.Type : string.Empty;
		}

		/// <summary>
		/// Returns Int32.MinValue when the title is unknown, a different sentinel from the -1 used
		/// for champions.
		/// </summary>
		public int GetCatalogId(string title)
		{
			var catalogItem = GetCatalogItem(title);
			return catalogItem != null ? catalogItem.TowerBuildingId : Int32.MinValue;
		}

		/// <summary>
		/// Returns an empty string when the id is unknown.
		/// </summary>
		public string GetClientType(int catalogId)
		{
			var catalogItem = GetCatalogItem(catalogId);
			return catalogItem != null ? catalogItem.Title : string.Empty;
		}

		/// <summary>
		/// Unlike the lookups above, an unknown id throws ArgumentOutOfRangeException instead of
		/// returning a sentinel.
		/// </summary>
		public TbTypes GetBuildingType(int catalogId)
		{
			var catalogItem = GetCatalogItem(catalogId);
			if (catalogItem != null)
				return catalogItem.TowerBuildingType;

			throw new ArgumentOutOfRangeException("catalogId");
		}

		/// <summary>
		/// Iterator: entries of the given type are yielded lazily and level-0 entries are skipped,
		/// so Catalog is read only when the result is enumerated.
		/// </summary>
		public IEnumerable<TbCatalogItemContainer> GetCatalogItems(TbTypes types)
		{
			for (int i = 0, j = Catalog.Length; i < j; i++)
			{
				var itemContainer = Catalog[i];
				if (itemContainer.TowerBuildingType == types && itemContainer.Level > 0)
					yield return itemContainer;
			}
		}

		/// <summary>
		/// Exact match on town hall level; returns null when no limit row exists for that level.
		/// </summary>
		public StorageRobberyLimitEntryContainer GetStorageLimit(int townHallLevel)
		{
			foreach (var entryContainer in StorageRobberyLimits)
			{
				if (entryContainer.TownHallLevel == townHallLevel)
					return entryContainer;
			}
			return null;
		}

		/// <summary>
		/// True when any non-null link pairs this char id with this building id; null slots in
		/// CharItems are skipped.
		/// </summary>
		public bool IsCharAvailable(int charCatalogId, int buildingCatalogId)
		{
			for (int i = 0, j = CharItems.Length; i < j; i++)
			{
				var charItem = CharItems[i];
				if (charItem == null) continue;
				if (charItem.CharId != charCatalogId) continue;
				if (charItem.TowerBuilingId != buildingCatalogId) continue;
				return true;
			}
			return false;
		}

		/// <summary>
		/// Builds a new list on each call, in CharItems order, holding every link for the building;
		/// it is empty when none match.
		/// </summary>
		public List<TowerBuildingCharItemContainer> GetAvailableCharItems(int buildingCatalogId)
		{
			var result = new List<TowerBuildingCharItemContainer>();
			for (int i = 0, j = CharItems.Length; i < j; i++)
			{
				var charItem = CharItems[i];
				if (charItem == null) continue;
				if (charItem.TowerBuilingId != buildingCatalogId) continue;
				result.Add(charItem);
			}
			return result;
		}

		/// <summary>
		/// First shield entry with the given Id, or null.
		/// </summary>
		public ShieldEntryContainer GetShieldEntry(int entryId)
		{
			for (int i = 0, j = ShieldsCatalog.Length; i < j; i++)
			{
				var entryContainer = ShieldsCatalog[i];
				if (entryContainer.Id == entryId)
					return entryContainer;
			}
			return null;
		}

		/// <summary>
		/// Reads the lookup price from the TownHall catalog entry at that level; returns -1 when no
		/// such entry exists.
		/// </summary>
		public int GetOpponentLookupPrice(int townHallLevel)
		{
			for (int i = 0, j = Catalog.Length; i < j; i++)
			{
				var catalogItem = Catalog[i];
				if (catalogItem.TowerBuildingType == TbTypes.TownHall && catalogItem.Level == townHallLevel)
					return catalogItem.OpponentLookupPrice;
			}
			return -1;
		}

		private void OnPlayerLogin()
		{
			LoadReferenceLists();
		}

		private void LoadReferenceLists()
		{
			// Each subscription is made before its request is sent, so a reply raised during the
			// call is still caught.
			NetworkLogic.Instance.ReferenceCatalog.GetBuildingsTableComplete += GetBuildingsTableComplete;
			NetworkLogic.Instance.ReferenceCatalog.GetCatalog();

			NetworkLogic.Instance.References.GotTrapsCatalogContainer += TrapsReferenceCatalogReceived;
			NetworkLogic.Instance.References.GetTrapsCatalog();
		}

		private void GetBuildingsTableComplete(TbCatalogItemContainer[] tbCatalogItemContainers) {
			// Unsubscribing first makes the handler run once per request; the next login
			// subscribes it again.
			NetworkLogic.Instance.ReferenceCatalog.GetBuildingsTableComplete -= GetBuildingsTableComplete;
			Catalog = tbCatalogItemContainers;

			// Next step of the chain: the sequence items, requested only after the building
			// catalog is stored.
			NetworkLogic.Instance.Sequences.GetTotalBinComplete += OnGetTotalBinComplete;
			NetworkLogic.Instance.Sequences.GetTotalBin();
		}

		/// <summary>
		/// Not part of the chain: nothing later waits for this reply before LoadComplete is raised.
		/// </summary>
		private void TrapsReferenceCatalogReceived(TrapsDataCatalogEntryContainer[] trapsDataCatalogEntryContainers) {
			NetworkLogic.Instance.References.GotTrapsCatalogContainer -= TrapsReferenceCatalogReceived;
			TrapsCatalog = trapsDataCatalogEntryContainers;
		}

		private void OnGetTotalBinComplete(SequenceItemListContainer listContainer)
		{
			NetworkLogic.Instance.Sequences.GetTotalBinComplete -= OnGetTotalBinComplete;

			var tiles = new List<SequenceItemContainer>();
			var traps = new List<SequenceItemContainer>();
			var buildings = new List<SequenceItemContainer>();

			var containers = listContainer.SequenceItemListContainers;

			for (int i = 0, j = containers.Length; i < j; i++)
			{
				var container = containers[i];

				// Straight, L-turn and T-turn tiles go to tiles; Trap goes to traps; the listed
				// building types go to buildings; any other type is only logged.
				switch (container.TbType)
				{
					case TbTypes.StraightTile:
						tiles.Add(container);
						break;
					case TbTypes.LTurnTile:
						tiles.Add(container);
						break;
					case TbTypes.TTurnTile:
						tiles.Add(container);
						break;

					case TbTypes.Trap:
						traps.Add(container);
						break;

					// Building

					case TbTypes.TownHall:
					case TbTypes.GoldMine:
					case TbTypes.Building:
					case TbTypes.ManaMine:
					case TbTypes.ManaStorage:
					case TbTypes.Tavern:
					case TbTypes.GoldStorage:
					case TbTypes.HutBuilder:
					case TbTypes.Forge:
						buildings.Add(container);
						break;

					default:
						Debug.LogError("Unhandled TbTypes." + container.TbType);
						break;
				}
			}

			// Uses the full container array, so an item of an unhandled type still counts here,
			// though it is in none of the three split arrays.
			TotalLevelingList = new LevelingList(containers);
			TilesLevelingList = new TilesLevelingList(tiles);
			TilesSequenceItems = tiles.ToArray();
			TrapsSequenceItems = traps.ToArray();
			BuildingsSequenceItems = buildings.ToArray();

			// Next step of the chain: champion types.
			NetworkLogic.Instance.Champions.GetChampionTypesResponse += OnGetChampionTypesResponse;
			NetworkLogic.Instance.Champions.GetChampionTypes();
		}

		private void OnGetChampionTypesResponse(ChampionTypesListContainer championTypesListContainer)
		{
			NetworkLogic.Instance.Champions.GetChampionTypesResponse -= OnGetChampionTypesResponse;
			ChampionTypes = championTypesListContainer.ChampionTypes;

			// Next step of the chain: the champions catalog, which carries the ultimate entries
			// too.
			NetworkLogic.Instance.Champions.GetChampionsCatalogResponse += OnGetChampionsCatalogResponse;
			NetworkLogic.Instance.Champions.GetChampionsCatalog();
		}

		private void OnGetChampionsCatalogResponse(ChampionsCatalogContainer championsCatalogContainer)
		{
			NetworkLogic.Instance.Champions.GetChampionsCatalogResponse -= OnGetChampionsCatalogResponse;
			ChampionsCatalog = championsCatalogContainer.Entries;
			UltimatesCatalog = championsCatalogContainer.UltimateEntries;

			// Next step of the chain: the resources-to-gems table.
			NetworkLogic.Instance.References.GetReferenceResourcesForGemsResponse += OnGetReferenceResourcesForGemsResponse;
			NetworkLogic.Instance.References.GetReferenceResourcesForGems();
		}

		private void OnGetReferenceResourcesForGemsResponse(GemResSigmentsInfoContainer container)
		{
			NetworkLogic.Instance.References.GetReferenceResourcesForGemsResponse -= OnGetReferenceResourcesForGemsResponse;

			var resourceSgms = container.GemResSigmentItemContainers;

			// On a null or empty reply the previous table is kept (the Start defaults or the last
			// login's values) and an error is logged; the chain goes on either way.
			if (resourceSgms != null && resourceSgms.Count > 0)
			{
				// A reply of 3 segments gives a 3-element table in reply order, with each item's
				// Gems as Price and Resourses as Resources.
				GemsResourcesPriceLevels = new GemsResourcesPriceLevel[resourceSgms.Count];
				for (int i = 0, j = resourceSgms.Count; i < j; i++)
				{
					var item = resourceSgms[i];
					GemsResourcesPriceLevels[i] = new GemsResourcesPriceLevel()
						{
							Price = item.Gems,
							Resources = item.Resourses
						};
				}
			}
			else
				Debug.LogError("container.GemResSigmentItemContainers is null or empty");

			NetworkLogic.Instance.References.GetReferenceTimesForGemsResponse += OnGetReferenceTimesForGemsResponse;
			NetworkLogic.Instance.References.GetReferenceTimesForGems();
		}

		private void OnGetReferenceTimesForGemsResponse(GemTimeSigmentsInfoContainer container)
		{
			NetworkLogic.Instance.References.GetReferenceTimesForGemsResponse -= OnGetReferenceTimesForGemsResponse;

			var resourceSgms = container.GemTimeSigmentItemContainers;

			// Same rule as the resource table: only a non-empty reply replaces the current levels,
			// mapping Gems to Price and TimeSpan to TimeSpan.
			if (resourceSgms != null && resourceSgms.Count > 0)
			{
				GemsTimePriceLevels = new GemsPriceLevel[resourceSgms.Count];
				for (int i = 0, j = resourceSgms.Count; i < j; i++)
				{
					var item = resourceSgms[i];
					GemsTimePriceLevels[i] = new GemsPriceLevel()
						{
							Price = item.Gems,
							TimeSpan = item.TimeSpan
						};
				}
			}
			else
				Debug.LogError("container.GemTimeSigmentItemContainers is null or empty");

			// Next step of the chain: storage robbery limits.
			NetworkLogic.Instance.References.GetStoragesLimitsResponse += OnGetStoragesLimitsResponse;
			NetworkLogic.Instance.References.GetStoragesLimits();
		}

		private void OnGetStoragesLimitsResponse(StorageRobberyLimitListContainer container)
		{
			NetworkLogic.Instance.References.GetStoragesLimitsResponse -= OnGetStoragesLimitsResponse;
			StorageRobberyLimits = container.Entries;

			// Next step of the chain: char-to-building links.
			NetworkLogic.Instance.References.GetCharsInTowerBuildingsResponse += OnGetCharsInTowerBuildingsResponse;
			NetworkLogic.Instance.References.GetCharsInTowerBuildings();
		}

		private void OnGetCharsInTowerBuildingsResponse(TowerBuildingCharInfoContainer container)
		{
			NetworkLogic.Instance.References.GetCharsInTowerBuildingsResponse -= OnGetCharsInTowerBuildingsResponse;
			CharItems = container.TowerBuildingCharItemContainers;

			// Next step of the chain: shields.
			NetworkLogic.Instance.References.GetShieldsResponse += OnGetShieldsResponse;
			NetworkLogic.Instance.References.GetShields();
		}

		private void OnGetShieldsResponse(ShieldListContainer container)
		{
			NetworkLogic.Instance.References.GetShieldsResponse -= OnGetShieldsResponse;
			ShieldsCatalog = container.ShieldEntryContainers;

			// Last request of the chain: common properties.
			NetworkLogic.Instance.References.GetCommonPropertiesResponse += OnGetCommonPropertiesResponse;
			NetworkLogic.Instance.References.GetCommonProperties();
		}

		private void OnGetCommonPropertiesResponse(CommonPropertyListContainer container)
		{
			NetworkLogic.Instance.References.GetCommonPropertiesResponse -= OnGetCommonPropertiesResponse;
			// The whole container is kept, and the entries known to this client are also applied
			// below.
			CommonProperties = container;
			var entries = container.CommonPropertEntryContainersList;

			var warning = new System.Text.StringBuilder();
			var haveWarning = false;

			try
			{
				if (entries != null)
				{
					// The enum's names fill a dictionary that serves only as a set of known ids
					// (the byte values are unused), so unknown ids are skipped before Enum.Parse
					// could throw on them.
					var allCommonProperty = Enum.GetNames(typeof(CommonPropertyId));

					var allCommonPropertyDictionary = new Dictionary<string, byte>();
					foreach (var property in allCommonProperty) {
						allCommonPropertyDictionary.Add(property, 0);
					}

					for (int i = 0, j = entries.Count; i < j; i++)
					{
						var entry = entries[i];
						try
						{
							// Entries with a null, empty or unknown id are skipped without any
							// log.
							if (string.IsNullOrEmpty(entry.Id) || !allCommonPropertyDictionary.ContainsKey(entry.Id))
								continue;
							var id = (CommonPropertyId)Enum.Parse(typeof(CommonPropertyId), entry.Id);
							
							switch (id)
							{
							case CommonPropertyId.RATING_KOEF_K1: 
								var changed = RatingFactors;
								// int.Parse throws on a non-numeric value; the per-entry catch
								// logs it, the factor keeps its previous value and the remaining
								// entries are still applied.
								changed.K1 = int.Parse(entry.PropValue);
								RatingFactors = changed;
								break;
							case CommonPropertyId.RATING_KOEF_K2: 
								changed = RatingFactors;
								changed.K2 = int.Parse(entry.PropValue);
								RatingFactors = changed;
								break;
							case CommonPropertyId.RATING_KOEF_M1: 
								changed = RatingFactors;
								changed.M1 = int.Parse(entry.PropValue);
								RatingFactors = changed;
								break;
							case CommonPropertyId.PLAYER_DEFAULT_MAP_SIZE_X:
								var sizeX = 0;
								// TryParse means a bad size value leaves the current map size in
								// place, with no log.
								if (int.TryParse(entry.PropValue, out sizeX))
									GameConst.Instance.m_PlayerDefaultMapSizeX = sizeX;
								break;
							case CommonPropertyId.PLAYER_DEFAULT_MAP_SIZE_Z:
								var sizeZ = 0;
								if (int.TryParse(entry.PropValue, out sizeZ))
									GameConst.Instance.m_PlayerDefaultMapSizeZ = sizeZ;
								break;
							case CommonPropertyId.PLAYER_DEFAULT_MAP_SKYBOX_TYPE:
								// Stored as the raw string, without checks.
								GameConst.Instance.m_PlayerDefaultMapSkyboxType = entry.PropValue;
								break;
							default:
								// Ids known to the enum but lacking a case here are gathered into
								// a single warning instead of one log per entry.
								warning.AppendFormat("Unhandled CommonPropertyId.{0}", id).AppendLine();
								haveWarning = true;
								break;
							}
						}
						catch (Exception ex)
						{
							// Catching per entry keeps one bad entry from stopping the rest.
							UnityEngine.Debug.LogException(ex);
						}
					}
				}
			}
			finally
			{
				// Runs in finally, so the warning is logged and LoadComplete is raised even when
				// entries is null or the loop throws.
				if (haveWarning)
					Debug.LogWarning(warning);
				
				LoadComplete.SafeInvoke();
			}
		}
	}
}
