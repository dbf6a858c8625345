/*
 * Byte-sized reconnect outcomes; Success is zero and therefore the default.
 */
namespace SollaRix.Services.Enums.Credentials
{
    public enum ReconnectResult : byte
    {
        Success,
        PlayerNotFoundInGame,
        PlayerNotFoundInDb,
        InvalidToken,
        UnknownError
    }
}
