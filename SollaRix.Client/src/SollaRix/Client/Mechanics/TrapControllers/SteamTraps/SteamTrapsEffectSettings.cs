/*
 * Trap-wide fallback prefabs: Initialize gives each hatch these prefabs wherever its own settings
 * leave one null, then runs that hatch's own Initialize, so a hatch's own prefab takes precedence.
 */
using System;
using UnityEngine;

namespace SollaRix.Client.Mechanics.TrapControllers.SteamTraps
{
	[Serializable]
	public sealed class SteamTrapsEffectSettings
	{
		public GameObject ActiveHatchPrefab;
		public GameObject OpenHatchPrefab;

		public void Initialize(SteamTrapsTrapController controller)
		{
			var length = controller.HatchControllers.Length;
			for (var i = 0; i < length; i++)
			{
				var hatch = controller.HatchControllers[i];
				if (hatch.EffectSettings.ActiveHatchPrefab == null)
				{
					hatch.EffectSettings.ActiveHatchPrefab = ActiveHatchPrefab;	
				}

				if (hatch.EffectSettings.OpenHatchPrefab == null)
				{
					hatch.EffectSettings.OpenHatchPrefab = OpenHatchPrefab;	
				}

				hatch.EffectSettings.Initialize(hatch);
			}
		}
	}
}
