/*
 * Runs an invisibility ultimate for AnimationTime seconds while the character holds still. Start
 * creates a helper object under the map and subscribes Update to its UpdateAction. When the timer
 * passes AnimationTime, Update unsubscribes, destroys the helper, notifies the champion ultimate
 * and finalises. StopInvisibilityCorrectly reaches the same cleanup early.
 */
using System;
using SollaRix.Client.Character.Ultimates;
using SollaRix.Client.Extensions;
using SollaRix.Client.GameMap;
using UnityEngine;
using Object = UnityEngine.Object;

namespace SollaRix.Client.Character.Controllers {
	[Serializable]
	public class UltInvisibilityController : TrackingController {
		private float _temporalTimeMeasusre;
		private GameObject _ultBehaviour;
		private UltimateInvisibilityBehaviour _actor;

		public float AnimationTime = 15;

		protected override bool IsControlerComplete { get { return _temporalTimeMeasusre > AnimationTime; } }

		internal override void Start ( ITrajectory previous ) {
			// A different previous trajectory type only logs a warning; Start continues.
			if ( !(previous is LiniarTrajectory) ) {
				Debug.LogWarning ( "WHEEEEEEEEEEEEEEEEEEEEEE!!!!!!" );
			}

			// initialize controller trajectory
			if ( _trajectory == null ) {
				_trajectory = new ForwardTrajectory();
			}
			IsActive = true;

			// setup ult invisibility behaviour
			_ultBehaviour = new GameObject ( "InvizUltimate" );
			_ultBehaviour.transform.parent = MapManager.Instance.MapTransform;
			_actor = _ultBehaviour.AddComponent<UltimateInvisibilityBehaviour>();
			_actor.UpdateAction += Update;

			// initialize trajectory
			var position = ProjectToZeroLevel ( Controller.transform.position );
			// Start equals target, so the trajectory stands still; only the in tangent faces the
			// target.
			_trajectory.Reset ( position, ( Controller.TargetPosition - Controller.transform.position ).normalized, position, Vector3.zero, ZeroLevelPlane, null );

			// setup controller parameters
			TranslationMask = Vector3.zero;
			// Zero masks keep the character from moving or turning during the effect.
			RotationDirectionMask = Vector3.zero;
			NextExecutingController = null;
			_temporalTimeMeasusre = 0;
		}
		internal override void Update ( float speed ) {
			_temporalTimeMeasusre += SmoothedDeltaTime;

			if ( IsControlerComplete ) {

				// destroy ult characteristics
				if ( _actor != null )
					_actor.UpdateAction -= Update;
				_actor = null;
				if ( _ultBehaviour != null ) {
					_ultBehaviour.Destroy ();
				}
				_ultBehaviour = null;

				if ( Controller != null && Controller.ChampionUltimate != null )
					Controller.ChampionUltimate.OnControllerDone ();
				FinalizationPending = true;
			}
		}
		internal override void ProcessInput ( Command command ) {}
		internal override bool IsIndependantFromController ( TrackingController controller ) {
			return !Equals ( controller );
		}
		internal override void ForceRemove () {}

		public void StopInvisibilityCorrectly() {
			FinalizationPending = true;
			// With the timer at AnimationTime, the Update(0) below adds SmoothedDeltaTime and
			// passes the limit if that delta is positive, so cleanup runs at once; Update ignores
			// the speed argument.
			_temporalTimeMeasusre = AnimationTime;
			Update(0);
		}
	}
}
