/*
 * Places road-block tiles at the open ends of city alleys and hides them while map editing is
 * active. A lazily created singleton subscribes to the edit controller on Start: entering edit
 * mode clears all road blocks, and leaving it rebuilds them from the player map container. Stop
 * drops the instance, both lists and the subscriptions. The two lists grow together, so each
 * spawned component has its tile record at the same index.
 */
using System.Collections.Generic;
using System.Linq;
using SollaRix.Client.CityBuilder;
using SollaRix.Client.CityBuilder.Controllers;
using SollaRix.Client.CityBuilder.TilesRandomizer;
using SollaRix.Client.Collections.Syncronized;
using SollaRix.Client.Extensions;
using SollaRix.Client.GameMap.MapLoaders.PlayerCastle;
using SollaRix.Services;
using UnityEngine;

namespace SollaRix.Client.GameMap {
	public sealed class RoadblocksManager : IGameLogicActivity {
		private static RoadblocksManager _instance;
		private readonly List<TileComponent> _roadBlocks = new List<TileComponent>();
		private readonly List<Tile> _roadblockTiles = new List<Tile>();

		public static RoadblocksManager Instance
		{
			// Created on first access; after Stop nulls it, the next access builds a fresh
			// instance.
			get { return _instance ?? (_instance = new RoadblocksManager());}
		}

		#region IGameLogicActivity implementation
		void IGameLogicActivity.Start() {
			EditController.Instance.Activated += EditOnActivated;
			EditController.Instance.Deactivated += EditOnDeactivated;
		}

		void IGameLogicActivity.Update() {
		}

		void IGameLogicActivity.Stop() {
			_instance = null;
			_roadBlocks.Clear();
			_roadblockTiles.Clear();
			EditController.Instance.Activated -= EditOnActivated;
			EditController.Instance.Deactivated -= EditOnDeactivated;
		}

		public Tile[] GetRoadBlockTiles()
		{
			return _roadblockTiles.ToArray();
		}

		#endregion

		#region privates methods
		private void ClearAllRoadBlocks()
		{
			foreach (var roadBlock in _roadBlocks)
			{
				// Entries whose Unity object is already gone are skipped, but both lists are still
				// emptied afterwards.
				if (roadBlock == null || roadBlock.gameObject == null) continue;
				roadBlock.gameObject.SetActive(false);
				roadBlock.gameObject.Destroy();
			}
			_roadBlocks.Clear();
			_roadblockTiles.Clear();
		}
		
		public void LocateCityRoadBlocks()
		{
			// Clearing first keeps repeated calls from stacking duplicate road blocks.
			ClearAllRoadBlocks();
			var mapContainer = PlayerMapLoader.Instance.MapContainer;
			var mapGameObject = MapManager.Instance.MapGameObject;
			// With no loaded map the method returns with both lists already empty.
			if (mapContainer == null || mapGameObject == null) return;

			var tiles = new List<TileComponent>(mapContainer.NodeCount);
			for (int i = 0, n = mapContainer.NodeCount; i < n; i++)
			{
				var node = mapContainer.Node(i);
				var cell = mapContainer.Cell(node.Position);
				var tile = cell.GetOutsideAlley();
				// Several nodes can share one outside alley, so the tiles list makes sure each
				// alley is processed only once; start tiles never get road blocks.
				if (tile == null || TileNameParser.IsStartTile(tile.Type) || tiles.Contains(tile)) continue;
				var endpoints = tile.GetUnconnectedEndpoins();
				var roadBlockAssets = SyncAssetCollections.RoadBlocks;

				foreach (var endpoint in endpoints)
				{
					// One road block per unconnected endpoint, using the first road-block asset,
					// placed at the endpoint offset and rotated to face its direction.
					var roadBlockTile = new Tile
					{
						Type = roadBlockAssets.First.Type,
						Position = endpoint.Offset,
                        Rotation = GameMath.DirectionToRotation(endpoint.Direction)
                    };

					var roadBlockSkin = roadBlockAssets.First.CityPrefab;
					// Skipping here also skips recording the tile, so the two lists stay the same
					// length.
					if (roadBlockSkin == null) continue;
					var roadBlockComponent = PlayerMapLoader.CreateTileComponent(roadBlockTile, roadBlockSkin);
					roadBlockComponent.transform.parent = mapGameObject.transform;
					_roadblockTiles.Add(roadBlockTile);
					_roadBlocks.Add(roadBlockComponent);
				}
				tiles.Add(tile);
			}
		}

		private void EditOnDeactivated(EditController editController, bool revertChanges)
		{
			LocateCityRoadBlocks();
		}

		private void EditOnActivated(EditController editController, MapContainer mapContainer)
		{
			ClearAllRoadBlocks();
		}
		#endregion
	}
}
