/*
 * Accepts any tile that has a catalog item and offers info, rotate and upgrade buttons on the
 * shared basic controller. Handle shows the controller and wires the buttons; Cancel hides it and
 * removes the same three handlers.
 */
using Assets.Scripts.UIScreens.Builder.ContextUI.SubControllers;
using SollaRix.Client.CityBuilder;
using SollaRix.Client.Network.Scenarios;
using SollaRix.Client.UI.ContextUI.Handlers;
using static SollaRix.Client.UI.GameUI;
using SollaRix.Services.Containers.TowerBuildings.Catalog;
using SollaRix.Services.Enums.TowerBuildings;
using UnityEngine;

namespace Assets.Scripts.UIScreens.Builder.ContextUI.Handlers.Buildings
{
    public sealed class SimpleUILogic : ContextUILogic
    {
        private TbTypes _currentItemType;

        public override bool CanHandle(TileComponent tileComponent)
        {
            var catalogItem = ReferenceDataScenario.Instance.GetCatalogItem(tileComponent.Type);

            // The basic controller is initialized with the tile before the catalog check, so this
            // happens even when the tile is rejected.
            Controller.Basic.Initialize(tileComponent);
            if(catalogItem == null) {
                Debug.LogError("CatalogItem not found for " + tileComponent.Type, tileComponent);
                return false;
            }

            // Any tile with a catalog entry is accepted, whatever its building type.
            return true;
        }

        public override void Handle()
        {
            var contextUIController = Controller.Basic;
            contextUIController.gameObject.SetActive(true);
            contextUIController.InfoClick += OnInfoClick;
            contextUIController.RotateClick += OnRotateClick;
            contextUIController.UpgradeClick += OnUpgradeClick;
        }

        public void OnInfoClick()
        {
            InfoWindow.ShowInfo(TileComponent);
        }

        public void OnUpgradeClick()
        {
            Upgrade();
        }

        public void OnRotateClick()
        {
            Rotate();
        }

        public override void Cancel()
        {
            var contextUIController = Controller.Basic;
            contextUIController.gameObject.SetActive(false);
            // These remove exactly the handlers Handle added, so repeated selections do not stack
            // them on the shared controller.
            contextUIController.InfoClick -= OnInfoClick;
            contextUIController.RotateClick -= OnRotateClick;
            contextUIController.UpgradeClick -= OnUpgradeClick;
        }
    }
}
