/*
 * Stuns a unit: activation blocks its input for EffectTime and makes the character stand, each
 * update adds the frame time, and once that time passes EffectTime the input block is cancelled
 * and the effect reports that it has elapsed.
 */
namespace SollaRix.Client.Mechanics.TrapEffects.General
{
    using SollaRix.Client.Character;
    using SollaRix.Client.Character.Tasking;
    using UnityEngine;

    /// <summary>
    ///	Stuns hero.
    /// </summary>
    public sealed class StunEffect : TrapEffectBase
    {
        public bool Fall;
        public int ControlsChangePriority;
        /// <summary>
        /// Accumulated time since activation, starting from zero for each new effect instance.
        /// </summary>
        private float _time;
        private CharacterControlsChange _change;

        protected override void Activate(UnitController unitController)
        {
            // Input is ignored for the stun's duration at the configured priority.
            _change = unitController.ControlsManager.IgnoreInput(EffectTime, ControlsChangePriority); 
            if (Fall)
            {
                CharacterManager.Instance.StartStand();
            }
            else
            {
                CharacterManager.Instance.StartStand();
            }
        }

        protected override void Update(UnitController unitController)
        {
            _time += Time.deltaTime;
            
            // The comparison uses <=, so the stun lasts until the time strictly exceeds
            // EffectTime.
            if (_time <= EffectTime)
            {
                return;
            }

            // Cancelling here restores input exactly when the stun ends, instead of waiting for
            // the change's own duration to run out.
            Interrupt(unitController);

            OnElapsed(this);
        }

        protected override void Interrupt(UnitController unitController)
        {
            // The check lets Interrupt run safely before Activate has stored a change.
            if (_change != null)
            {
                unitController.ControlsManager.CancelChange(_change);
            }
        }


    }
}
