/*
 * Byte result codes for development operations; Success is 1, so 0 names no member.
 */
namespace SollaRix.Services.Enums.TowerBuildings
{
    public enum TbDevelopResultTypes : byte
    {
        Success = 1,
        NotEnoughResources,
        IdError,
        NotEnoughHatBuilder,
        ThereAreNoAvailableStructuresInSequences,
        Canceled
    }
}
