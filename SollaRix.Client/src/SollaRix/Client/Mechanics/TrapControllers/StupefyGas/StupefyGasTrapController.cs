/*
 * Gas trap that works once per arming. The first unit controller to touch it gets a
 * StupefyGasEffect for EffectTime and takes Damage; then the cloud hides and _broken blocks later
 * hits until ArmTrap clears it and shows the cloud again. Awake falls back to this object's own
 * Collider when TriggerCollider is unset and builds the effect visual.
 */
using SollaRix.Client.Character;
using SollaRix.Client.Mechanics.TrapEffects.Specific;
using UnityEngine;

namespace SollaRix.Client.Mechanics.TrapControllers.StupefyGas
{
	// Где-то на карте разлито неизвестное вещество, от которого у ГГ кружится голова и
	// заплетаются ноги.
	[RequireComponent(typeof(Collider))]
	public sealed class StupefyGasTrapController : TrapControllerBase
	{
		public float EffectTime;
		public int Damage;

		public GameObject CloudGameObject;
		public Collider TriggerCollider;
		public StupefyGasEffectSettings EffectSettings;

		/// <summary>
		/// Becomes true after the gas hits a unit; only ArmTrap resets it.
		/// </summary>
		private bool _broken;

		private void Awake()
		{
			// Подтягивание реальных референсов внутри контроллера
			if (CloudGameObject == null)
			{
				Debug.LogError("CloudGameObject reference missing", gameObject);
			}

			if (TriggerCollider == null)
			{
				TriggerCollider = collider;
				if (TriggerCollider == null)
				{
					Debug.LogError("TriggerCollider component missing", gameObject);
				}
			}

			EffectSettings.Initialize();
		}

		private void OnEnabled()
		{
			if (CloudGameObject != null)
			{
				CloudGameObject.SetActive(!_broken);
			}
		}

		public override void ArmTrap()
		{
			_broken = false;

			if (CloudGameObject == null)
			{
				Debug.LogError("CloudGameObject reference missing", gameObject);
				return;
			}

			CloudGameObject.SetActive(true);
		}

		protected override void DestroyerCollisionEnter(ITrapDestructor destroyer, Collider source)
		{
			if (destroyer != null)
			{
				var controller = destroyer as UnitController;
				if (controller != null)
				{
					// Without a cloud object the hit is refused entirely, so no effect or damage
					// is applied.
					if (CloudGameObject == null)
					{
						Debug.LogError("CloudGameObject reference missing", gameObject);
						return;
					}

					if (_broken)
					{
						return;
					}

					var effect = controller.Effects.Create<StupefyGasEffect>(true);
					effect.EffectTime = EffectTime;
					effect.ControlsChangePriority = TrapControlsChangePriority.StupefyGas;
					controller.Effects.Apply(effect);

					controller.DealDamage(Damage);

					CloudGameObject.SetActive(false);
					_broken = true;
				}
			}
		}

		protected override void DestroyerCollisionExit(ITrapDestructor destroyer, Collider source)
		{
			
		}
	}
}
