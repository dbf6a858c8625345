/*
 * One hatch of a steam trap, driven by SteamTrapsTrapController. Activate shows the active steam
 * object and enables the collider, Open shows the open object with the collider off, and
 * Deactivate hides both. A unit controller that touches the hatch stands up, takes the owner's
 * Damage and gets a DisableControlsEffect for CharacterShockTime. When that effect elapses, the
 * owner disarms every hatch and the character starts running again. Any touch opens the hatch and
 * stops the owner's cycle through HatchOpen.
 */
using SollaRix.Client.Character;
using SollaRix.Client.Character.Tasking.Effects;
using SollaRix.Client.Mechanics.TrapEffects.Controls;
using SollaRix.Client.Mechanics.TrapEffects.Specific;
using UnityEngine;

namespace SollaRix.Client.Mechanics.TrapControllers.SteamTraps
{
	public sealed class SteamHatchController : TrapControllerBase
	{
		public SteamTrapsTrapController TrapController;
		public GameObject ActiveSteamGameObject;
		public GameObject OpenSteamGameObject;
		/// <summary>
		/// SteamHatchEffectSettings.Initialize builds the two steam objects from these settings and
		/// assigns them to ActiveSteamGameObject and OpenSteamGameObject.
		/// </summary>
		public SteamHatchEffectSettings EffectSettings;

		private void Awake()
		{
			if (TrapController == null)
			{
				Debug.LogError("TrapController reference missing", gameObject);
			}
		}

		private void EffectOnElapsed(IUnitEffect effect)
		{
			TrapController.DisarmTrap();
			
			var manager = CharacterManager.Instance;
			manager.StartRun();
		}

		public void Activate()
		{
			if (ActiveSteamGameObject == null)
			{
				Debug.LogError("ActiveSteamGameObject reference missing", gameObject);
				return;
			}

			if (OpenSteamGameObject == null)
			{
				Debug.LogError("OpenSteamGameObject reference missing", gameObject);
				return;
			}

			collider.enabled = true;
			OpenSteamGameObject.SetActive(false);
			ActiveSteamGameObject.SetActive(true);
		}

		public void Open()
		{
			if (ActiveSteamGameObject == null)
			{
				Debug.LogError("ActiveSteamGameObject reference missing", gameObject);
				return;
			}

			if (OpenSteamGameObject == null)
			{
				Debug.LogError("OpenSteamGameObject reference missing", gameObject);
				return;
			}

			collider.enabled = false;
			OpenSteamGameObject.SetActive(true);
			ActiveSteamGameObject.SetActive(false);
		}

		public void Deactivate()
		{
			if (ActiveSteamGameObject == null)
			{
				Debug.LogError("ActiveSteamGameObject reference missing", gameObject);
				return;
			}

			if (OpenSteamGameObject == null)
			{
				Debug.LogError("OpenSteamGameObject reference missing", gameObject);
				return;
			}

			collider.enabled = false;
			OpenSteamGameObject.SetActive(false);
			ActiveSteamGameObject.SetActive(false);
		}

		public override void ArmTrap()
		{
		}

		protected override void DestroyerCollisionEnter(ITrapDestructor destroyer, Collider source)
		{
			if (destroyer != null)
			{
				var unitController = destroyer as UnitController;
				if (unitController != null)
				{
					// компоновка "костылей"
					ActiveSteamGameObject.SetActive(true);

					// юнит достигает люка и встает на ноги.
					var characterManager = CharacterManager.Instance;
					characterManager.StartStand();
					Open();
					TrapController.HatchOpen();

					unitController.DealDamage(TrapController.Damage);

					var disableControlsEffect = unitController.Effects.Create<DisableControlsEffect>(false);
					disableControlsEffect.EffectTime = TrapController.CharacterShockTime;
					// EffectOnElapsed runs when the shock ends and disarms the whole trap, not
					// just this hatch.
					disableControlsEffect.Elapsed += EffectOnElapsed;
					unitController.Effects.Apply(disableControlsEffect);

					var polymorphEffect = unitController.Effects.Find<PolymorphEffect>();
					if (polymorphEffect != null)
					{
						// Only a unit that already carries a PolymorphEffect gets BlockJumps set;
						// otherwise this step is skipped.
						polymorphEffect.BlockJumps = true;
					}
				}
			}

			Open();
			TrapController.HatchOpen();
		}

		protected override void DestroyerCollisionExit(ITrapDestructor destroyer, Collider source)
		{
			
		}
	}
}
