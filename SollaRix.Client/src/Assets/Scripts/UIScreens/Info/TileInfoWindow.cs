/*
 * Fills a tile info panel with the building's defence rating and the castle's total defence
 * rating. When upgrade info is requested, it appends the rating gain of the next level to both
 * values.
 */
using Assets.Scripts.Client.Mechanics.DefenceRating;
using SollaRix.Client.Extensions;
using SollaRix.Client.Network.Scenarios;
using UnityEngine;

namespace Assets.Scripts.UIScreens.Info
{
	public class TileInfoWindow : IInfoWindow
	{
		public TileInfoWindowControls Controls;

		public void Show(int buildingId, bool showUpgradeInfo)
		{
			var building = ReferenceDataScenario.Instance.GetCatalogItem(buildingId);

			Controls.Window.gameObject.SetActive(true);

			Controls.DefenceRating.text = building.DefenceRating.ToUIString();
			Controls.TotalDefenceRating.text = DefenceRatingManager.CastleDerfenceRating.ToUIString();

			if (showUpgradeInfo)
			{
				var nextLevelBuilding = ReferenceDataScenario.Instance.GetCatalogItem(building.NextLevelId);
				// For example, a current rating of 10 and a next-level rating of 15 give a gain of
				// 5. Both labels then get " + " followed by 5 appended, so the total label shows
				// the same gain as the tile label.
				float defeceRating = nextLevelBuilding.DefenceRating - building.DefenceRating;

				Controls.DefenceRating.text += " + " + (defeceRating).ToUIString();
				Controls.TotalDefenceRating.text += " + " + (defeceRating).ToUIString();
			}
		}

		public void Hide()
		{
			Controls.Window.gameObject.SetActive(false);
		}
	}

	[System.Serializable]
	public sealed class TileInfoWindowControls
	{
		public UIWidget Window;

		public UILabel DefenceRating;
		public UILabel TotalDefenceRating;
	}
}
