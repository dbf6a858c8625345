/*
 * Prices a resource amount in gems from a table of resource price levels. The levels are sorted in
 * place by Resources, and whole multiples of the largest level are charged at its price. The
 * leftover is interpolated between the level just below it and the first level at or above it, in
 * integer arithmetic. The lower search is strict, so an amount equal to a level is priced from the
 * bracket ending at that level.
 */
using System;

namespace SollaRix.Services.Gems
{
    public static class GemsResourcesMath
    {
        /// <summary>
        /// Example with 100 resources at 2 gems and 1000 at 11: 550 uses coef 900/9 = 100 resources
        /// per gem, giving 2 + 450/100 = 6. 2500 charges two full 1000s (22), leaves 500 and adds 2
        /// + 400/100, for 28.
        /// </summary>
        public static Int64 ConvertResourcesToGems(this Int64 resources, GemsResourcesPriceLevel[] levels)
        {
            // An empty table is rejected before any indexing.
            if(levels.Length <= 0) throw new ArgumentOutOfRangeException("levels");

            // Sorts the caller's array in place; both searches below rely on ascending Resources.
            Sort(levels);

            var idxLastSuitableLevel = GetLowerIndex(levels, resources);
            // Amounts at or below the smallest level, zero and negatives included, cost that
            // level's price.
            if (idxLastSuitableLevel < 0)
            {
                return levels[0].Price;
            }

            // умножим на коэффициент
            var maxResources = Last(levels).Resources;
            // A zero-resource last level throws here instead of dividing by zero below.
            if(maxResources == 0)
            {
                throw new NotImplementedException("1");
            }

            // Integer division: 2500 against a largest level of 1000 gives 2, leaving 500.
            var multiply = resources / maxResources;
            if (multiply > 0)
            {
                resources -= (multiply * Last(levels).Resources);
            }

            // достигаем последнего?
            idxLastSuitableLevel = GetLowerIndex(levels, resources);
            // A remainder at or below the smallest level costs that level's price, and nothing when it is zero.
            if (idxLastSuitableLevel < 0)
            {
                return multiply * Last(levels).Price + (resources > 0 ? levels[0].Price : 0);
            }
            var idxNextFirstSuited = GetUpperIndex(levels, resources);
            if (idxNextFirstSuited < 0)
            {
                throw new NotImplementedException("2");
            }

            // lowerBoundLevel is the larger level, at or above the remainder, and upperBoundLevel
            // the smaller one below it, so both differences below are positive.
            var lowerBoundLevel = levels[idxNextFirstSuited];
            var upperBoundLevel = levels[idxLastSuitableLevel];

            // Equal prices or equal resources across the bracket would make the rate undefined, so
            // both cases throw before any division.
            if (lowerBoundLevel.Price == upperBoundLevel.Price)
            {
                throw new NotImplementedException("3");
            }

            if (lowerBoundLevel.Resources == upperBoundLevel.Resources)
            {
                throw new NotImplementedException("4");
            }

            // The coefficient is resources per gem, truncated to Int64. A value below 1 becomes 0,
            // and then the price is interpolated by multiplying instead.
            var coef = (Int64) ((Double) (lowerBoundLevel.Resources - upperBoundLevel.Resources)/
                                (lowerBoundLevel.Price - upperBoundLevel.Price));
            // With 10 resources at 5 gems and 20 at 25, the rate 10/20 = 0.5 truncates to 0, so 15
            // resources costs 5 + (15 - 10) * 20 / 10 = 15.
            if (coef == 0)
            {
                return multiply * Last(levels).Price +
                    upperBoundLevel.Price +
                    (resources - upperBoundLevel.Resources) * (lowerBoundLevel.Price - upperBoundLevel.Price) /
                    (lowerBoundLevel.Resources - upperBoundLevel.Resources);
            }

            // Integer division drops any partial gem.
            return multiply * Last(levels).Price +
                upperBoundLevel.Price +
                (resources - upperBoundLevel.Resources)/coef;
        }

        private static void Sort(this GemsResourcesPriceLevel[] prices)
        {
            Array.Sort(prices, ResourceComparison);
        }

        private static Int32 ResourceComparison(GemsResourcesPriceLevel l1, GemsResourcesPriceLevel l2)
        {
            return l1.Resources.CompareTo(l2.Resources);
        }

        /// <summary>
        /// Highest index whose Resources is strictly below value, or -1; an amount equal to the
        /// smallest level yields -1.
        /// </summary>
        private static Int32 GetLowerIndex(this GemsResourcesPriceLevel[] prices, Int64 value)
        {
            for (var i = prices.Length - 1; i >= 0; i--)
            {
                var item = prices[i];
                if (item.Resources < value) return i;
            }

            return -1;
        }

        /// <summary>
        /// First index whose Resources is at least value, or -1 when value exceeds every level.
        /// </summary>
        private static Int32 GetUpperIndex(this GemsResourcesPriceLevel[] prices, Int64 value)
        {
            for (var i = 0; i < prices.Length; i++)
            {
                var item = prices[i];
                if (item.Resources >= value) return i;
            }

            return -1;
        }

        private static GemsResourcesPriceLevel Last(this GemsResourcesPriceLevel[] levels)
        {
            return levels[levels.Length - 1];
        }
    }
}
