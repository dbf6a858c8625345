using System.Collections;
using UnityEngine;

namespace SollaRix.Client.Mechanics.TrapControllers.SteamTraps
{
	/// <summary>
	/// Vents the hatches one at a time, in array order and in an endless loop, each for
	/// HatchActiveTime seconds. When a unit reaches a hatch, the cycle stops.
	/// </summary>
	public sealed class SteamTrapsTrapController : TrapControllerBase
	{
		private const string CoroutineName = "TrapActivityCoroutine";
		
		[Range(0.1f, 100f)] public float HatchActiveTime;			// сколько времени люк будет пускать пар
		[Range(0.1f, 100f)] public float CharacterShockTime;		// сколько времени юнит будет стоять подпалиной
		public int Damage;											// урон полученный от люка

		public SteamHatchController[] HatchControllers;				// список всех люков этого экземпляра капсула
		public SteamTrapsEffectSettings EffectSettings;				// настройка хранения паренов и префабов

		private bool _isTriggered;									// флаг, указывающий завершился ли цикл работы капсула
		private bool _coroutineStarted;								// флаг, указывающий на состояния корутины внутри экземпляра

		private void Awake()
		{
			// Exits before the effect setup when there are no hatches; DisarmTrap would otherwise
			// read Length on a null array.
			if (HatchControllers == null || HatchControllers.Length <= 0)
			{
				Debug.LogError("HatchControllers is empty", gameObject);
				return;
			}

			// запускаем скрипты которые кэшируют модель с реальными префабами
			EffectSettings.Initialize(this);

			// Выключаем все цвета и колайдеры изначально.
			DisarmTrap();
		}

		private void OnEnable()
		{
			// A trap that has already caught a unit stays idle when re-enabled, and a cycle that
			// is already running is not started twice.
			if (_isTriggered || _coroutineStarted)
			{
				return;
			}

			StartActivityCoroutine();
		}

		private void OnDisable()
		{
			StopActivityCoroutine();
		}

		public override void ArmTrap()
		{
			if (HatchControllers == null || HatchControllers.Length <= 0)
			{
				Debug.LogError("HatchControllers is empty", gameObject);
				return;
			}

			_isTriggered = false;

			if (_coroutineStarted)
			{
				return;
			}

			// StartCoroutine fails on an inactive object; OnEnable starts the cycle later in that
			// case.
			if (enabled && gameObject.activeInHierarchy)
			{
				StartActivityCoroutine();
			}
		}

		protected override void DestroyerCollisionEnter(ITrapDestructor destroyer, Collider source)
		{
			// Боевая логика определена отдельно в скрипте контроллера люков.
		}

		protected override void DestroyerCollisionExit(ITrapDestructor destroyer, Collider source)
		{
			
		}

		private IEnumerator TrapActivityCoroutine()
		{
			_coroutineStarted = true;

			var hatchIndex = 0;
			var hatchCount = HatchControllers.Length;
			while (hatchIndex < hatchCount)
			{
				HatchControllers[hatchIndex].Deactivate();
				hatchIndex++;
			}

			// The hatch count is read again on each pass, so changes to the array take effect on
			// the next round.
			while (true)
			{
				hatchIndex = 0;
				hatchCount = HatchControllers.Length;
				if (hatchCount <= 0)
				{
					yield return null;
				}
				while (hatchIndex < hatchCount)
				{
					var controller = HatchControllers[hatchIndex];
					controller.Activate();
					yield return new WaitForSeconds(HatchActiveTime);

					controller.Deactivate();
					hatchIndex++;
				}
			}
		}

		public void HatchOpen()
		{
			_isTriggered = true;
			StopActivityCoroutine();
		}

		public void DisarmTrap()
		{
			var length = HatchControllers.Length;
			for (var i = 0; i < length; i++)
			{
				var controller = HatchControllers[i];
				controller.Deactivate();
			}

			StopActivityCoroutine();
		}

		private void StartActivityCoroutine()
		{
			_coroutineStarted = true;
			StartCoroutine(CoroutineName);
		}

		/// <summary>
		/// StopAllCoroutines also stops any other coroutine this component has started.
		/// </summary>
		private void StopActivityCoroutine()
		{
			_coroutineStarted = false;
			StopCoroutine(CoroutineName);
			StopAllCoroutines();
		}
	}
}
