/*
 * Trap settings: inherits the rigger types from BuildingViewSettings and adds a serialized
 * ruined-type string. Its GetView attaches or reuses a TrapViewComponent instead of a
 * BuildingViewComponent.
 */
using SollaRix.Client.CityBuilder.TileView;
using SollaRix.Client.CityBuilder.TileView.Controllers;
using UnityEngine;

namespace SollaRix.Client.CityBuilder.ViewSettings
{
    public sealed class TrapViewSettings : BuildingViewSettings
    {
        [SerializeField] private string _ruinedType;

        public string RuinedType
        {
            get { return _ruinedType; }
            set { _ruinedType = value; }
        }

        public override ITileViewComponent GetView(TileComponent tileComponent)
        {
            // Looking up first means repeated calls return the same component instead of stacking
            // duplicates.
            var view = tileComponent.GetComponent<TrapViewComponent>();
            if (view == null)
                view = tileComponent.gameObject.AddComponent<TrapViewComponent>();
            return view;
        }
    }
}
