/*
 * Fills the town hall panel with the storage capacities, the energy limit, the energy restore
 * speed and the player's current energy, reading them from the catalog item whose id is passed in.
 * In upgrade mode it hides the current energy row and appends to each stat the increase the next
 * level brings.
 */
using SollaRix.Client.Extensions;
using SollaRix.Client.Network.Scenarios;
using SollaRix.Services.Containers.TowerBuildings.Catalog;
using UnityEngine;

namespace Assets.Scripts.UIScreens.Info
{
    public class MainHallInfoWindow : IInfoWindow
    {
        public MainHallInfoWindowControls Controls;

        /// <summary>
        /// buildingId is the catalog id that ShowGeneral passes, not the tile id.
        /// </summary>
        public void Show(int buildingId, bool showUpgradeInfo)
        {
            var catalogItem = ReferenceDataScenario.Instance.GetCatalogItem(buildingId);
            Controls.Window.gameObject.SetActive(true);
            Controls.ElixirStorageCapacity.text = catalogItem.ManaCapacity.ToUIString();
            Controls.GoldStorageCapacity.text = catalogItem.GoldCapacity.ToUIString();
            Controls.EnergyMax.text = catalogItem.MaxEnergy.ToUIString();
            Controls.EnergyRestoreSpeed.text = catalogItem.EnergyRestoreSpeed.ToUIString();
            Controls.Energy.text = PlayerIdentityScenario.Instance.Player.Energy.ToUIString();
            // The current energy row appears only in info mode.
            Controls.EnergyContainer.gameObject.SetActive(!showUpgradeInfo);
            // Each stat becomes its current text, then " + " and the formatted difference: a mana
            // capacity of 1000 rising to 1500 appends the formatted 500.
            if (showUpgradeInfo)
            {
                var nextLevel = ReferenceDataScenario.Instance.GetCatalogItem(catalogItem.NextLevelId);
                Controls.ElixirStorageCapacity.text += " + " +
                                                       (nextLevel.ManaCapacity - catalogItem.ManaCapacity)
                                                           .ToUIString();
                Controls.GoldStorageCapacity.text += " + " +
                                                     (nextLevel.GoldCapacity - catalogItem.GoldCapacity).ToUIString();
                Controls.EnergyMax.text += " + " + (nextLevel.MaxEnergy - catalogItem.MaxEnergy).ToUIString();
                Controls.EnergyRestoreSpeed.text += " + " +
                                                    (nextLevel.EnergyRestoreSpeed - catalogItem.EnergyRestoreSpeed)
                                                        .ToUIString();
            }
        }

        public void Hide()
        {
            Controls.Window.gameObject.SetActive(false);
        }
    }
}
