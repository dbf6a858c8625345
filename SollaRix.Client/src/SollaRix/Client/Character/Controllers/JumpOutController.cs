/*
 * Drives the descending half of a jump. The same height, distance and gravity build a quadratic
 * Bezier arc, and its second half is converted to cubic control points. These are laid from the
 * runner's current position along the horizontal direction toward the target, ending on the zero
 * level plane. As in JumpIn, only vertical motion is applied and time is scaled by the controller
 * speed over a derived jump speed. On completion it restores the run animation, sets
 * FinalizationPending and raises JumpCompleted. An up command during the descent queues JumpIn to
 * follow.
 */
using System;
using SollaRix.Client.Extensions;
using UnityEngine;

namespace SollaRix.Client.Character.Controllers
{
    [System.Serializable]
    public sealed class JumpOutController : TrackingController
    {
        private const float GAcceleration = 9.8f;

        private float _speedCorrectionFactor;

        public float JumpHeight = 3.0f;
		public float JumpPeakPoint = 0.4f;
		public float TotalJumpDistance = 11.0f;

		public bool DrawGizmos = true;
	    public Color GizmoColor = Color.blue * 1.6f;
        public float GizmoColorInfluence = 0.5f;
        public float GizmoSize = 1.0f;
        public float GizmoTimeBeforeDelete = 20.0f;
        public float JumpTangentOutSlopeMult = 0.52f;
        public float JumpTangentLengthMult = 2.0f;

        public event Action JumpCompleted;

		protected override bool IsControlerComplete
        {
            get { return _trajectory.IsComplete; }
        }

        internal override void Start(ITrajectory previous)
        {
            if (_trajectory == null) { _trajectory = new ForwardTrajectory(); }

            IsActive = true;

            if (Controller.TrapTreadmillTracking.IsActive)
            {
            }

            // This is the same formula as JumpIn, so with equal parameters both halves play at the
            // same rate, about 4.97 with the defaults.
            var jumpAcceleration = TotalJumpDistance * Mathf.Sqrt(GAcceleration / JumpHeight) / 4.0f;
            _speedCorrectionFactor = Controller.Speed / jumpAcceleration;

            var fullQuadraticBezierPoints = GameMath.EvaluateQuadraticBezierCurvePointsFromHeightAndDistance(JumpHeight, TotalJumpDistance, GAcceleration);
            // Index 1 of the split arc is the descending half.
            var quadraticBezierPoints = GameMath.SplitQuadraticBezierCurve(fullQuadraticBezierPoints, 0.5f)[1];
            var jumpPoints = GameMath.EvaluateCubicBezierControlPointsFromQuadratic(quadraticBezierPoints);

            var runnerPosition = Controller.transform.position;
            // The offset is projected after the subtraction, so the direction ignores any height
            // difference to the target.
            var needToTurn = ProjectToZeroLevel(Controller.TargetPosition - runnerPosition).normalized;

            // The horizontal length is P3.x - P0.x along the direction. The whole end point is
            // projected onto the zero level, so the landing lies on that plane whatever P3.y is.
            var p2ForwardStep = ProjectToZeroLevel(runnerPosition + (jumpPoints.P3.x - jumpPoints.P0.x) * needToTurn + jumpPoints.P3.y * Vector3.up);
            var p1TangentStep = (jumpPoints.P1.x - jumpPoints.P0.x) * needToTurn + (jumpPoints.P1.y - jumpPoints.P0.y) * Vector3.up;
            var p2TangentStep = (jumpPoints.P2.x - jumpPoints.P3.x) * needToTurn + (jumpPoints.P2.y - jumpPoints.P3.y) * Vector3.up;

            RotationDirectionMask = Vector3.zero;
            TranslationMask = Vector3.up;
            _trajectory.Reset(runnerPosition, p1TangentStep, p2ForwardStep, p2TangentStep, ZeroLevelPlane, previous);
            // There is no successor by default; ProcessInput can set JumpIn.
            NextExecutingController = null;
            Controller.SetColliderSize(false);
            Controller.AnimatorController.SetState(AnimatorController.States.JumpOut);

            if (DrawGizmos) {
            }
        }
        internal override void Update(float speed)
        {
            _trajectory.Evaluate(_speedCorrectionFactor * SmoothedDeltaTime);

            if (_trajectory.IsComplete) {
                // The run animation is set before finalizing, because nothing follows unless an up
                // command was received.
                Controller.AnimatorController.SetState(AnimatorController.States.Run);
                FinalizationPending = true;
                JumpCompleted.SafeInvoke();
            }
        }
        /// <summary>
        /// This applies the same correction as JumpIn.UpdateSpeed. For example, a speed of 8 with a
        /// cosine of 0.8 between the horizontal and actual step becomes 10, and a zero cosine
        /// leaves the speed unchanged.
        /// </summary>
        internal float UpdateSpeed(float speed)
        {
            var expectedTotalQuadraticBezierStep = _trajectory.ZeroLevelStep.normalized * speed;
            var currentStepAccelerationFactor = Vector3.Dot(expectedTotalQuadraticBezierStep.normalized, _trajectory.Step.normalized);
            var correctedSpeed = (currentStepAccelerationFactor != 0.0f ? speed / currentStepAccelerationFactor : speed);

            return correctedSpeed;
        }
        internal override void ProcessInput(Command command)
        {
            // Up during the descent chains another rising half, which starts once this one
            // finalizes.
            if (Command.IsUp(command)) {
                NextExecutingController = Controller.JumpIn;
            }
        }
        internal override bool IsIndependantFromController(TrackingController controller)
        {
            // Independence also requires Fall to report the controller as independent.
            return !Equals(controller) && Controller.Fall.IsIndependantFromController(controller);
        }
        internal override void ForceRemove() {}
    }
}
