namespace SollaRix.Services.Enums.Shield
{
    /// <summary>
    /// Purchase takes zero, so an unset byte reads as a purchase request.
    /// </summary>
    public enum ShieldOpTypes: byte
    {
        Purchase,
        /// <summary>
        /// Спрашивает о завершении щита
        /// </summary>
        IsEnded,
        /// <summary>
        /// Отменяет щит
        /// </summary>
        Cancel,
        /// <summary>
        /// Щит атакующему
        /// </summary>
        ToShieldPlayer
    }
}
