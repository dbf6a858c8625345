/*
 * Fills a mine's panel with its storage capacity and production rate, read from the catalog item
 * for the given id, and shows its boost price from a level threshold on. In upgrade mode each
 * shown value gets the next level's increase appended, and the boost row appears one level earlier
 * than in info mode.
 */
using SollaRix.Client.Extensions;
using SollaRix.Client.Extensions.AtlasTools;
using SollaRix.Client.Network.Scenarios;
using SollaRix.Services.Enums;
using UnityEngine;

namespace Assets.Scripts.UIScreens.Info
{
    public class MineInfoWindow : IInfoWindow
    {
        /// <summary>
        /// In info mode the boost row is shown only above this level; in upgrade mode it is shown
        /// from this level on.
        /// </summary>
        private const int BoostStartLevel = 3;
        public MineInfoWindowControls Controls;
        public UIResourceIconsConfig ResourceIcons;

        public void Show(int buildingId, bool showUpgradeInfo)
        {
            var catalogItem = ReferenceDataScenario.Instance.GetCatalogItem(buildingId);
            var resourceType = catalogItem.BuildPriceResourceType;
            var icon = string.Empty;
            switch (resourceType)
            {
                case ResourceTypes.Gold:
                    icon = ResourceIcons.ElixirPath;
                    break;
                case ResourceTypes.Mana:
                    icon = ResourceIcons.GoldPath;
                    break;
            }
            AtlasHolder.ShowIcon(Controls.StorageCapacityIcon, icon, false);
            AtlasHolder.ShowIcon(Controls.ProductionRateIcon, icon, false);

            Controls.Window.gameObject.SetActive(true);
            Controls.StorageCapacity.text = catalogItem.ResourceCapacity.ToUIString();
            Controls.ProductionRate.text = catalogItem.ResourceProductionRate.ToUIString();
            // A level 3 mine hides the boost row in info mode and shows it when upgrading, since
            // the preview is of level 4. Level 2 hides it in both modes, and level 4 shows it in
            // both.
            var showBoost = showUpgradeInfo ? catalogItem.Level >= BoostStartLevel : catalogItem.Level > BoostStartLevel;
            if (showBoost)
            {
                Controls.BoostControls.gameObject.SetActive(true);
                Controls.BoostPrice.text = catalogItem.BoostPrice.ToUIString();
            }
            else
            {
                Controls.BoostControls.gameObject.SetActive(false);
            }

            if (showUpgradeInfo)
            {
                var nextLevel = ReferenceDataScenario.Instance.GetCatalogItem(catalogItem.NextLevelId);
                Controls.StorageCapacity.text += " + " +
                                                 (nextLevel.ResourceCapacity - catalogItem.ResourceCapacity)
                                                     .ToUIString();
                Controls.ProductionRate.text += " + " +
                                                (nextLevel.ResourceProductionRate - catalogItem.ResourceProductionRate)
                                                    .ToUIString();
                // The boost price increase is appended only when the boost row is visible.
                if (showBoost)
                {
                    Controls.BoostPrice.text += " + " + (nextLevel.BoostPrice - catalogItem.BoostPrice).ToUIString();
                }
            }
        }

        public void Hide()
        {
            Controls.Window.gameObject.SetActive(false);
        }
    }
}
