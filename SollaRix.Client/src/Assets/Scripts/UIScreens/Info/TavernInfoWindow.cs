/*
 * Fills a tavern info panel from catalog reference data and shows or hides it. Show reads the
 * catalog entry for the given building id, turns on the window, and decides from the building's
 * level whether to show the boost price. When upgrade info is requested it also loads the next
 * level's entry. It appends the boost price increase and shows icons only for champions that the
 * next level adds. GetCharItems works out which champions are new, and ShowChampionIcons turns
 * that list into visible child icons. Hide only deactivates the window.
 */
using System.Collections.Generic;
using Assets.Scripts.Client.Mechanics.DefenceRating;
using SollaRix.Client.Extensions;
using SollaRix.Client.Network.Scenarios;
using SollaRix.Services.Containers.References.Chars;
using SollaRix.Services.Containers.TowerBuildings.Catalog;
using UnityEngine;

namespace Assets.Scripts.UIScreens.Info
{
	public class TavernInfoWindow : IInfoWindow
	{
		private const int BoostStartLevel = 3;

		public TavernInfoWindowControls Controls;

		public void Show(int buildingId, bool showUpgradeInfo)
		{
			var building = ReferenceDataScenario.Instance.GetCatalogItem(buildingId);

			Controls.Window.gameObject.SetActive(true);

			// With BoostStartLevel 3, a level 3 building shows the boost only when upgrade info is
			// shown, a level 4 building shows it in both cases, and a level 2 building never shows
			// it.
			var showBoost = showUpgradeInfo ? building.Level >= BoostStartLevel : building.Level > BoostStartLevel;

			if (showBoost)
			{
				Controls.BoostControls.gameObject.SetActive(true);
				Controls.BoostPrice.text = building.BoostPrice.ToUIString();
			}
			else
			{
				Controls.BoostControls.gameObject.SetActive(false);
			}


			if (showUpgradeInfo)
			{
				var nextLevelBuilding = ReferenceDataScenario.Instance.GetCatalogItem(building.NextLevelId);

				if (showBoost)
				{
					// This appends the price difference to the current price. For example, a
					// current price of 100 and a next-level price of 150 give the current value
					// followed by " + " and 50.
					Controls.BoostPrice.text += " + " + (nextLevelBuilding.BoostPrice - building.BoostPrice).ToUIString();
				}

				Controls.Champions.gameObject.SetActive(true);

				var champions = GetCharItems(buildingId, building.NextLevelId);

				ShowChampionIcons(champions);
			}
			else
			{
				Controls.Champions.gameObject.SetActive(false);
			}
		}

		public void Hide()
		{
			Controls.Window.gameObject.SetActive(false);
		}

		private IEnumerable<TowerBuildingCharItemContainer> GetCharItems(int currentLevelTavernId, int nextLevelTavernId)
		{
			var charItems = ReferenceDataScenario.Instance.GetAvailableCharItems(currentLevelTavernId);
			var nextCharItems = ReferenceDataScenario.Instance.GetAvailableCharItems(nextLevelTavernId);

			// This starts from a copy of the next level's items and removes each one whose CharId
			// also appears at the current level. What is left are the champions available only at
			// the next level.
			var diffs = new List<TowerBuildingCharItemContainer>(nextCharItems);

			foreach (var item in charItems)
			{
				foreach (var select in nextCharItems)
				{
					if (item.CharId == select.CharId)
					{
						diffs.Remove(select);
					}
				}
			}

			return diffs;
		}

		private void ShowChampionIcons(IEnumerable<TowerBuildingCharItemContainer> champions)
		{
			var champContainer = Controls.Champions.transform;
			var champIconsCount = champContainer.childCount;

			// Hide all icons first
			for (int i = 0; i < champIconsCount; i++)
			{
				// Icons left on by an earlier Show call would otherwise stay visible.
				champContainer.GetChild(i).gameObject.SetActive(false);
			}

			// Show only icons for got unlocked
			foreach (var charItem in champions)
			{
				var type = ReferenceDataScenario.Instance.GetChampionsCatalogEntry(charItem.CharId).Type;

				// The icon is found by a child name equal to the champion's catalog type.
				// Champions with no matching child are skipped.
				var icon = champContainer.FindChild(type);

				if (icon != null)
				{
					icon.gameObject.SetActive(true);
				}
			}
		}
	}

	[System.Serializable]
	public sealed class TavernInfoWindowControls
	{
		public UIWidget Window;

		public UIWidget BoostControls;
		public UILabel BoostPrice;

		public UIWidget Champions;
	}
}
