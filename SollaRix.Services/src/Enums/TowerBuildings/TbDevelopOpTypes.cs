namespace SollaRix.Services.Enums.TowerBuildings
{
    /// <summary>
    /// Byte codes in declaration order; new operations must be appended to keep existing codes.
    /// </summary>
    public enum TbDevelopOpTypes : byte
    {
        StartBuild,
        FinishBuild,
        GetProcesses,
        Harvest,
        Upgrade,
        /// <summary>
        /// Возвращает объект с данными по ресурсам на момент продукции (для сундуков)
        /// </summary>
        ProduceSpan,
        GetListOfBuilt,
        /// <summary>
        /// Команда запуска нескольких процессов строительтвы. Может выполняться только у последовательности с полем parallel=1
        /// </summary>
        StartMultiBuild,
        GetResoursedTbsStates,
        /// <summary>
        /// Отменяет процесс строительства, продажи, обновления по индексу записи в CurrentBuildProcesses
        /// </summary>
        Cancel,
        /// <summary>
        /// Возвращает список поврежденных построек
        /// </summary>
        GetDamagedBuildings,
        /// <summary>
        /// Ремонтирует все поврежденные постройки
        /// </summary>
        RepairAllBuildings
    }
}
