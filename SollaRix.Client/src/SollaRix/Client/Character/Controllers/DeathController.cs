/*
 * Plays the runner's death. Start raises DeathStart, switches the animator to the death state,
 * shrinks the collider and sets a ForwardTrajectory anchored at the runner's position. Each update
 * then advances that trajectory and counts DeathTimeDelay seconds of smoothed time down. Once the
 * count is below zero, the update raises DeathEnd and sets FinalizationPending, with no next
 * controller queued.
 */
using SollaRix.Client.Extensions;
using UnityEngine;

namespace SollaRix.Client.Character.Controllers {
    [System.Serializable]
    public sealed class DeathController : TrackingController {
        public float DeathTimeDelay = 3.0f;

        private float _currentDethTime;
        private bool _isAlreadyToggledOff;

        public event System.Action DeathStart;
        public event System.Action DeathEnd;

        protected override bool IsControlerComplete {
            // Completion depends on time alone. With the default 3.0 and 0.5 s steps, six updates
            // leave exactly 0.0, which is not yet complete, and the seventh leaves -0.5.
            get { return _currentDethTime < 0.0f; }
        }

        internal override void Start(ITrajectory previous) {
            DeathStart.SafeInvoke();

            _isAlreadyToggledOff = false;

            if (_trajectory == null) { _trajectory = new ForwardTrajectory(); }

            IsActive = true;

            var runnerPosition = Controller.transform.position;
			// Start and end are both the current position, with the end tangent opposite the
			// forward one. No previous trajectory is passed.
			_trajectory.Reset(runnerPosition, Controller.transform.forward,
			                  runnerPosition, -Controller.transform.forward,
			                  ZeroLevelPlane, null);

            RotationDirectionMask = Vector3.one;
            // Only forward and sideways motion from the trajectory is applied; height is left out.
            TranslationMask =  Vector3.forward + Vector3.right;
            NextExecutingController = null;
            Controller.SetColliderSize(false);
            Controller.AnimatorController.SetState(AnimatorController.States.Death);
            _currentDethTime = DeathTimeDelay;
        }
        internal override void Update(float speed) {
            _trajectory.Evaluate(speed, SmoothedDeltaTime, 0.0f);
            // The countdown is armed at the end of Start and only decreases here, by the smoothed
            // frame time.
            _currentDethTime -=SmoothedDeltaTime;
            if (!IsControlerComplete) {
                return;
            }
            DeathEnd.SafeInvoke();
            if (!_isAlreadyToggledOff) {
                _isAlreadyToggledOff = true;
            }
            FinalizationPending = true;
        }
        internal override void ProcessInput(Command command) {}
        internal override bool IsIndependantFromController(TrackingController controller) {
            return !Equals(controller);
        }
        internal override void ForceRemove() {}
    }
}
