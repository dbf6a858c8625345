/*
 * Base for trap missiles, whose subclasses implement Shoot from a launcher.
 * SeekObstacleAsDestructor casts a ray and returns the first ITrapDestructor found on a hit,
 * skipping trap controllers whose settings are of type Hidden. HitDistance keeps the distance of
 * the last hit examined; that is the returned hit's distance only when something is returned.
 */
using System;
using UnityEngine;

namespace SollaRix.Client.Mechanics.TrapControllers
{
	[RequireComponent(typeof(Collider))]
	public abstract class TrapMissileControllerBase : TrapControllerBase
	{
		/// <summary>
		/// Static, so it is shared by every missile and overwritten by each
		/// SeekObstacleAsDestructor call that hits anything.
		/// </summary>
		public static float HitDistance;

		private Action _updateAction = () => { };

		private Action<Collider> _onCollision = otherCollider => { };


		public abstract void Shoot(Transform launcher);


		#region Implementation of IDestructableTrap

		public Action UpdateAction
		{
			get { return _updateAction; }
			set { _updateAction = value; }
		}

		public Action<Collider> OnCollision
		{
			get { return _onCollision; }
			set { _onCollision = value; }
		}

		public Transform Transform { get { return this.transform; } }

		#endregion

		protected TrapMissileControllerBase()
		{
		}

		public static ITrapDestructor SeekObstacleAsDestructor(Vector3 origin, Vector3 direction, float distance, bool drawRay = false)
		{
			var hits = Physics.RaycastAll(origin, direction, distance);

			if (drawRay)
				Debug.DrawRay(origin, direction * distance, Color.yellow);

			if (hits != null)
			{
				for (int i = 0, len = hits.Length; i < len; i++)
				{
					var MonoBehaviours = hits[i].transform.GetComponents<MonoBehaviour>();
					HitDistance = hits[i].distance;
					for (int j = 0, len2 = MonoBehaviours.Length; j < len2; j++)
					{
						var component = MonoBehaviours[j] as ITrapDestructor;
						if (component == null)
							continue;


						var trapDestructor = component as TrapControllerBase;

						// A destructor that is not a TrapControllerBase is returned without the
						// Hidden check.
						if (trapDestructor == null)
							return component;

						if (trapDestructor.Settings.IsOfType(ObstacleSettings.Types.Hidden))
							continue;

						return component;
					}
				}
			}
			return null;
		}
	}
}
