/*
 * Counts how many sequence items of each tile type appear at each town hall level, where a type is
 * the name suffix of the catalog item's title. The constructor resolves every item through
 * ReferenceDataScenario, so catalog data must be loaded first. It builds one dictionary per level
 * with an entry for every type. FindNextLevel then scans upward from a start level for the first
 * strict rise in that count.
 */
using System;
using System.Collections.Generic;
using SollaRix.Services.Containers.Sequences;
using SollaRix.Services.Containers.TowerBuildings.Catalog;
using SollaRix.Client.CityBuilder.TilesRandomizer;
using SollaRix.Client.Network.Scenarios;
using SollaRix.Services;

namespace SollaRix.Client.Mechanics.Bins.Tiles
{
    public sealed class TilesLevelingList
    {
        #region Constructor
        public TilesLevelingList(IList<SequenceItemContainer> containers)
        {
            _types = new HashSet<String>();
            Int32 maxLevel = 0;
            for (Int32 i = 0, length = containers.Count; i < length; i++)
            {
                SequenceItemContainer container = containers[i];
                maxLevel = Math.Max(maxLevel, container.TowerHouseLevel);
                TbCatalogItemContainer cat = ReferenceDataScenario.Instance.GetCatalogItem(container.TowerBuildingId);
                String type = TileNameParser.GetObjectNameSuffix(cat.Title);
                if (!_types.Contains(type))
                    _types.Add(type);
            }
            
            // Length is maxLevel + 2; with a highest level of 4, levels 0 to 5 exist and level 5
            // holds only zeros.
            _levels = new Dictionary<String, Int32>[maxLevel + 2];
            for (Int32 level = 0; level < _levels.Length; level++)
            {
                Dictionary<String, Int32> tmp = new Dictionary<String, Int32>(_types.Count);
                foreach (String type in _types)
                    tmp[type] = 0;
                for (Int32 i = 0, length = containers.Count; i < length; i++)
                {
                    SequenceItemContainer container = containers[i];
                    if (container.TowerHouseLevel == level)
                    {
                        TbCatalogItemContainer cat = ReferenceDataScenario.Instance.GetCatalogItem(container.TowerBuildingId);
                        String type = TileNameParser.GetObjectNameSuffix(cat.Title);
                        // Counts items rather than summing a quantity field; two level-3 items
                        // whose titles share a suffix give that type a count of 2 at level 3.
                        tmp[type]++;
                    }
                }
                _levels[level] = tmp;
            }
        }
        #endregion
        
        #region Fields

        private readonly HashSet<String> _types;
        private readonly Dictionary<String, Int32>[] _levels;
        #endregion
        
        #region Methods
        /// <summary>
        /// Возвращает количество зданий типа <code>type</code> разрешённых при уровне ратуши <code>level</code>
        /// </summary>
        /// <param name="level">Уровень ратуши</param>
        /// <param name="type">Тип строения</param>
        public Int32 CountOf(Int32 level, String type)
        {
            Int32 count = 0;
            // A level outside 0 to maxLevel + 1 throws; an unknown type leaves count at 0.
            Dictionary<String, Int32> levels = _levels[level];
            if (levels != null)
                levels.TryGetValue(type, out count);
            return count;
        }

        /// <summary>
        /// Возвращает первый доступный уровень ратуши при котором количество зданий типа <code>type</code> превысит то, которое есть при уровне ратуши <code>startLevel</code>
        /// </summary>
        /// <param name="startLevel">Начальный уровень ратуши</param>
        /// <param name="catalogId">Тип строения</param>
        public Int32 FindNextLevel(Int32 startLevel, Int32 catalogId)
        {
            // Reduces the catalog item to its title suffix, the same key the constructor used.
            TbCatalogItemContainer cat = ReferenceDataScenario.Instance.GetCatalogItem(catalogId);
            return FindNextLevel(startLevel, TileNameParser.GetObjectNameSuffix(cat.Title));
        }
        
        /// <summary>
        /// Возвращает первый доступный уровень ратуши при котором количество зданий типа <code>type</code> превысит то, которое есть при уровне ратуши <code>startLevel</code>
        /// </summary>
        /// <param name="startLevel">Начальный уровень ратуши</param>
        /// <param name="type">Название строения</param>
        public Int32 FindNextLevel(Int32 startLevel, String type)
        {
            Int32 count = CountOf(startLevel, type);
            // With counts 0, 1, 1, 3 for levels 0 to 3, startLevel 1 returns 3, because level 2
            // only equals the starting count.
            for (Int32 level = startLevel, length = _levels.Length; level < length; level++)
            {
                Int32 tmpCount = CountOf(level, type);
                if (tmpCount > count)
                    return level;
            }
            return -1;
        }
        #endregion
    }
}
