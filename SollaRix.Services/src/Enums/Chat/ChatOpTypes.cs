/*
 * Byte codes for chat operations, numbered implicitly from zero in declared order.
 */
namespace SollaRix.Services.Enums.Chat
{
    public enum ChatOpTypes : byte
    {
        SendMessage, NewMessage, GetAllChat
    }
}
