/*
 * Runs the context controls while edit mode is active. CanHandle first decides which of the rotate
 * and swap buttons is visible, based on the tile's catalog building type and, for traps, the trap
 * type. It accepts the tile only when EditController is active. Handle shows the container and
 * wires both buttons to the same Rotate call, and Cancel hides it and removes those handlers.
 */
using SollaRix.Client.CityBuilder;
using SollaRix.Client.CityBuilder.Controllers;
using SollaRix.Client.Network.Scenarios;
using SollaRix.Client.UI.ContextUI;
using SollaRix.Client.UI.ContextUI.Handlers;
using SollaRix.Services.Containers.TowerBuildings.Catalog;
using SollaRix.Services.Containers.Traps;
using SollaRix.Services.Enums.TowerBuildings;

namespace Assets.Scripts.UIScreens.Builder.ContextUI.Handlers
{
    public sealed class EditModeUILogic : ContextUILogic
    {
        public override bool CanHandle(TileComponent tileComponent)
        {
            // Button visibility is set even when edit mode is inactive and this returns false.
            Initialize(tileComponent);
            return EditController.Instance.Active;
        }


        public override void Handle()
        {
            ContextUIController.EditModeControls controls = Controller.EditMode;
            controls.Container.gameObject.SetActive(true);
            controls.RotateButtonController.Click += RotateButtonControllerOnClick;
            // The swap button has the same handler as rotate, so both perform Rotate.
            controls.SwapButtonController.Click += RotateButtonControllerOnClick;
        }

        private void RotateButtonControllerOnClick(UIButtonController uiButtonController)
        {
            Rotate();
        }

        public override void Cancel()
        {
            ContextUIController.EditModeControls controls = Controller.EditMode;
            controls.Container.gameObject.SetActive(false);

            controls.RotateButtonController.Click -= RotateButtonControllerOnClick;
            controls.SwapButtonController.Click -= RotateButtonControllerOnClick;
        }

        private void Initialize(TileComponent tileComponent)
        {
            // Traps need a second lookup: the trap catalog entry is found by CatalogId, while the
            // building catalog entry is found by Type.
            TbCatalogItemContainer item = ReferenceDataScenario.Instance.GetCatalogItem(tileComponent.Type);
            switch (item.TowerBuildingType)
            {
                case TbTypes.Trap:
                    TrapType trapTpe = ReferenceDataScenario.Instance.GetTrapsCatalogItem(tileComponent.CatalogId).TrapContainer.TrapType;
                    ShowRotationForTrap(trapTpe);
                    break;
                // These building types show the rotate button; any type not listed falls to the
                // default and hides both buttons.
                case TbTypes.TownHall:
                case TbTypes.Defensive:
                case TbTypes.Aoe:
                case TbTypes.Resource:
                case TbTypes.Tile:
                case TbTypes.Other:
                case TbTypes.Prefab:
                    ShowRotateButton();
                    break;
                default:
                    ShowDefault();
                    break;
            }
        }

        private void ShowRotationForTrap(TrapType trapType)
        {
            switch (trapType)
            {
                // These trap types show the swap button instead of rotate; every other trap type
                // shows neither.
                case TrapType.Ballista:
                case TrapType.Discthrower:
                case TrapType.Wallmines:
                case TrapType.Floormines:
                case TrapType.Threadmill:
                    ShowSwapButton();
                    break;
                default:
                    ShowDefault();
                    break;
            }
        }

        private void ShowRotateButton()
        {
            Controller.EditMode.SwapButtonController.gameObject.SetActive(false);
            Controller.EditMode.RotateButtonController.gameObject.SetActive(true);
        }

        private void ShowSwapButton()
        {
            Controller.EditMode.SwapButtonController.gameObject.SetActive(true);
            Controller.EditMode.RotateButtonController.gameObject.SetActive(false);
        }

        private void ShowDefault()
        {
            Controller.EditMode.SwapButtonController.gameObject.SetActive(false);
            Controller.EditMode.RotateButtonController.gameObject.SetActive(false);
        }
    }
}
