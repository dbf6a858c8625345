/*
 * Keeps per-type availability bins (tiles, traps, buildings) for the player's own map. After a
 * player map finishes loading, it rebuilds all three bins from the reference-data sequence items
 * for the current town hall level and the objects already on the map. It then listens for town
 * hall level changes and rebuilds against the player map, until the map unloads. ReturnObject and
 * GetBin route a tile component to the bin for its tile type. Start must run before any bins
 * exist, and Stop clears the singleton so the next Instance access starts fresh.
 */
namespace SollaRix.Client.CityBuilder
{
	using System;
	using System.Collections.Generic;
	using Extensions;
	using EqualityComparers = SollaRix.Client.Extensions.EqualityComparers;
	using GameMap;
	using Mechanics.Bins;
	using Mechanics.Bins.Quantity;
	using Mechanics.Bins.Tiles;
	using Network.Scenarios;
	using Services.Containers.Sequences;
	using Services.Containers.TowerBuildings.Catalog;
	using Services.MapFormats.v4;
	using UnityEngine;

	/// <summary>
	/// Handles tiles availability in the currently loaded maps.
	/// </summary>
	public sealed class ObjectsSequenceManager : IGameLogicActivity
	{
		/// <summary>
		/// Created lazily by Instance and set back to null in Stop.
		/// </summary>
		private static ObjectsSequenceManager _instance;

		#region life cycle

		private ObjectsSequenceManager()
		{
		}

		/// <summary>
		/// Provides Service.
		/// </summary>
		void IGameLogicActivity.Start()
		{
			// The town hall level handler is attached only in OnPlayerMapLoadComplete, after the
			// first player map load.
			CityBuilderController.Instance.PlayerMapLoadComplete += OnPlayerMapLoadComplete;
			CityBuilderController.Instance.PlayerMapUnload += OnPlayerMapUnload;
		}

		/// <summary>
		/// Provides Service.
		/// </summary>
		void IGameLogicActivity.Update()
		{
		}

		/// <summary>
		/// Provides Service.
		/// </summary>
		void IGameLogicActivity.Stop()
		{
			CityBuilderController.Instance.PlayerMapLoadComplete -= OnPlayerMapLoadComplete;
			CityBuilderController.Instance.PlayerMapUnload -= OnPlayerMapUnload;
			// Also detached here in case Stop runs while a player map is still loaded.
			BuildingProcessScenario.Instance.TownHallLevelChanged -= OnTownHallLevelChanged;
			_instance = null;
		}

		#endregion life cycle

		/// <summary>
		/// Gets the singleton instance.
		/// </summary>
		public static ObjectsSequenceManager Instance
		{
			get { return _instance ?? (_instance = new ObjectsSequenceManager()); }
		}

		/// <summary>
		/// Gets the tiles bin.
		/// </summary>
		public TilesBin TilesBin { get; private set; }

		/// <summary>
		/// Gets the traps bin.
		/// </summary>
		public QuantityBin TrapsBin { get; private set; }

		/// <summary>
		/// Gets the buildings bin.
		/// </summary>
		public QuantityBin BuildingsBin { get; private set; }

		#region private non-static

		/// <summary>
		/// Each call assigns new bin objects, so a bin obtained earlier through GetBin or the
		/// properties keeps its old contents.
		/// </summary>
		private void RefreshSequences(Map map)
		{
			var townHallLevel = BuildingProcessScenario.Instance.TownHallLevel;
			var rds = ReferenceDataScenario.Instance;
			var tbMembers = TranslateToTiles(rds.TilesSequenceItems, townHallLevel);
			TilesBin = new TilesBin(tbMembers, map.Tiles);
			var qbMembers = TranslateToQuantity(rds.TrapsSequenceItems, townHallLevel);
			TrapsBin = new QuantityBin(qbMembers, map.Traps);
			qbMembers = TranslateToQuantity(rds.BuildingsSequenceItems, townHallLevel);
			BuildingsBin = new QuantityBin(qbMembers, map.Buildings);
		}

		/// <summary>
		/// Returns the object of the given tile component to its bin.
		/// </summary>
		/// <param name="tileComponent">The component to return.</param>
		public void ReturnObject(TileComponent tileComponent)
		{
			// Outside the player castle screen, returned objects are not counted back into any
			// bin.
			if (GameLogic.Instance.GameScreen != SollaRix.Services.Screen.PlayerCastle) return;
			var objectType = tileComponent.Type;
			// The bins are set only by RefreshSequences, so a player map must have loaded first;
			// tile types not listed here are ignored.
			switch (tileComponent.TileType)
			{
				case TileType.Tile:
					TilesBin.Push(objectType);
					break;
				case TileType.Trap:
					TrapsBin.Push(objectType);
					break;
				case TileType.Building:
					BuildingsBin.Push(objectType);
					break;
			}
		}

		/// <summary>
		/// Gets the object bin.
		/// </summary>
		/// <param name="tileComponent">Tile component.</param>
		/// <returns>Bin.</returns>
		public IBin GetBin(TileComponent tileComponent)
		{
			var tileType = tileComponent.TileType;
			switch (tileType)
			{
				case TileType.Tile:
					return TilesBin;
				case TileType.Trap:
					return TrapsBin;
				case TileType.Building:
					return BuildingsBin;
				default:
					// Unknown tile types are logged and give null, which callers must handle.
					Debug.LogError("Not implemented: TileType." + tileType);
					return null;
			}
		}

		#region event handling

		private void OnPlayerMapLoadComplete()
		{
			// Loads of other maps leave the bins from the last player map in place.
			if (!CityBuilderController.Instance.IsPlayerMap) return;
			var map = MapManager.Instance.Map;
			RefreshSequences(map);
			BuildingProcessScenario.Instance.TownHallLevelChanged += OnTownHallLevelChanged;
		}

		private void OnPlayerMapUnload()
		{
			BuildingProcessScenario.Instance.TownHallLevelChanged -= OnTownHallLevelChanged;
		}

		private void OnTownHallLevelChanged()
		{
			// Rebuilds from the identity scenario's player map rather than MapManager's current
			// map.
			RefreshSequences(PlayerIdentityScenario.Instance.PlayerMap);
		}

		#endregion event handling

		#endregion private non-static

		#region private static

		/// <summary>
		/// Builds one member per distinct building id, in first-seen order. Counts and max upgrade
		/// level come from the entry whose level equals the current town hall level.
		/// </summary>
		private static QuantityBinMember[] TranslateToQuantity(IList<SequenceItemContainer> containers, int townHallLevel)
		{
			var catalogItemIdsAdded = new HashSet<int>(EqualityComparers.Int32EqualityComparer.Instance);
			var list = new List<QuantityBinMember>();
			var rds = ReferenceDataScenario.Instance;
			for (int i = 0, iMax = containers.Count; i < iMax; i++)
			{
				var sic = containers[i];
				if (!catalogItemIdsAdded.Contains(sic.TowerBuildingId))
				{
					catalogItemIdsAdded.Add(sic.TowerBuildingId);
					var tbci = rds.GetCatalogItem(sic.TowerBuildingId);
					list.Add(new QuantityBinMember
					{
						CatalogId = sic.TowerBuildingId,
						Type = tbci.Title,
						NextTownHallLevel = -1
					});
				}
				// Entries for other levels only register the id; they are used again in the
				// next-level pass below.
				if (sic.TowerHouseLevel != townHallLevel) continue;
				QuantityBinMember tb = null;
				for (int j = 0; j < list.Count; j++)
				{
					var t = list[j];
					if (t.CatalogId == sic.TowerBuildingId)
					{
						tb = t;
						break;
					}
				}
				if (tb != null)
				{
					tb.FreeCount = sic.Quantity;
					tb.TotalCount = sic.Quantity;
					tb.MaxUpgradeLevel = sic.MaxUpgradeLevel;
					tb.NextTownHallLevel = -1;
				}
			}
			// NextTownHallLevel is set from each later-level entry with a larger quantity, so the
			// last such entry in list order is kept. For example, at town hall 3 with total 2 and
			// entries (level 4, qty 3) then (level 5, qty 4), it ends at 5.
			for (int i = 0, iMax = list.Count; i < iMax; i++)
			{
				var tbm = list[i];
				for (int j = 0, jMax = containers.Count; j < jMax; j++)
				{
					var sic = containers[j];
					if (sic.TowerBuildingId == tbm.CatalogId &&
						sic.TowerHouseLevel > townHallLevel &&
						sic.Quantity > tbm.TotalCount)
					{
						tbm.NextTownHallLevel = sic.TowerHouseLevel;
					}
				}
			}
			return list.ToArray();
		}

		/// <summary>
		/// Every container adds a member here, because the id set is never filled. Count is 1 only
		/// for entries at the current town hall level.
		/// </summary>
		private static List<TilesBinMember> TranslateToTiles(IList<SequenceItemContainer> containers, int townHallLevel)
		{
			var catalogItemIdsAdded = new HashSet<int>(EqualityComparers.Int32EqualityComparer.Instance);
			var list = new List<TilesBinMember>(containers.Count);
			var rds = ReferenceDataScenario.Instance;
			for (int i = 0, iMax = containers.Count; i < iMax; i++)
			{
				var sic = containers[i];
				var tbci = rds.GetCatalogItem(sic.TowerBuildingId);
				if (!catalogItemIdsAdded.Contains(sic.TowerBuildingId))
				{
					list.Add(new TilesBinMember
					{
						CatalogId = sic.TowerBuildingId,
						Type = tbci.Title,
						Count = sic.TowerHouseLevel == townHallLevel ? 1 : 0
					});
				}
				// The update below goes to the first member with this id, which may be one added
				// by an earlier entry.
				if (sic.TowerHouseLevel != townHallLevel) continue;
				TilesBinMember tb = null;
				foreach (var t in list)
				{
					if (t.CatalogId == sic.TowerBuildingId)
					{
						tb = t;
						break;
					}
				}
				if (tb != null)
				{
					tb.SequenceIndex = sic.SequenceIndex;
					tb.MaxUpgradeLevel = sic.MaxUpgradeLevel;
					tb.NextTownHallLevel = -1;
				}
			}
			// Takes the smallest level at or above the current one among entries with the same id,
			// treating a non-positive value as unset. For example, at town hall 3 with levels 2, 3
			// and 5, the result is 3.
			for (int i = 0, iMax = list.Count; i < iMax; i++)
			{
				var tbm = list[i];
				for (int j = 0, jMax = containers.Count; j < jMax; j++)
				{
					var sic = containers[j];
					if (sic.TowerBuildingId == tbm.CatalogId && sic.TowerHouseLevel >= townHallLevel)
					{
						if (tbm.NextTownHallLevel > 0)
						{
							tbm.NextTownHallLevel = Math.Min(tbm.NextTownHallLevel, sic.TowerHouseLevel);
						}
						else
						{
							tbm.NextTownHallLevel = sic.TowerHouseLevel;
						}
					}
				}
			}
			return list;
		}

		#endregion private static
	}
}
