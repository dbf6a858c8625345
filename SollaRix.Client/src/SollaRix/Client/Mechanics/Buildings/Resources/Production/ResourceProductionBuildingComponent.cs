/*
 * Runs a resource-producing building. Once LoadActualState installs OnUpdate, each frame on the
 * player's own map grows a fractional stock over real time up to capacity. Each discharge period,
 * it asks the production manager to engage cells for sacks and splits the stored amount across
 * them. Harvest subtracts from the stock and reports to the buildings manager. CalculateMapRoute
 * sorts routes from the tile's outside positions to a portal with LengthComparison and keeps the
 * first.
 */
using System;
using System.Collections.Generic;
using SollaRix.Client.CityBuilder;
using SollaRix.Client.CityBuilder.Controllers;
using SollaRix.Client.Extensions;
using SollaRix.Client.GameMap;
using SollaRix.Client.GameMap.MapLoaders.PlayerCastle;
using SollaRix.Client.Network.Scenarios;
using UnityEngine;

namespace SollaRix.Client.Mechanics.Buildings.Resources.Production
{
	public sealed class ResourceProductionBuildingComponent : ResourceBuildingComponent
	{
		public event Action<ResourceProductionBuildingComponent> Harvested;

		public int EngagedCellsCount
		{
			get { return ResourceSacks.Count; }
		}

		public int ClientId
		{
			get { return base.TileComponent.Id; }
		}

		public bool IsBoosted
		{
			get { return BoostProcessScenario.Instance.IsBoosted( ClientId ); }
		}

		public MapRoute MapRoute { get; private set; }

		public void CalculateMapRoute(MapContainer map)
		{
			// It might be called early than TileComponent start works
			if (TileComponent == null)
			{
				Start();
			}

			var entrances = TileGridLayout.GetOutsidePositions( TileComponent.Position, TileComponent.Rotation );
			var routes = new List<MapRoute>( entrances.Length );

			foreach (var loc in entrances)
			{
				// Outside positions that are off the map, or on cells without a tile, are skipped,
				// so only tiled positions become route starts.
				if (!map.ContainsCell( loc ))
				{
					continue;
				}

				var cell = map.Cell( loc );
				if (cell != null)
				{
					var tile = cell.GetTile();
					if (tile != null)
					{
						var route = MapRoute.CalculateRouteToPortal( map, loc );
						if (route != null)
						{
							routes.Add( route );
						}
					}
				}
			}

			routes.Sort( MapRoute.LengthComparison );
			// With no route found MapRoute becomes null, so GetEntranceEndpont needs a successful
			// CalculateMapRoute before it is called.
			MapRoute = routes.Count > 0 ? routes[0] : null;
		}

		public TileEndpoint GetEntranceEndpont()
		{
			return new TileEndpoint
			{
				Offset = MapRoute.Start,
				Direction = MapRoute.StartDirection
			};
		}

		public void UpdateResourceSacks()
		{
			Dispence();
		}

		public void Harvest(int resourceAmount)
		{
			// The remaining total, not the harvested amount, is what goes to the buildings
			// manager.
			ResourceAmount -= resourceAmount;
			BuildingsManager.Instance.OnHarvestMine( ServerId, ClientId, ResourceAmount );
			Harvested.SafeInvoke( this );
		}

		public readonly List<ResourceSackComponent> ResourceSacks = new List<ResourceSackComponent>();

		private float _produceState;

		private float _dischargeTime;

		public int ProductionRate;

		public float ProductionPeriod = 3600f;

		public float DischargePeriod;

		public int ServerId;

		/// <summary>
		/// Starts as a no-op, so Update does nothing until LoadActualState assigns OnUpdate.
		/// </summary>
		private Action _update = () => {};

		public void Discharge()
		{
			// For a positive period, adding twice the period pushes the timer past
			// DischargePeriod. A discharge attempt then happens at once, unless edit mode is
			// active or the sack limit is reached.
			Discharge( 2f * DischargePeriod );
		}

		private void Update()
		{
			_update();
		}

		private void OnDestroy()
		{
			_update = () => {};
			ResourceProductionManager.Instance.Remove( this );
			Harvested = null;
		}

		private void OnUpdate()
		{
			if (IsFull)
			{
				return;
			}
				
			if (!BuildingsManager.Instance.IsBuildFinished( ClientId ))
			{
				return;
			}
				
			var deltaTime = Time.unscaledDeltaTime;
			Produce( deltaTime );
			Discharge( deltaTime );
		}
			
		private void Produce(float deltaTime)
		{
			if (!CityBuilderController.Instance.IsPlayerMap)
			{
				return;
			}

			// Example: a rate of 100 over a 3600 s period and a 0.036 s frame add 0.001 to the
			// fractional state, and boosting halves the period so it adds 0.002. Only the whole
			// part moves into ResourceAmount and is sent to the server, while the fraction carries
			// over. A state of exactly 1 waits for the next frame.
			var productionPeriod = IsBoosted ? ProductionPeriod / 2 : ProductionPeriod;
			_produceState += ProductionRate * (deltaTime / productionPeriod);
			if (_produceState > 1f)
			{
				var deltaResource = (int)_produceState;
				ResourceAmount += deltaResource;
				_produceState -= deltaResource;
					
				// sync with server
				BuildingProcessScenario.Instance.SetResourceAmount( ClientId, ResourceAmount );
			}
				
			if (ResourceAmount > ResourceCapacity)
			{
				ResourceAmount = ResourceCapacity;
			}
		}
			
		private void Discharge(float deltaTime)
		{
			_dischargeTime += deltaTime;
			if (_dischargeTime <= DischargePeriod)
			{
				return;
			}

			// The elapsed time is kept during edit mode, so the discharge fires on the first
			// discharge call after editing ends.
			if (EditController.Instance.Active)
			{
				return;
			}
			
			_dischargeTime -= DischargePeriod;

			// The period is already consumed at this point, even when the sack limit stops this
			// discharge.
			if (ResourceSacks.Count >= GameConst.MaxResourceSacksPerMine)
			{
				return;
			}

			// The sacks already out stay; the new ones only top them up.
			ResourceProductionManager.Instance.EngageCells( PlayerMapLoader.Instance.MapContainer, saveCurrentState: true );
			if (ResourceSacks.Count <= 0)
			{
				return;
			}

			UpdateResourceSacks();
		}

		private void Dispence()
		{
			// CityBuilderController -> OnFieldMapLoaded accidentally touching resource to early...
			if (ResourceSacks.Count <= 0)
			{
				return;
			}

			// Example with a divider of 1, 10 resources and 3 sacks: each sack gets 3, and the
			// first also gets the remainder 1, so it holds 4.
			var resourceRatio = ResourceAmount / (ResourceProductionManager.DispenceResourceDevider * ResourceSacks.Count);
			var resourceReminder = ResourceAmount % (ResourceProductionManager.DispenceResourceDevider * ResourceSacks.Count);

			foreach (var sack in ResourceSacks)
			{
				sack.gameObject.SetActive( true );
				sack.ResourceType = ResourceType;
				sack.ResourceAmount = resourceRatio;
			}

			ResourceSacks[0].ResourceAmount += resourceReminder;
		}

		protected override void LoadReferenceData()
		{
			var layoutType = TileComponent.Type;
			var catalogItems = ReferenceDataScenario.Instance.GetCatalogItem( layoutType );
			// When the layout has no catalog entry, the error is logged and every reference value
			// keeps its previous value, so ProductionPeriod stays at its 3600 default.
			if (catalogItems == null)
			{
				Debug.LogError( "CatalogItem not found for " + TileComponent.Type, TileComponent );
				return;
			}

			ServerId = catalogItems.TowerBuildingId;
			ResourceType = (int)catalogItems.ResourceType;
			ResourceCapacity = catalogItems.ResourceCapacity;
			ProductionRate = catalogItems.ResourceProductionRate;
			ProductionPeriod = 3600f;
			DischargePeriod = GameConst.MineResourceDischargePeriod;
		}

		public override void LoadActualState()
		{
			if (EditController.Instance.Active)
			{
				return;
			}

			var state = BuildingsManager.Instance.GetState( TileComponent.Id );
			ResourceAmount = (state != null) ? state.Amount : 0;

			// Production starts only here; in edit mode the early return leaves the previous
			// per-frame action in place.
			_update = OnUpdate;
		}
	}
}
