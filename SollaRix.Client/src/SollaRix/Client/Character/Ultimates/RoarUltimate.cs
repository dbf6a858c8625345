/*
 * Roar ultimate that, after a short delay, sends an accelerating box-shaped trigger forward from
 * the unit and reports each trap it crosses as hit by a destructor. Start takes control with an
 * exclusive Straight-to-TrackingController switch and uses the unit as _actor only to run
 * DelayedUpdate. Once WaveStartDelay has elapsed, CreateWave swaps _actor for a new box object
 * whose Update moves it and drives the RoarWave effect. The wave ends after RoarWaveDistance or
 * once it passes the last pointer ahead of the unit. OnControllerDone tells the two phases apart
 * by whether _actor is still the unit.
 */
namespace SollaRix.Client.Character.Ultimates
{
    using Client.Mechanics.TrapControllers;
    using UnityEngine;

    [System.Serializable]
    public sealed class RoarUltimate : UltimatesBase
    {
        #region Attributes
        public float RoarWaveStartSpeed = 18;
        public float RoarWaveAcceleration = 0.1F;
        public float RoarWaveDistance = 20;
        public Vector3 RoarWaveGabariths = Vector3.zero;
        public float CoolDownTime = 30;
        public float WaveStartDelay = 1;

        private ITrapDestructor _actor;
        private float _currentSpeed;
        private float _totalDistanceTraveled;
        private UnitController _unitController;
        private float _delayTime;
        #endregion

        public RoarUltimate()
            : base()
        {
            SetDefaultCooldownValue(CoolDownTime);
        }

        #region Overrides
        public override bool Start(UnitController controller)
        {
            if (IsCoolingDown || !controller.IsIndependantFromActive(TrackingController))
            {
                return false;
            }

            Enabled = true;
            controller.BeginExclusiveController(controller.Straight, TrackingController);
            _unitController = controller;
            _delayTime = WaveStartDelay;
            _actor = controller;
            _actor.UpdateAction = DelayedUpdate;
            return true;
        }

        /// <summary>
        /// Checks before decrementing, so the wave spawns on the frame after the countdown drops
        /// below zero.
        /// </summary>
        private void DelayedUpdate()
        {
            if (_delayTime < 0)
            {
                // Clears the unit's hook first so CreateWave runs only once.
                _actor.UpdateAction = () => { };
                CreateWave();
            }
            _delayTime -= Time.deltaTime;
        }

        private void CreateWave()
        {
            _unitController.EffectSettings.RoarWave.Enable(_unitController);

            _currentSpeed = RoarWaveStartSpeed;
            _totalDistanceTraveled = 0;

            GameObject gameObject = new GameObject("RoarWaveArea");
            _actor = gameObject.AddComponent<UltimateInfluenceActorBox>();
            _actor.UpdateAction = Update;
            _actor.OnCollision = OnCollision;

            // A zero-size setting falls back to 8 by 4 by 2.
            Vector3 gabariths = RoarWaveGabariths == Vector3.zero ? new Vector3(8, 4, 2) : RoarWaveGabariths;
            (((_actor as UltimateInfluenceActorBox)).GetComponent<Collider>() as BoxCollider).size = gabariths;
            var size = gabariths;

            (_actor as UltimateInfluenceActorBox).rigidbody.mass = 1f;
            (_actor as UltimateInfluenceActorBox).rigidbody.drag = 0f;
            (_actor as UltimateInfluenceActorBox).rigidbody.angularDrag = 0.05f;
            (_actor as UltimateInfluenceActorBox).rigidbody.useGravity = false;
            (_actor as UltimateInfluenceActorBox).rigidbody.isKinematic = true;
            (_actor as UltimateInfluenceActorBox).rigidbody.interpolation = RigidbodyInterpolation.None;
            (_actor as UltimateInfluenceActorBox).rigidbody.collisionDetectionMode = CollisionDetectionMode.ContinuousDynamic;

            // Raised by half the box height so the box's bottom sits at the unit's position.
            gameObject.transform.position = _unitController.transform.position + new Vector3(0, size.y * 0.5f, 0);
            gameObject.transform.rotation = _unitController.transform.rotation;

            var locs = _unitController.CollectPointersAhead();
            // The last pointer ahead of the unit is the end point that Update checks the wave
            // against.
            TargetPosition = _unitController.PointerPosition(locs[locs.Length - 1]);
        }

        protected override void Update()
        {
            // Compound growth per frame, not per second. With 18 and 0.1 the speed goes 18, 19.8,
            // 21.78, so the wave accelerates faster at higher frame rates.
            _currentSpeed = _currentSpeed * RoarWaveAcceleration + _currentSpeed;

            (_actor as UltimateInfluenceActorBox).transform.position += (_actor as UltimateInfluenceActorBox).transform.forward * _currentSpeed * Time.deltaTime;
            _totalDistanceTraveled += _currentSpeed * Time.deltaTime;

            // Effect progress is the travelled fraction of RoarWaveDistance, clamped to 0..1; 10
            // of 20 gives 0.5.
            _unitController.EffectSettings.RoarWave.Update((_actor as UltimateInfluenceActorBox).transform.position, Mathf.Clamp01(_totalDistanceTraveled / RoarWaveDistance));

            // The target counts as reached once it lies behind the wave, that is, when the
            // direction to it points against the wave's forward with a dot product below -0.2.
            bool reachedEndPosition = Vector3.Dot((TargetPosition - (_actor as UltimateInfluenceActorBox).transform.position).normalized, (_actor as UltimateInfluenceActorBox).transform.forward) < -0.2f;
            if (_totalDistanceTraveled > RoarWaveDistance || reachedEndPosition)
            {
                // Callbacks are emptied before destroying so nothing calls back into this
                // ultimate. _actor becomes null, which OnControllerDone treats as the wave phase
                // being over.
                _actor.UpdateAction = () => { };
                _actor.OnCollision = (otherCollider) => { };

                GameObject.Destroy((_actor as UltimateInfluenceActorBox).gameObject);
                _unitController.EffectSettings.RoarWave.Disable(_unitController, _currentSpeed);
                _actor = null;
            }
        }

        private void OnCollision(Collider source)
        {
            // Every trap controller on the hit object receives the wave actor; null entries are
            // skipped.
            Mechanics.TrapControllers.TrapControllerBase[] sourceTrapControllers = source.GetComponents<Mechanics.TrapControllers.TrapControllerBase>();
            for (int i = 0, length = sourceTrapControllers.Length; i < length; ++i)
            {
                IDestructableTrap sourceFrap = sourceTrapControllers[i];
                if (sourceFrap != null)
                {
                    sourceFrap.DestroyerCollisionEnter(_actor, source);
                }
            }
        }

        public override void OnControllerDone()
        {
            // _actor is still the unit only if the delay has not yet produced a wave, and clearing
            // its hook then cancels the pending wave. When _actor is null or the wave box, nothing
            // is undone here.
            if (_actor is UnitController)
            {
                _actor.UpdateAction = () => { };
            }

            SetCoolingDown(CoolDownTime);
        }
        #endregion

        #region Impplementation
        #endregion


    }
}
