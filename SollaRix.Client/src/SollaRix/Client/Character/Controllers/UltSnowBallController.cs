/*
 * Plays a timed, stationary ultimate phase and then hands control back. Start pins a trajectory to
 * the character's ground position, resets the timer, sets the idle animation and names Straight as
 * the follow-up. Each Update adds SmoothedDeltaTime to the timer and, once it passes the limit,
 * flags finalization and tells the champion ultimate the controller is done.
 */
using System;
using UnityEngine;

namespace SollaRix.Client.Character.Controllers {
	[Serializable]
	public class UltSnowBallController : TrackingController
	{
		/// <summary>
		/// The phase lasts this long in summed SmoothedDeltaTime, checked one frame late.
		/// </summary>
		private const float SnowBallAnimationLength = 3.133f;

		private float _temporalTimeMeasusre;

		protected override bool IsControlerComplete { get { return _temporalTimeMeasusre > SnowBallAnimationLength; } }

		internal override void Start ( ITrajectory previous ) {
			// initialize controller trajectory
			if ( _trajectory == null ) {
				_trajectory = new ForwardTrajectory();
			}
			IsActive = true;
			var position = ProjectToZeroLevel ( Controller.transform.position );
			// Start and target are the same projected point, so this phase gives no movement of
			// its own.
			_trajectory.Reset ( position, ( Controller.TargetPosition - Controller.transform.position ).normalized, position, Vector3.zero, ZeroLevelPlane, null );

			// setup controller parameters
			TranslationMask = Vector3.one;
			RotationDirectionMask = Vector3.one;
			Controller.AnimatorController.SetState ( AnimatorController.States.Idle );
			NextExecutingController = Controller.Straight;
			// Resetting here makes every start run the full length again.
			_temporalTimeMeasusre = 0;
		}
		internal override void Update(float speed) {
			if ( IsControlerComplete ) {
				FinalizationPending = true;
				Controller.ChampionUltimate.OnControllerDone ();
			}
			_temporalTimeMeasusre += SmoothedDeltaTime;
		}
		internal override void ProcessInput(Command command) {}
		internal override bool IsIndependantFromController ( TrackingController controller ) {
			// Runs alongside a controller only if it is not this one and JumpIn, Turn, Stand and
			// RunStart all report it independent.
			return !Equals(controller) && Controller.JumpIn.IsIndependantFromController ( controller ) && Controller.Turn.IsIndependantFromController ( controller ) && Controller.Stand.IsIndependantFromController ( controller ) && Controller.RunStart.IsIndependantFromController ( controller );
		}
		internal override void ForceRemove () {}
	}
}
