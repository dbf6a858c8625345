/*
 * Makes a unit ignore input for EffectTime. Activate requests an ignore-input change at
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
    ///	Disables controls.
    /// </summary>
    public sealed class DisableControlsEffect : TrapEffectBase
    {
        /// <summary>
        /// The default priority is 0, so whoever creates the effect must set a trap-specific value.
        /// </summary>
        public int ControlsChangePriority = 0;

        private CharacterControlsChange _change;
        private float _time;

        protected override void Activate(UnitController unitController)
        {
            _change = unitController.ControlsManager.IgnoreInput(EffectTime, ControlsChangePriority);
        }

        protected override void Update(UnitController unitController)
        {
            _time += Time.deltaTime;
            
            // While the accumulated time is below EffectTime, the method returns early; from then
            // on OnElapsed is called.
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
