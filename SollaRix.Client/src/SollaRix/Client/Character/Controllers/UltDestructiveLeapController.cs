/*
 * Leaps forward in two arcs for an ultimate. Start builds an in-curve from the ground position up
 * to a peak and an out-curve from the peak down to a point Distance ahead. It takes the distance
 * to the last pointer ahead as the allowed length. Update evaluates the in-curve until it
 * completes, switches to the JumpOut animation on the first frame of the out-curve, then evaluates
 * the out-curve. It keeps _trajectory on whichever curve is active. Summed flat travel beyond the
 * allowed length ends the leap with a wall bounce.
 */
namespace SollaRix.Client.Character.Controllers
{
    using System;

    using UnityEngine;

    [Serializable]
    public class UltDestructiveLeapController : TrackingController
    {
        private readonly ITrajectory _inTrajectory = new ForwardTrajectory();

        private readonly ITrajectory _outTrajectory = new ForwardTrajectory();

        /// <summary>
        /// Flat distance from the character to the farthest pointer collected ahead at Start.
        /// </summary>
        private float _maxDistanceAllowed;

        /// <summary>
        /// Flat distance covered by this leap since Start, compared against the limit in every
        /// Update.
        /// </summary>
        private float _distanceByController;

        [Range(0.5f, 5f)]
        public float SpeedScaleFactor = 1f;

        public float Distance = 20f;

        public float Height = 2f;

        [Range(0f, 1f)]
        public float Steepness = 0.5f;

        public float TangentInSlopeMult = 0.1f;
        public float TangentInLengthMult = 1f;
        public float TangentInPeekMult = 3f;

        public float TangentOutSlopeMult = 0.7f;
        public float TangentOutLengthMult = 2f;

        protected override bool IsControlerComplete
        {
            get
            {
                return _trajectory.IsComplete;
            }
        }

        internal override void Start(ITrajectory previous)
        {
            if (_trajectory == null)
            {
                _trajectory = _inTrajectory;
            }

            IsActive = true;

            Vector3 start = ProjectToZeroLevel(Controller.transform.position);
            Vector3 ziljanaPoz = start + Distance * Controller.transform.forward.normalized;

            // With the defaults (Distance 20, Steepness 0.5, Height 2) the peak lies 10 units
            // ahead and 2 units up from the start.
            Vector3 peek = (ziljanaPoz - start) * Steepness + Controller.transform.up.normalized * Height;
            // The take-off tangent blends the forward direction toward up by TangentInSlopeMult;
            // at 0.1 it points mostly forward.
            Vector3 tin = Vector3.Lerp((ziljanaPoz - start).normalized, Vector3.up, TangentInSlopeMult).normalized * TangentInLengthMult;
            // The in-curve arrives at the peak along the flat reverse of the take-off tangent,
            // with length TangentInPeekMult.
            Vector3 reg = (-ProjectToZeroLevel(tin)).normalized * TangentInPeekMult;

            Vector3 tou = Vector3.Lerp((start - ziljanaPoz).normalized, Vector3.up, TangentOutSlopeMult).normalized * TangentOutLengthMult;
            // The out-curve leaves the peak along the flat reverse of its landing tangent. Since
            // the landing tangent points back and up, this leaves heading forward.
            Vector3 song = (-ProjectToZeroLevel(tou)).normalized * TangentOutLengthMult;

            _inTrajectory.Reset(start, tin, start + peek, reg, ZeroLevelPlane);
            _outTrajectory.Reset(start + peek, song, ziljanaPoz, tou, ZeroLevelPlane);
            TranslationMask = Vector3.one;
            RotationDirectionMask = Vector3.forward + Vector3.right;

            ushort[] adseke = Controller.CollectPointersAhead();
            Vector3 posicija = Controller.PointerPosition(adseke[adseke.Length - 1]);
            _maxDistanceAllowed = (Controller.ProjectToZeroLevel(Controller.transform.position) - posicija).magnitude;
            _distanceByController = 0f;

            NextExecutingController = Controller.Straight;
            Controller.AnimatorController.SetState(AnimatorController.States.JumpOn);
        }

        internal override void Update(float speed)
        {
            if (!_inTrajectory.IsComplete)
            {
                _inTrajectory.Evaluate(UpdateSpeed(SpeedScaleFactor * speed), SmoothedDeltaTime);
                // UpdateSpeed runs before _trajectory is reassigned, so on the first out frame it
                // reads the step of the in-curve.
                _trajectory = _inTrajectory;
            }
            else
            {
                // _trajectory still equals the in-curve only on the first frame after it
                // completes, so JumpOut is set once.
                if (_trajectory.Equals(_inTrajectory))
                {
                    Controller.AnimatorController.SetState(AnimatorController.States.JumpOut);
                }
                _outTrajectory.Evaluate(UpdateSpeed(SpeedScaleFactor * speed), SmoothedDeltaTime);
                _trajectory = _outTrajectory;
            }

            _distanceByController += _trajectory.ZeroLevelStep.magnitude;
            Controller.DistanceTraveled += _trajectory.ZeroLevelStep.magnitude;
            
            // Overrunning the pointers ahead switches the follow-up to WallBounce and ends the
            // leap early.
            if (_distanceByController > _maxDistanceAllowed)
            {
                NextExecutingController = Controller.WallBounce;
                FinalizationPending = true;
                Controller.ChampionUltimate.OnControllerDone();
            }
            // Completing the out-curve only notifies the ultimate; this branch sets no
            // finalization flag.
            if (_outTrajectory.IsComplete)
            {
                Controller.ChampionUltimate.OnControllerDone();
            }
        }

        internal float UpdateSpeed(float speed)
        {
            var step = _trajectory.ZeroLevelStep.normalized * speed;

            float dot = Vector3.Dot(step.normalized, _trajectory.Step.normalized);
            // Divides by the cosine between the flat step and the full step. A dot of 0.5 doubles
            // the speed, and a zero dot leaves it unchanged.
            float newSpeed = dot == 0f ? speed : speed / dot;

            return newSpeed;
        }

        internal override void ProcessInput(Command command)
        {
        }

        internal override bool IsIndependantFromController(TrackingController controller)
        {
            // Besides itself, this also excludes whatever JumpIn, Turn, Stand or WallBounce does
            // not treat as independent.
            return !Equals(controller) && Controller.JumpIn.IsIndependantFromController(controller) && Controller.Turn.IsIndependantFromController(controller) && Controller.Stand.IsIndependantFromController(controller) && Controller.WallBounce.IsIndependantFromController(controller);
        }

        internal override void ForceRemove()
        {
        }
    }
}
