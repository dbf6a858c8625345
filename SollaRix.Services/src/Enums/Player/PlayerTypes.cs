/*
 * Player kinds numbered from 1: Human is 1 and Pc is 2.
 */
namespace SollaRix.Services.Enums.Player
{
    public enum PlayerTypes
    {
        Human = 1,
        Pc
    }
}
