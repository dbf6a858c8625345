/*
 * Shows a storage building's resource capacity, read from the catalog item for the given id,
 * together with a resource icon. In upgrade mode it appends " + " and the capacity gained at the
 * next level.
 */
using SollaRix.Client.Extensions;
using SollaRix.Client.Extensions.AtlasTools;
using SollaRix.Client.Network.Scenarios;
using SollaRix.Services.Enums;
using UnityEngine;

namespace Assets.Scripts.UIScreens.Info
{
    public class StorageInfoWindow : IInfoWindow
    {
        public StorageInfoWindowControls Controls;
        public UIResourceIconsConfig ResourceIcons;

        public void Show(int buildingId, bool showUpgradeInfo)
        {
            var catalogItem = ReferenceDataScenario.Instance.GetCatalogItem(buildingId);

            var resourceType = catalogItem.BuildPriceResourceType;
            switch (resourceType)
            {
                case ResourceTypes.Gold:
                    AtlasHolder.ShowIcon(Controls.ResourceIcon, ResourceIcons.ElixirPath, false);
                    break;
                case ResourceTypes.Mana:
                    AtlasHolder.ShowIcon(Controls.ResourceIcon, ResourceIcons.GoldPath, false);
                    break;
            }

            Controls.Window.gameObject.SetActive(true);
            Controls.StorageCapacity.text = catalogItem.ResourceCapacity.ToUIString();
            // For example, a capacity of 5000 with 8000 at the next level shows the current value,
            // then " + " and the formatted 3000.
            if (showUpgradeInfo)
            {
                var nextLevel = ReferenceDataScenario.Instance.GetCatalogItem(catalogItem.NextLevelId);
                Controls.StorageCapacity.text += " + " +
                                                 (nextLevel.ResourceCapacity - catalogItem.ResourceCapacity)
                                                     .ToUIString();
            }
        }

        /// <summary>
        /// Only deactivates the panel; the texts stay until the next Show overwrites them.
        /// </summary>
        public void Hide()
        {
            Controls.Window.gameObject.SetActive(false);
        }
    }
}
