/*
 * Makes a single-use needle. The first unit to touch it hides the trap and loses Damage health.
 * Unless that unit already has a FreezeEffect, it also receives an InflationEffect built from this
 * trap's settings. ArmTrap clears the broken flag and activates the object again.
 */
using System;
using SollaRix.Client.Mechanics.TrapEffects.Specific;
using SollaRix.Client.UI;
using UnityEngine;


namespace SollaRix.Client.Mechanics.TrapControllers.InflationNeedle
{
    public sealed class InflationNeedleTrapController : TrapControllerBase
    {
        #region Fields

        //
        // General
        //
        public float InflationEffectTime;
        public float InflationTransitionTime;

        /// <summary>
        /// Passed unchanged to InflationEffect.InflationAmount; the inspector limits it to 0 to
        /// 0.1.
        /// </summary>
        [Range(0.0f, 0.1f)]
        public float InflationAmount = 0.05f;

        [Range(1.0f, 10.0f)]
        public float JumpDistanceMul;

        public int Damage;

        /// <summary>
        /// Set on the first unit hit; while it is true, OnEnable deactivates the object.
        /// </summary>
        private bool _broken;

        #endregion

        #region MonoBehaviour callbacks


        /// <summary>
        /// On enable/disable trap starts
        /// </summary>
        private void OnEnable()
        {
            if (_broken)
            {
                gameObject.SetActive(false);
            }
        }

        #endregion


        #region TrapControllerBase overriden methods

        /// <summary>
        /// Arm trap and figure wait for collision
        /// </summary>
        public override void ArmTrap()
        {
            _broken = false;
            // Clearing the flag first lets OnEnable keep the object active.
            gameObject.SetActive(true);
        }

        protected override void DestroyerCollisionEnter(ITrapDestructor destroyer, Collider source)
        {
            if (destroyer != null)
            {
                var target = destroyer as UnitController;
                if (target != null)
                {
                    // Ensure trap is broken without any damage
                    // and not process anything
                    if (_broken)
                    {
                        return;
                    }

                    // Break trap
                    _broken = true;
                    // Breaking the trap before applying damage and effects means any later contact
                    // returns early at the _broken check.
                    gameObject.SetActive(false);

                    // Fire damage
                    target.SpeedRegulator.UpdateHealth(-Damage, this);

                    // A frozen unit still takes the damage but gets no inflation.
                    if (target.Effects.Have<global::SollaRix.Client.Mechanics.TrapEffects.General.FreezeEffect>())
                    {
                        return; // Freeze blocks inflation effect
                    }

                    // Add inflation effect
                    var inflation = target.Effects.Create<InflationEffect>(true);

                    // Fill params
                    inflation.EffectTime = InflationEffectTime;
                    inflation.JumpDistanceMul = JumpDistanceMul;
                    inflation.InflationTime = InflationTransitionTime;
                    inflation.InflationAmount = InflationAmount;

                    target.Effects.Apply(inflation);
                }
            }
        }

        protected override void DestroyerCollisionExit(ITrapDestructor destroyer, Collider source)
        {
            // Nothing here
        }
        #endregion
    }
}
