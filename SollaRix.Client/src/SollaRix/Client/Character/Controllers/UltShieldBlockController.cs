/*
 * Holds the character on its spot with the idle animation for a shield block of
 * ShieldBlockAnimationLength time units, then hands back to the straight controller. Update
 * finalises and notifies the champion ultimate once the timer exceeds that length. A deactivate
 * command does the same early.
 */
using System;
using UnityEngine;

namespace SollaRix.Client.Character.Controllers
{
	[Serializable]
	public class UltShieldBlockController : TrackingController
	{
		private const float ShieldBlockAnimationLength = 20;

		private float _temporalTimeMeasusre;

		protected override bool IsControlerComplete { get { return _temporalTimeMeasusre > ShieldBlockAnimationLength; } }

		internal override void Start ( ITrajectory previous ) {
			// initialize controller trajectory
			if ( _trajectory == null ) {
				_trajectory = new ForwardTrajectory();
			}
			IsActive = true;
			var position = ProjectToZeroLevel ( Controller.transform.position );
			// Start equals target with zero tangents, so the character stays put.
			_trajectory.Reset ( position, Vector3.zero, position, Vector3.zero, ZeroLevelPlane, previous );

			// setup controller parameters
			TranslationMask = Vector3.one;
			RotationDirectionMask = Vector3.one;
			Controller.AnimatorController.SetState ( AnimatorController.States.Idle );
			NextExecutingController = Controller.Straight;
			_temporalTimeMeasusre = 0;
		}
		internal override void Update(float speed)
		{
			_trajectory.Evaluate ( speed, SmoothedDeltaTime );
			// Checked before the timer advances, so the finish is seen one Update after the timer
			// passes 20.
			if ( IsControlerComplete) {
				FinalizationPending = true;
				Controller.ChampionUltimate.OnControllerDone ();
			}
			_temporalTimeMeasusre += SmoothedDeltaTime;
		}
		internal override void ProcessInput(Command command)
		{
			// set idle scaling to zero - remove champion control
			if ( Command.IsDeactivate ( command ) ) {
				// Ending early leaves the animator state as it is.
				FinalizationPending = true;
				Controller.ChampionUltimate.OnControllerDone ();
			}
		}
		internal override bool IsIndependantFromController ( TrackingController controller ) {
			return !Equals(controller) && Controller.Turn.IsIndependantFromController ( controller ) && Controller.Stand.IsIndependantFromController ( controller ) && Controller.RunStart.IsIndependantFromController ( controller );
		}
		internal override void ForceRemove () {}
	}
}
