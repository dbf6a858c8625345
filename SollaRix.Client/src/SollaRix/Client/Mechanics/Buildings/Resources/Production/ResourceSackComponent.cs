/*
 * Represents a resource sack tile tied to a production building (Owner) at a grid Position and
 * Rotation. Enabling and disabling the component pass the sack to the Activated and Deactivated
 * subscribers, and destroying it drops it from ResourceProductionManager.ResourceSacks.
 */
using System;
using System.Collections.Generic;
using SollaRix.Client.CityBuilder;
using SollaRix.Client.Extensions;
using SollaRix.Services;
using UnityEngine;

namespace SollaRix.Client.Mechanics.Buildings.Resources.Production {
	public sealed class ResourceSackComponent : ResourceBuildingComponent {
		private readonly List<Action<ResourceSackComponent>> _activatedHandlers = new List<Action<ResourceSackComponent>>();
		private readonly List<Action<ResourceSackComponent>> _deactivatedHandlers = new List<Action<ResourceSackComponent>>();
		public ResourceProductionBuildingComponent Owner = null;
		public IntVector2 Position;
		public byte Rotation;

		/// <summary>
		/// Handlers sit in plain lists, so a delegate added twice runs twice.
		/// </summary>
		public event Action<ResourceSackComponent> Activated {
			add { _activatedHandlers.Add(value); }
			remove { _activatedHandlers.Remove(value); }
		}

		public event Action<ResourceSackComponent> Deactivated {
			add { _deactivatedHandlers.Add(value); }
			remove { _deactivatedHandlers.Remove(value); }
		}

		private void OnEnable() {
			_activatedHandlers.Invoke(this);
		}

		private void OnDisable() {
			_deactivatedHandlers.Invoke(this);
		}

		private void OnDestroy() {
			ResourceProductionManager.ResourceSacks.Remove(this);
		}

		protected sealed override void LoadReferenceData() {
			// Effectively unlimited: IsFull holds only when the amount reaches Int32.MaxValue.
			ResourceCapacity = Int32.MaxValue;
		}

		public sealed override void LoadActualState() {
		}
	}
}
