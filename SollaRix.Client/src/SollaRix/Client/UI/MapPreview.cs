/*
 * Holds one public field with the map preview screen's control references.
 */
using SollaRix.Client.CityBuilder;
using SollaRix.Services.Enums.Network;

namespace SollaRix.Client.UI
{
    public sealed class MapPreview
    {
        public Assets.Scripts.UIScreens.MapPreview.MapPreviewScreen.MapPreviewControls Controls;
    }
}
