/*
 * Converts a remaining time span into a gem price from a table of price levels. The levels are
 * sorted in place by time. Whole multiples of the longest level are charged at that level's price,
 * and the remainder is priced by linear interpolation between the two levels that bracket it.
 * GetLowerIndex and GetUpperIndex find those brackets, and both assume ascending order, which
 * ConvertToGems sets up by sorting first.
 */
using System;

namespace SollaRix.Services.Gems
{
    public static class GemsMath
    {
        /// <summary>
        /// Reorders the caller's array in place by ascending TimeSpan, so the caller sees the new
        /// order.
        /// </summary>
        public static void Sort(this GemsPriceLevel[] prices)
        {
            Array.Sort(prices, PriceLevelComparison);
        }

        /// <summary>
        /// Levels must be non-empty, since levels[0] is read. Example with 60 min at 10 gems and
        /// 120 min at 16: 90 minutes gives coef 60/6 = 10 minutes per gem and a price of 10 + 30/10
        /// = 13. 150 minutes charges one full 120 (16) and leaves 30, which is below the first
        /// level and adds 10, for 26.
        /// </summary>
        public static Int32 ConvertToGems(this TimeSpan timeSpan, GemsPriceLevel[] levels)
        {
            GemsMath.Sort(levels);
            
            var idxLastSuitableLevel = GetLowerIndex(levels, timeSpan);
            // Times shorter than the first level, zero included, cost the first level's full
            // price.
            if (idxLastSuitableLevel < 0)
            {
                return (Int32)levels[0].Price;
            }

            // умножим на коэффициент
            var leftoverMinutes   = timeSpan.TotalMinutes;
            var maxMarginMinutes  = Last(levels).TimeSpan.TotalMinutes;
            // Whole longest-level spans, truncated: 250 minutes against a 120-minute last level
            // gives 2, leaving 10 minutes.
            var multiply          = (Int32)(leftoverMinutes / maxMarginMinutes);
            if (multiply > 0)
            {
                timeSpan -= TimeSpan.FromMinutes(maxMarginMinutes * multiply);
            }

            // достигаем последнего?
            idxLastSuitableLevel = GetLowerIndex(levels, timeSpan);
            // A remainder below the first level costs that level's price, and nothing when it is zero.
            if (idxLastSuitableLevel < 0)
            {
                return (Int32)(multiply * Last(levels).Price + (timeSpan > TimeSpan.Zero ? levels[0].Price : 0));
            }
            // The upper bracket is the first level strictly longer than the remainder, so a
            // remainder equal to a level uses that level as the lower bound.
            var idxNextFirstSuited = GetUpperIndex(levels, timeSpan);
            if (idxNextFirstSuited < 0)
            {
                throw new NotImplementedException();
            }

            var lowerBoundLevel = levels[idxLastSuitableLevel];
            var upperBoundLevel = levels[idxNextFirstSuited];

            var lowerBoundSec = lowerBoundLevel.TimeSpan.TotalMinutes;
            var upperBoundSec = upperBoundLevel.TimeSpan.TotalMinutes;

            // Minutes per gem across the bracket; dividing the minutes past the lower bound by it
            // adds a proportional share of the price gap.
            var coef = (upperBoundSec - lowerBoundSec) / (upperBoundLevel.Price - lowerBoundLevel.Price);

            // The Int32 cast truncates, so a partial gem is dropped.
            return (Int32)(multiply * Last(levels).Price +
                lowerBoundLevel.Price +
                (timeSpan.TotalMinutes - lowerBoundSec)/coef );
        }

        private static Int32 PriceLevelComparison(GemsPriceLevel l1, GemsPriceLevel l2)
        {
            return l1.TimeSpan.CompareTo(l2.TimeSpan);
        }

        /// <summary>
        /// Scans from the end and returns the highest index whose time is at or below timeSpan, or
        /// -1 when timeSpan is shorter than every level.
        /// </summary>
        private static Int32 GetLowerIndex(this GemsPriceLevel[] levels, TimeSpan timeSpan)
        {
            for (var i = levels.Length - 1; i >= 0; i--)
            {
                var item = levels[i];
                if (timeSpan >= item.TimeSpan) return i;
            }

            return -1;
        }

        /// <summary>
        /// Returns the first index whose time is strictly greater than timeSpan, or -1 if none is.
        /// </summary>
        private static Int32 GetUpperIndex(this GemsPriceLevel[] levels, TimeSpan timeSpan)
        {
            for (var i = 0; i < levels.Length; i++)
            {
                var item = levels[i];
                if (timeSpan < item.TimeSpan) return i;
            }

            return -1;
        }

        private static GemsPriceLevel Last(this GemsPriceLevel[] levels)
        {
            return levels[levels.Length - 1];
        }
    }
}
