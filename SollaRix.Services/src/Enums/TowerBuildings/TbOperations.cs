/*
 * Operation kinds numbered from 1: Construction 1, Upgrade 2, Nop 3, Undefined 4.
 */
namespace SollaRix.Services.Enums.TowerBuildings
{
  public enum TbOperations
  {
    Construction = 1,
    Upgrade,
    Nop,
    Undefined,
  }
}
