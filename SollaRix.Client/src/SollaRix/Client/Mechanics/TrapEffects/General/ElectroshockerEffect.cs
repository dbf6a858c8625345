/*
 * Applies an electric-shock trap effect to one unit. Activation switches the unit's shock visual
 * on with the configured fade times. Each update then spreads Damage evenly over the combined
 * fade-in and fade-out span and applies it to the unit's health in whole points. When the span has
 * passed, the visual is disabled and Elapsed is raised.
 */
using SollaRix.Client.Character.Tasking;
using SollaRix.Client.Character.Tasking.Effects;
using SollaRix.Client.Mechanics.TrapControllers;
using UnityEngine;

namespace SollaRix.Client.Mechanics.TrapEffects.General
{
    public sealed class ElectroshockerEffect : TrapEffectBase
    {
        public float Period;
        public int Damage;
        public float EffectFadeInDuration;
        public float EffectFadeOutDuration;

        private float _timeEffect;
        private UnitController _unitController;

        private float _damagePerSecond;
        private float _totalDamage;
        private int _previousIntDamage;
        private bool _isEffectApplied;

        protected override void Activate(UnitController unitController)
        {
            if (_unitController == unitController) return;

            if (_unitController != null)
                Interrupt(_unitController);

            _unitController = unitController;
            _unitController.EffectSettings.Electroshock.EffectFadeInDuration = EffectFadeInDuration;
            _unitController.EffectSettings.Electroshock.EffectFadeOutDuration = EffectFadeOutDuration;
            _unitController.EffectSettings.Electroshock.Enable();
            // The effect lasts exactly the two fades, so Damage 10 with fades of 0.5 and 1.5 gives
            // 2 seconds at 5 damage per second.
            EffectTime = EffectFadeInDuration + EffectFadeOutDuration;
            _damagePerSecond = Damage/EffectTime;
            _totalDamage = 0;
            _previousIntDamage = 0;
        }

        protected override void Update(UnitController unitController)
        {
            var dt = Time.deltaTime;
            _timeEffect += dt;

            var damageInDt = _damagePerSecond*dt;
            _totalDamage += damageInDt;
            // Clamping keeps the running sum from passing Damage when the last frame overshoots
            // the span.
            if (_totalDamage > Damage)
            {
                _totalDamage = Damage;
            }

            // Only whole points are applied and the fraction carries over, so at 5 per second and
            // 60 frames per second a point lands about every 12 frames.
            var intTotalDamage = Mathf.FloorToInt(_totalDamage);
            if (intTotalDamage > _previousIntDamage)
            {
                int difDamage = intTotalDamage - _previousIntDamage;
                // The third argument is true only for the first tick of a run; the flag is cleared
                // again when the effect elapses.
                _unitController.SpeedRegulator.UpdateHealth(-difDamage, null, !_isEffectApplied);
                _previousIntDamage = intTotalDamage;
                _isEffectApplied = true;
            }

            if (_timeEffect >= EffectTime)
            {
                _isEffectApplied = false;
                Interrupt(unitController);
                OnElapsed(this);
            }
        }

        protected override void Interrupt(UnitController unitController)
        {
            // Acts on the stored controller, not on the argument.
            _unitController.EffectSettings.Electroshock.Disable();
        }
    }
}
