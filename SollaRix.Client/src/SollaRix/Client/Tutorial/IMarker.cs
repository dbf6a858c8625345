using UnityEngine;

namespace SollaRix.Client.Tutorial
{
    /// <summary>
    /// Marks a scene object that tutorial commands can find by its key.
    /// </summary>
    public interface IMarker
    {
        GameObject Target { get; }
    }
}
