/*
 * Runs a burning-coals floor trap that damages a unit standing on it in timed ticks until a damage
 * budget is spent, and drives its flame and sparks particle effects. ArmTrap picks the settings,
 * derives per-tick damage and the budget from the castle defence rating, and lights the flame. The
 * base-class collision callbacks set or clear the one tracked unit and toggle the sparks, and
 * FixedUpdate then deals the ticks. When the budget reaches zero, or a unit with an active
 * ShieldRush steps on the coals, DisableTrap fades both effects and reports the trap destroyed to
 * RaidController. ArmTrap must run before any unit enters, since FixedUpdate reads _settings.
 */
using Assets.Scripts.Client.Mechanics.DefenceRating;
using SollaRix.Client.Mechanics.Raid;
using SollaRix.Client.UI;
using SollaRix.Services.Containers.Traps;
using System;
using System.Collections;
using UnityEngine;

namespace SollaRix.Client.Mechanics.TrapControllers.Coals
{
    public sealed class CoalsTrapController : TrapControllerBase
    {
        #region InspectorFields
        public CoalsTrapContainer TrapSettingsTunable;

        public CoalsTrapEffectSettings FlameEffectSettings;
        public CoalsActivateEffectSettings SparksEffectSettings;
        #endregion

        #region PrivateFileds
        /// <summary>
        /// Settings actually in use, chosen in ArmTrap: either the server container or the
        /// inspector fallback.
        /// </summary>
        private CoalsTrapContainer _settings;

        private float _ratingDamage;
        /// <summary>
        /// Remaining damage budget; zero means spent, which also stops entering units from being
        /// tracked.
        /// </summary>
        private float _damageLeft;
        /// <summary>
        /// Seconds until the next tick may land; zero lets the next FixedUpdate hit.
        /// </summary>
        private float _damageCoolDown;
        private float _damageByTick;

        /// <summary>
        /// The single unit currently on the coals; a second unit entering replaces it, and any unit
        /// leaving clears it.
        /// </summary>
        private UnitController _controller;
        #endregion

        /// <summary>
        /// Both effects must be assigned; if either is missing, neither is initialized and only an
        /// error is logged.
        /// </summary>
        private void Awake()
        {
            if (FlameEffectSettings == null)
            {
                Debug.LogError("CoalsTrapController: FlameEffectSettings missing");
                return;
            }
            if (SparksEffectSettings == null)
            {
                Debug.LogError("CoalsTrapController: SparksEffectSettings missing");
                return;
            }

            FlameEffectSettings.Initialize(this);
            SparksEffectSettings.Initialize(this);
        }

        /// <summary>
        /// A server container of the wrong type, or a null one, falls back to TrapSettingsTunable
        /// with a warning.
        /// </summary>
        public override void ArmTrap()
        {
            if (UseServerSettings)
            {
                _settings = TrapSettings as CoalsTrapContainer;
                if (_settings == null)
                {
                    Debug.LogWarning(string.Format("CoalsTrapController: Cant extract settings container with object of type: {0}", (TrapSettings != null ? TrapSettings.GetType().ToString() : "null")));
                    _settings = TrapSettingsTunable;
                }
            }
            else
            {
                Assets.Scripts.Client.DebugExtentions.LogColored("Not using server settings on trap: " + this, Color.red);
                _settings = TrapSettingsTunable;
            }

            // Example: Damage 5, DefenceRatingFactor 0.1 and rating 20 give _ratingDamage 2 and
            // _damageByTick 7; with MaximumDamage 30 the budget starts at 50.
            _ratingDamage = _settings.DefenceRatingFactor * DefenceRatingManager.CastleDerfenceRating;
            _damageLeft = _settings.MaximumDamage + DefenceRatingManager.CastleDerfenceRating;
            _damageByTick = _settings.Damage + _ratingDamage;

            FlameEffectSettings.Enable(this);
        }

        private void FixedUpdate()
        {
            if (_controller != null)
            {
                // The cooldown counts down by the fixed step and is clamped into the range 0 to
                // DamageCoolDown.
                if (_damageCoolDown > 0.0f)
                {
                    _damageCoolDown = Mathf.Clamp(_damageCoolDown - Time.deltaTime, 0.0f, _settings.DamageCoolDown);
                }
                else
                {
                    if (_damageLeft > 0.0f)
                    {
                        // A tick never removes more than the budget left: with 7 per tick and 3
                        // left, only 3 is dealt.
                        _controller.SpeedRegulator.UpdateHealth(-(_damageByTick > _damageLeft ? _damageLeft : _damageByTick), this);
                        // The clamp caps the budget at MaximumDamage, so a starting budget above
                        // it, such as the 50 above, drops to 30 after the first 7-point tick
                        // rather than to 43.
                        _damageLeft = Mathf.Clamp(_damageLeft - _damageByTick, 0.0f, _settings.MaximumDamage);
                        _damageCoolDown = _settings.DamageCoolDown;

                        if (_damageLeft <= 0.0f)
                        {
                            DisableTrap();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Zeroing the budget first stops FixedUpdate and later entries from dealing damage; both
        /// effects fade out and the raid is told the trap is gone.
        /// </summary>
        private void DisableTrap()
        {
            _damageLeft = 0.0f;
            FlameEffectSettings.Disable(this);
            SparksEffectSettings.Disable(this);

            RaidController.Instance.OnTrapDestroyed(this);
        }

        private void OnDestroy()
        {
            FlameEffectSettings.Destroy();
            SparksEffectSettings.Destroy();
        }

        /// <summary>
        /// A unit stepping on the coals plays the step sound. An active ShieldRush destroys the
        /// trap at once, and because the budget is then zero the unit is not tracked.
        /// </summary>
        protected override void DestroyerCollisionEnter(ITrapDestructor destroyer, Collider source)
        {
            if (destroyer == null)
            {
                return;
            }

            var character = destroyer as UnitController;
            if (character != null)
            {
                MusicManager.PlayTrapCoalsStepSound();

                if (character.ShieldRush == null)
                {
                    Debug.Log("CoalTrapController: ShieldRush is null");
                }
                else
                {
                    if (character.ShieldRush.IsEnabled)
                    {
                        DisableTrap();
                    }
                }

                if (_damageLeft > 0.0f)
                {
                    _controller = character;
                    // Resetting the cooldown makes the first tick land on the next FixedUpdate.
                    _damageCoolDown = 0.0f;
                    SparksEffectSettings.Enable(this);
                }
            }
        }

        protected override void DestroyerCollisionExit(ITrapDestructor destroyer, Collider source)
        {
            if (destroyer == null)
            {
                return;
            }

            var character = destroyer as UnitController;
            if (character != null)
            {
                // Any unit leaving clears the tracked unit, even if it is not the one being
                // damaged.
                _controller = null;
                SparksEffectSettings.Disable(this);
            }
        }
    }

    #region Effec
    /// <summary>
    /// Flame particle effect, instantiated once under ParentFlame. It is turned off by silencing
    /// emission and waiting for the live particles to expire, rather than by hiding the object
    /// abruptly.
    /// </summary>
    [Serializable]
    public sealed class CoalsTrapEffectSettings : ITrapVisualEffect
    {
        #region InspectorFileds
        public Transform ParentFlame;
        public GameObject PrefabFlame;
        #endregion
        #region PrivateFileds
        private State _state;
        private GameObject _effectObj;

        private ParticleSystem[] _systems;
        /// <summary>
        /// Emission rates captured in Initialize, so Enable can restore them after a fade has
        /// zeroed them.
        /// </summary>
        private float[] _emissions;

        /// <summary>
        /// Longest start lifetime among the particle systems, which is how long a fade waits before
        /// hiding the object.
        /// </summary>
        private float _maxLifeTime;
        #endregion

        #region EnumTypes
        private enum State
        {
            Enabled,
            Fading,
            Disabled
        }
        #endregion

        #region Properties
        public bool IsEnabled { get { return _state != State.Disabled; } }
        #endregion

        #region Methods
        /// <summary>
        /// A missing ParentFlame or PrefabFlame logs an error and leaves the effect uninitialized;
        /// Enable and Destroy then skip the null object.
        /// </summary>
        public void Initialize(TrapControllerBase controller)
        {
            if (ParentFlame == null)
            {
                Debug.LogError("CoalsTrapEffectSettings: ParentFlame missing");
                return;
            }

            if (PrefabFlame == null)
            {
                Debug.LogError("CoalsTrapEffectSettings: PrefabFlame missing");
                return;
            }

            _effectObj = UnityEngine.Object.Instantiate(PrefabFlame) as GameObject;
            _effectObj.transform.parent = ParentFlame;
            _effectObj.transform.localPosition = Vector3.zero;
            _effectObj.transform.localScale = Vector3.one;
            _effectObj.SetActive(true);

            // Inactive children are included so every system gets its rate cached.
            _systems = _effectObj.GetComponentsInChildren<ParticleSystem>(true);
            _emissions = new float[_systems.Length];

            for (int i = 0; i < _systems.Length; i++)
            {
                _emissions[i] = _systems[i].emissionRate;
                _maxLifeTime = _maxLifeTime < _systems[i].startLifetime ? _systems[i].startLifetime : _maxLifeTime;
            }

            _state = State.Disabled;
        }

        public void Enable(TrapControllerBase controller)
        {
            if (_systems != null)
            {
                for (int i = 0; i < _systems.Length; i++)
                {
                    _systems[i].emissionRate = _emissions[i];
                }
            }
            if (_effectObj != null)
            {
                _effectObj.SetActive(true);
            }

            _state = State.Enabled;
        }

        /// <summary>
        /// The fade coroutine runs on the given controller, so it stops if that controller is
        /// destroyed or deactivated.
        /// </summary>
        public void Disable(TrapControllerBase controller)
        {
            _state = State.Fading;
            controller.StartCoroutine(EffectProcessor());
        }

        public void Destroy()
        {
            if (_effectObj != null)
            {
                GameObject.Destroy(_effectObj);
            }
        }

        private IEnumerator EffectProcessor()
        {
            while (_state != State.Disabled)
            {
                switch (_state)
                {
                    case State.Enabled: 
                        break;
                    case State.Fading: 
                        if (_systems != null)
                        {
                            Array.ForEach(_systems, sys => {sys.emissionRate = 0.0f;} );
                        }
                        // Example: with systems whose start lifetimes are 0.5 and 2 seconds,
                        // emission stops now and the object is hidden 2 seconds later.
                        yield return new WaitForSeconds(_maxLifeTime);
                        if (_effectObj != null)
                        {
                            _effectObj.SetActive(false);
                        }
                        _state = State.Disabled;
                        yield break;
                }
            }
            yield return null;
        }
        #endregion
    }
    #endregion
}
