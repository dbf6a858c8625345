/*
 * Runs the runner on a LiniarTrajectory from its projected position to the controller's target and
 * adds each frame's horizontal step to DistanceTraveled. A left or right swipe is stored as a
 * pending turn when the runner is near the target or the target is behind. Once the remaining
 * distance is below Turn.TurnStart, the pending turn hands over to Turn if a pointer exists that
 * way. Otherwise, at the trajectory's end, the runner continues into Straight if a pointer lies
 * ahead, or into WallBounce at a dead end. Up and down begin a parallel jump or tumble.
 */
using UnityEngine;

namespace SollaRix.Client.Character.Controllers
{
    [System.Serializable]
    public sealed class RunController : TrackingController
    {
        private float _toTargetDistance;
        private Vector3 _turnPending = Vector3.zero;

        public bool DrawGizmos = true;
        public Color GizmoColor = Color.cyan;
        public float GizmoColorInfluence = 0.5f;
        public float GizmoSize = 1.0f;
        public float GizmoTimeBeforeDelete = 20.0f;

        protected override bool IsControlerComplete
        {
            get { return _trajectory.IsComplete; }
        }

        internal override void Start(ITrajectory previous)
        {
            if (_trajectory == null) { _trajectory = new LiniarTrajectory(); }

            IsActive = true;

            var runnerPosition = ProjectToZeroLevel(Controller.transform.position);
            // This is the unit direction to the target, used as the start tangent. Its negative is
            // the end tangent, so both tangents are one unit long.
            var runnerTargetPosition = (Controller.TargetPosition - runnerPosition).normalized;
            var runnerStartStep = -runnerTargetPosition;
            var zeroTargetPosition = ProjectToZeroLevel(Controller.TargetPosition);

            RotationDirectionMask = Vector3.forward + Vector3.right;
            TranslationMask = Vector3.forward + Vector3.right;
            Controller.MovementDirection = Vector3.forward;
            _trajectory.Reset(runnerPosition, runnerTargetPosition, zeroTargetPosition, runnerStartStep, ZeroLevelPlane, previous);

            Controller.SetColliderSize(false);

            NextExecutingController = Controller.Straight;

            // A run segment that starts while a jump or tumble is active leaves their animation in
            // place.
            if (!Controller.JumpIn.IsActive && !Controller.JumpOut.IsActive &&
                !Controller.TumbleIn.IsActive && !Controller.TumbleOut.IsActive) {
                    Controller.AnimatorController.SetState(AnimatorController.States.Run);
            }
        }
        internal override void Update(float speed)
        {
            // The distance is measured on the zero level from the trajectory position before this
            // frame's step, so turn checks lag one step behind.
            _toTargetDistance = (ProjectToZeroLevel(Controller.TargetPosition) - ProjectToZeroLevel(_trajectory.RunnerPosition)).magnitude;
            _trajectory.Evaluate(speed, SmoothedDeltaTime, 0.0f);
            Controller.DistanceTraveled += _trajectory.ZeroLevelStep.magnitude;

            // A pending turn is consumed once the runner is within TurnStart, even when no pointer
            // exists that way. In that case the swipe is dropped and the end-of-trajectory check
            // waits for the next update.
            if (_turnPending != Vector3.zero && _toTargetDistance < Controller.Turn.TurnStart) {
                // The stored left or right vector is rotated into the runner's frame before the
                // pointer lookup.
                if (Controller.ContainsPointerClosestToDirection(Controller.transform.rotation * _turnPending, 10.0f)) {
					Controller.MovementDirection = _turnPending;
                    NextExecutingController = Controller.Turn;
					FinalizationPending = true;
				}
                _turnPending = Vector3.zero;
			}
			else if (_trajectory.IsComplete) {
				// A pointer straight ahead is selected, and the queued Straight takes over.
				if (Controller.ContainsPointerClosestToDirection(Controller.transform.forward, 10.0f)) {
					Controller.SelectPointerClosestToDirection(Controller.transform.forward, 10.0f);
					FinalizationPending = true;
				}
				else {
                    // Records, for WallBounce, whether a jump or tumble was in progress when the
                    // dead end was reached.
                    Controller.WallBounce.CanHitInDeadEnd = Controller.TumbleIn.IsActive || Controller.TumbleOut.IsActive || Controller.JumpIn.IsActive || Controller.JumpOut.IsActive;
					NextExecutingController = Controller.WallBounce;
					FinalizationPending = true;
				}
			}
		}
        internal override void ProcessInput(Command command)
        {
			if (Command.IsLeft(command) || Command.IsRight(command)) {
				if (DrawGizmos) {
					// The debug line runs from a point above the runner toward the swipe side; it
					// is drawn only for left and right swipes.
					Debug.DrawLine(
						Controller.transform.position + Vector3.up * GizmoSize,
                        Controller.transform.position + (Vector3.up + Controller.transform.rotation * (Command.IsRight(command) ? Vector3.right : Vector3.left)) * GizmoSize,
						Color.Lerp(GizmoColor, Color.cyan, GizmoColorInfluence),
						GizmoTimeBeforeDelete);
				}

				// Swipes are ignored while the target is farther than TurnSwipeReceiveDist and
				// still in front. Otherwise the latest swipe replaces any pending one, for example
				// near the end or once the target is behind.
				if (_toTargetDistance > Controller.Turn.TurnSwipeReceiveDist && Vector3.Dot(Controller.transform.forward, Controller.TargetPosition - Controller.transform.position) > 0.0f) {}
				else {
					_turnPending = Command.IsRight(command) ? Vector3.right : Vector3.left;
				}
			}
			else {
                if (Command.IsUp(command)) {
                    Controller.BeginParallelController(this, Controller.JumpIn);
                }
                if (Command.IsDown(command))
                {
                    Controller.BeginParallelController(null, Controller.TumbleIn);
                }
			}
		}
        internal override bool IsIndependantFromController(TrackingController controller)
        {
            // Independence also requires the champion ultimate's tracking controller to report the
            // controller as independent.
            return !Equals(controller) && Controller.ChampionUltimate.TrackingController.IsIndependantFromController(controller);
        }
        internal override void ForceRemove() {}
    }
}
