/*
 * Instantiates Prefab as a child of Parent at zero local position and rotation and keeps the
 * instance in GameObject; if either reference is missing, it logs and creates nothing.
 */
using System;
using UnityEngine;

namespace SollaRix.Client.Mechanics.TrapControllers.StupefyGas
{
	[Serializable]
	public sealed class StupefyGasEffectSettings
	{
		public Transform Parent;
		public GameObject Prefab;

		/// <summary>
		/// Stays null until Initialize gets past both checks.
		/// </summary>
		[HideInInspector] public GameObject GameObject;

		public void Initialize()
		{
			if (Parent == null)
			{
				Debug.LogError("StupefyGasEffectSettings: Parent reference missing");
				return;
			}

			if (Prefab == null)
			{
				Debug.LogError("StupefyGasEffectSettings: Prefab reference missing");
				return;
			}

			GameObject = (GameObject)UnityEngine.Object.Instantiate(Prefab);
			GameObject.transform.parent = Parent;
			GameObject.transform.localPosition = Vector3.zero;
			GameObject.transform.localRotation = Quaternion.identity;
		}
	}
}
