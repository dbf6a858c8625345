using System.Collections.Generic;

namespace SollaRix.Client.Tutorial
{
    /// <summary>
    /// Markers keyed by hierarchy path, marker type and index; the markers add and remove
    /// themselves.
    /// </summary>
    public sealed class MarkerStaticLibrary : IMarkerStaticLibrary
    {
        private readonly IDictionary<string, IMarker> _markers = new Dictionary<string, IMarker>();

        IDictionary<string, IMarker> IMarkerStaticLibrary.GameObjectMarkers
        {
            get { return _markers; }
        }
    }
}
