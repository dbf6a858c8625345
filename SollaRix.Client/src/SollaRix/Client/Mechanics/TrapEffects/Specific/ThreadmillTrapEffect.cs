/*
 * Damages a unit by Damage every Period seconds and raises Elapsed once EffectTime has passed.
 * Activation only records the unit, after releasing any previous one.
 */
using SollaRix.Client.Character.Tasking;
using SollaRix.Client.Character.Tasking.Effects;
using SollaRix.Client.Mechanics.TrapControllers;

namespace SollaRix.Client.Mechanics.TrapEffects.Specific
{
    public sealed class ThreadmillTrapEffect : TrapEffectBase
    {
        public float Period;
        public float Damage;
        private float _timeDamage;
        private float _timeEffect;
        private UnitController _unitController;

        protected override void Activate(UnitController unitController)
        {
            if (_unitController == unitController)
                return;

            if (_unitController != null)
            {
                Interrupt(_unitController);
            }

            _unitController = unitController;
        }

        protected override void Update(UnitController unitController)
        {
            var dt = UnityEngine.Time.deltaTime;
            _timeDamage += dt;

            // At most one tick lands per frame and the remainder carries over, so Period 0.5 at 60
            // frames per second hits about every 30 frames.
            if (_timeDamage >= Period)
            {
                unitController.SpeedRegulator.UpdateHealth(-Damage, null);
                _timeDamage -= Period;
            }

            _timeEffect += dt;

            if (_timeEffect >= EffectTime)
            {
                OnElapsed(this);
            }
        }

        protected override void Interrupt(UnitController unitController)
        {
        }
    }
}
