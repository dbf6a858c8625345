/*
 * Byte-sized operation codes for champion requests, with explicit values. The two members marked
 * obsolete still hold their codes.
 */
using System;
namespace SollaRix.Services.Enums.Chars
{
    public enum CharOpTypes : byte
    {
        [Obsolete]
        GetChampionsCatalog = 1,
        GetChampions = 2,
        PreparationStart = 3,
        PreparationFinish = 4,
        GetChampionsForBuildings = 5,
        PreparationCancel = 6,
        ReleaseChampion = 7,
        ChampionRaidComplete = 8,
        [Obsolete]
        GetChampionTypes = 9, 
        UpgradeStart = 10,
        UpgradeFinish = 4,
        UpgradeCancel = 6,
        HarvestChampionGraves = 15,
        GetChampionGravesLocations = 16
    }
}
