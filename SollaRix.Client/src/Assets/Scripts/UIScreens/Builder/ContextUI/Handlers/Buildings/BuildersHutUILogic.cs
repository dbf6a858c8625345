/*
 * Shows the builder's hut context panel when the selected tile's catalog entry is a hut builder,
 * and hides it again on cancel. Handle and Cancel must stay paired, because Handle adds the
 * info-button handler and only Cancel removes it.
 */
using SollaRix.Client.CityBuilder;
using SollaRix.Client.Network.Scenarios;
using SollaRix.Client.UI.ContextUI.Handlers;
using static SollaRix.Client.UI.GameUI;
using SollaRix.Services.Enums.TowerBuildings;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Assets.Scripts.UIScreens.Builder.ContextUI.Handlers.Buildings
{
	public sealed class BuildersHutUILogic : ContextUILogic
	{
		public override bool CanHandle(TileComponent tileComponent)
		{
			// The tile's type is looked up in the reference catalog. A missing entry is logged
			// with the tile as context and the tile is refused, so the controller goes on to the
			// next logic.
			var catalogItemContainer = ReferenceDataScenario.Instance.GetCatalogItem(tileComponent.Type);
			if (catalogItemContainer == null)
			{
				Debug.LogError("CatalogItem not found for " + tileComponent.Type, tileComponent);
				return false;
			}

			return catalogItemContainer.TowerBuildingType == TbTypes.HutBuilder;
		}

		public override void Handle()
		{
			Controller.BuildersHut.Container.gameObject.SetActive(true);
			Controller.BuildersHut.InfoButton.Click += InfoButtonOnClick;
		}

		public override void Cancel()
		{
			Controller.BuildersHut.Container.gameObject.SetActive(false);
			Controller.BuildersHut.InfoButton.Click -= InfoButtonOnClick;
		}

		/// <summary>
		/// Opens the shared info window for the tile that this logic is currently handling.
		/// </summary>
		private void InfoButtonOnClick(UIButtonController uiButtonController)
		{
			InfoWindow.ShowInfo(TileComponent);
		}
	}
}
