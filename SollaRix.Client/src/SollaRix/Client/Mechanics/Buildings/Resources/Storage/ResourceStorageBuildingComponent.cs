/*
 * Loads a storage building's server id, resource type and capacity from the catalog entry for its
 * tile type, and its current amount from the building state stored under its tile id. Each frame
 * it shows at most one of CapacityGameObjects as a fill-level indicator, and on destroy it leaves
 * ResourceStorageManager.
 */
using SollaRix.Client.GameMap;
using SollaRix.Client.Network.Scenarios;
using SollaRix.Services.Containers.TowerBuildings.Completed;
using UnityEngine;

namespace SollaRix.Client.Mechanics.Buildings.Resources.Storage {
	public class ResourceStorageBuildingComponent : ResourceBuildingComponent {
		public int ServerId;
		public GameObject[] CapacityGameObjects;

		public int ClientId {
			get { return TileComponent.Id; }
		}

		protected override void LoadReferenceData() {
			var catalogItem = ReferenceDataScenario.Instance.GetCatalogItem(TileComponent.Type);
			// With no catalog entry the fields keep their previous values.
			if(catalogItem == null) {
				Debug.LogError("CatalogItem not found for " + TileComponent.Type);
				return;
			}	
			ServerId = catalogItem.TowerBuildingId;
			ResourceType = (int)catalogItem.ResourceType;
			ResourceCapacity = catalogItem.ResourceCapacity;
		}

		public override void LoadActualState() {
			TbBuiltContainer state = BuildingsManager.Instance.GetState(ClientId);
			// A missing state leaves ResourceAmount as it was.
			if (state != null) {
				ResourceAmount = state.Amount;
			}
			
		}

		private void Update() {
			if (CapacityGameObjects != null && CapacityGameObjects.Length > 0) {
				// An empty or negative amount hides every indicator, and an exactly full store
				// shows only the last one.
				if (ResourceAmount <= 0) {
					for (int i = 0, count = CapacityGameObjects.Length; i < count; i++) {
						var view = CapacityGameObjects[i];
						view.SetActive(false);
					}
				} else if (ResourceAmount == ResourceCapacity) {
					if (CapacityGameObjects.Length <= 0) {
						return;
					}
					for (int i = 0, count = CapacityGameObjects.Length - 1; i < count; i++) {
						var view = CapacityGameObjects[i];
						view.SetActive(false);
					}
					CapacityGameObjects[CapacityGameObjects.Length - 1].SetActive(true);
				} else {
					// Each object covers an equal band of capacity. With capacity 100 and four
					// objects, diff is 25, so amount 60 gives index 2, and any amount past the
					// last band is clamped to the final object.
					int diff = ResourceCapacity / CapacityGameObjects.Length;
					int index = ResourceAmount / diff;
					if(index >= CapacityGameObjects.Length) {
						index = CapacityGameObjects.Length - 1;
					}
					for (int i = 0, count = CapacityGameObjects.Length; i < count; i++) {
						var view = CapacityGameObjects[i];
						view.SetActive(i == index);
					}
				}
			}
		}

		protected virtual void OnDestroy() {
			ResourceStorageManager.Instance.Remove(this);
		}
	}
}
