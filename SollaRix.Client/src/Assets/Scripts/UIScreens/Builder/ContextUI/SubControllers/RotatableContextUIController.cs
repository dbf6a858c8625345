/*
 * Shows a rotate button, a swap button or neither, depending on the selected tile. Initialize
 * looks up the tile's catalog entry through ReferenceDataScenario. For traps, a second lookup by
 * catalog id gives the trap type, which decides between swap and nothing. Both buttons feed the
 * same handler, so RotateClick fires for either; the info button comes from
 * InformationContextUIController.
 */
using System;
using SollaRix.Client.Network.Scenarios;
using SollaRix.Services.Containers.TowerBuildings.Catalog;
using SollaRix.Services.Containers.Traps;
using SollaRix.Services.Enums.TowerBuildings;
using UnityEngine;

namespace Assets.Scripts.UIScreens.Builder.ContextUI.SubControllers
{
    public class RotatableContextUIController : InformationContextUIController
    {
        #region Public Fields

        public UIButtonController RotateButtonController;

        public UIButtonController SwapButtonController;

        /// <summary>
        /// Layout grid holding the buttons; it is repositioned whenever this component is enabled.
        /// </summary>
        public UIGrid Grid;

        #endregion Public Fields

        #region Public Events

        public event Action RotateClick;

        #endregion Public Events

        #region Protected Methods

        protected override void Start()
        {
            if (RotateButtonController == null)
            {
                Debug.LogError("RotateButtonController reference missing", this);
                return;
            }

            if (SwapButtonController == null)
            {
                Debug.LogError("SwapButtonController reference missing", this);
                return;
            }

            // base.Start runs only once both buttons are present, so a missing one leaves the info
            // button unsubscribed too.
            base.Start();
            RotateButtonController.Click += RotateButtonControllerOnClick;
            // The swap button is wired to the rotate handler, so listeners see no difference
            // between the two.
            SwapButtonController.Click += RotateButtonControllerOnClick;
        }

        protected override void OnDestroy()
        {
            RotateButtonController.Click -= RotateButtonControllerOnClick;
            SwapButtonController.Click -= RotateButtonControllerOnClick;
            base.OnDestroy();
        }

        #endregion Protected Methods

        #region Private Methods

        /// <summary>
        /// Only this method repositions the grid; Initialize changes which buttons are active
        /// without doing so.
        /// </summary>
        private void OnEnable()
        {
            Grid.Reposition();
        }

        #endregion Private Methods

        /// <summary>
        /// Example: a TroopCamp tile shows rotate and hides swap, a Trap tile of type Floormines
        /// shows swap and hides rotate, and an unlisted building type hides both.
        /// </summary>
        public void Initialize(SollaRix.Client.CityBuilder.TileComponent tileComponent)
        {
            TbCatalogItemContainer tbCatalogItemContainer = ReferenceDataScenario.Instance.GetCatalogItem(tileComponent.Type);

            TbTypes selectedTileType = tbCatalogItemContainer.TowerBuildingType;

            switch (selectedTileType)
            {
                case TbTypes.Trap:
                    // Traps need this second lookup by catalog id because the building type alone
                    // does not say which trap it is.
                    TrapType trapType = ReferenceDataScenario.Instance.GetTrapsCatalogItem(tileComponent.CatalogId).TrapContainer.TrapType;
                    ShowRotationForTrap(trapType);
                    break;

                case TbTypes.TroopCamp:
                case TbTypes.ChampionsHall:
                case TbTypes.Laboratory:
                case TbTypes.Alchemist:
                case TbTypes.RuneHouse:
                case TbTypes.Tavern:
                case TbTypes.Forge:
                    ShowRotateButton();
                    break;

                default:
                    ShowDefault();
                    break;
            }
        }

        protected void RotateButtonControllerOnClick(UIButtonController uiButtonController)
        {
            if (RotateClick != null)
            {
                RotateClick();
            }
        }

        /// <summary>
        /// Only the five listed trap types get the swap button; every other trap shows neither
        /// button.
        /// </summary>
        private void ShowRotationForTrap(TrapType trapType)
        {
            switch (trapType)
            {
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
            SwapButtonController.gameObject.SetActive(false);
            RotateButtonController.gameObject.SetActive(true);
        }

        private void ShowSwapButton()
        {
            SwapButtonController.gameObject.SetActive(true);
            RotateButtonController.gameObject.SetActive(false);
        }

        private void ShowDefault()
        {
            SwapButtonController.gameObject.SetActive(false);
            RotateButtonController.gameObject.SetActive(false);
        }
    }
}
