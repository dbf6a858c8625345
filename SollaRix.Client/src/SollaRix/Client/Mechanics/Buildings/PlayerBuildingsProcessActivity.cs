/*
 * Each frame adds the unscaled frame time to every building in progress and passes those whose
 * remaining time is at or below zero to FinishBuilding. The private constructor leaves Instance as
 * the only object.
 */
using System;
using SollaRix.Client.Network.Scenarios;
using SollaRix.Services.Containers.TowerBuildings.Develop;
using UnityEngine;

namespace SollaRix.Client.Mechanics.Buildings
{
	public sealed class PlayerBuildingsProcessActivity : IGameLogicActivity
	{
		/// <summary>
		/// Анонимный конструктор - только singleton.
		/// </summary>
		private PlayerBuildingsProcessActivity()
		{
		}

		public static readonly PlayerBuildingsProcessActivity Instance = new PlayerBuildingsProcessActivity();

		void IGameLogicActivity.Start()
		{
		}

		void IGameLogicActivity.Update()
		{
			var dt = TimeSpan.FromSeconds(Time.unscaledDeltaTime);
			var index = 0;
			while (index < BuildingProcessScenario.Instance.Progress.Count)
			{
				var item = BuildingProcessScenario.Instance.Progress[index];
				item.BuildTimeElapsed += dt;
				item.BuildTimeRemains -= dt;
				if (item.BuildTimeRemains <= TimeSpan.Zero)
				{
					// The index is not advanced here, so the next pass reads the same index again,
					// and the loop ends only if FinishBuilding shrinks Progress.
					BuildingProcessScenario.Instance.FinishBuilding(item);
				}
				else
				{
					index++;
				}
			}
		}

		void IGameLogicActivity.Stop()
		{
		}
	}
}
