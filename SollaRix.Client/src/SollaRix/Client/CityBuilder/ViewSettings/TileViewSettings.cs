/*
 * Settings for plain tiles. GetView returns the tile's TileViewComponent, adding one only if none
 * exists.
 */
using SollaRix.Client.CityBuilder.TileView;

namespace SollaRix.Client.CityBuilder.ViewSettings
{
    public sealed class TileViewSettings : ViewSettingsBase
    {
        public override ITileViewComponent GetView(TileComponent tileComponent)
        {
            var view = tileComponent.GetComponent<TileViewComponent>();
            return view != null ? view : tileComponent.gameObject.AddComponent<TileViewComponent>();
        }
    }
}
