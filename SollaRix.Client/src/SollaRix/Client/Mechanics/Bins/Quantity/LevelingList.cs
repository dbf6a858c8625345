/*
 * Builds a table of allowed quantities per building catalog id for each town hall level from a
 * flat list of sequence items. The constructor finds the highest TowerHouseLevel and the distinct
 * TowerBuildingId values. It then fills one dictionary per level with an entry for every id, using
 * a zero-quantity placeholder where the list has no match. CountOf and MaxLevel read that table,
 * and FindNextLevel scans it upward for the first rise in count.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using SollaRix.Services;
using SollaRix.Services.Containers.Sequences;
using SollaRix.Client.Extensions;
using EqualityComparers = SollaRix.Client.Extensions.EqualityComparers;

namespace SollaRix.Client.Mechanics.Bins.Quantity
{
    public sealed class LevelingList
    {
	    #region Constructor
        public LevelingList(IList<SequenceItemContainer> itemContainers)
        {
            // Distinct TowerBuildingId values; every level dictionary gets one entry per id in
            // this set.
            _types = new HashSet<Int32>(EqualityComparers.Int32EqualityComparer.Instance);
            // Starts at 0, so negative TowerHouseLevel values never change the table size.
            Int32 maxLevel = 0;
            for (Int32 i = 0, length = itemContainers.Count; i < length; i++)
            {
                var item = itemContainers[i];
                maxLevel = Math.Max(maxLevel, item.TowerHouseLevel);
                if (!_types.Contains(item.TowerBuildingId))
                    _types.Add(item.TowerBuildingId);
            }
            
            // Length is maxLevel + 2, so with a highest listed level of 5 the array has 7 slots (0
            // to 6), and slot 6 holds only placeholders.
            _levels = new Dictionary<Int32, SequenceItemContainer>[maxLevel + 2];
            Int32[] types = _types.ToArray();
            for (Int32 level = 0; level < _levels.Length; level++)
            {
                Dictionary<Int32, SequenceItemContainer> quantityByCatalogIdL 
                    = new Dictionary<Int32, SequenceItemContainer>(types.Length, EqualityComparers.Int32EqualityComparer.Instance);
                for (Int32 i = 0, length = types.Length; i < length; i++)
                {
                    Int32 catalogId = types[i];
                    // Find returns the first matching item, so a repeated (level, id) pair uses
                    // only its earliest entry; an absent pair gets a placeholder with Quantity 0
                    // and -1 for MaxUpgradeLevel, Id and SequenceIndex.
                    SequenceItemContainer quantity = Find(level, catalogId, itemContainers)
                        ?? new SequenceItemContainer
                        {
                            TowerHouseLevel = level,
                            TowerBuildingId = catalogId,
                            MaxUpgradeLevel = -1,
                            Quantity = 0,
                            Id = -1,
                            SequenceIndex = -1
                        };
                    quantityByCatalogIdL[catalogId] = quantity;
                }
                _levels[level] = quantityByCatalogIdL;
            }
        }
	    #endregion
	    
	    #region Fields
        private readonly Dictionary<Int32, SequenceItemContainer>[] _levels;
        private readonly HashSet<Int32> _types;
        #endregion
        
        #region Properties
        /// <summary>
        /// Получить свойство Levels
        /// </summary>
        public Int32 Levels
        {
            get { return _levels.Length; }
        }
        #endregion

        #region Methods
        public Boolean ContainsItem(Int32 catalogId)
        {
            return _types.Contains(catalogId);
        }
        
        public Boolean ContainsLevel(Int32 level)
        {
            // Valid levels are 0 through Levels - 1; CountOf, MaxLevel and FindNextLevel index the
            // array directly and throw outside this range.
            return level >= 0 && level < _levels.Length;
        }
        
        /// <summary>
        /// Возвращает количество построек типа <code>тип</code> разрешённых при уровне ратуши <code>level</code>
        /// </summary>
        /// <param name="level">Уровень ратуши</param>
        /// <param name="catalogId">Тип строения</param>
        public Int32 CountOf(Int32 level, Int32 catalogId)
        {
            // An out-of-range level throws here, while an unknown catalogId yields 0.
            Dictionary<Int32, SequenceItemContainer> levels = _levels[level];
            SequenceItemContainer quantity;
            if(levels != null && levels.TryGetValue(catalogId, out quantity) && quantity != null)
                return quantity.Quantity;
            return 0;
        }
        
        public Int32 MaxLevel(Int32 level, Int32 catalogId)
        {
            // Unlike CountOf, an unknown catalogId throws KeyNotFoundException; a placeholder
            // entry returns -1.
            return _levels[level][catalogId].MaxUpgradeLevel;
        }
        
        public Int32 FindNextLevel(Int32 startLevel, Int32 catalogId)
        {
            Int32 count = CountOf(startLevel, catalogId);
            // Returns the first level whose count strictly exceeds the count at startLevel; with
            // counts 1, 1, 2, 2 for levels 0 to 3 and startLevel 0 it returns 2, and it returns -1
            // if no level rises.
            for (Int32 level = startLevel; level < _levels.Length; level++)
            {
                Int32 tmpCount = CountOf(level, catalogId);
                if (tmpCount > count)
                    return level;
            }
            return -1;
        }
        #endregion
        
        #region Utility methods
        /// <summary>
        /// Linear scan run once per level and id, so construction costs levels times ids times
        /// items.
        /// </summary>
        private static SequenceItemContainer Find(Int32 level, Int32 catalogId, IList<SequenceItemContainer> containers)
        {
            for (Int32 i = 0, length = containers.Count; i < length; i++)
            {
                SequenceItemContainer container = containers[i];
                if (container.TowerHouseLevel == level && container.TowerBuildingId == catalogId)
                    return container;
            }
            return null;
        }
        #endregion
    }
}
