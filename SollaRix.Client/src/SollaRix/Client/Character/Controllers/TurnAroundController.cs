/*
 * Turns the character around in two legs. Start builds a curve that runs DistanceScaleFactor along
 * the facing direction and arrives along the character's right side. It records the start point
 * and the tangents for the return leg. If no earlier pointer lies near the reverse direction, it
 * finalizes at once. When the first curve completes, Update resets the trajectory from the current
 * position back to the recorded start. Finalization is requested only after this second curve also
 * completes.
 */
namespace SollaRix.Client.Character.Controllers
{
    using System;

    using UnityEngine;

    [Serializable]
    public class TurnAroundController : TrackingController
    {
        /// <summary>
        /// Tells the completion check in Update whether it is ending the first leg (false) or the
        /// return leg (true).
        /// </summary>
        private bool _finalize;
        private Vector3 _inTang = Vector3.zero;
        private Vector3 _outTang = Vector3.zero;
        private Vector3 _endPos = Vector3.zero;
        private Services.Pointer _pointer;

        public bool DrawGizmos = true;

        public Color GizmoColor = Color.red;

        public float GizmoColorInfluence = 0.5f;

        public float GizmoSize = 1f;

        public float GizmoTimeBeforeDelete = 20f;

        public float OutTangentScaleFactor = 5f;

        public float InTangentScaleFactor = 1f;

        public float DistanceScaleFactor = 6f;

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
                _trajectory = new ForwardTrajectory();
            }

            IsActive = true;
            
            Vector3 start = ProjectToZeroLevel(Controller.transform.position);
            // The start point is kept as the return leg's end.
            _endPos = start;

            Vector3 tin = InTangentScaleFactor * (Controller.transform.rotation * Vector3.forward);
            _outTang = tin;

            // With the defaults, the in-tangent has length 1, the end lies 6 units ahead and the
            // out-tangent is 5 units to the right.
            Vector3 end = start + DistanceScaleFactor * tin;

            Vector3 tou = OutTangentScaleFactor * (Controller.transform.rotation * Vector3.right);
            // The return leg enters along the reverse of this out-tangent and leaves along the
            // original in-tangent.
            _inTang = -tou;

            Controller.MovementDirection = Vector3.forward;
            RotationDirectionMask = Vector3.one;
            TranslationMask = Vector3.one;
            _trajectory.Reset(start, tin, end, tou, ZeroLevelPlane, previous);
            _finalize = false;
            NextExecutingController = Controller.Straight;

            if (!Controller.SelectPreviousPointerClosestToDirection(-_outTang, 10f))
            {
                FinalizationPending = true;
            }
        }

        internal override void Update(float speed)
        {
            if (IsControlerComplete)
            {
                if (_finalize)
                {
                    FinalizationPending = true;
                }
                else
                {
                    var startCurrent = ProjectToZeroLevel(Controller.transform.position);
                    // The finished trajectory is passed as the previous one for the return leg.
                    _trajectory.Reset(startCurrent, _inTang, _endPos, _outTang, ZeroLevelPlane, _trajectory);
                    _finalize = true;
                }
            }
            else
            {
                _trajectory.Evaluate(speed, SmoothedDeltaTime);
                // Distance is only added on frames that evaluate the curve, not on frames that
                // reset or finalize.
                Controller.DistanceTraveled += _trajectory.ZeroLevelStep.magnitude;
            }
        }

        internal override void ProcessInput(Command command)
        {
        }

        internal override bool IsIndependantFromController(TrackingController controller)
        {
            return !Equals(controller);
        }

        internal override void ForceRemove()
        {
        }
    }
}
