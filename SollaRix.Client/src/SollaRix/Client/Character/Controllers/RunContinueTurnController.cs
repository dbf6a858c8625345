/*
 * Plays a left or right wall bounce-out animation, chosen from the previous movement direction,
 * and runs the runner 15.6 units toward the target on a LiniarTrajectory along the zero level.
 * Update ramps the speed up from zero, optionally waits DelayTrajectoryUpdate seconds, then
 * advances the trajectory. The controller finishes when the animator completes or a jump or tumble
 * becomes active; it then clears the rotation correction, raises EndBounceAndRun, and Straight
 * follows. Up and down commands begin JumpIn or TumbleIn in parallel.
 */
using SollaRix.Client.Extensions;
using UnityEngine;

namespace SollaRix.Client.Character.Controllers
{
    [System.Serializable]
    public class RunContinueTurnController : TrackingController
    {
        public float DelayTrajectoryUpdate;

        private float _curentStartSpeed;
        private Vector3 _startDirection;
        private Vector3 _endDirection;
        private float _delay;


        public bool DrawGizmos = true;
        public Color GizmoColor = Color.black;
        public float GizmoColorInfluence = 0.5f;
        public float GizmoSize = 1.0f;
        public float GizmoTimeBeforeDelete = 20.0f;
        public float OutLeftSideMult = 4.0f;
        public float OutRightSideMult = 4.0f;

        /// <summary>
        /// Both events start with empty handlers, so they can be raised with no subscribers.
        /// </summary>
        public event System.Action StartBounceAndRun = () => { };
        public event System.Action EndBounceAndRun = () => { };

        protected override bool IsControlerComplete
        {
            // The controller ends when the animation finishes or as soon as a parallel jump or
            // tumble is active.
            get { return Controller.AnimatorController.IsComplete || Controller.JumpIn.IsActive || Controller.TumbleIn.IsActive; }
        }

        internal override void Start(ITrajectory previous)
        {
            StartBounceAndRun.SafeInvoke();

            if (_trajectory == null) { _trajectory = new LiniarTrajectory(); }

            IsActive = true;
            _delay = 0;
            // The reversed direction of the previous controller is saved before MovementDirection
            // is reset to forward below.
            _startDirection = -Controller.MovementDirection;
            _endDirection = Vector3.forward;

	        var runnerPosition = ProjectToZeroLevel(Controller.transform.position);
			// The target is 15.6 units from the runner in the direction of the controller's
			// target. For example, a runner at the origin with a target at (0,0,40) gives
			// (0,0,15.6).
			var runnerTargetPosition = runnerPosition + ((Controller.TargetPosition - runnerPosition).normalized * 15.6f);

			// Each tangent is half the segment. In the example, the start tangent is 7.8 units
			// forward and the end tangent 7.8 units back.
			var p1LiniarStep = (runnerTargetPosition - runnerPosition) * 0.5f;
			var p2LiniarStep = -p1LiniarStep;

            RotationDirectionMask = Vector3.forward + Vector3.right;
            TranslationMask = Vector3.one;
            // No previous trajectory is passed.
            _trajectory.Reset(runnerPosition, p1LiniarStep, runnerTargetPosition, p2LiniarStep, ZeroLevelPlane, null);
            NextExecutingController = Controller.Straight;
            Controller.MovementDirection = Vector3.forward;
            Controller.SetColliderSize(false);

            _curentStartSpeed = 0;

            // The animation is chosen from the reversed movement direction, as StandController
            // does: a turn to the right plays the right bounce-out, any other turn the left one.
            Controller.AnimatorController.SetState((_startDirection == Vector3.left ? AnimatorController.States.WallBounceOutR : AnimatorController.States.WallBounceOutL));

            if (DrawGizmos) { }
        }
        internal override void Update(float speed)
        {
            // The speed is ramped before the completion and delay checks, so the ramp keeps
            // growing during the delay.
            speed = UpdateSpeed(speed);

            if (IsControlerComplete) {
	            _trajectory.RotationCorrection = Quaternion.identity;
                FinalizationPending = true;
                EndBounceAndRun.SafeInvoke();
                return;
            }
            // A positive DelayTrajectoryUpdate keeps the runner still until that much smoothed
            // time has passed; zero or less skips the wait.
            if ((DelayTrajectoryUpdate > 0) && _delay < DelayTrajectoryUpdate)
            {
                _delay += SmoothedDeltaTime;
                return;
            }
            _trajectory.Evaluate(speed, SmoothedDeltaTime, 0.0f);
        }
        /// <summary>
        /// _curentStartSpeed grows by speed * dt on each call and is capped at the current speed.
        /// At speed 10 and dt 0.05, the first call yields 0.5, and full speed is reached after 20
        /// calls.
        /// </summary>
        internal float UpdateSpeed(float speed)
        {
            _curentStartSpeed += SmoothedDeltaTime * speed; 
            return Mathf.Clamp(_curentStartSpeed, 0.0f, speed);
        }
        internal override void ProcessInput(Command command)
        {
            if (Command.IsUp(command) || Command.IsDown(command))
            {
                if (Command.IsUp(command))
                {
                    // A jump is begun with this controller as the first argument, and a tumble
                    // with null.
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
            // Independence also requires Fall to report the controller as independent.
            return !Equals(controller) && Controller.Fall.IsIndependantFromController(controller);
        }
        internal override void ForceRemove() { }
    }
}
