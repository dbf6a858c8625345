/*
 * Door trap that shows DoorGameObject when armed and hides it when a destroyer touches the trap.
 * Awake and ArmTrap check that the door and trigger references exist, and ArmTrap leaves the door
 * unchanged if either is missing.
 */
using UnityEngine;

namespace SollaRix.Client.Mechanics.TrapControllers.Door
{
	[RequireComponent(typeof (Collider))]
	public sealed class DoorTrapController : TrapControllerBase
	{
		private bool _active = true;

		public int Damage;
		public float StunTime;
		public GameObject DoorGameObject;
		public Collider TriggerCollider;

		private void Awake()
		{
			if (this.DoorGameObject == null)
			{
				Debug.LogError("DoorGameObject reference missing", this.gameObject);
			}

			// Without an assigned TriggerCollider, the collider on this object, which the
			// attribute requires, is used.
			if (this.TriggerCollider == null)
			{
				this.TriggerCollider = this.collider;
				if (this.TriggerCollider == null)
				{
					Debug.LogError("TriggerCollider reference missing", this.gameObject);
				}
			}
		}

		public override void ArmTrap()
		{
			if (this.DoorGameObject == null)
			{
				Debug.LogError("DoorGameObject reference missing", this.gameObject);
				return;
			}

			if (this.TriggerCollider == null)
			{
				Debug.LogError("TriggerCollider reference missing", this.gameObject);
				return;
			}
			// Arming makes the door visible again after an earlier collision hid it.
			this._active = true;
			this.DoorGameObject.SetActive(true);
		}

		/// <summary>
		/// A unit collision with a missing reference returns early and leaves the door shown. Every
		/// other path, including a null or non-unit destroyer, hides the door.
		/// </summary>
		protected override void DestroyerCollisionEnter(ITrapDestructor destroyer, Collider source)
		{
			if (destroyer != null)
			{
				var unitController = destroyer as UnitController;
				if (unitController != null)
				{
					if (this.DoorGameObject == null)
					{
						Debug.LogError("DoorGameObject reference missing", this.gameObject);
						return;
					}

					if (this.TriggerCollider == null)
					{
						Debug.LogError("TriggerCollider reference missing", this.gameObject);
						return;
					}
				}
			}
			this._active = false;
			this.DoorGameObject.SetActive(this._active);
		}


		protected override void DestroyerCollisionExit(ITrapDestructor destroyer, Collider source)
		{

		}

		private void EffectOnElapsed(Character.Tasking.Effects.IUnitEffect effect)
		{

		}
	}
}
