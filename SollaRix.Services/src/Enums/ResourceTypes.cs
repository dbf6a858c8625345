/*
 * Resource kinds numbered from 1 upward, so zero matches no member.
 */
namespace SollaRix.Services.Enums
{
    public enum ResourceTypes
    {
        Gold = 1,
        Mana,
        Gems,
        Unknown,
        GoldCapacity,
        ManaCapacity
    }
}
