/*
 * Flamethrower trap: ArmTrap selects the settings, precomputes the defence-rating bonuses and sets
 * up the flame visual. On contact a unit takes direct damage and then a burning effect that deals
 * damage over time. The burn is skipped if the unit is frozen or the health update returns false.
 * The trap stays active after unit hits; a non-unit destroyer removes the trap object.
 */
using SollaRix.Client.Mechanics.TrapControllers;
using Assets.Scripts.Client.Mechanics.DefenceRating;

using Assets.Scripts.Client;
using Assets.Scripts.Client.Mechanics.TrapControllers;
using UnityEngine;

using SollaRix.Services.Containers.Traps;
using SollaRix.Client.Mechanics.TrapEffects.General;

namespace SollaRix.Client.Mechanics.TrapControllers.Flamethrower
{
    public sealed class FlametowerTrapController : TrapControllerBase
    {
        public FlametowerTrapContainer TrapSettingsTunable;
        public FlamethrowerEffectSettings EffectSettings;
        private FlametowerTrapContainer _settings;
        private float _ratingDamageByTrap;
        private float _ratingDamageByTick;

        private void Awake()
        {
        }
        public override void ArmTrap()
        {
            if (UseServerSettings)
            {
                this._settings = TrapSettings as FlametowerTrapContainer;
                if (this._settings == null)
                {
                    Debug.LogWarning(string.Format("FlametowerTrapController: Cant extract settings container with object of type: {0}", TrapSettings != null ? TrapSettings.GetType().ToString() : "null"));
                    this._settings = this.TrapSettingsTunable;
                }
            }
            else
            {
                ("Not using server settings on trap: " + this).LogColored(Color.red);
                this._settings = this.TrapSettingsTunable;
            }
            // Two bonuses, both scaled by the castle defence rating: one is added to the hit
            // damage, the other to each burning tick.
            this._ratingDamageByTrap = this._settings.DefenceRatingFactorBase * DefenceRatingManager.CastleDerfenceRating;
            this._ratingDamageByTick = this._settings.DefenceRatingFactorByTick * DefenceRatingManager.CastleDerfenceRating;

            EffectSettings.Initialize(this);

        }

        protected override void DestroyerCollisionEnter(ITrapDestructor destroyer, Collider source)
        {
            if (destroyer != null)
            {
                var unitController = destroyer as UnitController;
                if (unitController != null)
                {
                    // Hit damage is applied first; a false result or an active FreezeEffect skips
                    // the burning effect.
                    if (!unitController.SpeedRegulator.UpdateHealth(-(
                        this._settings.Damage + this._ratingDamageByTrap), this) || unitController.Effects.Have<FreezeEffect>())
                    {
                        return;
                    }
                    var effect = unitController.Effects.Create<BurningEffect>(true);
                    // The burn lasts the step duration times the step count and ticks once per
                    // step; 0.5 s and 6 steps give 3 s with a tick every 0.5 s.
                    effect.EffectTime = this._settings.InfluenceStepDuration * this._settings.InfluenceStepsTotal;
                    effect.Period = this._settings.InfluenceStepDuration;
                    effect.Damage = this._settings.InfluenceStepDamage + this._ratingDamageByTick;
                    unitController.Effects.Apply(effect);
                }
                else
                {
                    // Non-unit destroyers remove the trap; null destroyers do nothing.
                    Debug.LogWarning("Trap Destroyed");
                    this.gameObject.SetActive(false);
                    Destroy(this.gameObject);
                }
            }
        }

        protected override void DestroyerCollisionExit(ITrapDestructor destroyer, Collider source)
        {
         
        }
    }
}
