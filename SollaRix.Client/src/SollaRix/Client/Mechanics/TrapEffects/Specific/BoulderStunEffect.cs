/*
 * Stuns a unit for EffectTime. Activation blocks polymorph jumps, puts the character into a fall
 * and ignores input at BoulderStun priority. When the time runs out, Update calls Interrupt and
 * then OnElapsed. Interrupt cancels the input change, restarts running and unblocks jumps.
 */
namespace SollaRix.Client.Mechanics.TrapEffects.Specific
{
    using Character.Controllers;
    using Character;

    using UnityEngine;
    using SollaRix.Client.Character.Tasking;

    public sealed class BoulderStunEffect : TrapEffectBase
    {
        private CharacterControlsChange _change;
        private float _time;
        protected override void Activate(UnitController unitController)
        {
            PolymorphEffect polymorphEffect = unitController.Effects.Find<PolymorphEffect>();
            if (polymorphEffect != null)
            {
                polymorphEffect.BlockJumps = true;
            }
            CharacterManager.Instance.SetFall();
            _change = unitController.ControlsManager.IgnoreInput(EffectTime , TrapControlsChangePriority.BoulderStun);
        }

        protected override void Update(UnitController unitController)
        {
            _time += Time.deltaTime;
            if (_time < EffectTime)
            {
                return;
            }
            
            Interrupt(unitController);
            OnElapsed(this);
        }

        protected override void Interrupt(UnitController unitController)
        {
            if (_change != null)
            {
                unitController.ControlsManager.CancelChange(_change);
            }

            // Running is restarted whenever the effect is interrupted, whether by timeout or from
            // outside.
            CharacterManager.Instance.StartRun();

            PolymorphEffect polymorphEffect = unitController.Effects.Find<PolymorphEffect>();
            if (polymorphEffect != null)
            {
                polymorphEffect.BlockJumps = false;
            }
        }
    }
}
