/*
 * Runs a treadmill trap that pushes a unit along or against its belt and damages it in steps while
 * it stays on. ArmTrap picks the settings (the server container if it casts to
 * ThreadmillTrapContainer, otherwise the inspector copy) and works out extra damage from the
 * castle defence rating. When a unit controller enters, its treadmill tracking controller gets
 * this trap's speeds and halt time and a direction taken from the unit's facing, and starts as a
 * parallel controller. A periodic damage effect is applied at the same time, and both are ended on
 * exit. ArmTrap must run before any entry, because entry reads _settings and _ratingDamage.
 */
namespace SollaRix.Client.Mechanics.TrapControllers.Treadmill
{
    using SollaRix.Client.UI;
    using UnityEngine;
    using SollaRix.Services.Containers.Traps;
    using Assets.Scripts.Client.Mechanics.DefenceRating;
    using SollaRix.Client.Character.Controllers;
    using SollaRix.Client.Mechanics.TrapEffects.Specific;

    /// <summary>
    /// Threadmill trap controller.
    /// </summary>
    public sealed class ThreadmillTrapController : TrapControllerBase
    {
        #region public constants
        #endregion

        #region public fields
        /// <summary>
        /// The settings.
        /// </summary>
        public ThreadmillTrapContainer TrapSettingsTunable;
        #endregion

        #region private constants
        #endregion

        #region private fields
        /// <summary>
        /// The settings.
        /// </summary>
        private ThreadmillTrapContainer _settings;

        /// <summary>
        /// Defence rating
        /// </summary>
        private float _ratingDamage;
        #endregion

        #region public constructors
        #endregion

        #region public methods
         
        /// <summary>
        /// Arms the trap.
        /// </summary>
        public override void ArmTrap()
        {
            // With server settings off, the inspector container is used directly.
            if (UseServerSettings)
            {
                _settings = TrapSettings as ThreadmillTrapContainer;

                // A null TrapSettings or a container of another type both end up here, and the
                // trap falls back to the inspector copy.
                if (_settings == null)
                {
                    Debug.Log(string.Format("ThreadmillTrapContainer: Cant extract settings container with object of type: {0}", TrapSettings != null ? TrapSettings.GetType().ToString() : "null"));
                    _settings = TrapSettingsTunable;
               }
            }
            else
            {
                Assets.Scripts.Client.DebugExtentions.LogColored("Not using server settings on trap: " + this, Color.red);
                _settings = TrapSettingsTunable;
            }

            // The extra damage is the factor times the castle rating. For example, a factor of 0.1
            // and a rating of 200 add 20 to each damage step. Whichever container was chosen must
            // be non-null here, since it is read at once.
            _ratingDamage = _settings.DefenceRatingFactor * DefenceRatingManager.CastleDerfenceRating;
        }
        #endregion

        #region protected methods
        /// <summary>
        /// <see cref="TrapControllerBase.DestroyerCollisionEnter"/>
        /// </summary>
        protected override void DestroyerCollisionEnter(ITrapDestructor destroyer, Collider source)
        {
            if (destroyer != null)
            {
                // Only destructors that are UnitControllers are affected; any other destructor
                // passes through unaffected.
                UnitController humanController = destroyer as UnitController;

                if (humanController != null)
                {
                    MusicManager.PlayTrapThreadmillStepSound();

                    var controller = humanController.TrapTreadmillTracking;
                    // These settings are copied on every entry, so the tracker always uses the
                    // values of the trap it is currently on.
                    controller.OvercomeAcceleration = _settings.OvercomeAcceleration;
                    controller.MaxOvercomeSpeed = _settings.MaxOvercomeSpeed;
                    controller.TakeOffDecceleration = _settings.TakeoffDecceleration;
                    controller.TrapHaltDuration = _settings.HaltDuration;

                    // The dot product with the negated trap forward is negative when the unit
                    // faces roughly along the trap's own forward. A unit facing the same way as
                    // the trap gets -1 and so Reverse. A unit facing the opposite way gets +1 and
                    // Forward. An exactly sideways unit gets 0 and Forward.
                    if (Vector3.Dot(humanController.transform.forward, -transform.forward) < 0)
                    {
                        controller.TrapDirection = TrapTreadmillController.TreadmillDirection.Reverse;
                        // Only in the reverse case are any running tumbles flagged with
                        // FinalizationPending.
                        if (humanController.TumbleIn.IsActive)
                        {
                            humanController.TumbleIn.FinalizationPending = true;
                        }
                        if (humanController.TumbleOut.IsActive)
                        {
                            humanController.TumbleOut.FinalizationPending = true;
                        }
                    }
                    else
                    {
                        controller.TrapDirection = TrapTreadmillController.TreadmillDirection.Forward;
                    }

                    // The tracking controller runs alongside the unit's current controller rather
                    // than replacing it, with null as the first argument.
                    humanController.BeginParallelController(null, humanController.TrapTreadmillTracking);

                    ThreadmillTrapEffect effect = humanController.Effects.Create<ThreadmillTrapEffect>(true);
                    // Each step's damage is the base step damage plus the rating damage. For
                    // example, 5 + 20 gives 25 per step, with InfluenceStepDuration as the period
                    // and TotalDuration as the effect time.
                    effect.Damage = _settings.InfluenceStepDamage + _ratingDamage;
                    effect.EffectTime = _settings.TotalDuration;
                    effect.Period = _settings.InfluenceStepDuration;

                    humanController.Effects.Apply(effect);
                }
            }
        }

        /// <summary>
        /// <see cref="TrapControllerBase.DestroyerCollisionExit"/>
        /// </summary>
        protected override void DestroyerCollisionExit(ITrapDestructor destroyer, Collider source)
        {
            if (null != destroyer)
            {
                UnitController humanController = destroyer as UnitController;

                if (humanController != null)
                {
                    // Leaving the trap both notifies the tracker and discards the damage effect,
                    // so the damage can stop before TotalDuration if the unit steps off.
                    humanController.TrapTreadmillTracking.NotifiyCharacterOutOfTrap();
                    humanController.Effects.Discard<ThreadmillTrapEffect>();
                }
            }
        }
        #endregion
    }
}
