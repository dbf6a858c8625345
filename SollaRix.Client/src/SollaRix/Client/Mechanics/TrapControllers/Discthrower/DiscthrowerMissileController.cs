/*
 * Flies a single disc in a straight line from a launcher point, damages the first unit it meets or
 * explodes at its range limit, and drives its trail and explosion effects. Shoot places and shows
 * the disc and starts MissileProcessor and the move effect, but movement stays a no-op until
 * MissileNotifier raises Launched, which swaps in the real step. OnTriggerEnter records hit units
 * only while _detectHits is set, and the processor polls that record on each physics step. Explode
 * applies damage, starts the explosion and hides the disc, while the move effect reads
 * ToFinishDisatnceNormalized to fade the trail.
 */
using Assets.Scripts.Client.Mechanics.DefenceRating;
using SollaRix.Client.UI;
using SollaRix.Services.Containers.Traps;
using System;
using System.Collections;
using UnityEngine;

namespace SollaRix.Client.Mechanics.TrapControllers.Discthrower
{
    internal sealed class DiscthrowerMissileController : TrapMissileControllerBase
    {
        #region PublicFileds
        /// <summary>
        /// Setting null logs a warning and falls back to TrapSettingsTunable. The rating bonus is
        /// computed once here, so it reflects the defence rating at the time of assignment.
        /// </summary>
        public DiscthrowerMissileContainer MissileSettings
        {
            set
            {
                _settings = value;

                if (_settings == null)
                {
                    Debug.LogWarning(string.Format("DiscthrowerMissileController: Cant extract settings container with object of type: {0}",
                                                    TrapSettings.GetType()));
                    _settings = TrapSettingsTunable;
                }

                _ratingDamage = _settings.DefenceRatingFactor * DefenceRatingManager.CastleDerfenceRating;
            }
        }

        /// <summary>
        /// Remaining share of the range: 1 at launch and 0 at MaxDistance; with MaxDistance 20 and
        /// 5 left it is 0.25. _currentDistance is not clamped, so this can go below zero.
        /// </summary>
        public float ToFinishDisatnceNormalized
        {
            get { return _currentDistance / _settings.MaxDistance; }
        }
        #endregion

        #region ProtectedFileds
        [SerializeField]
        private DiscthrowerTrapController MissileLauncherPrefab;

        [SerializeField]
        private DiscthrowerMissileContainer TrapSettingsTunable;

        [SerializeField]
        private DiscthrowerMissileMoveEffectSettings MoveEffectSettings;
        [SerializeField]
        public DiscthrowerMissileExplodeEffectSettings ExpolodeEffectSettings;

        [SerializeField]
        private DiscthrowerMissileNotifier MissileNotifier;

        [SerializeField]
        public GameObject MissileGameObject;
        #endregion
        #region PrivateFileds
        private Vector3 _startPosition;
        private Vector3 _movenentDirection;

        private float _currentDistance;

        private DiscthrowerMissileContainer _settings;

        private float _ratingDamage;

        /// <summary>
        /// Unit recorded by OnTriggerEnter and consumed by MissileProcessor.
        /// </summary>
        private ITrapDestructor _obstacle;

        /// <summary>
        /// True only while a flight is in progress, so triggers outside a flight are ignored.
        /// </summary>
        private bool _detectHits;

        /// <summary>
        /// Per-step movement; a no-op until OnMissileLaunched installs the real step, so the disc
        /// holds still until MissileNotifier reports the launch.
        /// </summary>
        private Action _moveMissile = () => { };
        #endregion

        #region MonoBehaffviourEvents
        /// <summary>
        /// Throws if the launcher prefab is unassigned; otherwise initializes both effects and
        /// routes MissileNotifier's launch event into OnMissileLaunched.
        /// </summary>
        private void Awake()
        {
            if (MissileLauncherPrefab == null)
            {
                throw new Exception("DiscthrowerMissileController: Cant find launcher prefab");
            }

            MoveEffectSettings.Initialize(this);
            ExpolodeEffectSettings.Initialize(this);
            MissileNotifier.Launched = OnMissileLaunched;
        }

        /// <summary>
        /// The explosion lives on its own instantiated object, so it must be destroyed explicitly
        /// here.
        /// </summary>
        private void OnDestroy()
        {
            StopAllCoroutines();

            ExpolodeEffectSettings.Destroy();
        }

        private void OnTriggerEnter(Collider col)
        {
            if (!_detectHits)
            {
                return;
            }

            // Scans every MonoBehaviour on the hit object and keeps the first ITrapDestructor that
            // has a unit behind it; a later hit in the same flight overwrites an earlier one.
            var unitsController = col.transform.GetComponents<MonoBehaviour>();

            foreach (var controller in unitsController)
            {
                var destructor = controller as ITrapDestructor;
                if (destructor != null && destructor.UnitTrapDestructor != null)
                {
                    _obstacle = destructor;
                    break;
                }
            }
        }
        #endregion

        private void OnMissileLaunched()
        {
            _moveMissile = () =>
            {
                // Each step moves the disc Speed times deltaTime along the launch direction and
                // subtracts the same amount from the remaining distance; for example, Speed 10
                // with a 0.02 s step moves 0.2 units.
                var distanceOffset = _settings.Speed * Time.deltaTime;
                MissileGameObject.transform.position += _movenentDirection * distanceOffset;
                _currentDistance -= distanceOffset;
            };
        }

        #region OverridedMethods
        /// <summary>
        /// Called once per shot; resetting _moveMissile to a no-op makes the disc wait for the next
        /// launch notification.
        /// </summary>
        public override void Shoot(Transform launcher)
        {
            MissileGameObject.SetActive(true);
            StartCoroutine(MissileProcessor());

            MoveEffectSettings.Enable(this);

            _startPosition = launcher.position;
            MissileGameObject.transform.position = launcher.position;
            _movenentDirection = launcher.forward;
            _currentDistance = _settings.MaxDistance;

            _moveMissile = () => { };
        }

        /// <summary>
        /// Flight loop with one iteration per physics step. It ends without exploding if an
        /// explosion is still showing, stops at a recorded unit that can take damage, and otherwise
        /// moves until the range is covered.
        /// </summary>
        private IEnumerator MissileProcessor()
        {
            _obstacle = null;
            _detectHits = true;
            _currentDistance = _settings.MaxDistance;
            MissileGameObject.transform.position = _startPosition;

            var transf = transform;
            // Squared distances avoid a square root; MaxDistance 10 gives a target of 100.
            var flyedDistance = (_startPosition - transf.position).sqrMagnitude;
            var targetDistance = _settings.MaxDistance * _settings.MaxDistance;

            while (flyedDistance < targetDistance)
            {
                if (ExpolodeEffectSettings.IsEnabled)
                {
                    yield break;
                }

                // A recorded unit that cannot take health changes is dropped, and the disc keeps
                // flying.
                if (_obstacle != null)
                {
                    var controller = _obstacle.UnitTrapDestructor;
                    if (controller != null && controller.CanUpdateHelath)
                    {
                        break;
                    }

                    _obstacle = null;
                }

                _moveMissile();

                flyedDistance = (_startPosition - transf.position).sqrMagnitude;

                yield return new WaitForFixedUpdate();
            }

            // Damage goes to the recorded unit only while range remains; otherwise Explode
            // receives null and only plays the effects.
            Explode(_currentDistance > 0.0f ? _obstacle : null);
            _detectHits = false;
        }

        /// <summary>
        /// If an explosion is already showing, the disc is just hidden, with no damage and no new
        /// effect.
        /// </summary>
        private void Explode(ITrapDestructor destroyer)
        {
            if (ExpolodeEffectSettings.IsEnabled)
            {
                MissileGameObject.SetActive(false);
                return;
            }

            if (destroyer != null)
            {
                var unitTrapDestructor = destroyer.UnitTrapDestructor;
                if (unitTrapDestructor != null)
                {
                    // Example: Damage 40 plus a rating bonus of 10 removes 50 health.
                    unitTrapDestructor.UpdateHealth(-(_settings.Damage + _ratingDamage), this);
                }
                else
                {
                    // A destructor without a unit gets a collision callback with this object's
                    // collider instead.
                    destroyer.OnCollision(GetComponent<Collider>());
                }
            }

            ExpolodeEffectSettings.Enable(this);
            MoveEffectSettings.Disable(this);
            MissileGameObject.SetActive(false);

            MusicManager.PlayTrapDiscthrowerDiscDestructionSound(transform.position);
        }

        public override void ArmTrap()
        {
            //nothing to do.
        }

        protected override void DestroyerCollisionEnter(ITrapDestructor destroyer, Collider source)
        {
            //nothing to do.
        }

        protected override void DestroyerCollisionExit(ITrapDestructor destroyer, Collider source)
        {
            //nothing to do.
        }
        #endregion
    }

    #region Effects
    /// <summary>
    /// Explosion effect on its own instantiated object, with a Dummy component added as the
    /// coroutine host so its timer runs on that object rather than on the missile; it shows for
    /// ExplodeDuration seconds and then hides.
    /// </summary>
    [Serializable]
    public sealed class DiscthrowerMissileExplodeEffectSettings : ITrapVisualEffect
    {
        #region InspectorFields
        public GameObject Prefab;

        public float ExplodeDuration = 1.0f;
        #endregion
        #region PrivateFileds
        private MonoBehaviour _coroutineTargetController;
        private State _state;

        private GameObject _effectObj;
        private float _effectTime;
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
        /// Throws if Prefab is missing; the object starts inactive and in the Disabled state.
        /// </summary>
        public void Initialize(TrapControllerBase controller)
        {
            if (Prefab == null)
            {
                throw new Exception("DiscthrowerMissileExplodeEffectSettings: cant find prefab");
            }

            _effectObj = (GameObject)UnityEngine.Object.Instantiate(Prefab);
            _coroutineTargetController = _effectObj.AddComponent<Dummy>();
            _effectObj.SetActive(false);
            _state = State.Disabled;
        }

        /// <summary>
        /// Only a Disabled effect starts a new timer coroutine. Enabling it again while it is
        /// showing just moves it and restarts the countdown, so the running coroutine extends the
        /// display.
        /// </summary>
        public void Enable(TrapControllerBase controller)
        {
            if (_state == State.Disabled)
            {
                _state = State.Enabled;
                _effectObj.SetActive(true);
                _coroutineTargetController.StartCoroutine(EffectProcessor());
            }

            _effectObj.transform.position = controller.transform.position;
            _effectTime = ExplodeDuration;
            _state = State.Enabled;
        }

        /// <summary>
        /// Fading makes the running coroutine hide the object on its next frame.
        /// </summary>
        public void Disable(TrapControllerBase controller)
        {
            _state = State.Fading;
        }

        public void Destroy()
        {
            UnityEngine.Object.Destroy(_effectObj);
        }

        private IEnumerator EffectProcessor()
        {
            _effectTime = ExplodeDuration;

            while (_state != State.Disabled)
            {
                switch (_state)
                {
                    case State.Enabled:
                        // Example: ExplodeDuration 1 at about 60 frames per second keeps the
                        // effect visible for about 60 frames, plus one more frame in Fading before
                        // it hides.
                        if (_effectTime > 0.0f)
                        {
                            _effectTime -= Time.deltaTime;
                        }
                        else
                        {
                            _state = State.Fading;
                        }
                        break;
                    case State.Fading:
                        _state = State.Disabled;
                        _effectObj.SetActive(false);
                        yield break;
                }

                yield return null;
            }
        }
        #endregion
    }

    /// <summary>
    /// Trail effect driven through the w component of the material's _Intensities vector: w ramps
    /// from 0 to 1 over FadeInDuration, then falls with the missile's remaining range until it
    /// reaches zero.
    /// </summary>
    [Serializable]
    public sealed class DiscthrowerMissileMoveEffectSettings : ITrapVisualEffect
    {
        #region InspectorFields
        public GameObject EffectMaterialObject;
        public float FadeInDuration = 1.0f;
        #endregion
        #region PrivateFileds
        private State _state;

        private int _intensitiesId;
        private Vector4 _intensitiesValue;

        private float _currentEffectTime;

        private DiscthrowerMissileController _controller;
        /// <summary>
        /// Remaining-range fraction at the moment the fade-in ended; dividing by it makes the fade
        /// start at exactly 1.
        /// </summary>
        private float _normalizationShift;

        private Material _effectMaterial;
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
        /// Requires a DiscthrowerMissileController, since the fade reads its remaining range.
        /// renderer.material gives this object its own material instance, so changes do not touch a
        /// shared material.
        /// </summary>
        public void Initialize(TrapControllerBase controller)
        {
            if (EffectMaterialObject == null)
            {
                throw new Exception("DiscthrowerMissileMoveEffectSettings: Cant find effect material");
            }

            if (!(controller is DiscthrowerMissileController))
            {
                throw new Exception(string.Format("DiscthrowerMissileMoveEffectSettings: Effect cant be initialized because of invalid controller [{0}]",
                                                    controller.GetType()));
            }

            _controller = controller as DiscthrowerMissileController;
            _effectMaterial = EffectMaterialObject.renderer.material;

            _intensitiesId = Shader.PropertyToID("_Intensities");
            _intensitiesValue = _effectMaterial.GetVector(_intensitiesId);
            _intensitiesValue = new Vector4(_intensitiesValue.x, _intensitiesValue.y, _intensitiesValue.z, 0.0f);
            _effectMaterial.SetVector(_intensitiesId, _intensitiesValue);

            _state = State.Disabled;
        }

        /// <summary>
        /// Only a Disabled effect starts the coroutine; every call restarts the fade-in from w = 0.
        /// </summary>
        public void Enable(TrapControllerBase controller)
        {
            if (_state == State.Disabled)
            {
                _state = State.Enabled;
                controller.StartCoroutine(EffectProcessor());
            }

            _state = State.Enabled;
            _currentEffectTime = FadeInDuration;

            _intensitiesValue = new Vector4(_intensitiesValue.x, _intensitiesValue.y, _intensitiesValue.z, 0.0f);
            _effectMaterial.SetVector(_intensitiesId, _intensitiesValue);
        }

        /// <summary>
        /// Coroutines do not run on an inactive object, so when the controller's object is inactive
        /// the state goes straight to Disabled, letting the next Enable start a fresh coroutine.
        /// </summary>
        public void Disable(TrapControllerBase controller)
        {
            if (controller.gameObject.activeSelf)
            {
                _state = State.Fading;
            }
            else
            {
                _state = State.Disabled;
            }
        }

        public void Destroy()
        {
            //nothing to do.
        }

        private IEnumerator EffectProcessor()
        {
            _currentEffectTime = FadeInDuration;

            while (_state != State.Disabled)
            {
                switch (_state)
                {
                    case State.Enabled:
                        if (_currentEffectTime > 0.0f)
                        {
                            // Example: FadeInDuration 1 with 0.25 s left gives w = 0.75.
                            _intensitiesValue = new Vector4(_intensitiesValue.x, _intensitiesValue.y, _intensitiesValue.z, 1 - (_currentEffectTime / FadeInDuration));
                            _effectMaterial.SetVector(_intensitiesId, _intensitiesValue);
                            _currentEffectTime -= Time.deltaTime;
                        }
                        else
                        {
                            _intensitiesValue = new Vector4(_intensitiesValue.x, _intensitiesValue.y, _intensitiesValue.z, 1.0f);
                            _effectMaterial.SetVector(_intensitiesId, _intensitiesValue);
                            _normalizationShift = _controller.ToFinishDisatnceNormalized;
                            _state = State.Fading;
                        }
                        break;
                    case State.Fading:
                        if (_controller.ToFinishDisatnceNormalized > 0.0f)
                        {
                            // Example: a shift of 0.8 with 0.4 of the range left gives w = 0.5; w
                            // reaches 0 as the disc reaches MaxDistance.
                            _intensitiesValue = new Vector4(_intensitiesValue.x, _intensitiesValue.y, _intensitiesValue.z,
                                                            _controller.ToFinishDisatnceNormalized / _normalizationShift);
                            _effectMaterial.SetVector(_intensitiesId, _intensitiesValue);
                        }
                        else
                        {
                            _state = State.Disabled;
                            yield break;
                        }
                        break;
                }

                yield return null;
            }
        }
        #endregion
    }
    #endregion
}
