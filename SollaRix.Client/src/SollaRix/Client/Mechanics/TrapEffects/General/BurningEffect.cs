/*
 * Burns a unit, dealing Damage every Period seconds for EffectTime while the unit's burning visual
 * is on. Activate binds the effect to one unit, first interrupting any previously bound unit. It
 * also subscribes to tumble and jump completion, so finishing a tumble or jump ends the burn
 * early. Each ending path calls Interrupt, which unsubscribes and turns the visual off, before
 * OnElapsed.
 */
namespace SollaRix.Client.Mechanics.TrapEffects.General
{
    using SollaRix.Client.Character;
    using SollaRix.Client.Mechanics.TrapControllers;

    /// <summary>
	/// Burning effect.
    /// </summary>
    public sealed class BurningEffect : TrapEffectBase
    {
       public float Period;
       public float Damage;

       private float _timeEffect;
       private float _timeDamage;
       private UnitController _unitController;

        protected override void Activate(UnitController unitController)
        {
            // Activating again on the same unit changes nothing and does not reset the timers.
            if (_unitController == unitController)
            {
                return;
            }

            

            if (_unitController != null)
            {
                Interrupt(_unitController);
            }

            unitController.TumbleIn.Complete += OnThumbleComplete;
            unitController.TumbleOut.Complete += OnThumbleComplete;
            unitController.JumpIn.Complete += OnJumpComplete;
            unitController.JumpOut.Complete += OnJumpComplete;

            _unitController = unitController;

            _unitController.EffectSettings.Burning.Enable();

            
        }

	   private void OnThumbleComplete()
	   {
	       // Interrupt is called before OnElapsed, so the handlers are removed and the visual is
	       // turned off before the effect reports that it has ended.
	       Interrupt(_unitController);
		   OnElapsed(this);
	   }

	   private void OnJumpComplete()
	   {
            UnityEngine.Debug.Log("OnJumpComplete");
			Interrupt(_unitController);
		   OnElapsed(this);
	   }

        protected override void Update(UnitController unitController)
        {
			float deltaTime = UnityEngine.Time.deltaTime;

            _timeDamage += deltaTime;

            // At most one tick is dealt per frame, and subtracting Period keeps any remainder. For
            // example, with a Period of 0.5 and frames of 0.3 s, damage falls at 0.6 s with 0.1
            // carried over, then at 1.2 s.
            if (_timeDamage >= Period)
            {
                unitController.SpeedRegulator.UpdateHealth(-Damage, null);
                _timeDamage -= Period;
            }

            _timeEffect += deltaTime;
            if (_timeEffect >= EffectTime)
            {
                Interrupt(unitController);
                OnElapsed(this);
            }

        }


        protected override void Interrupt(UnitController unitController)
        {
            unitController.TumbleIn.Complete -= OnThumbleComplete;
            unitController.TumbleOut.Complete -= OnThumbleComplete;
            unitController.JumpIn.Complete -= OnJumpComplete;
            unitController.JumpOut.Complete -= OnJumpComplete;
            // The visual is switched off through the bound unit, not through the parameter.
            _unitController.EffectSettings.Burning.Disable();
        }
    }
}
