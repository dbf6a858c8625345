using System;

namespace SollaRix.Services.Enums.OpponentsElection
{
    /// <summary>
    /// Numbering starts at one, so zero never names a valid request type.
    /// </summary>
    public enum OpElectTypes: byte
    {
        /// <summary>
        /// Получение противника в диапазоне уровней свой платформы +-5%
        /// </summary>
        GetRandomOppFromRange = 1,
        /// <summary>
        /// Получает случайного ИИ из выбранных для текущего игрока(вызов SetOpponents)
        /// </summary>
        [Obsolete("Устарело")]GetRandomOpp,
        /// <summary>
        /// Вызов: PlayerId
        /// Возвращает PlayerId нового противника до GetRandomOppFromRange
        /// </summary>
        UnlockOpponent
    }
}
