/*
 * Rushes the character horizontally toward the last track pointer ahead, capped at
 * RushMaxDistance. Start picks the target and the successor controller from that distance. Update
 * evaluates the trajectory with its own clamped speed and adds the flat step to the distance
 * travelled. On completion it starts a parallel fall, finalises and notifies the champion
 * ultimate.
 */
using System;
using UnityEngine;

namespace SollaRix.Client.Character.Controllers {
	[Serializable]
	public sealed class UltShieldRushController : TrackingController {
		public float RushMaxDistance = 20;
		public float StartSpeed = 40;
		public float BrakingAcceleration = -1;
		private float _currentSpeed;

		protected override bool IsControlerComplete { get { return _trajectory.IsComplete; } }

		internal override void Start ( ITrajectory previous ) {
			if ( _trajectory == null ) {
				_trajectory = new LiniarTrajectory ();
			}
			IsActive = true;
			var pathes = Controller.CollectPointersAhead ();
			// Uses the last pointer CollectPointersAhead returns, so that array must hold at least
			// one element.
			var end = Controller.PointerPosition ( pathes[pathes.Length - 1] );
			var currentPosition = Controller.transform.position;
			// The end keeps the current height, so the rush stays level.
			end = new Vector3 ( end.x, currentPosition.y, end.z );
			var toEnd = end - currentPosition;
			var inTangent = toEnd.normalized;
			var outTangent = -inTangent;

			Vector3 target;
			// Example: an end 30 units away is cut to 20 along the same direction and the straight
			// controller follows; an end 12 units away is reached exactly and the wall bounce
			// follows.
			if ( toEnd.magnitude > RushMaxDistance ) {
				target = currentPosition + toEnd.normalized * RushMaxDistance;
			} else {
				target = end;
			}
			_trajectory.Reset ( currentPosition, inTangent, target, outTangent, ZeroLevelPlane, null );

			// setup controller parameters
			TranslationMask = Vector3.forward + Vector3.right;
			RotationDirectionMask = Vector3.one;
			if ( toEnd.magnitude > RushMaxDistance ) {
				NextExecutingController = Controller.Straight;
			} else  {
				NextExecutingController = Controller.WallBounce;
			}
			_currentSpeed = StartSpeed;
			Controller.SelectPointerWithPosition ( GameMath.GridPosition ( _trajectory.TargetPosition ) );
			Controller.AnimatorController.SetState ( AnimatorController.States.Run );
		}
		internal override void Update(float speed)
		{
			// A negative BrakingAcceleration makes the subtraction raise the speed, and the clamp
			// keeps it between the incoming speed and StartSpeed. With the defaults and a 0.02 s
			// frame, 40 becomes 40.02 and is clamped back to 40.
			_currentSpeed = Mathf.Clamp ( _currentSpeed -= BrakingAcceleration * SmoothedDeltaTime , speed, StartSpeed );
			_trajectory.Evaluate ( _currentSpeed, SmoothedDeltaTime );
			Controller.DistanceTraveled += _trajectory.ZeroLevelStep.magnitude;
			if ( IsControlerComplete ) {
				Controller.BeginParallelController ( this, Controller.Fall );
				TranslationMask = Vector3.forward + Vector3.right;
				FinalizationPending = true;
				Controller.ChampionUltimate.OnControllerDone ();
			}
		}
		internal override void ProcessInput(Command command) {}
		internal override bool IsIndependantFromController ( TrackingController controller ) {
			return !Equals(controller) && Controller.Turn.IsIndependantFromController ( controller ) && Controller.Stand.IsIndependantFromController ( controller ) && Controller.WallBounce.IsIndependantFromController ( controller );
		}
		internal override void ForceRemove () {
			// Deactivates the straight controller as well.
			Controller.Straight.IsActive = false;
		}
	}
}
