/*
 * Holds the character on its spot with the idle animation during a roar ultimate. Completion is
 * always false, so it ends only on a deactivate command. ProcessInput then finalises, switches the
 * animator back to running and notifies the champion ultimate, after which the straight controller
 * takes over.
 */
using System;
using UnityEngine;

namespace SollaRix.Client.Character.Controllers {
	[Serializable]	 
	public class UltRoarController : TrackingController {
		protected override bool IsControlerComplete { get { return false; } }

		internal override void Start ( ITrajectory previous ) {
			// initialize controller trajectory
			if ( _trajectory == null ) {
				_trajectory = new ForwardTrajectory();
			}
			IsActive = true;
			var position = ProjectToZeroLevel ( Controller.transform.position );
			// Start equals target with zero tangents, so Evaluate keeps the character on its
			// projected spot.
			_trajectory.Reset ( position, Vector3.zero, position, Vector3.zero, ZeroLevelPlane, previous );

			// setup controller parameters
			TranslationMask = Vector3.one;
			RotationDirectionMask = Vector3.one;
			Controller.AnimatorController.SetState ( AnimatorController.States.Idle );
			NextExecutingController = Controller.Straight;
		}
		internal override void Update ( float speed ) {
			_trajectory.Evaluate ( speed, SmoothedDeltaTime );
		}
		internal override void ProcessInput ( Command command ) {
			// set idle scaling to zero - remove champion control
			if ( Command.IsDeactivate ( command ) ) {
				FinalizationPending = true;
				Controller.AnimatorController.SetState ( AnimatorController.States.Run );
				Controller.ChampionUltimate.OnControllerDone ();
			}
		}
		internal override bool IsIndependantFromController ( TrackingController controller ) {
			// Independent only when the jump-in, turn, stand and run-start controllers are too.
			return !Equals(controller) && Controller.JumpIn.IsIndependantFromController ( controller ) && Controller.Turn.IsIndependantFromController ( controller ) && Controller.Stand.IsIndependantFromController ( controller ) && Controller.RunStart.IsIndependantFromController ( controller );
		}
		internal override void ForceRemove () {}
	}
}
