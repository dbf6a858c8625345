namespace SollaRix.Services.Enums.Network
{
    /// <summary>
    /// Nop takes zero, so an unset result reads as Nop rather than Ok or Error.
    /// </summary>
    public enum OperationResult: byte 
    {
        Nop,
        /// <summary>
        /// Операция выполнена успешно
        /// </summary>
        Ok,
        /// <summary>
        /// Ошибка выполнения операции
        /// </summary>
        Error,
        /// <summary>
        /// Операция успешна, но есть нюансы
        /// </summary>
        Warning,
        Stop,
        Restart,
        ShouldSignIn,
        NoOpponent
    }
}
