/*
 * Freezes a unit. Activation removes any burning effect, blocks polymorph jumps and restarts
 * running, ignores input at Freeze priority and tints the freeze material. Update sums the health
 * the unit loses. Once that total reaches UnfreezeDamageAmount, the freeze is interrupted early;
 * otherwise it ends at EffectTime. Unfreeze unblocks jumps, sets the animator speed to 1 and
 * resets the material to white with no desaturation.
 */
namespace SollaRix.Client.Mechanics.TrapEffects.General
{
    using SollaRix.Client.Character;
    using SollaRix.Client.Character.Effects;
    using SollaRix.Client.Character.Tasking;
    using SollaRix.Client.Mechanics.TrapEffects.Specific;
    using UnityEngine;

    /// <summary>
    ///	Freezes hero.
    /// </summary>
    public sealed class FreezeEffect : TrapEffectBase
    {
        private const string TintColor = "_TintColor";
        private const string Desaturate = "_Desaturate";

        public int UnfreezeDamageAmount;

        private CharacterControlsChange _change;
        private int _prevHealth;
        private int _totlHealth;
        private float _time;

        protected override void Activate(UnitController unitController)
        {
            unitController.Effects.Discard<BurningEffect>();
            PolymorphEffect polymorphEffect = unitController.Effects.Find<PolymorphEffect>();
            if(polymorphEffect != null)
            {
                polymorphEffect.BlockJumps = true;
                // A polymorphed unit has its jumps blocked and running restarted, and Unfreeze
                // unblocks the jumps later.
                CharacterManager.Instance.StartRun();
            }
            _change = unitController.ControlsManager.IgnoreInput(EffectTime, TrapControlsChangePriority.Freeze);
            // The current health is the baseline for counting damage taken while frozen.
            _prevHealth = unitController.CurrHealth;
            
            FreezeEffectSettings settings = unitController.EffectSettings.Freeze;
            // Unity's implicit bool check skips the tint when no material is assigned.
            if (settings.Material)
            {
                settings.Material.SetColor(TintColor, settings.Color);
                settings.Material.SetFloat(Desaturate, settings.Desaturate);
            }
        }

        protected override void Update(UnitController unitController)
        {
            int currHealth = unitController.CurrHealth;
            _time += Time.deltaTime;

            if (currHealth != _prevHealth)
            {
                // Each change adds the health lost since the last check. For example, with a
                // threshold of 15, health going 100 → 90 → 85 gives totals of 10, then 15, which
                // ends the freeze. Healing makes the added amount negative and lowers the total.
                _totlHealth += _prevHealth - currHealth;
                _prevHealth = currHealth;

                if (_totlHealth >= UnfreezeDamageAmount)
                {
                    Interrupt(unitController);
                    OnElapsed(this);
                }
            }

            // The time path calls only Unfreeze and leaves the controls change, which was
            // requested for the same EffectTime. The damage path cancels that change through
            // Interrupt.
            if (_time >= EffectTime)
            {
                Unfreeze(unitController);
                OnElapsed(this);
            }
        }

        private void Unfreeze(UnitController unitController)
        {
            PolymorphEffect polymorphEffect = unitController.Effects.Find<PolymorphEffect>();
            if (polymorphEffect != null)
            {
                polymorphEffect.BlockJumps = false;
            }
            // This restores the normal animator speed during the unfreeze itself.
            unitController.Animator.speed = 1;
            
            FreezeEffectSettings settings = unitController.EffectSettings.Freeze;
            if (settings.Material)
            {
                settings.Material.SetColor(TintColor, Color.white);
                settings.Material.SetFloat(Desaturate, 0);
            }
        }

        protected override void Interrupt(UnitController unitController)
        {
            if (_change != null)
            {
                unitController.ControlsManager.CancelChange(_change);
            }
            Unfreeze(unitController);
        }
    }
}
