/*
 * Drives an electroshocker trap whose Animator moves the electrodes through In, Out and
 * StayIn/StayOut states. ArmTrap picks the settings and builds the per-state data. FixedUpdate
 * then rescales the animator speed to the configured move durations on entering In or Out, and
 * counts down the Halt Duration parameter during the stay states. A unit hitting the electrodes is
 * shocked unless its ShieldRush is active, and the trap then shuts down its colliders, animator
 * and component. ArmTrap must run before the first FixedUpdate, since animatorStates is only built
 * there.
 */
using System;
using Assets.Scripts.Client;
using Assets.Scripts.Client.Mechanics.DefenceRating;
using Assets.Scripts.Client.Mechanics.TrapControllers;

using UnityEngine;

using Random = System.Random;

using SollaRix.Services.Containers.Traps;
using SollaRix.Client.Mechanics.TrapEffects.General;
using SollaRix.Client.Mechanics.Raid;

namespace SollaRix.Client.Mechanics.TrapControllers.Electroshockers
{
    [RequireComponent(typeof (Animator))]
    public class ElectroshockersTrapController : TrapControllerBase
    {
        /// <summary>
        /// Per-state data: the Animator state hash to match, the wanted playback time in seconds
        /// and an action run when that state is entered.
        /// </summary>
        private sealed class AnimatorStateData
        {
            public AnimatorState state;
            public int nameHash;
            public float duration = 1;
            public System.Action Intialization = () => { };
        }
        private enum AnimatorState
        {
            Unknown,
            In,
            Out
        }

        /// <summary>
        /// Hashes are computed once so the per-step Animator lookups compare integers.
        /// </summary>
        private readonly int _haltDurationHash = Animator.StringToHash("Halt Duration");
        private readonly int _stayInStateHash = Animator.StringToHash("Base Layer.StayIn");
        private readonly int _stayOutStateHash = Animator.StringToHash("Base Layer.StayOut");
        private Animator _animatorController;

        /// <summary>
        /// Last In/Out state handled, so the speed is set once per entry; the local
        /// AnimatorStateInfo in FixedUpdate shares this name.
        /// </summary>
        private ElectroshockersTrapController.AnimatorState currentState;
        private AnimatorStateData[] animatorStates;

        public Collider ElectrodeCollider1;
        public Collider ElectrodeCollider2;
        public Transform Electrode1L;
        public Transform Electrode1R;
        public Transform Electrode2L;
        public Transform Electrode2R;
        public GameObject[] Electricity;
        public ElectroshockersTrapContainer TrapSettingsTunable;
        public ElectroshockerTrapEffectSettings EffectSettings;
        private ElectroshockersTrapContainer _settings;
        private float _ratingDamage;

        private void Awake()
        {
            this._animatorController = this.GetComponent<Animator>();
        }

        public override void ArmTrap()
        {
            if (UseServerSettings)
            {
                this._settings = TrapSettings as ElectroshockersTrapContainer;
                if (this._settings == null)
                {
                    Debug.LogWarning(string.Format("ElectroshockersTrapController: Cant extract settings container with object of type: {0}", TrapSettings != null ? TrapSettings.GetType().ToString() : "null"));
                    this._settings = this.TrapSettingsTunable;
                }
            }
            else
            {
                ("Not using server settings on trap: " + this).LogColored(Color.red);
                this._settings = this.TrapSettingsTunable;
            }
            this._ratingDamage = this._settings.DefenceRatingFactor * DefenceRatingManager.CastleDerfenceRating;

            // Non-positive durations become 1 second, which keeps the speed division in
            // FixedUpdate from dividing by zero or going negative.
            this._settings.ElectrodeMoveInDuration = this._settings.ElectrodeMoveInDuration > 0 ? this._settings.ElectrodeMoveInDuration : 1;
            this._settings.ElectrodeMoveOutDuration= this._settings.ElectrodeMoveOutDuration > 0 ? this._settings.ElectrodeMoveOutDuration : 1;

            EffectSettings.Initialize( this );

            // Both entries reset Halt Duration to ElectrodeEdgeHaltingDuration on entry, so each
            // stay state starts a fresh countdown.
            animatorStates = new AnimatorStateData[] 
            {
                new AnimatorStateData()
                {
                    state = AnimatorState.In,
                    nameHash = Animator.StringToHash("Base Layer.In"),
                    duration = this._settings.ElectrodeMoveInDuration,
                    Intialization = () =>
                        {
                            this._animatorController.SetFloat(this._haltDurationHash, this._settings.ElectrodeEdgeHaltingDuration);
                        }

                },
                new AnimatorStateData()
                {
                    state = AnimatorState.Out,
                    nameHash = Animator.StringToHash("Base Layer.Out"),
                    duration = this._settings.ElectrodeMoveOutDuration,
                    Intialization = () =>
                        {
                            this._animatorController.SetFloat(this._haltDurationHash, this._settings.ElectrodeEdgeHaltingDuration);
                        }
                }
            };
        }

        private void FixedUpdate()
        {
            AnimatorStateInfo currentState = _animatorController.GetCurrentAnimatorStateInfo(0);
            foreach (var state in animatorStates)
            {
                // Matches only the first step in a new In or Out state, once playback has begun.
                if (currentState.nameHash == state.nameHash && this.currentState != state.state && currentState.normalizedTime > 0f)
                {
                    // Scales the clip to the configured duration: a 2 s clip with duration 4 gives
                    // speed 0.5.
                    _animatorController.speed = currentState.length / state.duration;
                 
                    state.Intialization();
                    this.currentState = state.state;
                }
            }

            // During a stay state Halt Duration counts down by the step time; inside FixedUpdate,
            // Time.deltaTime returns the fixed step.
            if(currentState.nameHash == this._stayInStateHash || currentState.nameHash == this._stayOutStateHash)
            {
                var value = this._animatorController.GetFloat(this._haltDurationHash);

                value -= Time.deltaTime;

                this._animatorController.SetFloat(this._haltDurationHash, value);
            }

        }
        
        /// <summary>
        /// Null destroyers are ignored. If a unit's ShieldRush is active, it gets no shock and the
        /// Electricity objects go off at once; otherwise the shock effect turns them off when it
        /// elapses. Either way the trap is spent and reported to the RaidController, and a non-unit
        /// destroyer also destroys the trap object.
        /// </summary>
        protected override void DestroyerCollisionEnter(ITrapDestructor destroyer, Collider source)
        {
            if (destroyer != null)
            {
                var unitController = destroyer as UnitController;
                if (unitController != null)
                {
                    // A missing ShieldRush only logs a warning; no shock is applied, but the trap
                    // is still spent.
                    if(unitController.ShieldRush == null)
                    {
                        Debug.LogWarning("ElectroshokersTrapController: ShieldRush is null");
                    }
                    else
                    if (unitController.ShieldRush.IsEnabled)
                    {
                        Array.ForEach(Electricity, e =>
                                {
                                    e.SetActive(false);
                                });
                    }
                    else
                    {
                        // ShokingDuration is split into two equal halves, e.g. 3 gives 1.5 and
                        // 1.5.
                        var effect = unitController.Effects.AddElectroshockerEffect(this._settings.Damage + this._ratingDamage, 0.5f * this._settings.ShokingDuration, 0.5f * this._settings.ShokingDuration);
                        effect.Elapsed += this.OnElectroshokerEffectElapsed;
                    }
                    // Disabling the component stops FixedUpdate, and speed 0 freezes the animation
                    // where it is.
                    this.ElectrodeCollider1.enabled = this.ElectrodeCollider2.enabled = false;
                    this._animatorController.speed = 0;
                    this.enabled = false;
                }
                else
                {
                    this.gameObject.SetActive(false);
                    Destroy(this.gameObject);
                }
                RaidController.Instance.OnTrapDestroyed(this);
            }
        }

        private void OnElectroshokerEffectElapsed(Character.Tasking.Effects.IUnitEffect effect)
        {
            Array.ForEach(Electricity, e =>
            {
                e.SetActive(false);
            });

            // Unsubscribes so this handler runs once per effect.
            effect.Elapsed -= this.OnElectroshokerEffectElapsed;
        }

        protected override void DestroyerCollisionExit(ITrapDestructor destroyer, Collider source)
        {
        }
    }
}
