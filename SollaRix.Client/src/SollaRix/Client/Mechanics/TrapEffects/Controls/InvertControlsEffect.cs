/*
 * Inverts a unit's controls for EffectTime. Activate requests an inverted-input change at
 * ControlsChangePriority. Update adds frame time and calls OnElapsed once EffectTime is reached.
 * Interrupt cancels the change if one was made.
 */
namespace SollaRix.Client.Mechanics.TrapEffects.Controls
{
    using SollaRix.Client.Character.Tasking;
    using SollaRix.Client;
    using UnityEngine;
    using Input = UnityEngine.Input;

    /// <summary>
    ///	Inverts controls.
    /// </summary>
    public class InvertControlsEffect : TrapEffectBase
    {
        /// <summary>
        /// The default priority is 0, so whoever creates the effect must set a trap-specific value.
        /// </summary>
        public int ControlsChangePriority = 0;

        private CharacterControlsChange _change;
        private float _time;

        protected override void Activate(UnitController unitController)
        {
            _change = unitController.ControlsManager.InvertInput(EffectTime, ControlsChangePriority);
        }

        protected override void Update(UnitController unitController)
        {
            _time += Time.deltaTime;
            
            if (_time < EffectTime)
            {
                return;
            }

            OnElapsed(this);
        }

        protected override void Interrupt(UnitController unitController)
        {
            if (_change != null)
            {
                unitController.ControlsManager.CancelChange(_change);
            }
        }
    }
}
