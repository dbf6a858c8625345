/*
 * Network channel numbers as uint, from Main (0) to NoEncrypt (4).
 */
namespace SollaRix.Services.Enums.Network
{
    public enum Channels : uint
    {
        Main = 0,
        Identity,
        Chat,
        World,
        NoEncrypt
    }
}
