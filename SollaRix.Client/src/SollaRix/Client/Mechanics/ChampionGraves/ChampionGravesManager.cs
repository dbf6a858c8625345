/*
 * Places the champion grave objects on the city map and passes grave collection events on to
 * subscribers. LocateCityChampionGraves creates a tile from one shared prefab for each grave
 * location that BuildingsManager holds. It attaches the grave's ids to that tile and builds its
 * colliders. OnCollected re-raises a collection as the Collected event. The activity's Start and
 * Update do nothing; Stop only clears the singleton.
 */
using System;
using SollaRix.Client.CityBuilder;
using SollaRix.Client.Extensions;
using SollaRix.Client.GameMap;
using SollaRix.Client.GameMap.MapLoaders.PlayerCastle;
using SollaRix.Services;
using SollaRix.Services.Containers.Champions;
using UnityEngine;

namespace SollaRix.Client.Mechanics.ChampionGraves
{
	/// <summary>
	/// Окружение вокруг могил.
	/// </summary>
	public sealed class ChampionGravesManager : IGameLogicActivity
	{
		public event Action<ChampionGraveComponent, GameResources> Collected;

		private static ChampionGravesManager _instance;

		void IGameLogicActivity.Start()
		{

		}

		void IGameLogicActivity.Update()
		{

		}

		void IGameLogicActivity.Stop()
		{
			_instance = null;
		}

		/// <summary>
		/// Creates the instance on first access, and again after Stop.
		/// </summary>
		public static ChampionGravesManager Instance
		{
			get { return _instance ?? (_instance = new ChampionGravesManager()); }
		}

		public void LocateCityChampionGraves()
		{
			var source = BuildingsManager.Instance.ChampionGraves;

			// If the prefab cannot be loaded, no graves are placed and no error is logged.
			var prefab = Resources.Load<GameObject>(GameConst.ChampionsGraveCityPrefabResourcesPath);
			if (prefab == null) return;

			foreach (ChampionGraveLocationContainer item in source)
			{
				// The tile type is the prefab's name, and its position and rotation come from the
				// grave location.
				TileComponent tileComponent = PlayerMapLoader.CreateTileComponent(
						new Services.Tile
						{
							Position = item.Position,
							Rotation = item.Rotation,
							Type = prefab.name
						},
						prefab);

				// Attaches the tile under the map root, then takes its layout from the view's
				// content object.
				tileComponent.gameObject.transform.parent = MapManager.Instance.MapGameObject.transform;
				tileComponent.Layout = tileComponent.View.ContentGameObject.GetComponent<TileGridLayout>();

				// The component carries the grave and champion ids that collection code reads.
				var championGraveComponent = tileComponent.gameObject.AddComponent<ChampionGraveComponent>();
				championGraveComponent.Id = item.Id;
				championGraveComponent.ChampionCatalogId = item.ChampionCatalogId;

				TileCollidersController.CreateController(tileComponent);
			}
		}

		/// <summary>
		/// Re-raises a grave's collection with the resources gained, for listeners of Collected.
		/// </summary>
		public void OnCollected(ChampionGraveComponent championGraveComponent, GameResources amount)
		{
			Collected.SafeInvoke(championGraveComponent, amount);
		}
	}
}
