/*
 * Abstract MonoBehaviour whose subclasses return the tile's view component, adding it if needed.
 */
using SollaRix.Client.CityBuilder.TileView;
using UnityEngine;

namespace SollaRix.Client.CityBuilder.ViewSettings
{
    public abstract class ViewSettingsBase : MonoBehaviour
    {
        public abstract ITileViewComponent GetView(TileComponent tileComponent);
    }
}
