/*
 * Drives a ballista trap that fires pooled, animated missiles at units. Each physics step
 * BallistaTrapController collects ray hits at three offsets, up to an activation distance measured
 * at arming, and switches between Wating and Shooting. Its TrapProcessor coroutine, started by
 * ArmTrap, fires a reused or newly created BallistaMissileController from LaunchPosition and then
 * waits LauncherShootingPeriod. A missile moves in a coroutine once its animator reaches the Roll
 * state and records a unit-destructor obstacle from trigger contacts. On a hit or at MaxDistance
 * it calls Explode, which damages the target, starts BallistaMissileExplodeEffectSettings and
 * hides the missile. A missile is reused only when it is inactive and its explosion effect has
 * finished fading.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using SollaRix.Client.Mechanics.Raid;
using SollaRix.Services.Containers.Traps;
using UnityEngine;
using Assets.Scripts.Client.Mechanics.TrapControllers;
using Assets.Scripts.Client;
using Assets.Scripts.Client.Mechanics.DefenceRating;
using SollaRix.Client.UI;

namespace SollaRix.Client.Mechanics.TrapControllers.Ballista
{
    /// <summary>
    /// One pooled projectile. BallistaTrapController creates it with settings derived from the
    /// trap, calls ResetMissile when reusing it and calls Shoot to launch it. The missile hides
    /// itself after exploding, and its explosion effect lives on a separate object so the effect
    /// can keep playing while the missile is inactive.
    /// </summary>
    public sealed class BallistaMissileController : TrapMissileControllerBase
    {
        #region missile

        private const Int32 HitDetectionFramesNumber = 10;

        /// <summary>
        /// Fallback settings used by the MissileSettings setter when it is given null.
        /// </summary>
        public BallistaMissileContainer TrapSettingsTunable;
        public BallistaMissileMoveEffectSettings MoveEffectSettings;
        public BallistaMissileExplodeEffectSettings ExpolodeEffectSettings;

        /// <summary>
        /// Launch point and direction, copied from the launcher transform in Shoot;
        /// MissileProcessor measures travelled distance from _startPosition.
        /// </summary>
        private Vector3 _startPosition;
        private Vector3 _movenentDirection;
        /// <summary>
        /// Set to MaxDistance at launch; Explode is passed the obstacle only while this is
        /// positive.
        /// </summary>
        private Single _currentDistance;
        private BallistaMissileContainer _settings;
        /// <summary>
        /// Last unit-destructor touched. OnTriggerEnter writes it, MissileProcessor reads it on its
        /// next step, and it is reset to null at launch.
        /// </summary>
        private ITrapDestructor _obstacle;
        private Single _hitDetectionDistance;
        /// <summary>
        /// Gates OnTriggerEnter: true from launch until the end of MissileProcessor.
        /// </summary>
        private Boolean _detectHits;
        /// <summary>
        /// Extra damage from the castle defence rating, computed once when MissileSettings is
        /// assigned, so a pooled missile keeps the value from its creation.
        /// </summary>
        private Single _ratingDamage;
        private Animator _animator;

        /// <summary>
        /// Hashes compared with and set on the Animator; movement waits until the base layer
        /// reports the Roll state.
        /// </summary>
        private Int32 _rollStateHash = Animator.StringToHash("Base Layer.Roll");
        private Int32 _activateTriggerHash = Animator.StringToHash("Activate");
        private Int32 _resetTriggerHash = Animator.StringToHash("Reset");
        /// <summary>
        /// Write-only; assigning also derives _ratingDamage, e.g. a DefenceRatingFactor of 0.1 with
        /// a castle rating of 300 adds 30 damage per hit.
        /// </summary>
        public BallistaMissileContainer MissileSettings
        {
            set
            {
                _settings = value;
                // A null container falls back to the inspector-tuned settings after logging the
                // type of TrapSettings.
                if (_settings == null)
                {
                    Debug.LogWarning(String.Format("BallistaMissileController: Cant extract settings container with object of type: {0}", TrapSettings.GetType()));
                    _settings = TrapSettingsTunable;
                }

                _ratingDamage = _settings.DefenceRatingFactor * DefenceRatingManager.CastleDerfenceRating;
            }
        }
        #endregion

        /// <summary>
        /// Ratio of _currentDistance to MaxDistance; MissileProcessor sets _currentDistance to
        /// MaxDistance at launch.
        /// </summary>
        internal Single ToFinishDisatnceNormalized { get { return _currentDistance / _settings.MaxDistance; } }

        void Awake()
        {
            // Both effects are initialized before the first Shoot; the explosion effect
            // instantiates its own prefab here, which OnDestroy destroys.
            this.MoveEffectSettings.Initialize(this);
            this.ExpolodeEffectSettings.Initialize(this);
            _animator = gameObject.GetComponent<Animator>();
        }

        void OnDestroy()
        {
            this.ExpolodeEffectSettings.Destroy();
        }

        public override void ArmTrap()
        {
        }

        /// <summary>
        /// Called on reused missiles before Shoot: clears any pending Activate trigger from the
        /// previous flight and sets Reset on the animator.
        /// </summary>
        public void ResetMissile()
        {
            _animator.ResetTrigger(_activateTriggerHash);
            _animator.SetTrigger(_resetTriggerHash);
        }

        public override void Shoot(Transform launcher)
        {
            // The GameObject is activated first because Unity does not start coroutines on an
            // inactive object.
            this.gameObject.SetActive(true);

            this.MoveEffectSettings.Enable(this);
            // Position and direction are copied now, so later motion of the launcher does not
            // steer the missile.
            _startPosition = launcher.position;
            _movenentDirection = launcher.forward;
            StartCoroutine(MissileProcessor());

            // MissileProcessor moves nothing until the animator reports the Roll state.
            _animator.SetTrigger(_activateTriggerHash);
        }

        /// <summary>
        /// Flight loop. It waits for the Roll state, then moves Speed units per second along the
        /// launch direction on each fixed step. It stops when an obstacle is recorded or the
        /// squared travelled distance reaches MaxDistance squared, and then explodes.
        /// </summary>
        private IEnumerator MissileProcessor()
        {
            _obstacle = null;
            _detectHits = true;
            _currentDistance = _settings.MaxDistance;
            transform.position = _startPosition;
            var transf = transform;
            // Squared distances avoid a square root each step; this starts at zero because the
            // position was just set to the start.
            float flyedDistance = (_startPosition - transf.position).sqrMagnitude;

            // Example: a MaxDistance of 10 gives 100, so the flight ends once the missile is 10
            // units from _startPosition.
            float targetDistance = _settings.MaxDistance * _settings.MaxDistance;
            bool firstTimeRoll = true;

            while (flyedDistance < targetDistance)
            {
                var animationInfo = _animator.GetCurrentAnimatorStateInfo(0);
                // Before Roll the missile waits one frame at a time, without moving and without
                // range checks.
                if (animationInfo.nameHash != _rollStateHash)
                {
                    yield return null;
                }
                else
                {
                    // On the first Roll frame the missile jumps 4.5 units along its own forward
                    // axis, which CreateMissile set to the launch rotation; the travelled distance
                    // is recomputed only after the next move.
                    if (firstTimeRoll)
                    {
                        transform.position = transform.position + 4.5f*transform.forward;
                        firstTimeRoll = false;
                    }
                    // If the previous explosion of this missile is still playing, the coroutine
                    // ends without exploding again.
                    if (this.ExpolodeEffectSettings.IsEnabled)
                    {
                        yield break;
                    }

                    // A hit recorded by OnTriggerEnter since the last step ends the flight;
                    // UnitTrapDestructor is checked again here.
                    if (_obstacle != null && _obstacle.UnitTrapDestructor != null)
                    {
                        break;
                    }

                    // Drops a recorded obstacle whose UnitTrapDestructor is now null, so it is not
                    // passed to Explode.
                    _obstacle = null;

                    // Example: a Speed of 20 and a 0.02 s step move the missile 0.4 units.
                    float frameDistance = _settings.Speed * Time.deltaTime;
                    transform.position += _movenentDirection * frameDistance;
                    flyedDistance = (_startPosition - transf.position).sqrMagnitude;
                    // Moving after each physics update keeps movement in step with the trigger
                    // callbacks that fill _obstacle.
                    yield return new WaitForFixedUpdate();
                }
            }

            // After a hit, _obstacle is the target; after running out of range it is usually null,
            // so Explode only plays the effect.
            Explode(_currentDistance > 0 ? _obstacle : null);
            _detectHits = false;
        }

        /// <summary>
        /// Records the first MonoBehaviour on the touched object that is an ITrapDestructor with a
        /// non-null UnitTrapDestructor; contacts outside a flight are ignored.
        /// </summary>
        void OnTriggerEnter(Collider col)
        {
            if (!_detectHits) return;
            foreach (var controller in col.transform.GetComponents<MonoBehaviour>())
            {
                if (!(controller is ITrapDestructor)) continue;
                var destroyable = controller as ITrapDestructor;
                if (destroyable.UnitTrapDestructor == null) continue;
                this._obstacle = destroyable;
                break;
            }
        }

        /// <summary>
        /// Applies the hit and retires the missile; if the explosion from an earlier call is still
        /// playing, it only hides the missile.
        /// </summary>
        private void Explode(ITrapDestructor destroyer)
        {
            if (this.ExpolodeEffectSettings.IsEnabled)
            {
                gameObject.SetActive(false);
                return;
            }

            if (destroyer != null)
            {
                IUnitTrapDestructor trap = destroyer.UnitTrapDestructor;
                if (trap != null)
                {
                    // Health changes by minus base damage plus rating damage, e.g. a Damage of 20
                    // plus a _ratingDamage of 30 gives -50.
                    trap.UpdateHealth(-(this._settings.Damage + this._ratingDamage), this);

                    trap.EnableBallistaDamageEffect(this.transform.position);
                }
                else
                {
                    // A destructor without a unit part is passed the missile's collider through
                    // OnCollision instead of taking damage.
                    destroyer.OnCollision(this.GetComponent<Collider>());
                }
            }

            // The effect is placed at the missile before the missile is hidden; while the effect
            // is enabled, GetFreeMissile will not reuse this missile.
            this.ExpolodeEffectSettings.Enable(this);
            this.MoveEffectSettings.Disable(this);
            gameObject.SetActive(false);

            // The sound uses the missile position, which is still readable after deactivation.
            MusicManager.PlayTrapBallistaArrowDestructionSound(transform.position);
        }

        /// <summary>
        /// Hits are handled through OnTriggerEnter and Explode, so the base-class destroyer
        /// callbacks do nothing here.
        /// </summary>
        protected override void DestroyerCollisionEnter(ITrapDestructor destroyer, Collider source)
        {
            return;
        }

        protected override void DestroyerCollisionExit(ITrapDestructor destroyer, Collider source)
        {
            return;
        }
    }

    /// <summary>
    /// Explosion particles for one missile, instantiated from Prefab into a separate object. That
    /// object runs its own fade coroutine through an added Dummy component, so the effect keeps
    /// playing after the missile is deactivated.
    /// </summary>
    [Serializable]
    public sealed class BallistaMissileExplodeEffectSettings : ITrapVisualEffect
    {
        /// <summary>
        /// Enabled restores emission for one frame, Fading keeps emission off while particles die
        /// out, and Disabled hides the object.
        /// </summary>
        private enum State
        {
            Enabled,
            Fading,
            Disabled
        }

        public GameObject Prefab;

        private GameObject _effectObj;
        private State _state;
        /// <summary>
        /// _emissions[i] is the original emission rate of _systems[i], captured before Initialize
        /// sets every rate to zero.
        /// </summary>
        private ParticleSystem[] _systems;
        private Single[] _emissions;
        /// <summary>
        /// Longest startLifetime among the systems; the fade lasts this long so the last particles
        /// can finish.
        /// </summary>
        private Single _maxLifetime;
        private MonoBehaviour _coroutineTargetController;

        /// <summary>
        /// True while Enabled or Fading; both the missile and the trap's pool test it.
        /// </summary>
        public bool IsEnabled
        {
            get { return _state != State.Disabled; }
        }

        public void Initialize(TrapControllerBase controller)
        {
            // Without a prefab the error is logged and no effect object is created.
            if (Prefab == null)
            {
                Debug.LogError("Prefab reference missing", controller);
                return;
            }

            _effectObj = (GameObject) UnityEngine.Object.Instantiate(Prefab);

            var emissions = new List<Single>();
            _systems = _effectObj.GetComponentsInChildren<ParticleSystem>(true);
            // Coroutines run on this added component on the effect object rather than on the
            // missile, whose deactivation would stop them.
            _coroutineTargetController = _effectObj.AddComponent<Dummy>();
            foreach (var sys in _systems)
            {
                // Each rate is recorded and then set to zero, so the effect emits only after
                // EffectProcessor restores it.
                emissions.Add(sys.emissionRate);
                sys.emissionRate = 0f;
            }

            _emissions = emissions.ToArray();
            Array.ForEach(_systems, sys =>
            {
                // Example: lifetimes of 0.5 and 1.2 give a _maxLifetime of 1.2.
                _maxLifetime = sys.startLifetime > _maxLifetime ? sys.startLifetime : _maxLifetime;
            });

            _state = State.Disabled;
            _effectObj.SetActive(false);
        }

        public void Enable(TrapControllerBase controller)
        {
            // The effect is moved to the caller on every call, including when it is already
            // playing.
            _effectObj.transform.position = controller.transform.position;
            _effectObj.transform.rotation = controller.transform.rotation;

            // Only a disabled effect is activated and given a new processor; otherwise setting
            // Enabled below makes the running processor restore emission and restart its
            // countdown.
            if (_state == State.Disabled)
            {
                _state = State.Enabled;
                _effectObj.SetActive(true);
                _coroutineTargetController.StartCoroutine(EffectProcessor());
            }

            _state = State.Enabled;
        }

        public void Disable(TrapControllerBase controller)
        {
            // Only moves the state to Fading; it does not start a processor.
            _state = State.Fading;
        }

        public void Destroy()
        {
            // Destroying the effect object also removes its Dummy component and with it the fade
            // coroutine.
            UnityEngine.Object.Destroy(_effectObj);
        }

        /// <summary>
        /// Frame loop. Enabled turns emission back on and resets the countdown to _maxLifetime.
        /// Fading turns emission off on its first pass, then counts down by frame time until the
        /// count drops below zero, and then hides the object.
        /// </summary>
        private IEnumerator EffectProcessor()
        {
            float effectTime = _maxLifetime;
            var firstTime = true;

            while (_state != State.Disabled)
            {
                switch (_state)
                {
                    case State.Enabled:
                        _state = State.Fading;
                        effectTime = _maxLifetime;
                        var ctr = 0;
                        while (ctr < _systems.Length)
                        {
                            _systems[ctr].emissionRate = _emissions[ctr];
                            ctr++;
                        }
                        break;
                    case State.Fading:
                        // Emission is zeroed only on the first Fading pass of this processor.
                        if (firstTime)
                        {
                            Array.ForEach(_systems, sys =>
                            {
                                sys.emissionRate = 0f;
                            });
                            firstTime = false;
                        }

                        // Example: a _maxLifetime of 1.2 at 60 frames per second hides the effect
                        // after about 73 fading frames.
                        if (effectTime < 0)
                        {
                            _state = State.Disabled;
                            _effectObj.SetActive(false);
                            yield break;
                        }

                        effectTime -= Time.deltaTime;
                        break;
                }

                yield return null;
            }
        }
    }

    /// <summary>
    /// Every member is empty and IsEnabled is never set here, so it reads false; the missile still
    /// calls Initialize, Enable and Disable on it.
    /// </summary>
    [Serializable]
    public sealed class BallistaMissileMoveEffectSettings : ITrapVisualEffect
    {
        public bool IsEnabled { get; private set; }

        public void Initialize(TrapControllerBase controller)
        {
        }

        public void Enable(TrapControllerBase controller)
        {
        }

        public void Disable(TrapControllerBase controller)
        {
        }

        public void Destroy()
        {
        }
    }

    #region Trap

    /// <summary>
    /// Launcher. It scans for units on each physics step, fires pooled missiles while Shooting, and
    /// is destroyed by a destroyer's collision, after which it stays inactive until re-armed.
    /// </summary>
    public sealed class BallistaTrapController : ThrowingTrapControllerBase
    {
        private const String ActivateTriggerName = "Activate";

        /// <summary>
        /// Each component is passed as the position offset of one ray set in FixedUpdate; y also
        /// places the obstacle probe in ArmTrap.
        /// </summary>
        [SerializeField]
        private Vector3 _raycastHitHithPositionWeights = new Vector3(0.5f, 2f, 4f);

        [SerializeField]
        private GameObject MissilePrototype;

        [SerializeField]
        private GameObject LaunchPosition;

        [SerializeField]
        private GameObject Launcher;

        [SerializeField]
        private BallistaTrapContainer TrapSettingsTunable;

        [SerializeField]
        private BallistaTrapEffectSettings DestructEffectSettings;

        [SerializeField]
        private SollaRix.Client.Mechanics.TrapEffects.General.TrapDestructionEffect DestructionEffect;


        /// <summary>
        /// Missile pool; missiles are parented to this object's parent, so OnDestroy destroys them
        /// explicitly.
        /// </summary>
        private readonly List<BallistaMissileController> _missiles = new List<BallistaMissileController>();

        /// <summary>
        /// Set when a destroyer hits the launcher; OnEnable hides a destroyed launcher again until
        /// ArmTrap clears the flag.
        /// </summary>
        private Boolean _destoyed;

        private State _state = State.Wating;
        private Animator _launcherAnimator;
        private BallistaTrapContainer _settings;
        /// <summary>
        /// Ray length for target scans: the distance to the first TrapMissleObstacle found at
        /// arming, or MissileMaxDistance.
        /// </summary>
        private Single _activationDistance;
        private Single _ratingDamage;
        /// <summary>
        /// Limits the target marker object created in ArmTrap to one per controller instance.
        /// </summary>
        private Boolean _createOnce = true;
        private readonly Int32 _activateTriggerHash = Animator.StringToHash(ActivateTriggerName);

        private void Awake()
        {
            // A missing required reference throws and aborts Awake before the effects are
            // initialized.
            if (MissilePrototype == null)
                throw new Exception("BallistaTrapController: No MissilePrototype found");

            if (LaunchPosition == null)
                throw new Exception("BallistaTrapController: No LaunchPosition found");

            if (Launcher == null)
                throw new Exception("BallistaTrapController: No Launcher found");

            _launcherAnimator = Launcher.GetComponent<Animator>();
            if (_launcherAnimator == null)
                throw new Exception("BallistaTrapController: No LauncherAnimator found");

            this.DestructionEffect.Inintialize(this);
            this.DestructEffectSettings.Initialize(this);
        }

        private void OnEnable()
        {
            if (_destoyed)
            {
                gameObject.SetActive(false);
            }
        }

        private void OnDisable()
        {
            // Clears the scan result; TrapProcessor's loop checks enabled, and ArmTrap starts a
            // new processor.
            _state = State.Wating;
        }

        private void OnDestroy()
        {
            for (int i = 0; i < _missiles.Count; i++)
            {
                // The != null check also skips missiles Unity has already destroyed, since
                // destroyed objects compare equal to null.
                if (_missiles[i] != null)
                {
                    Destroy(_missiles[i].gameObject);
                    _missiles[i] = null;
                }
            }
            _missiles.Clear();
        }

        private IEnumerable<RaycastHit> CalculateRaycastHit(Single positionOffset)
        {
            return DebugExtentions.CalculateRaycastHits(this.transform, positionOffset, _activationDistance);
        }

        void FixedUpdate()
        {
            var hits1 = this.CalculateRaycastHit(_raycastHitHithPositionWeights.x);
            var hits2 = this.CalculateRaycastHit(_raycastHitHithPositionWeights.y);
            var hits3 = this.CalculateRaycastHit(_raycastHitHithPositionWeights.z);

            // Hits are merged in z, y, x order before GetRaycastHit picks a unit hit; with no hits
            // at all, the launcher waits.
            var hits = new List<RaycastHit>(hits3);
            hits.AddRange(hits2);
            hits.AddRange(hits1);

            if (hits.Count <= 0)
            {
                _state = State.Wating;
                return;
            }

            var raycastHit = hits.GetRaycastHit<UnitController>();

            if (raycastHit.transform != null)
            {
                var controller = raycastHit.transform.GetComponent<UnitController>();
                // A unit whose champion has an enabled InvisibilityUltimate does not trigger
                // shooting; any other detected unit does.
                if (controller.ChampionUltimate is Client.Character.Ultimates.InvisibilityUltimate && controller.ChampionUltimate.IsEnabled)
                {
                    _state = State.Wating;
                }
                else
                {
                    // The state is re-evaluated on every physics step, so TrapProcessor fires only
                    // while a unit stays in the rays.
                    _state = State.Shooting;
                }
            }
            else
            {
                _state = State.Wating;
            }
        }

        /// <summary>
        /// Chooses _settings, derives rating damage, measures the activation distance and starts
        /// TrapProcessor; the launcher does not fire before this runs.
        /// </summary>
        public override void ArmTrap()
        {
            // Server settings come from TrapSettings; a null container or one of another type
            // falls back to TrapSettingsTunable, as does UseServerSettings being false.
            if (this.UseServerSettings)
            {
                _settings = TrapSettings as BallistaTrapContainer;
                if (_settings == null)
                {
                    Debug.LogWarning(String.Format("BallistaTrapController: Cant extract settings container with object of type: {0}", TrapSettings != null ? TrapSettings.GetType().ToString() : "null"));
                    _settings = TrapSettingsTunable;
                }
            }
            else
            {
                DebugExtentions.LogColored("Not using server settings on trap: " + this, Color.red, null);
                _settings = TrapSettingsTunable;
            }

            // Rating damage is fixed at arming, e.g. a factor of 0.05 and a castle rating of 400
            // add 20 to LauncherDamage.
            _ratingDamage = _settings.DefenceRatingFactor * DefenceRatingManager.CastleDerfenceRating;
            _destoyed = false;

            // One probe at the y offset over the full missile range looks for a
            // TrapMissleObstacle.
            var hits = DebugExtentions.CalculateRaycastHits(this.transform, _raycastHitHithPositionWeights.y, _settings.MissileMaxDistance);
            var raycast = hits.GetRaycastHit<TrapMissleObstacle>();
            if (raycast.transform == null)
            {
                _activationDistance = _settings.MissileMaxDistance;
                Debug.Log("No obstacles found");
            }
            else
            {
                // Example: an obstacle 6 units away with a 10-unit range limits target scans to 6
                // units.
                _activationDistance = (this.transform.position - raycast.transform.position).magnitude;

                if (_createOnce)
                {
                    // A named empty marker is placed at the obstacle under the map transform, only
                    // on the first arming that finds one.
                    GameObject targetObj = new GameObject("Target_" + name + " ClientID: " + ClientId);
                    targetObj.transform.parent = Client.GameMap.MapManager.Instance.MapTransform;
                    targetObj.transform.position = raycast.transform.position;
                    _createOnce = false;
                }
            }

            _state = State.Wating;

            StartCoroutine(TrapProcessor());
        }

        /// <summary>
        /// Firing loop. In Shooting it plays the launcher animation, raises the missile-created
        /// event, launches a missile and plays the sound, then waits LauncherShootingPeriod plus
        /// one frame. In Wating it checks again next frame.
        /// </summary>
        private IEnumerator TrapProcessor()
        {
            while (this.enabled)
            {
                switch (this._state)
                {
                    case State.Shooting:
                        _launcherAnimator.SetTrigger(_activateTriggerHash);
                        this.RaiseMissleCreated();
                        // GetFreeMissile reuses an idle missile or creates one; the missile copies
                        // LaunchPosition's position and forward at this moment.
                        this.GetFreeMissile().Shoot(LaunchPosition.transform);
                        MusicManager.PlayTrapBallstaShootSound(LaunchPosition.transform.position);
                        yield return new WaitForSeconds(_settings.LauncherShootingPeriod);
                        break;
                    case State.Wating:
                        break;
                }
                yield return null;
            }
        }

        /// <summary>
        /// Any destroyer contact destroys the launcher; only a UnitController also takes
        /// LauncherDamage plus rating damage through its SpeedRegulator.
        /// </summary>
        protected override void DestroyerCollisionEnter(ITrapDestructor destroyer, Collider source)
        {
            if (destroyer != null)
            {
                var unit = destroyer as UnitController;
                if (unit != null)
                {
                    unit.SpeedRegulator.UpdateHealth(-(this._settings.LauncherDamage + this._ratingDamage), this);
                }
            }

            // The flag is set before deactivation so OnEnable keeps the launcher hidden; the raid
            // controller is then told the trap is destroyed.
            _destoyed = true;
            this.gameObject.SetActive(false);
            DestructionEffect.Enable();
            RaidController.Instance.OnTrapDestroyed(this);
            MusicManager.PlayTrapDestructionSound(transform.position);
        }

        protected override void DestroyerCollisionExit(ITrapDestructor destroyer, Collider source)
        {
            return;
        }

        private BallistaMissileController GetFreeMissile()
        {
            // A missile is free only when it is inactive and its explosion has finished fading; a
            // reused missile gets ResetMissile before Shoot.
            var freeMissile = _missiles.Find(msl => !msl.gameObject.activeSelf && !msl.ExpolodeEffectSettings.IsEnabled);
            if (freeMissile == null)
            {
                return CreateMissile();
            }
            else
            {
                freeMissile.ResetMissile();
                return freeMissile;
            }
        }

        private BallistaMissileController CreateMissile()
        {
            // The container is built from the trap's settings at creation time, so a pooled
            // missile keeps that range, speed, damage and rating factor across later ArmTrap
            // calls.
            var missile = ((GameObject)Instantiate(MissilePrototype)).GetComponent<BallistaMissileController>();
            var settings = new BallistaMissileContainer()
                           {
                               Damage = this._settings.MissileDamage,
                               DefenceRatingFactor = this._settings.DefenceRatingFactor,
                               MaxDistance = this._settings.MissileMaxDistance,
                               Speed = this._settings.MissileSpeed
                           };
            missile.MissileSettings = settings;
            missile.CatalogId = this.CatalogId;
            var missileTransform = missile.transform;

            // Placed beside the launcher rather than under it, and rotated to the launch point,
            // whose forward the first-roll jump uses.
            missileTransform.parent = transform.parent;
            missileTransform.rotation = LaunchPosition.transform.rotation;

            _missiles.Add(missile);

            return missile;
        }

        /// <summary>
        /// Shooting makes TrapProcessor fire; Wating makes it idle for a frame.
        /// </summary>
        internal enum State
        {
            Shooting,
            Wating
        }
    }

    /// <summary>
    /// Every member is empty; Awake still calls Initialize on it.
    /// </summary>
    [Serializable]
    public sealed class BallistaTrapEffectSettings : ITrapVisualEffect
    {
        public bool IsEnabled { get; private set; }

        public void Initialize(TrapControllerBase controller)
        {
        }

        public void Enable(TrapControllerBase controller)
        {
        }

        public void Disable(TrapControllerBase controller)
        {
        }

        public void Destroy()
        {
        }
    }
    #endregion
}
