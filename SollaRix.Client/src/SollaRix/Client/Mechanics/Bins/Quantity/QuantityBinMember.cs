/*
 * Mutable per-type entry of QuantityBin; FreeCount starts at TotalCount there and moves with Pull
 * and Push.
 */
using System;

namespace SollaRix.Client.Mechanics.Bins.Quantity
{
    internal sealed class QuantityBinMember
    {
        #region Fields
        public Int32 CatalogId;
        public String Type;
        public Int32 TotalCount;
        public Int32 FreeCount;
        public Int32 MaxUpgradeLevel;
        public Int32 NextTownHallLevel;
        #endregion
    }
}
