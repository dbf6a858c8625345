/*
 * Settings for building tiles: two serialized rigger-type strings and a GetView that attaches or
 * reuses a BuildingViewComponent on the tile.
 */
using SollaRix.Client.CityBuilder.TileView;
using SollaRix.Client.CityBuilder.TileView.Controllers;
using UnityEngine;

namespace SollaRix.Client.CityBuilder.ViewSettings
{
    public class BuildingViewSettings : ViewSettingsBase
    {
        /// <summary>
        /// Serialized by Unity and editable in the inspector. The code here only stores and exposes
        /// them.
        /// </summary>
        [SerializeField] private string _buildingRiggerType;
        [SerializeField] private string _upgradingRiggerType;

        public string BuildingRiggerType
        {
            get { return _buildingRiggerType; }
            set { _buildingRiggerType = value; }
        }

        public string UpgradingRiggerType
        {
            get { return _upgradingRiggerType; }
            set { _upgradingRiggerType = value; }
        }

        public override ITileViewComponent GetView(TileComponent tileComponent)
        {
            var view = tileComponent.GetComponent<BuildingViewComponent>();
            // The != null test uses Unity's overloaded comparison, so a destroyed component counts
            // as absent and a new one is added. Otherwise the existing component is reused.
            return view != null ? view : tileComponent.gameObject.AddComponent<BuildingViewComponent>();
        }
    }
}
