using System;

namespace SollaRix.Services.Enums.Network
{
    /// <summary>
    /// Codes are implicit bytes in declaration order, so inserting a member renumbers every later
    /// one.
    /// </summary>
    public enum OperationTypes: byte 
    {
        /// <summary>
        /// Понг
        /// </summary>
        Ping,
        /// <summary>
        /// Идентификация
        /// </summary>
        Identity,
        Map,
        OpponentElection,
        /// <summary>
        /// Операции, посылаемые в чат
        /// </summary>
        Chat,
        /// <summary>
        /// Код операции отсылки к EnvironmentService
        /// </summary>
        Environment,
        /// <summary>
        /// Получение каталога построек
        /// </summary>
        [Obsolete("Устарело! Будет удалено. Для получения каталога построек необходимо использовать код операции ReferencesOpTypes.GetTbCatalog")]
        GetMinesTable,
        /// <summary>
        /// Операции, относящиеся к процессам развития у игрока
        /// </summary>
        BuildProcess,
        /// <summary>
        /// Операции, работы с последовательностями
        /// </summary>
        Sequences,
        Champions,
        /// <summary>
        /// Обработчик рейда
        /// </summary>
        Raid,
        /// <summary>
        /// Obsolete members keep their slot; removing one would shift the codes of everything
        /// below.
        /// </summary>
        BoostProcess,
        /// <summary>
        /// Справочники
        /// </summary>
        References,
        /// <summary>
        /// Операции смарагдами
        /// </summary>
        Gems,
        Shield,
        /// <summary>
        /// Доска лидеров
        /// </summary>
        LeaderBoards,
        /// <summary>
        /// Операции с евентами
        /// </summary>
        Events,
        /// <summary>
        /// Обработка игровой валюты
        /// </summary>
        Inapp,
        /// <summary>
        /// Запрашивает список ключей шифрования
        /// </summary>
        GetEncryptionConfig,
        /// <summary>
        /// Debug is pinned to 0xFF, the top byte value, so appended codes stay below it.
        /// </summary>
        Debug = 0xFF
    }
}
