/*
 * Inflates a unit's model through a shader amount on its inflation material, holds it, then
 * deflates it, while scaling the unit's jump distance. Update runs one delegate. Inflate lerps the
 * amount toward a target and then calls the _inflated continuation: OnInflated on the way up,
 * which switches to Wait, and OnDeflated on the way down. Wait holds the full amount for
 * EffectTime, then reuses Inflate to go back to zero. The effect ends once deflated, or when the
 * current jump completes if one is running. Interrupt restores the jump multiplier, the handlers
 * and the shader amount.
 */
using System;
using SollaRix.Client.Character;
using SollaRix.Client.Character.Tasking;
using SollaRix.Client.Character.Tasking.Effects;
using UnityEngine;

namespace SollaRix.Client.Mechanics.TrapEffects.Specific
{
    public sealed class InflationEffect : TrapEffectBase
    {
        private const string ShaderInflationAmountProperty = "_DispAmt";
        public float JumpDistanceMul;
        public float InflationTime;
        public float InflationAmount;
        private bool _active;
        private UnitController _unitController;
        private Action<UnitController> _update;
        private Action<UnitController> _inflated;
        private float _infAmtStart;
        private float _infAmtStop;
        private float _infTime;
        private float _time;

        /// <summary>
        /// Subscribed once per instance; the handler only acts while the effect is active.
        /// </summary>
        public InflationEffect()
        {
            var cm = CharacterManager.Instance;
            cm.OnSetThumble += SetThumble;
        }

        protected override void Activate(UnitController unitController)
        {
            // Switching units first restores the old unit's jump multiplier and drops its jump
            // handlers.
            if (_unitController != unitController)
            {
                if (_unitController != null)
                {
                    _unitController.SpeedRegulator.JumpDistanceMul = 1f;
                    _unitController.JumpIn.Complete -= JumpComplete;
                    _unitController.JumpOut.Complete -= JumpComplete;
                }
                unitController.SpeedRegulator.JumpDistanceMul = JumpDistanceMul;
                _unitController = unitController;
            }

            var effMaterial = unitController.EffectSettings.Inflation.Material;
            // Reading the material's current amount lets a repeat activation continue from a
            // partly inflated state; _infTime is seeded with the start-to-target ratio.
            _infAmtStart = effMaterial.GetFloat(ShaderInflationAmountProperty);
            _infAmtStop = InflationAmount;
            _infTime = _infAmtStart / _infAmtStop;
            _update = Inflate;
            _inflated = OnInflated;
            _active = true;
        }

        protected override void Update(UnitController unitController)
        {
            var u = _update;
            if (u != null) u(unitController);
        }

        protected override void Interrupt(UnitController unitController)
        {
            _active = false;
            _update = null;
            unitController.SpeedRegulator.JumpDistanceMul = 1f;
            unitController.JumpIn.Complete -= JumpComplete;
            unitController.JumpOut.Complete -= JumpComplete;
            unitController.EffectSettings.Inflation.Material.SetFloat(ShaderInflationAmountProperty, 0f);
        }

        private void Inflate(UnitController unitController)
        {
            _infTime += Time.deltaTime;
            // Mathf.Lerp clamps t, and once t reaches 1 the exact target is written before the
            // continuation runs.
            var t = _infTime / InflationTime;
            var newMat = Mathf.Lerp(_infAmtStart, _infAmtStop, t);

            var m = unitController.EffectSettings.Inflation.Material;
            m.SetFloat(ShaderInflationAmountProperty, newMat);

            if (t < 1f) return;
            m.SetFloat(ShaderInflationAmountProperty, _infAmtStop);
            _inflated(unitController);
        }

        private void OnInflated(UnitController unitController)
        {
            _time = 0f;
            _update = Wait;
        }

        private void Wait(UnitController unitController)
        {
            _time += Time.deltaTime;
            if (_time < EffectTime) return;
            _infAmtStart = InflationAmount;
            _infAmtStop = 0f;
            // Deflation restarts its timing from zero and runs from InflationAmount down to 0.
            _infTime = 0f;
            _update = Inflate;
            _inflated = OnDeflated;
        }

        private void OnDeflated(UnitController unitController)
        {
            _update = null;
            // Only JumpIn is checked, but completion of either jump ends the effect; Interrupt
            // unhooks both handlers, so the end runs once.
            if (unitController.JumpIn.IsActive)
            {
                // wait for jump complete
                unitController.JumpIn.Complete += JumpComplete;
                unitController.JumpOut.Complete += JumpComplete;
            }
            else
            {
                Interrupt(unitController);
                OnElapsed(this);
            }
        }

        private void SetThumble(CharacterManager characterManager)
        {
            // Does nothing when the effect is inactive or has never been activated.
            if (!_active || _unitController == null) return;

            var tumbleIn = _unitController.TumbleIn;
            if (tumbleIn.IsActive) tumbleIn.FinalizationPending = true;
            var tumbleOut = _unitController.TumbleOut;
            if (tumbleOut.IsActive) tumbleOut.FinalizationPending = true;
        }

        private void JumpComplete()
        {
            Interrupt(_unitController);
            OnElapsed(this);
        }
    }
}
