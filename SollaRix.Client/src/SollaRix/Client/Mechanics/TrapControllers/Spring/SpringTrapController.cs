/*
 * Spring trap that launches a unit controller touching it. It sets the unit's current and target
 * speed along or against the spring's facing, deals Damage, calls the character's jump and swaps
 * in a relay input policy. Touches are counted in _jumpsCount: the first one starts
 * SpringTrapRollUpCoroutine, which raises the spring to its collider height, and reaching
 * MaxJumpsCount deactivates the object. ArmTrap resets the count, sinks the spring to y = 0 and
 * reactivates it.
 */
using System.Collections;
using UnityEngine;

namespace SollaRix.Client.Mechanics.TrapControllers.Spring
{
	public sealed class SpringTrapController : TrapControllerBase
	{
		private const string CoroutineName = "SpringTrapRollUpCoroutine";

		public int Damage;
		public float JumpSpeed;
		public int MaxJumpsCount;

		private int _jumpsCount;
		/// <summary>
		/// Shared by every spring instance: the first Awake builds it, and each handler forwards to
		/// the InputHandlingPolicy.Default instance read at that moment.
		/// </summary>
		private static Character.InputHandling.RelayInputHandlingPolicy _inputHandlingPolicy;

		private float _dot;

		private void Awake()
		{
			if (_inputHandlingPolicy == null)
			{
				var defaultHandlingPolicy = Character.InputHandling.InputHandlingPolicy.Default;

				_inputHandlingPolicy = new Character.InputHandling.RelayInputHandlingPolicy
				{
					OnActivateUlt = marshall => defaultHandlingPolicy.OnActivateUlt(marshall),
					OnSingleTap = marshall => defaultHandlingPolicy.OnSingleTap(marshall),
					OnStandUp = marshall => defaultHandlingPolicy.OnStandUp(marshall),
					OnSwipeLeft = marshall => defaultHandlingPolicy.OnSwipeLeft(marshall),
					OnSwipeRight = marshall => defaultHandlingPolicy.OnSwipeRight(marshall),
					OnSwipeUp = marshall => defaultHandlingPolicy.OnSwipeUp(marshall)
				};
			}
		}

		private void OnEnable()
		{
			// Временное решение по дезактивации пружины.
			if(_jumpsCount >= MaxJumpsCount)
			{
				gameObject.SetActive(false);
			}
		}

		public override void ArmTrap()
		{
			_jumpsCount = 0;

			var position = transform.position;
			transform.position = new Vector3(position.x, 0, position.z);	// поднять пружину из-под земли.

			gameObject.SetActive(true);
			_dot = 0;
		}

		protected override void DestroyerCollisionEnter(ITrapDestructor destroyer, Collider source)
		{
			if (destroyer != null)
			{
				var controller = destroyer as UnitController;
				if (controller != null)
				{
					if (_jumpsCount >= MaxJumpsCount)
					{
						return;
					}

					// The dot is positive when the unit faces the way the spring does, giving
					// +JumpSpeed, and negative when it faces the other way. For example, JumpSpeed
					// 8 with dot -0.7 sets both speeds to -8, and a dot of exactly 0 gives Sign 1.
					_dot = Vector3.Dot(transform.forward, controller.transform.forward);
					var speed = Mathf.Sign(_dot) * JumpSpeed;
					controller.CurrSpeed = speed;
					controller.TargetSpeed = speed;
					controller.JumpOut.Complete += OnJumpComplete;
					controller.SpeedRegulator.UpdateHealth(-Damage, this);

					var characterManager = Character.CharacterManager.Instance;
					characterManager.SetJump();

					controller.ControlsManager.ApplyChange0(_inputHandlingPolicy, TrapControlsChangePriority.Spring, float.NaN);
					
					// The count is raised here once for the unit hit; this branch returns before
					// the count below.
					_jumpsCount++;

					// Временное решение по дезактивации пружины, анимация доиграет дальше.
					if(_jumpsCount >= MaxJumpsCount)
					{
						gameObject.SetActive(false);
						return;
					}
					else if (_jumpsCount == 1)
					{
						StartCoroutine(CoroutineName);
					}
					return;
				}
			}

			// A null destroyer or one that is not a unit still counts as a touch, but it gets no
			// launch, damage or input change.
			_jumpsCount++;
			
			// Временное решение по старту рассворачивания пружины, единичный вызов корутинов
			// но проверка сделана для более высоких скоростей юнитов.
			if (_jumpsCount == 1)
			{
				StartCoroutine(CoroutineName);
			}

			// Временное решение по дезактивации пружины.
			else if (_jumpsCount >= MaxJumpsCount)
			{
				gameObject.SetActive(false);
			}
		}

		protected override void DestroyerCollisionExit(ITrapDestructor destroyer, Collider source)
		{
			
		}

		private IEnumerator SpringTrapRollUpCoroutine()
		{
			var trap = transform;
			var position = trap.position;

			const float a = 1.0f;
			const float h = 0.01f;
			// The spring rises 1 unit per second until it is within h of s, the collider height
			// read once here, and then snaps to y = s. For example, from y = 0 with s = 0.5 it
			// stops after about 0.49 s.
			var s = collider.bounds.size.y;

			while (true)
			{
				var power = a * Time.deltaTime;

				var y = trap.position.y + power;
				trap.position = new Vector3(position.x, y, position.z);
				if (s - y <= h)
				{
					trap.position = trap.position = new Vector3(position.x, s, position.z); ;
					yield break;
				}
				else
				{
					yield return null;
				}
			}
		}

		private void OnJumpComplete()
		{
		}
	}
}
