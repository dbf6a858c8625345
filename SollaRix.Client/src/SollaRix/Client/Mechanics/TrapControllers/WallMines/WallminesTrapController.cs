/*
 * Runs a one-shot wall mine trap and its explosion effect. Awake requires ExplodeEffectSettings
 * and has it create a hidden explosion object; OnDestroy destroys that object. ArmTrap picks the
 * settings container the same way the other traps do and works out rating damage. On entry, if the
 * mine is active and no explosion is running, it plays a sound and damages any UnitController. It
 * then starts the explosion, deactivates itself and reports its destruction to RaidController.
 * WallminesTrapEffectSettings steps through Enabled, Fading and Disabled in a coroutine hosted on
 * the explosion object, and hides the explosion after a fixed delay.
 */
namespace SollaRix.Client.Mechanics.TrapControllers.WallMines
{
    using Extensions;
    using SollaRix.Client.UI;
    using System;
    using System.Collections;
    using UnityEngine;
    using SollaRix.Services.Containers.Traps;
    using Assets.Scripts.Client.Mechanics.DefenceRating;
    using SollaRix.Client.Mechanics.Raid;

    /// <summary>
    /// Wallmines trap controller.
    /// </summary>
    public sealed class WallminesTrapController : TrapControllerBase
    {
        #region public constants
        #endregion

        #region public fields
        /// <summary>
        /// The settings.
        /// </summary>
        public WallminesTrapContainer TrapSettingsTunable;
        public WallminesTrapEffectSettings ExplodeEffectSettings;
        #endregion

        #region private constants
        #endregion

        #region private fields

        /// <summary>
        /// The settings.
        /// </summary>
        private WallminesTrapContainer _settings;

        /// <summary>
        /// Defence rating
        /// </summary>
        private float _ratingDamage;
        #endregion

        #region public constructors
        #endregion

        #region public methods

        void Awake()
        {
            if (ExplodeEffectSettings == null)
            {
                // The explosion settings are mandatory; a missing reference stops Awake with an
                // exception.
                throw new Exception("WallminesTrapController: ExplodeEffectSettings missing");
            }
            ExplodeEffectSettings.Initialize(this);
        }

        void OnDestroy()
        {
            ExplodeEffectSettings.Destroy();
        }

        /// <summary>
        /// Arms the trap.
        /// </summary>
        public override void ArmTrap()
        {
            if (UseServerSettings)
            {
                _settings = TrapSettings as WallminesTrapContainer;

                if (_settings == null)
                {
                    Debug.LogWarning(string.Format("WallminesTrapController: Cant extract settings container with object of type: {0}", TrapSettings != null ? TrapSettings.GetType().ToString() : "null"));
                    _settings = TrapSettingsTunable;
                }
            }
            else
            {
                Assets.Scripts.Client.DebugExtentions.LogColored("Not using server settings on trap: " + this, Color.red);
                _settings = TrapSettingsTunable;
            }

            // As with the treadmill, the extra damage is the factor times the castle rating, and
            // the chosen container must be non-null here.
            _ratingDamage = _settings.DefenceRatingFactor * DefenceRatingManager.CastleDerfenceRating;
        }

        #endregion

        #region protected methods

        /// <summary>
        /// <see cref="TrapControllerBase.DestroyerCollisionEnter"/> 
        /// </summary>
        protected override void DestroyerCollisionEnter(ITrapDestructor destructor, Collider source)
        {
            // This guard makes the mine fire once. Contacts while it is inactive, or while its
            // explosion is still Enabled or Fading, do nothing.
            if (gameObject.activeSelf && !ExplodeEffectSettings.IsEnabled)
            {
                MusicManager.PlayTrapMinesExplosionSound();
                if(destructor != null)
                {
                    UnitController humanController = destructor as UnitController;

                    if (humanController != null)
                    {
                        // Health is reduced by the base damage plus the rating damage. For
                        // example, a Damage of 30 and a rating damage of 15 apply -45.
                        humanController.SpeedRegulator.UpdateHealth(-(_settings.Damage + _ratingDamage), this);
                    }
                }
                
                // The explosion object was instantiated without a parent and hosts its own
                // coroutine, so deactivating the mine on the next line leaves the explosion
                // playing.
                ExplodeEffectSettings.Enable(this); 
                gameObject.SetActive(false);

                // The raid is notified even when the destructor was null or not a UnitController.
                RaidController.Instance.OnTrapDestroyed(this);
            }
        }


        /// <summary>
        /// <see cref="TrapControllerBase.DestroyerCollisionExit"/>
        /// </summary>
        protected override void DestroyerCollisionExit(ITrapDestructor destructor, Collider source)
        {
        }
        #endregion
        
    }

    /// <summary>
    /// This class is serializable so that its prefab and parent fields can be set in the inspector
    /// on the trap controller.
    /// </summary>
    [Serializable]
    public sealed class WallminesTrapEffectSettings : ITrapVisualEffect
    {
        private enum State
        {
            Enabled,
            Fading,
            Disabled
        }

        /// <summary>
        /// This is the number of seconds EffectProcessor waits in Fading before it hides the
        /// explosion.
        /// </summary>
        private const float MaxLifeTimeTemp = 0.8f;

        public Transform ParentExpolsion;
        public GameObject PrefabExplosion;

        private MonoBehaviour _coroutineTargetController;
        private State _state;

        private GameObject _effectObj;
        private ParticleSystem[] _systems;
        /// <summary>
        /// Each particle system's emission rate and the longest start lifetime are recorded during
        /// Initialize.
        /// </summary>
        private float[] _emissions;
        private float _maxLifeTime;

        public bool IsEnabled
        {
            // Both Enabled and Fading count as enabled, which is what makes the mine's guard
            // reject a second explosion while one is fading.
            get { return _state != State.Disabled; }
        }

        public void Initialize(TrapControllerBase controller)
        {
            if(ParentExpolsion == null)
            {
                throw new Exception("WallminesTrapEffectSettings: ParentExpolsion missing");
            }

            if (PrefabExplosion == null)
            {
                throw new Exception("WallminesTrapEffectSettings: PrefabExplosion missing");
            }

            // The copy is created with no parent and placed at ParentExpolsion's position and
            // rotation, so it does not follow the mine's active state.
            _effectObj = (GameObject)GameObject.Instantiate(PrefabExplosion);
            _effectObj.transform.position = ParentExpolsion.transform.position ;
            _effectObj.transform.rotation = ParentExpolsion.transform.rotation;

            // A Dummy component is added so that coroutines run on the effect object itself.
            _coroutineTargetController = _effectObj.AddComponent<Dummy>();

            _systems = _effectObj.GetComponentsInChildren<ParticleSystem>(true);
            _emissions = new float[_systems.Length];
            for (int i = 0; i < _systems.Length; ++i)
            {
                _emissions[i] = _systems[i].emissionRate;
                // This keeps the largest start lifetime seen. For example, lifetimes of 0.5, 1.2
                // and 0.9 leave 1.2.
                _maxLifeTime = _maxLifeTime < _systems[i].startLifetime ? _systems[i].startLifetime : _maxLifeTime;
            }

            _effectObj.SetActive(false);
           
            _state = State.Disabled;
        }

        public void Enable(TrapControllerBase controller)
        {
            // Only a Disabled effect is shown and given a new coroutine. Calling Enable while
            // Enabled or Fading just sets Enabled below.
            if (_state == State.Disabled)
            {
                _state = State.Enabled;
                _effectObj.SetActive(true);

                _coroutineTargetController.StartCoroutine(EffectProcessor());
            }
            // If Enable is called while the coroutine is waiting in Fading, the wait is not
            // extended. After the wait the effect is still hidden and set to Disabled.
            _state = State.Enabled;
        }

        public void Disable(TrapControllerBase controller)
        {
            // Disable only moves Enabled to Fading and has no effect in the other states.
            if (_state == State.Enabled)
            {
                _state = State.Fading;
            }
        }

        public void Destroy()
        {
            GameObject.Destroy(_effectObj);
        }

        /// <summary>
        /// Enabled turns into Fading in the same frame, because that case does not yield. Fading
        /// then waits MaxLifeTimeTemp seconds, hides the object and sets Disabled, so one explosion
        /// shows for about 0.8 s.
        /// </summary>
        private IEnumerator EffectProcessor()
        {
            while (_state != State.Disabled)
            {
                switch (_state)
                {
                    case State.Enabled:
                        _state = State.Fading;
                        break;
                    case State.Fading:
                        yield return new WaitForSeconds(MaxLifeTimeTemp);

                        _effectObj.SetActive(false);
                        _state = State.Disabled;
                        yield break;
                }
            }
            yield return null;
        }
    }
}
