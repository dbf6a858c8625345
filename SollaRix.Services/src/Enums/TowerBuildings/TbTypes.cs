/*
 * Building and object kinds numbered from 1 in declaration order, so GoldMine is 1.
 */
namespace SollaRix.Services.Enums.TowerBuildings
{
  public enum TbTypes
  {
    GoldMine = 1,
    ManaMine,
    StraightTile,
    GoldStorage,
    ManaStorage,
    Trap,
    Building,
    TownHall,
    Forge,
    Tavern,
    HutBuilder,
    Portal,
    LTurnTile,
    TTurnTile,
    Tile,
    Remains,
    CumulativeVault,
    Arena,
    Hospital,
    ChampionGrave,
    Castle,
    Module,
    Wall,
    Deco1,
    Deco2,
    Deco3,
    City,
    Fence,
    Bonus,
    Defensive,
    Aoe,
    Resource,
    Other,
    Prefab,
    TroopCamp,
    ChampionsHall,
    Laboratory,
    Alchemist,
    /// <summary>
    /// RuneHouse is 39; a member inserted earlier would shift every later number.
    /// </summary>
    RuneHouse
  }
}
