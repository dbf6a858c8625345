/*
 * Byte codes for login and profile operations, numbered from zero in order.
 */
namespace SollaRix.Services.Enums.Credentials
{
    public enum IdentityOpType : byte
    {
        Login,
        Logout,
        Profile,
        UpdateProfile,
        Reconnect,
        SetPushToken
    }
}
