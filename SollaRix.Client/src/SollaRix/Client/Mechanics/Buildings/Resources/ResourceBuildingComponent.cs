using System;
using SollaRix.Client.CityBuilder;
using SollaRix.Client.Mechanics.Buildings.Resources.Production;
using SollaRix.Client.Mechanics.Buildings.Resources.Storage;
using SollaRix.Client.Network.Scenarios;
using SollaRix.Services;
using UnityEngine;

namespace SollaRix.Client.Mechanics.Buildings.Resources {
	/// <summary>
	/// Base class for resource buildings. It registers itself with the matching manager in Start,
	/// once both tile components are found.
	/// </summary>
	public abstract class ResourceBuildingComponent : MonoBehaviour {
		public int ResourceType;
		public int ResourceCapacity;
		public int ResourceAmount;
		private TileComponent _tileComponent;
		private TileGridLayout _tileGridLayout;

		public TileComponent TileComponent {
			get {
				// ReSharper disable once PossibleNullReferenceException
				// Intentional: this function must be called when TileComponent is already assigned to a gameObject
				return _tileComponent ?? (_tileComponent = GetComponent<TileComponent>());
			}
		}

		public TileGridLayout TileGridLayout {
			get {
				// ReSharper disable once PossibleNullReferenceException
				// Intentional: this function must be called when TileGridLayout is already assigned to a gameObject
				return _tileGridLayout ?? (_tileGridLayout = GetComponent<TileGridLayout>());
			}
		}

		/// <summary>
		/// This uses &gt;= so that an amount above capacity still counts as full.
		/// </summary>
		public bool IsFull {
			get { return ResourceAmount >= ResourceCapacity; }
		}

		/// <summary>
		/// The result is negative when the amount exceeds capacity.
		/// </summary>
		public int FreeCapacity {
			get { return ResourceCapacity - ResourceAmount; }
		}

		protected abstract void LoadReferenceData();

		public abstract void LoadActualState();

		public static void ClearManagers() {
			ResourceStorageManager.Instance.Storages.Clear();
			ResourceProductionManager.Instance.Producers.Clear();
		}

		/// <summary>
		/// Sorts in ascending order of stored amount.
		/// </summary>
		public static int ResourceAmountComparison(ResourceBuildingComponent b1, ResourceBuildingComponent b2) {
			return b1.ResourceAmount.CompareTo(b2.ResourceAmount);
		}

		private static void Manage(ResourceBuildingComponent building) {
			// Catalog capacity and type are loaded on every screen but the city editor, which has
			// no reference data; there the serialized field values stay as they are.
			if (GameLogic.Instance.GameScreen != SollaRix.Services.Screen.CityEditor) {
				building.LoadReferenceData();
			}
			// Sacks get reference data but never join a manager.
			if (building is ResourceSackComponent) {
				return;
			}
			var storageBuilding = building as ResourceStorageBuildingComponent;
			if (storageBuilding != null) {
				// The Contains check prevents registering the same building twice.
				if (!ResourceStorageManager.Instance.Storages.Contains(storageBuilding)) {
					ResourceStorageManager.Instance.Manage(storageBuilding);
				}
				return;
			}
			var productor = building as ResourceProductionBuildingComponent;
			if (productor != null) {
				if (!ResourceProductionManager.Instance.Producers.Contains(productor)) {
					ResourceProductionManager.Instance.Manage(productor);
				}
				return;
			}
			// Any other subclass must be added here, or Start will throw.
			throw new NotImplementedException(building.GetType().ToString());
		}

		protected virtual void Start() {
			_tileComponent = GetComponent<TileComponent>();
			_tileGridLayout = GetComponent<TileGridLayout>();
			if (_tileComponent == null) {
				// A building may sit under a tile object, so the parent's TileComponent is used as
				// a fallback. TileGridLayout has no such fallback.
				_tileComponent = transform.parent.GetComponent<TileComponent>();
				if (_tileComponent == null) {
					Debug.LogError("TileComponent is null", this);
					return;
				}
			}
			if (_tileGridLayout == null) {
				Debug.LogError("TileGridLayout is null", this);
				return;
			}

			// Registration happens only when both components are found. If either is missing, the
			// error is logged and the building stays unmanaged.
			Manage(this);
		}
	}
}
