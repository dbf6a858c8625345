using SollaRix.Services.MapFormats.v4;
using UnityEngine;

namespace SollaRix.Client.GameMap
{
    /// <summary>
    /// Builds one kind of map (the city, a raid) under the map root given by MapManager, and takes
    /// it down again before the next map is loaded.
    /// </summary>
    public interface IMapLoader
    {
        /// <summary>
        /// Short name of the kind of map, used to name the map root in the editor.
        /// </summary>
        string Name { get; }

        void LoadMap(Map map, Transform transform);

        void UnloadMap();
    }
}
