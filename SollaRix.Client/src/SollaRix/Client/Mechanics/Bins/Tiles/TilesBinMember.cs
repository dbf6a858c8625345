/*
 * One tile-building entry for TilesBin, which sets SubType and Used and adds Count to the subtype
 * total.
 */
using System;

namespace SollaRix.Client.Mechanics.Bins.Tiles
{
    public sealed class TilesBinMember
    {
        #region Fields
        public Int32 CatalogId;
        public int Count;
        public String Type;
        public String SubType;
        public Boolean Used;
        public Int32 SequenceIndex;
        public Int32 MaxUpgradeLevel;
        public Int32 NextTownHallLevel;
        #endregion
        
        #region Comparer methods
        /// <summary>
        /// Orders members by ascending SequenceIndex, usable with List.Sort.
        /// </summary>
        public static Int32 SequenceIndexComparison(TilesBinMember m1, TilesBinMember m2)
        {
            return m1.SequenceIndex.CompareTo(m2.SequenceIndex);
        }
        #endregion
    }
}
