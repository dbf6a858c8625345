/*
 * Drives the rising half of a jump and plays the jump sound. A quadratic Bezier arc is built from
 * JumpHeight and TotalJumpDistance under 9.8 gravity. Its first half is converted to cubic control
 * points and laid along the horizontal direction toward the target, starting from the runner's
 * position with the height clamped into the jump range. Only vertical motion from the
 * ForwardTrajectory is applied, and time is scaled by the controller speed over a jump speed
 * derived from the same parameters. JumpOut is queued to play the descending half when this one
 * completes.
 */
using SollaRix.Client.UI;
using UnityEngine;

namespace SollaRix.Client.Character.Controllers
{
    [System.Serializable]
    public sealed class JumpInController : TrackingController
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
        public float JumpTangentInSlopeMult = 0.1f;
        public float JumpTangentLengthMult = 1.0f;
        public float JumpTangentPeekMult = 3.0f;

        protected override bool IsControlerComplete
        {
            get { return _trajectory.IsComplete; }
        }

        internal override void Start(ITrajectory previous)
        {
            MusicManager.PlayCharacterJumpSound();

            if (_trajectory == null) { _trajectory = new ForwardTrajectory(); }

            IsActive = true;

            if (Controller.TrapTreadmillTracking.IsActive)
            {
            }

            // The jump speed comes from the arc parameters. With the defaults it is 11 * sqrt(9.8
            // / 3) / 4 ≈ 11 * 1.807 / 4 ≈ 4.97.
            var jumpAcceleration = TotalJumpDistance * Mathf.Sqrt(GAcceleration / JumpHeight) / 4.0f;
			// This ratio multiplies SmoothedDeltaTime in Update. A controller speed of 10 gives
			// about 2.01, so the arc plays about twice as fast as at speed 4.97.
			_speedCorrectionFactor = Controller.Speed / jumpAcceleration;

            var fullQuadraticBezierPoints = GameMath.EvaluateQuadraticBezierCurvePointsFromHeightAndDistance(JumpHeight, TotalJumpDistance, GAcceleration);
			// Index 0 of the split at 0.5 is the ascending half; JumpOut takes index 1 of the same
			// arc.
			var quadraticBezierPoints = GameMath.SplitQuadraticBezierCurve(fullQuadraticBezierPoints, 0.5f)[0];
            var jumpPoints = GameMath.EvaluateCubicBezierControlPointsFromQuadratic(quadraticBezierPoints);

			// The start height is clamped between Offset and Offset + JumpHeight. For example,
			// with Offset 0 and JumpHeight 3, a y of 4.2 starts the arc at 3 and a y of -1 starts
			// it at 0.
			var runnerPositionWithCorrectHeight = new Vector3(Controller.transform.position.x, Mathf.Clamp(Controller.transform.position.y, Controller.Offset, Controller.Offset + JumpHeight), Controller.transform.position.z);
            // This is the unit direction from the clamped start, projected onto the zero level, to
            // the target; the arc's x coordinates are laid along it.
            var needToTurn = (Controller.TargetPosition - ProjectToZeroLevel(runnerPositionWithCorrectHeight)).normalized;

			// The end point uses P3's coordinates directly as offsets from the start, while the
			// tangents below are differences from P0 and P3.
			var p2ForwardStep = runnerPositionWithCorrectHeight + (jumpPoints.P3.x) * needToTurn + jumpPoints.P3.y * Vector3.up;
			// The cubic tangents are taken relative to their own end points and mapped into world
			// space with the same horizontal direction and the up axis.
			var p1TangentStep = (jumpPoints.P1.x - jumpPoints.P0.x) * needToTurn + (jumpPoints.P1.y - jumpPoints.P0.y) * Vector3.up;
			var p2TangentStep = (jumpPoints.P2.x - jumpPoints.P3.x) * needToTurn + (jumpPoints.P2.y - jumpPoints.P3.y) * Vector3.up;

            RotationDirectionMask = Vector3.zero;
            TranslationMask = Vector3.up;
            _trajectory.Reset(runnerPositionWithCorrectHeight, p1TangentStep, p2ForwardStep, p2TangentStep, ZeroLevelPlane, previous);
            // JumpOut follows automatically when this half finalizes.
            NextExecutingController = Controller.JumpOut;
            Controller.SetColliderSize(false);
            Controller.AnimatorController.SetState(AnimatorController.States.JumpOn);

            if (DrawGizmos) {
            }
        }
        internal override void Update(float speed)
        {
            // Only a scaled time step is passed here, unlike the speed-based Evaluate that the
            // running controllers use.
            _trajectory.Evaluate(SmoothedDeltaTime * _speedCorrectionFactor);

            if (_trajectory.IsComplete) {
                FinalizationPending = true;
            }
        }
        internal float UpdateSpeed(float speed)
        {
            // The speed is divided by the cosine between the horizontal step direction and the
            // current trajectory step. A step tilted 60 degrees (cos 0.5) doubles the speed, and a
            // perpendicular step (dot 0) returns the speed unchanged.
            var expectedTotalQuadraticBezierStep = _trajectory.ZeroLevelStep.normalized * speed;
            var currentStepAccelerationFactor = Vector3.Dot(expectedTotalQuadraticBezierStep.normalized, _trajectory.Step.normalized);
            var correctedSpeed = (currentStepAccelerationFactor != 0.0f ? speed / currentStepAccelerationFactor : speed);

            return correctedSpeed;
        }
        internal override void ProcessInput(Command command) {}
        internal override bool IsIndependantFromController(TrackingController controller)
        {
            // A controller counts as independent only if it is not this one and both JumpOut and
            // Fall also report it as independent.
            return !Equals(controller) && Controller.JumpOut.IsIndependantFromController(controller) && Controller.Fall.IsIndependantFromController(controller);
        }
        internal override void ForceRemove()
        {
            Controller.TumbleIn.IsActive = false;
            Controller.TumbleOut.IsActive = false;
        }
    }
}
