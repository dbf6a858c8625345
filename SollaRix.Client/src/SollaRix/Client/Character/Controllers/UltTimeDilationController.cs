/*
 * Briefly holds the controller slot for a time dilation ultimate, then hands back to the straight
 * controller. Its duration is zero, so it waits one frame before finalising and notifying the
 * champion ultimate.
 */
using System;
using UnityEngine;

namespace SollaRix.Client.Character.Controllers {
	[Serializable]
	public class UltTimeDilationController : TrackingController {
		private const float AnimationTime = 0f;

		private float _temporalTimeMeasusre;

		protected override bool IsControlerComplete { get { return _temporalTimeMeasusre > AnimationTime; } }

		internal override void Start ( ITrajectory previous ) {
			// initialize controller trajectory
			if ( _trajectory == null ) {
				_trajectory = new ForwardTrajectory();
			}
			IsActive = true;
			var position = ProjectToZeroLevel ( Controller.transform.position );
			// Start equals target, so the trajectory stays on the spot with its in tangent toward
			// the target.
			_trajectory.Reset ( position, ( Controller.TargetPosition - Controller.transform.position ).normalized, position, Vector3.zero, ZeroLevelPlane, null );

			// setup controller parameters
			TranslationMask = Vector3.one;
			RotationDirectionMask = Vector3.one;
			NextExecutingController = Controller.Straight;
			_temporalTimeMeasusre = 0;
		}
		internal override void Update(float speed) {
			// Tested before the timer grows. The first Update after Start sees 0, which is not
			// above 0, and the next one finishes if SmoothedDeltaTime is positive.
			if ( IsControlerComplete ) {
				FinalizationPending = true;
				Controller.ChampionUltimate.OnControllerDone ();
			}
			_temporalTimeMeasusre += SmoothedDeltaTime;
		}
		internal override void ProcessInput(Command command) {}
		internal override bool IsIndependantFromController ( TrackingController controller ) {
			return !Equals(controller) && Controller.JumpIn.IsIndependantFromController ( controller ) && Controller.Turn.IsIndependantFromController ( controller ) && Controller.TumbleIn.IsIndependantFromController ( controller );
		}
		internal override void ForceRemove () {}
	}
}
