/*
 * Drives a flight ultimate by running three trajectories side by side and merging them into the
 * relay trajectory that the base controller exposes. Start builds a flat straight path toward the
 * current target and a vertical path that holds its height. Each Update advances the active
 * horizontal path (straight or turn) and the vertical path, then writes x and z from the
 * horizontal runner and y from the vertical runner into the relay. Left and right swipes queue a
 * turn that StraightUpdate applies near the target. Up and down rebuild the vertical path, and a
 * missing track ahead hands over to the wall bounce controller.
 */
using System;
using SollaRix.Client.Character.Controllers.Trajectory;
using SollaRix.Client.GameMap;
using UnityEngine;

namespace SollaRix.Client.Character.Controllers {
	[Serializable]
	public sealed class UltFlightController : TrackingController {
		/// <summary>
		/// Height cap above the zero-level plane used by StepUpStart; VerticalStart places the
		/// flight at half of it, 1.5 units.
		/// </summary>
		const float _maxUltimateHight = 3;
		const float _flightVerticalStep = 0.5f;
		const float _flightLiftDistance = 2;

		private bool _isTurn;

		ITrajectory _straight = new LiniarTrajectory();
		ITrajectory _turn = new ForwardTrajectory();
		ITrajectory _vertical = new ForwardTrajectory();
		/// <summary>
		/// _trajectory points at _relay, which computes nothing itself and only receives values
		/// merged from the sub-trajectories.
		/// </summary>
		RelayTrajectory _relay = new RelayTrajectory();
		private bool _isInterrupt;
		private float _toTargetDistance;
		/// <summary>
		/// Local-space turn direction queued by ProcessInput; Vector3.zero means no turn is
		/// pending.
		/// </summary>
		private Vector3 _turnPending;

		// gizmos params
		public bool DrawGizmos = true;
		public Color GizmoColor = Color.cyan;
		public float GizmoColorInfluence = .5f;
		public float GizmoSize = 1;
		public float GizmoTimeBeforeDelete = 20;
		public float TurnTangentsMult = 8;
		public float TurnEnd = 10;
		public float TurnStartDistance = 10;
		public float TurnSwipeReceiveDist = 16;
		public float BankingMult = 10;
		public float SpeedBonus = 5;
		
		/// <summary>
		/// Completion follows whichever horizontal path is active; the vertical path never ends the
		/// controller.
		/// </summary>
		protected override bool IsControlerComplete { get { return _isTurn ? _turn.IsComplete : _straight.IsComplete; } }

		internal override void Start ( ITrajectory previous ) {
			if ( _trajectory == null ) {
				// no trajectory yet, create it
				_trajectory = _relay;
				// Reset once with zeros; the real start, target and tangents are written field by
				// field in StraightStart and TurnStart.
				_relay.Reset ( Vector3.zero, Vector3.zero, Vector3.zero, Vector3.zero, ZeroLevelPlane, null );
			}
			// no real trajectory for action, calculation occur in sub-trajectories
			IsActive = true;
			// The straight path continues from the straight controller's trajectory, while the
			// incoming previous trajectory goes to VerticalStart, which ignores it.
			StraightStart ( Controller.Straight.Trajectory );
			VerticalStart ( previous );

			// reset turning flags
			_turnPending = Vector3.zero;

			// setup controller params
			RotationDirectionMask = Vector3.one;
			TranslationMask = Vector3.one;
			Controller.MovementDirection = Vector3.forward;
			Controller.SetColliderSize ( false );
			NextExecutingController = Controller.Straight;
			_isInterrupt = false;
			Controller.AnimatorController.SetState ( AnimatorController.States.TumbleOn );
		}

		private void StraightStart ( ITrajectory previous ) {
			_isTurn = false;

			// Both ends lie on the zero-level plane, so this path is flat and all height comes
			// from _vertical.
			var start = ProjectToZeroLevel ( Controller.transform.position );
			var inTang = ( Controller.TargetPosition - start ).normalized;
			var outTang = -inTang;
			var target = ProjectToZeroLevel ( Controller.TargetPosition );
			_straight.Reset ( start, inTang, target, outTang, ZeroLevelPlane, previous );

			// prepare relay values
			_relay.StartPosition = start;
			_relay.TargetPosition = target;
			_relay.InTang = inTang;
			_relay.OutTang = outTang;

			// adjust collider to straight line size
			Controller.SetColliderSize ( true );
		}
		private void TurnStart ( ITrajectory previous ) {
			_isTurn = true;

			var start = ProjectToZeroLevel ( Controller.transform.position );
			var middle = Controller.TargetPosition;
			// Shortfall from TurnStartDistance, added to TurnEnd to push the exit out. Example:
			// starting 4 units from the old target gives 10 - 4 = 6, so with TurnEnd 10 the exit
			// lies 16 units past the corner.
			var targetDistance = TurnStartDistance - ( middle - start ).magnitude;
			// The selection changes the target, so the next line reads TargetPosition after it and
			// gets the exit direction.
			Controller.SelectPointerClosestToDirection ( Controller.transform.rotation * _turnPending, 10 );
			var target = middle + ( ProjectToZeroLevel ( Controller.TargetPosition ) - middle ).normalized * ( TurnEnd + targetDistance );
			var inTang = ( middle - start ).normalized * TurnTangentsMult;
			var outTang = ( middle - target ).normalized * TurnTangentsMult;
			_turn.Reset ( start, inTang, target, outTang, ZeroLevelPlane, null );

			// prepare relay values
			_relay.StartPosition = start;
			_relay.TargetPosition = target;
			_relay.InTang = inTang;
			_relay.OutTang = outTang;

			// clear trigger signal value
			_turnPending = Vector3.zero;
		}
		private void StepUpStart ( ITrajectory previous ) {
			var start = Controller.transform.position;
			var adjustment = ZeroLevelPlane.normal * _flightVerticalStep;
			// The test point is the new position lowered by the cap; if it is still on the normal
			// side the step would overshoot, so the excess is removed. Example: at height 2.8 the
			// step reaches 3.3, the test point lies 0.3 above, and the adjustment shrinks to 0.2,
			// landing at 3.
			if ( ZeroLevelPlane.GetSide ( adjustment + start - ZeroLevelPlane.normal * _maxUltimateHight ) ) {
				adjustment -= ZeroLevelPlane.GetDistanceToPoint ( adjustment + start - ZeroLevelPlane.normal * _maxUltimateHight ) * ZeroLevelPlane.normal;
			}
			// The target also moves forward by _flightLiftDistance, and the tangents are 0.3 of
			// the chord length, so the climb is a short curve.
			var target = Controller.Transform.position + adjustment + ProjectToZeroLevel ( Controller.transform.forward ) * _flightLiftDistance;
			var tangLen = ( target - start ).magnitude * .3f;
			var tang = ProjectToZeroLevel ( Controller.transform.forward ).normalized * tangLen;
			var itang = -tang;
			_vertical.Reset ( start, tang, target, itang, ZeroLevelPlane, null );
		}
		private void StepDownStart ( ITrajectory previous ) {
			var start = Controller.transform.position;
			var adjustment = -ZeroLevelPlane.normal * _flightVerticalStep;
			// If the step would go below the plane it is cut to the current height. Example: at
			// height 0.3 a 0.5 step would reach -0.2, so the adjustment becomes -0.3.
			if ( !ZeroLevelPlane.GetSide ( adjustment + start ) ) {
				adjustment = -ZeroLevelPlane.GetDistanceToPoint ( start ) * ZeroLevelPlane.normal;
			}
			var target = Controller.Transform.position + adjustment + ProjectToZeroLevel ( Controller.transform.forward ) * _flightLiftDistance;
			var tangLen = ( target - start ).magnitude * .3f;
			var tang = ProjectToZeroLevel ( Controller.transform.forward ).normalized * tangLen;
			var itang = -tang;
			_vertical.Reset ( start, tang, target, itang, ZeroLevelPlane, null );
		}
		private void VerticalStart ( ITrajectory previous ) {
			// Start equals target with zero tangents, so the vertical path holds still until an up
			// or down input rebuilds it.
			var start = ProjectToZeroLevel ( Controller.transform.position ) + ZeroLevelPlane.normal * _maxUltimateHight * .5f;
			_vertical.Reset ( start, Vector3.zero, start, Vector3.zero, ZeroLevelPlane, null );
		}

		internal override void Update ( float speed ) {
			speed += SpeedBonus;
			if ( _isTurn ) {
				TurnUpdate ( speed );
			} else {
				StraightUpdate ( speed );
				// interrupt lead to fall
				if ( _isInterrupt ) {
					Controller.BeginParallelController ( null, Controller.Fall );
					FinalizationPending = true;
				}
			}
			VerticalUpdate ( speed );
			var position = Vector3.zero;
			// Horizontal components come from the active path and height only from _vertical; the
			// look direction keeps y at zero and stays flat.
			position.x = _isTurn ? _turn.RunnerPosition.x : _straight.RunnerPosition.x;
			position.z = _isTurn ? _turn.RunnerPosition.z : _straight.RunnerPosition.z;
			position.y = _vertical.RunnerPosition.y;
			_relay.RunnerPosition = position;

			var lookAt = Vector3.zero;
			lookAt.x = _isTurn ? _turn.LookDirecton.x : _straight.LookDirecton.x;
			lookAt.z = _isTurn ? _turn.LookDirecton.z : _straight.LookDirecton.z;
			_relay.LookDirecton = lookAt;

			var step = Vector3.zero;
			step.x = _isTurn ? _turn.Step.x : _straight.Step.x;
			step.z = _isTurn ? _turn.Step.z : _straight.Step.z;
			step.y = _vertical.Step.y;
			_relay.Step = step;

			// Distance is taken from the relay's zero-level step.
			Controller.DistanceTraveled += _trajectory.ZeroLevelStep.magnitude;
		}
		private void StraightUpdate ( float speed ) {
			// Measured before Evaluate, from the previous runner position; ProcessInput reads this
			// cached value.
			_toTargetDistance = ( ProjectToZeroLevel ( Controller.TargetPosition ) - ProjectToZeroLevel ( _straight.RunnerPosition ) ).magnitude;
			_straight.Evaluate ( speed, SmoothedDeltaTime );
			// A queued turn waits until the runner is within the turn controller's TurnStart
			// distance of the target.
			if ( _turnPending != Vector3.zero && _toTargetDistance < Controller.Turn.TurnStart ) {

				// turn triggered
				if ( Controller.ContainsPointerClosestToDirection ( Controller.transform.rotation * _turnPending, 10 ) ) {
					_isTurn = true;
					TurnStart ( _straight );
					_turnPending = Vector3.zero;
				} else {

					// no pointer detected
					Controller.SpeedRegulator.UpdateHealth ( -Controller.Settings.WallDamage );
					// No pointer lies in the swiped direction: the swipe has cost WallDamage
					// health and is dropped.
					_turnPending = Vector3.zero;
				}
			} else if ( IsControlerComplete ) {

				// end of controller
				if ( Controller.ContainsPointerClosestToDirection ( Controller.transform.rotation * Controller.MovementDirection, 10 ) ) {
					// next target track
					Controller.SelectPointerClosestToDirection ( Controller.transform.forward, 10 );
					// A track continues ahead: chain a new straight segment toward the freshly
					// selected forward pointer.
					StraightStart ( _straight );
				} else {

					// no next target track
					NextExecutingController = Controller.WallBounce;
					// No track ahead: the wall bounce controller takes over.
					FinalizationPending = true;
				}
			}
		}
		private void TurnUpdate ( float speed ) {
			_turn.Evaluate ( speed, SmoothedDeltaTime );
			if ( IsControlerComplete ) {
				StraightStart ( _turn );
			} else {

				// debug lines
				if ( DrawGizmos ) {
					// Banking indicator along AngularFactor, with length clamp01(|AngularFactor| *
					// BankingMult), kept for GizmoTimeBeforeDelete seconds.
					Debug.DrawLine ( Controller.transform.position,
						Controller.transform.position + _turn.AngularFactor.normalized * Mathf.Clamp01 ( _turn.AngularFactor.magnitude * BankingMult ), Color.Lerp ( GizmoColor, Color.cyan, GizmoColorInfluence ), GizmoTimeBeforeDelete );
				}
			}
		}
		private void VerticalUpdate ( float speed ) {
			_vertical.Evaluate ( speed, SmoothedDeltaTime );
		}
		internal override void ProcessInput ( Command command ) {
			if ( Command.IsLeft ( command ) || Command.IsRight ( command ) ) {
				// draw swipe lines
				if ( DrawGizmos )
					Debug.DrawLine ( Controller.transform.position + Vector3.up * GizmoSize, Controller.transform.position + ( Vector3.up + Controller.transform.rotation * ( Command.IsRight ( command ) ? Vector3.right : Vector3.left ) ) * GizmoSize, Color.Lerp ( GizmoColor, Color.cyan, GizmoColorInfluence ), GizmoTimeBeforeDelete );

				// A swipe is penalised only while the runner is beyond Controller.Turn's swipe
				// distance and the target is still ahead (positive dot product); once close or
				// past, any swipe is queued. This class's TurnSwipeReceiveDist field is not used
				// here.
				if ( _toTargetDistance > Controller.Turn.TurnSwipeReceiveDist && Vector3.Dot ( Controller.transform.forward, Controller.TargetPosition - Controller.transform.position ) > 0 ) {

					// too far turn input ahead of target
					Controller.SpeedRegulator.UpdateHealth ( -Controller.Settings.WallDamage );
				} else {

					// take input into account
					_turnPending = Command.IsRight ( command ) ? Vector3.right : Vector3.left;
				}
			}
			if ( Command.IsUp ( command ) ) {
				// Each up or down input rebuilds _vertical from the current position, replacing
				// any unfinished step.
				StepUpStart ( null );
			}
			if ( Command.IsDown ( command ) ) {
				StepDownStart ( null );
			}
		}

		internal void Interupt () {
			// Sets a flag only; Update consumes it on the next straight frame.
			_isInterrupt = true;
		}
		internal override bool IsIndependantFromController ( TrackingController controller ) {
			return !Equals ( controller ) && Controller.Turn.IsIndependantFromController ( controller );
		}
		internal override void ForceRemove () {}
	}
}
