/*
 * Runs a hidden arrow trap driven by two colliders and an Animator. A unit entering
 * ActivationCollider sets the animator's Active bool; if the unit is invisible, Update waits until
 * it becomes visible. While the animator is in the Shot state, Update turns the effect on, and a
 * unit entering DamageDealingCollider at that moment gets an electroshock. The shock locks the
 * trap until the activation collider reports an exit. ArmTrap must run before any damage is
 * possible, because it selects the settings and computes the rating bonus.
 */
using Assets.Scripts.Client;
using Assets.Scripts.Client.Mechanics.DefenceRating;
using SollaRix.Client.UI;
using SollaRix.Services.Containers.Traps;
using System.Collections;
using UnityEngine;


namespace SollaRix.Client.Mechanics.TrapControllers.HiddenArrows
{ 
    [RequireComponent(typeof(Animator))]
    public sealed class HiddenArrowsTrapController : TrapControllerBase
    {
        #region objectfields

        public Collider ActivationCollider;

        public Collider DamageDealingCollider;

        /// <summary>
        /// These fallback settings are used when server settings are off or when TrapSettings is
        /// not a HiddenarrowsTrapContainer.
        /// </summary>
        public HiddenarrowsTrapContainer TrapSettingsTunable;

        public HiddenArrowEffectSettings EffectSettings;

        #endregion objectfields

        #region Fields

        //
        // Params
        //
        private HiddenarrowsTrapContainer _settings;


        /// <summary>
        /// Extra damage from the castle defence rating, added to the base damage on each shock. For
        /// example, factor 0.1 and rating 300 give 30, so a base damage of 50 becomes 80.
        /// </summary>
        private float _ratingDamage;
        //
        // Component references
        //
        private Animator _animatorController;

        //
        // State
        //
        private IUnitTrapDestructor _invisibleActivatorPointer;


        /// <summary>
        /// True while the arrows are raised and a shot may still fire. It is cleared after one shot
        /// and on activation exit.
        /// </summary>
        [SerializeField]
        private bool _activated;

        /// <summary>
        /// Once a shock fires, every collision enter is ignored until ActivationCollisionExit
        /// clears this.
        /// </summary>
        private bool _killerFreeze;

        /// <summary>
        /// Kept so that an activation exit can stop the pending animator reset.
        /// </summary>
        private IEnumerator _selfDisableRoutine;
        #endregion

        #region Performance hashes
        private readonly int _activeBoolValue = Animator.StringToHash("Active");
        /// <summary>
        /// A full-path hash, compared with the base layer's nameHash in Update.
        /// </summary>
        private readonly int _shotState = Animator.StringToHash("Base Layer.Shot");
        #endregion

        #region MonoBehaviour callbacks

        /// <summary>
        /// Setup links and params
        /// </summary>
        private void Awake()
        {
            if (ActivationCollider == null)
            {
                Debug.LogError("Activation collider reference is missing");
            }

            if (DamageDealingCollider == null)
            {
                Debug.LogError("Damage dealing collider is missing");
            }

            _animatorController = GetComponent<Animator>();
        }

        #endregion

        #region TrapControllerBase overriden methods

        public override void ArmTrap()
        {
            if (UseServerSettings)
            {
                // A container of the wrong type falls back to the tunable settings after logging.
                _settings = TrapSettings as HiddenarrowsTrapContainer;

                if (_settings == null)
                {
                    Debug.LogError(string.Format(
                        "HiddenarrowsTrapContainer: Cant extract settings container with object of type: {0}",
                        TrapSettings != null ? TrapSettings.GetType().ToString() : "null"));

                    _settings = TrapSettingsTunable;
                }
            }
            else
            {
                DebugExtentions.LogColored("Not using server settings on trap: " + this, Color.red, null);

                _settings = TrapSettingsTunable;
            }

            // _settings must be non-null here, so TrapSettingsTunable has to be assigned for the
            // fallback paths.
            _ratingDamage = _settings.DefenceRatingFactor * DefenceRatingManager.CastleDerfenceRating;

            // Every arming starts with the effect switched off.
            EffectSettings.Initialize(this);
        }

        /// <summary>
        /// Setup trap for given unit.
        /// </summary>
        /// <param name="destroyer">Unit</param>
        /// <param name="source">Unit's collider</param>
        protected override void DestroyerCollisionEnter(ITrapDestructor destroyer, Collider source)
        {
            if (_killerFreeze)
            {
                return;
            }

            // Events from colliders other than these two are ignored.
            if (source == ActivationCollider)
            {
                ActivationCollisionEnter(destroyer);
            }

            else if (source == DamageDealingCollider)
            {
                DamagingCollisionEnter(destroyer);
            }
        }

        private void ActivationCollisionEnter(ITrapDestructor destroyer)
        {
            IUnitTrapDestructor tunedDestroyer = destroyer.UnitTrapDestructor;

            // The appear sound plays on every activation enter, for invisible units and for
            // destroyers without a unit part too.
            MusicManager.PlayTrapHiddenArrowsAppearSound();

            // An invisible unit does not raise the arrows; the stored pointer lets Update raise
            // them once it turns visible.
            if (tunedDestroyer != null && tunedDestroyer.IsInvisibleNow())
            {
                _invisibleActivatorPointer = tunedDestroyer;
                return;
            }

            _animatorController.SetBool(_activeBoolValue, true);
            _activated = true;
        }

        private void DamagingCollisionEnter(ITrapDestructor destroyer)
        {
            IUnitTrapDestructor tunedDestroyer = destroyer.UnitTrapDestructor;

            // Before ArmTrap, _settings is null. Without a prior activation the arrows are down.
            // In either case nothing happens.
            if (_settings == null || !_activated)
            {
                // Not really setup yet
                // Return
                return;
            }

            if (tunedDestroyer == null)
            {
                return;
            }

            MusicManager.PlayTrapHiddenArrowsShootSound();

            // A shock fires only while the effect is enabled, which Update ties to the Shot
            // animator state. Contact at any other time does nothing.
            if (EffectSettings.IsEnabled)
            {
                _killerFreeze = true;

                // ShockDuration is split equally between the two timing arguments, for example 2 s
                // gives 1 s and 1 s.
                tunedDestroyer.EnableElectroshockEffect(
                    _settings.Damage + _ratingDamage,
                    0.5f * _settings.ShockDuration,
                    0.5f * _settings.ShockDuration);

                // Clearing _activated stops a second shot. The coroutine lowers the Active bool
                // after the full ShockDuration.
                _activated = false;
                _selfDisableRoutine = SelfDisableAfterTrigger(_settings.ShockDuration);
                StartCoroutine(_selfDisableRoutine);
            }
        }

        private IEnumerator SelfDisableAfterTrigger(float timeToDelay)
        {
            var timeLeft = timeToDelay;

            // The countdown uses frame time, so it ends on the first frame after timeToDelay has
            // passed. For example, 1 s at 50 fps takes about 50 frames.
            while (timeLeft > 0.0f)
            {
                timeLeft -= Time.deltaTime;
                yield return new WaitForEndOfFrame();
            }

            // _killerFreeze is not cleared here; only an activation exit makes collisions count
            // again.
            _animatorController.SetBool(_activeBoolValue, false);
        }

        protected override void DestroyerCollisionExit(ITrapDestructor destroyer, Collider source)
        {
            if (source == ActivationCollider)
            {
                ActivationCollisionExit(destroyer);
            }
        }

        private void ActivationCollisionExit(ITrapDestructor destroyer)
        {
            // Leaving the activation area resets every state flag and cancels any pending reset.
            _animatorController.SetBool(_activeBoolValue, false);
            _activated = false;
            _killerFreeze = false;

            _invisibleActivatorPointer = null;

            if (_selfDisableRoutine != null)
            {
                StopCoroutine(_selfDisableRoutine);
                _selfDisableRoutine = null;
            }
        }

        #endregion

        private void Update()
        {
            // The arrows rise as soon as a remembered invisible unit becomes visible. An
            // activation exit clears the pointer first.
            if (_invisibleActivatorPointer != null && !_invisibleActivatorPointer.IsInvisibleNow())
            {
                _animatorController.SetBool(_activeBoolValue, true);
                _activated = true;
                _invisibleActivatorPointer = null;
            }

            // The effect follows the base layer's state every frame: on in Shot, off everywhere
            // else.
            if (_animatorController.GetCurrentAnimatorStateInfo(0).nameHash == _shotState)
            {
                if (!EffectSettings.IsEnabled)
                {
                    EffectSettings.Enable(this);
                }
            }
            else
            {
                if (EffectSettings.IsEnabled)
                {
                    EffectSettings.Disable();
                }
            }
        }
    }
}
