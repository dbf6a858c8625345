/*
 * Serialized asset catalog: a ScriptableObject holding arrays of prefab names mapped to Resources
 * paths, plus grid layouts. Entries have one path. Pairs have separate runner and city paths,
 * chosen by PrefabMode in DefaultPrefabProvider.
 */
using System;
using SollaRix.Client.CityBuilder.Layouts;
using UnityEngine;

namespace SollaRix.Client.Collections.Catalogs
{
    [Serializable]
    public class AssetCatalogEntry
    {
        public string Name;
        /// <summary>
        /// Passed to Resources.Load, so it is relative to a Resources folder and has no file
        /// extension.
        /// </summary>
        public string Path;
    }
    
    /// <summary>
    /// Имя по которому будет грузится префаб и пути к префабам для разных серверов.
    /// </summary>
    [Serializable]
    public sealed class AssetCatalogPair
    {
        public string Name;
        
        /// <summary>
        /// Loaded for PrefabMode.Runner. CityPath serves PrefabMode.CityBuilder.
        /// </summary>
        public string RunPath;

        public string CityPath;
    }

    [Serializable]
    public sealed class AssetsCatalogObject : ScriptableObject
    {
        public AssetCatalogEntry[] Characters;
        
        public AssetCatalogPair[] Tiles;

        public AssetCatalogPair[] Traps;

        public AssetCatalogPair[] Buildings;

        public AssetCatalogPair[] Roadblocks;

        public AssetCatalogPair[] Skyboxes;
        
        public AssetCatalogEntry[] ResourceSacks;

        public AssetCatalogEntry[] ResourceLayouts;

        public AssetCatalogEntry[] Riggers;
        
        public AssetCatalogPair[] RuinedTraps;
        
        public AssetCatalogEntry[] ChampionGraves;
        
        /// <summary>
        /// Turned into a LayoutsCollection keyed by layout Name.
        /// </summary>
        public GridLayout[] Layouts;
    }
}
