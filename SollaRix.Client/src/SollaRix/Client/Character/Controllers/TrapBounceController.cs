/*
 * Bounces the unit off a trap along a ForwardTrajectory. Start builds a curve that leaves
 * horizontally toward the previous pointer, ends TrapBounceDistance further along that direction,
 * and arrives with a tangent tilted between the unit's forward and up. Update rescales the speed
 * for the curve's slope, advances the trajectory, and adds horizontal progress to the unit's
 * DistanceTraveled. It asks for finalization once the curve completes, with Straight already
 * queued to run next.
 */
using System;
using UnityEngine;

namespace SollaRix.Client.Character.Controllers
{
    [Serializable]
    public sealed class TrapBounceController : TrackingController
    {
        public bool DrawGizmos = true;
        public Color GizmoColor = Color.yellow;
        public float GizmoColorInfluence = 0.5f;
        public float GizmoSize = 1;
        public float GizmoTimeBeforeDelete = 20;
        public float TrapBounceInTnagMult = 1f;
        public float TrapBounceOutTangMult = 1f;
        public float TrapBounceOutSlopeMult = 0.5f;
        public float TrapBounceDistance = 6f;

        protected override bool IsControlerComplete
        {
            get { return _trajectory.IsComplete; }
        }

        internal override void Start(ITrajectory previous)
        {
            if (_trajectory == null)
            {
                _trajectory = new ForwardTrajectory();
            }
            IsActive = true;

            var p0 = Controller.transform.position;
            // In-tangent: the horizontal unit direction from the unit to the previous pointer,
            // scaled by TrapBounceInTnagMult.
            var p1 = (ProjectToZeroLevel(Controller.PointerPosition(Controller.PreviousPointer.ID)) - ProjectToZeroLevel(p0)).normalized * TrapBounceInTnagMult;
            // Out-tangent: at slope 0.5 this is the unnormalized midpoint of facing forward and
            // straight up, scaled by TrapBounceOutTangMult.
            var p3 = Vector3.Lerp(Controller.transform.forward, Vector3.up, TrapBounceOutSlopeMult) * TrapBounceOutTangMult;
            // End point: the start with its vertical component removed, moved TrapBounceDistance
            // along the in-tangent's horizontal direction, so it lies at height zero.
            var p2 = ProjectToZeroLevel(p0) + ProjectToZeroLevel(p1).normalized * TrapBounceDistance;

            // Rotation is fully masked out, while translation follows all three axes.
            RotationDirectionMask = Vector3.zero;
            TranslationMask = Vector3.one;
            _trajectory.Reset(p0, p1, p2, p3, ZeroLevelPlane, previous);
            NextExecutingController = Controller.Straight;

            // set static collider
            Controller.SetColliderSize(false);
            if (DrawGizmos)
            {
                // Draws from the start to the in-tangent handle, from the handle to the end plus
                // out-tangent, then down to the end, each kept for GizmoTimeBeforeDelete seconds.
                Debug.DrawLine(p0, p0 + p1, GizmoColor, GizmoTimeBeforeDelete);
                Debug.DrawLine(p0 + p1, p2 + p3, GizmoColor, GizmoTimeBeforeDelete);
                Debug.DrawLine(p2 + p3, p2, GizmoColor, GizmoTimeBeforeDelete);
            }
        }

        internal override void Update(float speed)
        {
            speed = UpdateSpeed(speed);
            _trajectory.Evaluate(speed, SmoothedDeltaTime, 0);
            // Counts only horizontal progress from the last chord.
            Controller.DistanceTraveled += _trajectory.ZeroLevelDistanceTraveled;

            if (IsControlerComplete)
            {
                Debug.Log("Trap bounce controller - complete");
                FinalizationPending = true;
            }
        }

        private float UpdateSpeed(float speed)
        {
            var expectedCurveSpeedDir = _trajectory.ZeroLevelStep.normalized * speed;
            // Cosine of the step's slope: the dot product of the horizontal step direction with
            // the full step direction.
            var expectedCurveSpeedValueMult = Vector3.Dot(expectedCurveSpeedDir.normalized, _trajectory.Step.normalized);
            // Dividing by the cosine keeps horizontal progress at the requested speed; for
            // example, a step rising at 60 degrees gives 0.5, so speed 5 becomes 10 along the
            // curve. A zero product, from no step or a vertical one, leaves the speed unchanged.
            var upSpeed = expectedCurveSpeedValueMult != 0f ? speed / expectedCurveSpeedValueMult : speed;
            Debug.Log(string.Format("Trap bounce: speed {0}", speed));
            return upSpeed;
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
