/*
 * Handles a strike against a wall. Start deactivates every tracking controller, keeps the
 * character where it hit and picks a reaction from which sides have tracks. A track on exactly one
 * side plays a bounce-and-run toward it. Tracks on both sides play a dizzy animation before
 * standing. No track either returns at once or, when CanHitInDeadEnd was set, costs health and
 * bounces back. Completion comes from the animator, and Update then finalises and raises
 * EndBouncing.
 */
using System;
using SollaRix.Client.Extensions;
using SollaRix.Client.Mechanics;
using SollaRix.Client.UI;
using UnityEngine;

namespace SollaRix.Client.Character.Controllers {
	[Serializable]
	public sealed class WallBounceController : TrackingController {
		/// <summary>
		/// Initialised with empty handlers, so the events have a handler even with no subscribers.
		/// </summary>
		public event Action StartBouncing = () => {};
		public event Action EndBouncing = () => {};

		// gizmos params
		public bool DrawGizmos = true;
		public Color GizmoColor = Color.black;
		public float GizmoColorInfluence = .5f;
		public float GizmoSize = 1;
		public float GizmoTimeBeforeDelete = 20;

		/// <summary>
		/// One-shot flag: Start reads it and then clears it, so it must be set before each strike
		/// it should affect.
		/// </summary>
		[HideInInspector]
		public bool CanHitInDeadEnd;
		public bool IsDisabledForMoving()
		{
			return IsControlerComplete;
		}

		/// <summary>
		/// &amp;&amp; binds tighter than ||, so this means: the animation finished, or the dizzy
		/// animation is playing and its dizzy phase has been reached.
		/// </summary>
		protected override bool IsControlerComplete { get { return Controller.AnimatorController.IsComplete || Controller.AnimatorController.State == AnimatorController.States.WallBounceAndDizzy && Controller.AnimatorController.IsDizzy; } }

		internal override void Start ( ITrajectory previous ) {
			MusicManager.PlayCharacterWallHitSound();
			// initialize controller trajectory
			if ( _trajectory == null ) {
				_trajectory = new LiniarTrajectory();
			}

			// other controllers becomes inactive on wall strike
			foreach ( var tc in Controller.TrackingControllers ) {
				// This loop includes this controller, which is reactivated right after.
				tc.IsActive = false;
			}
			
			// begin State controller
			IsActive = true;

			// adjust controller trajectory
			var start = Controller.transform.position;
			var target = Controller.transform.position;
			// Start equals target with zero tangents, so the character stays where it hit.
			_trajectory.Reset ( start, Vector3.zero, target, Vector3.zero, ZeroLevelPlane, previous );

			// setup controller parameters
			RotationDirectionMask = Vector3.forward + Vector3.right;
			// Both masks keep only the x and z axes.
			TranslationMask = Vector3.forward + Vector3.right;

			// setup next controller
			var flag0 = Controller.ContainsPointerClosestToDirection ( Controller.transform.rotation * Vector3.right, 10 );
			var flag1 = Controller.ContainsPointerClosestToDirection ( Controller.transform.rotation * Vector3.left, 10 );
			if ( ( !flag1 && !flag0 ) ) {
				if ( !CanHitInDeadEnd ) {
					// dead end
					NextExecutingController = Controller.Return;
					// Dead end without the flag: hand over to the return controller and finalise
					// within Start.
					FinalizationPending = true;
				}
					else 
				{
					// Dead end with the flag: pay WallDamage health and bounce backward onto the
					// pointer behind.
					Controller.SpeedRegulator.UpdateHealth ( -Controller.Settings.WallDamage );
					StartBouncing.SafeInvoke();
					NextExecutingController = Controller.BounceAndRun;
					Controller.AnimatorController.SetState ( AnimatorController.States.WallBounceAndRun );
					Controller.MovementDirection = Vector3.back;
					Controller.SelectPointerClosestToDirection ( Controller.transform.rotation * Vector3.back, 10 );
				}
			} else if ( flag1 && flag0 ) {
				// hit in both lines, dizzy
				NextExecutingController = Controller.Stand;
				// set animation that defines this controller's complete flag
				Controller.AnimatorController.SetState ( AnimatorController.States.WallBounceAndDizzy );
			} else {
				// Only one side has a track here, so exactly one of these two blocks runs and
				// steers the bounce toward that side.
				if ( flag0 ) {
					NextExecutingController = Controller.BounceAndRun;
					Controller.AnimatorController.SetState ( AnimatorController.States.WallBounceAndRun );
					Controller.MovementDirection = Vector3.right;
					Controller.SelectPointerClosestToDirection ( Controller.transform.rotation * Vector3.right, 10 );
				}
				if ( flag1 ) {
					NextExecutingController = Controller.BounceAndRun;
					Controller.AnimatorController.SetState ( AnimatorController.States.WallBounceAndRun );
					Controller.MovementDirection = Vector3.left;
					Controller.SelectPointerClosestToDirection ( Controller.transform.rotation * Vector3.left, 10 );
				}
			}
			// Cleared so the next strike defaults to the return path.
			CanHitInDeadEnd = false;
			Controller.SetColliderSize ( false );
		}
		internal override void Update ( float speed ) {
			// update trajectory, evaluate step
			_trajectory.Evaluate ( speed, SmoothedDeltaTime );

			// handle complete event
			if ( IsControlerComplete ) {
				FinalizationPending = true;
				EndBouncing.SafeInvoke();
			}
		}
		internal override void ProcessInput ( Command command ) {
		}
		internal override bool IsIndependantFromController ( TrackingController controller ) {
			return !Equals ( controller );
		}
		internal override void ForceRemove () {
			// Removal deactivates the straight, turn, stand and bounce-and-run controllers.
			Controller.Straight.IsActive = false;
			Controller.Turn.IsActive = false;
			Controller.Stand.IsActive = false;
			Controller.BounceAndRun.IsActive = false;
		}
	}
}
