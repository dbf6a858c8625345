namespace SollaRix.Services.Enums.Raid
{
    /// <summary>
    /// Byte codes follow declaration order; append new commands only.
    /// </summary>
    public enum RaidOpTypes : byte
    {
        /// <summary>
        /// Команда старта рейда
        /// </summary>
        Start,
        /// <summary>
        /// Команда отправки результатов для рейдов
        /// </summary>
        Complete,
        GetReplayData,
        EnergySpent,
        InstantEnergyRestore
    }
}
