/*
 * Per-hatch settings that instantiate the open and active hatch prefabs under Parent, zero their
 * local position and rotation, hide them, and hand them to the given SteamHatchController.
 * Initialize stops at the first missing reference; in that case it creates nothing and leaves the
 * controller's steam objects as they were.
 */
using System;
using UnityEngine;

namespace SollaRix.Client.Mechanics.TrapControllers.SteamTraps
{
	[Serializable]
	public sealed class SteamHatchEffectSettings
	{
		public Transform Parent;
		public GameObject OpenHatchPrefab;
		public GameObject ActiveHatchPrefab;
		/// <summary>
		/// Set by Initialize at runtime and hidden from the Inspector.
		/// </summary>
		[HideInInspector] public GameObject OpenHatchGameObject;
		[HideInInspector] public GameObject ActiveHatchGameObject;

		public void Initialize(SteamHatchController controller)
		{
			if (Parent == null)
			{
				Debug.LogError("SteamHatchEffectSettings: Parent reference missing");
				return;
			}

			if (OpenHatchPrefab == null)
			{
				Debug.LogError("SteamHatchEffectSettings: OpenHatchPrefab reference missing");
				return;
			}

			if (ActiveHatchPrefab == null)
			{
				Debug.LogError("SteamHatchEffectSettings: ActiveHatchPrefab reference missing");
				return;
			}

			OpenHatchGameObject = (GameObject)UnityEngine.Object.Instantiate(OpenHatchPrefab);
			OpenHatchGameObject.transform.parent = Parent;
			OpenHatchGameObject.transform.localPosition = Vector3.zero;
			OpenHatchGameObject.transform.localRotation = Quaternion.identity;
			OpenHatchGameObject.SetActive(false);

			ActiveHatchGameObject = (GameObject)UnityEngine.Object.Instantiate(ActiveHatchPrefab);
			ActiveHatchGameObject.transform.parent = Parent;
			ActiveHatchGameObject.transform.localPosition = Vector3.zero;
			ActiveHatchGameObject.transform.localRotation = Quaternion.identity;
			ActiveHatchGameObject.SetActive(false);

			// The controller's Activate, Open and Deactivate then toggle these same instances.
			controller.OpenSteamGameObject = OpenHatchGameObject;
			controller.ActiveSteamGameObject = ActiveHatchGameObject;
		}
	}
}
