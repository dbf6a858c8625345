/*
 * Snowball ultimate that rolls an accelerating box trigger forward from the unit, switches off as
 * frozen every trap it passes and, at its end, records the covered stretch as a frozen path on the
 * unit. Start builds and aims the box, takes control with an exclusive
 * Straight-to-TrackingController switch, stores the end point from the last pointer ahead and sets
 * the unit's ice-slide distance. The box's Update moves it and calls FinishCondition, which
 * destroys the box after SnowBallDistance or once the end point is behind it. The cooldown starts
 * separately, in OnControllerDone.
 */
using SollaRix.Client.GameMap;
using SollaRix.Client.Mechanics.TrapControllers;
using SollaRix.Client.Mechanics.TrapEffects.General;
using UnityEngine;

namespace SollaRix.Client.Character.Ultimates
{
    using Client.Character;

    [System.Serializable]
    public sealed class SnowBallUltimate : UltimatesBase
    {
        #region Attributes
        public float SnowBallStartSpeed = 20;
        public float SnowBallAcceleration = 0.03f;
        public float SnowBallDistance = 60;
        public Vector3 SnowBallGabariths = Vector3.zero;
        public float CoolDownTime = 5;
        public float AdditionalTumbleDisatnce = 10;


        private UltimateInfluenceActorBox _actor;
        private float _currentSpeed;
        private float _totalDistanceTraveled;
        private Vector3 _effectStartpos;
        private UnitController _controller;
        #endregion

        public SnowBallUltimate()
            : base()
        {
            SetDefaultCooldownValue(CoolDownTime);
        }

        public override bool Start(UnitController controller)
        {
            if (IsCoolingDown || !controller.IsIndependantFromActive(TrackingController))
            {
                return false;
            }

            Enabled = true;
            _currentSpeed = SnowBallStartSpeed;
            _totalDistanceTraveled = 0;

            GameObject gameObject = new GameObject();
            _actor = gameObject.AddComponent<UltimateInfluenceActorBox>();
            _actor.UpdateAction = Update;
            _actor.OnCollision = OnCollision;

            // A zero-size setting falls back to 8 by 4 by 2; the box is then lifted by half its
            // height so its bottom sits at the unit.
            Vector3 gabariths = SnowBallGabariths == Vector3.zero ? new Vector3(8, 4, 2) : SnowBallGabariths;
            (_actor.GetComponent<Collider>() as BoxCollider).size = gabariths;
            Vector3 size = gabariths;

            _actor.rigidbody.mass = 1f;
            _actor.rigidbody.drag = 0f;
            _actor.rigidbody.angularDrag = 0.05f;
            _actor.rigidbody.useGravity = false;
            _actor.rigidbody.isKinematic = true;
            _actor.rigidbody.interpolation = RigidbodyInterpolation.None;
            _actor.rigidbody.collisionDetectionMode = CollisionDetectionMode.Discrete;

            gameObject.transform.position = controller.transform.position + new Vector3(0, size.y * 0.5f, 0);
            gameObject.transform.rotation = controller.transform.rotation;

            controller.BeginExclusiveController(controller.Straight, TrackingController);
            var locs = controller.CollectPointersAhead();
            // End point for FinishCondition: the last pointer ahead of the unit.
            TargetPosition = controller.PointerPosition(locs[locs.Length - 1]);

            // Start of the frozen path that is added when the snowball finishes.
            _effectStartpos = controller.transform.position;
            _controller = controller;

            // Sets the unit's ice-slide distance delta to AdditionalTumbleDisatnce (10 by
            // default).
            _controller.TumbleIn.SlideIceDistanceDelta = AdditionalTumbleDisatnce;

            return true;
        }

        #region Overrides
        protected override void Update()
        {
            // Grows 3 percent per frame with the defaults (20, 20.6, 21.218), so the rate depends
            // on frame rate.
            _currentSpeed = _currentSpeed * SnowBallAcceleration + _currentSpeed;

            _actor.transform.position += _actor.transform.forward * _currentSpeed * Time.deltaTime;
            _totalDistanceTraveled += _currentSpeed * Time.deltaTime;

            FinishCondition(null);
        }

        private void OnCollision(Collider source)
        {
            var sourceTrapControllers = source.GetComponents<Mechanics.TrapControllers.TrapControllerBase>();
            for (int i = 0; i < sourceTrapControllers.Length; i++)
            {
                // Every trap controller on the hit object is switched off with the Freezing type
                // and 0 as the last argument.
                sourceTrapControllers[i].SwitchOffTemporarely(TrapControllerBase.SwitchOffType.Freezing, 0);
            }
        }


        private void FinishCondition(Collider otheCollider)
        {

            // The end point counts as passed when the direction to it points against the box's
            // forward, with a dot product below -0.2.
            bool reachedEndPosition = Vector3.Dot((TargetPosition - _actor.transform.position).normalized, _actor.transform.forward) < -0.2f;
            if (_totalDistanceTraveled > SnowBallDistance || reachedEndPosition)
            {
                _actor.UpdateAction = () => { };
                _actor.OnCollision = (otherCollider) => { };

                // Object.Destroy takes effect at the end of the frame, so the actor's position is
                // still readable for the path below.
                GameObject.Destroy(_actor.gameObject);

        // The frozen path runs from where the unit stood at Start to where the snowball stopped,
        // both projected to ground level; the controller and actor are released afterwards.
        _controller
					.UnderEffectPaths
					.Add(new PathUnderEffect(_controller.ProjectToZeroLevel(_effectStartpos), _controller.ProjectToZeroLevel(_actor.transform.position), PathUnderEffect.EffectType.Freezed));
                _controller = null;
                _actor = null;
            }
        }

        public override void OnControllerDone()
        {
            SetCoolingDown(CoolDownTime);
        }
        #endregion

        #region Impplementation
        #endregion


    }
}
