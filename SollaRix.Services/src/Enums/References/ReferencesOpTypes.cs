using System;

namespace SollaRix.Services.Enums.References
{
    /// <summary>
    /// Obsolete members must stay in place because GetDesignData's code depends on their count.
    /// </summary>
    public enum ReferencesOpTypes
    {
        [Obsolete]GetGemResourceSigments,
        
        [Obsolete]GetGemTimeSigments,
        
        [Obsolete]GetStoragesLimits,
        
        [Obsolete]GetShields,
        /// <summary>
        /// Выгружает записи таблицы CharsInTowerBuildings
        /// </summary>
        [Obsolete]GetCharsInTowerBuildings,

        [Obsolete]GetCommonProperties,

        [Obsolete]GetLevelsExperienceTable,

        [Obsolete]GetTbCatalog,
        
        [Obsolete]GetTrapsCatalog,

        /// <summary>
        /// Чтение справочников для скелетоны. Перечень таблиц смотреть в CsvFromDbService
        /// </summary>
        GetDesignData
    }
}
