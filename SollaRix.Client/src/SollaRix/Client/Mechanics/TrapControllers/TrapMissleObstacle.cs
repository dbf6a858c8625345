/*
 * Holds ObstacleSettings and, on Awake, makes the object's Collider a trigger, or logs a
 * MissingComponentException if there is no collider.
 */
using UnityEngine;
using SollaRix.Services;
using SollaRix.Services.Interfaces;

namespace SollaRix.Client.Mechanics.TrapControllers
{
	[RequireComponent(typeof(Collider))]
	public class TrapMissleObstacle : MonoBehaviour
	{
		public ObstacleSettings Settings;
		
		private void Awake()
		{
			if (!collider)
			{
				Debug.LogException(new MissingComponentException("Collider"), gameObject);
				return;
			}

			collider.isTrigger = true;
		}
	}
}
