/*
 * Runs a hidden spike trap as a four-state cycle: Hidden, Show, Arm and Hide. A unit touching any
 * collider other than DamageDealingCollider while the trap is Hidden starts TrapProcessor, unless
 * the unit's InvisibilityUltimate is active. The processor plays the show animation and waits
 * SpikesPopupDelay. It then enables the damage collider and plays the Shot state with the particle
 * effect for SpikesArmedDuration. Finally it plays Hide and disables the collider. A unit entering
 * the damage collider during Arm loses the configured damage plus the defence rating bonus.
 * ArmTrap must run first to choose the settings and set up the effect.
 */
using Assets.Scripts.Client;
using Assets.Scripts.Client.Mechanics.DefenceRating;
using SollaRix.Client.Character;
using SollaRix.Client.UI;
using SollaRix.Services.Containers.Traps;
using System.Collections;
using UnityEngine;

namespace SollaRix.Client.Mechanics.TrapControllers.HiddenSpike
{
    [RequireComponent(typeof(Animator))]
    public sealed class HiddenSpikesTrapController : TrapControllerBase
    {
        #region objectfields

        /// <summary>
        /// Awake disables this collider. It is enabled only from the end of Show until the end of
        /// Hide.
        /// </summary>
        public Collider DamageDealingCollider;

        public HiddenspikesTrapContainer TrapSettingsTunable;

        public HiddenSpikeEffectSettings EffectSettings;

        #endregion objectfields

        #region Fields

        //
        // Params
        //
        private HiddenspikesTrapContainer _settings;
        /// <summary>
        /// The rating bonus; for example, factor 0.05 and rating 400 add 20 to the base damage.
        /// </summary>
        private float _ratingDamage;


        // State
        private State _state;

        //
        // Component references
        //
        private Animator _animatorController;

        //
        // State hashes
        //
        private int _showStateHash;
        private int _armStateHash;
        private int _hideStateHash;
        #endregion

        #region MonoBehaviour callbacks

        /// <summary>
        /// Setup links and params
        /// </summary>
        private void Awake()
        {
            if (DamageDealingCollider == null)
            {
                Debug.LogError("HiddenSpikesTrapController: DamageDealingCollider missing", this);
                return;
            }

            _animatorController = GetComponent<Animator>();

            _showStateHash = Animator.StringToHash("Base Layer.Show");
            // The Arm step plays the animator state at path Base Layer.Shot.
            _armStateHash = Animator.StringToHash("Base Layer.Shot");
            _hideStateHash = Animator.StringToHash("Base Layer.Hide");

            // The spikes start retracted and harmless.
            DamageDealingCollider.enabled = false;
            _state = State.Hidden;
        }

        private void OnDisable()
        {
            // Poses the animator near the end of Hide (normalized time 0.95) and evaluates it with
            // a manual Update while in playback mode, so the spikes sit retracted. The state
            // returns to Hidden so the next contact starts a fresh cycle.
            _animatorController.StartPlayback();
            _animatorController.Play(_hideStateHash, 0, 0.95f);
            _animatorController.Update(Time.deltaTime);

            _state = State.Hidden;
        }

        #endregion

        #region TriggerControllerBase overriden methods

        public override void ArmTrap()
        {
            if (UseServerSettings)
            {
                _settings = TrapSettings as HiddenspikesTrapContainer;

                if (_settings == null)
                {
                    Debug.LogWarning(string.Format(
                        "HiddenspikesTrapContainer: Cant extract settings container with object of type: {0}",
                        TrapSettings != null ? TrapSettings.GetType().ToString() : "null"));

                    // A container of the wrong type falls back to the tunable settings after a
                    // warning.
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

            // Each arming calls Initialize on the effect settings.
            EffectSettings.Initialize(this);

            // Samples the first frame of Show and then enters playback mode. The Show step calls
            // StopPlayback before playing.
            _animatorController.Play(_showStateHash, 0, 0.0f);
            _animatorController.StartPlayback();
        }

        protected override void DestroyerCollisionEnter(ITrapDestructor destroyer, Collider source)
        {
            if (destroyer != null)
            {
                var tunedDestroyer = destroyer as UnitController;
                if (tunedDestroyer != null)
                {
                    if (source != DamageDealingCollider)
                    {
                        if (_state == State.Hidden)
                        {
                            // Skip trap until character stops using invisibility
                            if (!(tunedDestroyer.ChampionUltimate is Character.Ultimates.InvisibilityUltimate)
                                 || !tunedDestroyer.ChampionUltimate.IsEnabled)
                            {
                                // A unit without an active invisibility ultimate starts the
                                // processor. An invisible unit is ignored for this contact.
                                _state = State.Show;
                                StartCoroutine(TrapProcessor());
                            }
                        }
                        // Only applies while the processor is already running.
                        else
                        {
                            _state = State.Show;
                        }
                    }
                    else if (_state == State.Arm)
                    {
                        // Fire damage
                        tunedDestroyer.SpeedRegulator.UpdateHealth(-(_settings.Damage + _ratingDamage), this);
                    }
                }
            }
        }

        protected override void DestroyerCollisionExit(ITrapDestructor destroyer, Collider source)
        {
            // Any exit, by any destroyer from either collider, writes Hide whenever the trap is
            // not Hidden.
            if (_state != State.Hidden)
            {
                _state = State.Hide;
            }
        }

        #endregion

        #region State handlers

        private IEnumerator TrapProcessor()
        {
            // Each state does its work, waits, then writes the next state. The loop ends when Hide
            // sets Hidden.
            while (_state != State.Hidden)
            {
                switch (_state)
                {
                    case State.Show:
                        MusicManager.PlayTrapHiddenSpikesAppearSound();

                        // Begin animation
                        _animatorController.StopPlayback();
                        // The show speed that follows is SpikesPopupDelay divided by the current
                        // state's length, never below 1. For example, a 2 s delay and a 1 s length
                        // give 2, while a 0.5 s delay gives 1.
                        _animatorController.Play(_showStateHash, 0, 0.0f);

                        // Correct speed if needed
                        _animatorController.speed = Mathf.Clamp(
                            _settings.SpikesPopupDelay / _animatorController.GetCurrentAnimatorStateInfo(0).length,
                            1.0f, float.MaxValue);

                        // Pause processing until full animation went on
                        yield return new WaitForSeconds(_settings.SpikesPopupDelay);

                        // Resume animation
                        _animatorController.speed = 1.0f;

                        // Activate damage dealing collider
                        DamageDealingCollider.enabled = true;

                        // Set new state
                        _state = State.Arm;
                        break;

                    case State.Arm:
                        // Begin animation
                        _animatorController.Play(_armStateHash, 0, 0.0f);

                        // Starts or refreshes the particle cloud each time the spikes arm.
                        EffectSettings.Enable(this);

                        // Wait for timeout
                        yield return new WaitForSeconds(_settings.SpikesArmedDuration);

                        // Set new state
                        _state = State.Hide;
                        break;

                    case State.Hide:
                        // Begin animation
                        _animatorController.Play(_hideStateHash, 0, 0.0f);

                        // Wait till end of animation
                        yield return new WaitForSeconds(_animatorController.GetCurrentAnimatorStateInfo(0).length);
                        // Returns the animator to playback mode, as ArmTrap and OnDisable do,
                        // while the spikes rest retracted.
                        _animatorController.StartPlayback();

                        // Deactivate damage dealing collider
                        DamageDealingCollider.enabled = false;

                        // Set new state
                        _state = State.Hidden;
                        break;
                }
            }
        }

        /// <summary>
        /// Hidden is both the idle state and the processor's exit condition.
        /// </summary>
        private enum State
        {
            Hidden,
            Show,
            Arm,
            Hide,
        }

        #endregion
    }
}
