/*
 * Holds one boost's timing and decides whether it has run out by comparing elapsed time with a
 * limit chosen by the building's catalog type.
 */
using System;
using SollaRix.Client.Network.Scenarios;
using SollaRix.Services.Enums.TowerBuildings;

namespace SollaRix.Client.Mechanics.Buildings.Boost
{
    public sealed class BoostEffectAvatar
    {
        #region Public variables

        public Int32 ClientId;
        public Int32 CatalogId;
        public TimeSpan TimeRemains;
        public TimeSpan TimeElapsed;

        public BoostEffectAvatar()
        {
        }

        public Boolean Elapsed
        {
            get
            {
                var container = ReferenceDataScenario.Instance.GetCatalogItem(this.CatalogId);
                // Taverns use the tavern time limit; every other type uses the mine time
                // limit.
                var boostTime = container.TowerBuildingType == TbTypes.Tavern ? GameConst.TavernBoostTime : GameConst.MineBoostTime;
                // Strictly greater, so elapsed time equal to the limit does not count as elapsed;
                // the catalog item is fetched on every access.
                return TimeElapsed > boostTime;
            }
        }
        #endregion
    }
}
