/*
 * On every start, creates a fresh ForwardTrajectory and sets the masks to horizontal translation
 * without rotation. Each update sets FinalizationPending once that trajectory reports completion.
 */
using UnityEngine;

namespace SollaRix.Client.Character.Controllers
{
	[System.Serializable]
    public class SideWallCollisionController : TrackingController
	{
        public bool DrawGizmos = true;
        public Color GizmoColor = Color.cyan;
        public float GizmoColorInfluence = 0.5f;
        public float GizmoSize = 1.0f;
        public float GizmoTimeBeforeDelete = 20.0f;
		public float SideWallBounceDistance = 10.0f;

		protected override bool IsControlerComplete
		{
			get { return _trajectory.IsComplete; }
		}

		internal override void Start(ITrajectory previous)
		{
			// A new trajectory is created on each start instead of keeping the previous one.
			_trajectory = new ForwardTrajectory();

			RotationDirectionMask = Vector3.zero;
            // This mask takes x and z only, the same as Vector3.forward + Vector3.right used by
            // the running controllers.
            TranslationMask = new Vector3(1.0f, 0.0f, 1.0f);
		}
		internal override void Update(float speed)
		{
            if (_trajectory.IsComplete) {
				FinalizationPending = true;
			}
		}
		internal override void ProcessInput(Command command) {}
		internal override bool IsIndependantFromController(TrackingController controller)
		{
			return !Equals(controller);
		}
		internal override void ForceRemove() {}
	}
}
