/*
 * Drops the runner from its current height onto the zero level plane along a LiniarTrajectory
 * whose end is the runner's projection on that plane. Only the vertical component of the
 * trajectory is applied. The fall speed starts at 9 and grows by 4 on every update call, so the
 * descent speeds up per frame rather than per second. When the trajectory completes, the
 * controller sets FinalizationPending with no successor. ForceRemove clears the active flag on
 * both jump controllers and both tumble controllers.
 */
using UnityEngine;

namespace SollaRix.Client.Character.Controllers
{
    [System.Serializable]
    public sealed class FallController : TrackingController
    {
        public bool DrawGizmos = true;
        public Color GizmoColor = Color.black;
        public float GizmoColorInfluence = 0.5f;
        public float GizmoSize = 1.0f;
        public float GizmoTimeBeforeDelete = 20.0f;

        private float _fallSpeed;

        protected override bool IsControlerComplete
        {
            get { return _trajectory.IsComplete; }
        }

        internal override void Start(ITrajectory previous)
        {
            if (_trajectory == null) { _trajectory = new LiniarTrajectory(); }

            IsActive = true;

            var runnerPosition = Controller.transform.position;
            var zeroLevelPosition = ProjectToZeroLevel(Controller.transform.position);
            // This is the vertical distance to fall, because the end point is the runner projected
            // onto the zero level.
            var controllerDistance = (zeroLevelPosition - runnerPosition).magnitude;

            // Each tangent is a quarter of the drop, pointing down at the start and up at the end.
            // For example, a 4 unit drop gives tangents of 1 unit each.
            var p1Step = Vector3.down * controllerDistance * 0.25f;
            var p2Step = Vector3.up * controllerDistance * 0.25f;

            RotationDirectionMask = Vector3.zero;
            // Only the height is taken from the trajectory: the fall brings the runner down to the
            // zero level while the other controllers move it along.
            TranslationMask = Vector3.up;
            _trajectory.Reset(runnerPosition, p1Step, zeroLevelPosition, p2Step, ZeroLevelPlane, previous);
            NextExecutingController = null;
            Controller.SetColliderSize(false);
            // The speed is reset on every start, so each fall begins at 9.
            _fallSpeed = 9.0f;

            if (DrawGizmos) {
            }
        }
        internal override void Update(float speed)
        {
            // The growth is per call and is not scaled by delta time. The first update evaluates
            // at 13, and the third at 21.
            _fallSpeed += 4.0f;
            _trajectory.Evaluate(_fallSpeed, SmoothedDeltaTime, 0.0f);

            if (IsControlerComplete) {
                FinalizationPending = true;
            }
        }
        internal override void ProcessInput(Command command) {}
        internal override bool IsIndependantFromController(TrackingController controller)
        {
            return !Equals(controller);
        }
        internal override void ForceRemove()
        {
            Controller.JumpIn.IsActive = false;
            Controller.JumpOut.IsActive = false;
            Controller.TumbleIn.IsActive = false;
            Controller.TumbleOut.IsActive = false;
        }
    }
}
