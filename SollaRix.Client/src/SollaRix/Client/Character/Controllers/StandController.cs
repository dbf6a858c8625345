/*
 * Holds a unit still and offers turns. Start resets a ForwardTrajectory whose start and target are
 * both the unit's current position, and records whether pointers lie to the right, left and back.
 * ProcessInput turns a right, left or down command into a hand-off to BounceAndRun: it sets the
 * movement direction, selects the matching pointer and starts a wall-bounce-out animation. Update
 * then keeps FinalizationPending set while a next controller is queued, and completion follows the
 * animator rather than the trajectory.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

namespace SollaRix.Client.Character.Controllers
{
    [Serializable]
    public sealed class StandController : TrackingController
    {
        private bool _turnRightAvailable;
        private bool _turnLeftAvalable;
        private bool _turnBackAvalable;
		public bool DrawGizmos = true;
		public Color GizmoColor = Color.black;
		public float GizmoColorInfluence = 0.5f;
		public float GizmoSize = 1;
		public float GizmoTimeBeforeDelete = 20;


        /// <summary>
        /// Follows the animator, since the degenerate trajectory is complete from its first
        /// Evaluate.
        /// </summary>
        protected override bool IsControlerComplete
        {
            get { return Controller.AnimatorController.IsComplete; }
        }

        internal override void Start(ITrajectory previous)
        {
            if (_trajectory == null)
            {
                _trajectory = new ForwardTrajectory();
            }

            IsActive = true;

            var unitPosition = Controller.transform.position;
            // Start and target are the same point with zero tangents, so Evaluate pins the runner
            // there.
            _trajectory.Reset(unitPosition, Vector3.zero, unitPosition, Vector3.zero, ZeroLevelPlane, previous);

            // Both masks keep the horizontal forward and right axes and zero the vertical one.
            RotationDirectionMask = Vector3.forward + Vector3.right;
            TranslationMask = Vector3.forward + Vector3.right;
            NextExecutingController = null;

	        Controller.SetColliderSize(false);

	        // Availability is sampled once here, in the unit's own frame, and is not refreshed in
	        // Update.
	        _turnRightAvailable = Controller.ContainsPointerClosestToDirection(Controller.transform.rotation*Vector3.right, 10f);
	        _turnLeftAvalable = Controller.ContainsPointerClosestToDirection(Controller.transform.rotation * Vector3.left, 10f);
	        _turnBackAvalable = Controller.ContainsPointerClosestToDirection(Controller.transform.rotation * Vector3.back, 10f);

        }

        internal override void Update(float speed)
        {
            _trajectory.Evaluate(speed, SmoothedDeltaTime, 0);
            // Sets the flag again on every frame while a hand-off is queued.
            if (NextExecutingController != null)
            {
                FinalizationPending = true;
            }

            if (DrawGizmos)
            {
                var p = Controller.transform.position;
                var r = Controller.transform.right;
                var l = -Controller.transform.right;
                // Green once the animator reports completion, red before that.
                var color = IsControlerComplete ? Color.green : Color.red;


                if (_turnRightAvailable)
				{
                    // Short markers one unit up, from 0.5 to 1 unit to the side, show each turn
                    // found available.
                    Debug.DrawLine(p+Vector3.up+r*0.5f, p + Vector3.up + r * 1.0f, color);
				}
                if (_turnLeftAvalable)
				{
                    Debug.DrawLine(p + Vector3.up + l * 0.5f, p + Vector3.up + l * 1.0f, color);
				}
            }

        }

        internal override void ProcessInput(Command command)
        {
            // The branches are independent; if a command passes more than one test, the later
            // branch's controller, direction and pointer replace the earlier ones.
            if (Command.IsRight(command) && _turnRightAvailable)
            {
                NextExecutingController = Controller.BounceAndRun;
                Controller.MovementDirection = Vector3.right;
                Controller.SelectPointerClosestToDirection(Controller.transform.rotation*Vector3.right, 10f);
                Controller.AnimatorController.SetState(AnimatorController.States.WallBounceOutR);
                FinalizationPending = true;
            }
            if (Command.IsLeft(command) && _turnLeftAvalable)
            {
                NextExecutingController = Controller.BounceAndRun;
                Controller.MovementDirection = Vector3.left;
                Controller.SelectPointerClosestToDirection(Controller.transform.rotation*Vector3.left, 10f);
                Controller.AnimatorController.SetState(AnimatorController.States.WallBounceOutL);
                FinalizationPending = true;
            }
            // Turning back needs a back pointer and at least one missing side turn; it sets the
            // same animation state as the left turn.
            if (Command.IsDown(command) && (!_turnLeftAvalable || !_turnRightAvailable) && _turnBackAvalable)
            {
                NextExecutingController = Controller.BounceAndRun;
                Controller.MovementDirection = Vector3.back;
                Controller.SelectPointerClosestToDirection(Controller.transform.rotation*Vector3.back, 10f);
                Controller.AnimatorController.SetState(AnimatorController.States.WallBounceOutL);
                FinalizationPending = true;
            }

        }

        internal override bool IsIndependantFromController(TrackingController controller)
        {
            // Independent of every controller except this same instance.
            return !Equals(controller);
        }

        internal override void ForceRemove()
        {

        }
    }
}
