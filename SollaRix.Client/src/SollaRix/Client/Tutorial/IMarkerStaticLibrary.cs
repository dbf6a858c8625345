using System.Collections.Generic;

namespace SollaRix.Client.Tutorial
{
    /// <summary>
    /// The markers the tutorial knows, by key.
    /// </summary>
    public interface IMarkerStaticLibrary
    {
        IDictionary<string, IMarker> GameObjectMarkers { get; }
    }
}
