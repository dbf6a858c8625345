/*
 * Pins the rating, resource-storage and gem-price algorithms to fixed worked numbers. The rating
 * checks share one set of factors. The storage checks build lists of storage states and read the
 * quantities back in their original order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SollaRix.Services.Algorithms.Rating;
using SollaRix.Services.Algorithms.Resources;
using SollaRix.Services.Gems;
using Xunit;

namespace SollaRix.Tests.Services
{
    public class AlgorithmTests
    {
        /// <summary>
        /// Every expected rating below holds only for these factor values.
        /// </summary>
        static readonly RatingFactors Factors = new RatingFactors { K1 = 30, K2 = 30, M1 = 400 };

        [Fact]
        public void Rating_won_grows_with_stars_and_lost_is_negative()
        {
            // With equal ratings, three stars earn 15 and one star earns 5, so the reward scales
            // with the stars.
            Assert.Equal(15, RatingMath.AttackingPlayerAchievedRating(1000, 1000, 3, Factors));
            Assert.Equal(5, RatingMath.AttackingPlayerAchievedRating(1000, 1000, 1, Factors));
            // Beating a defender rated 400 higher earns more than the 15 of an even match.
            Assert.True(RatingMath.AttackingPlayerAchievedRating(1000, 1400, 3, Factors) > 15);
            // Losing an even match costs the same 15 that three stars would win.
            Assert.Equal(-15, RatingMath.AttackingPlayerLostRating(1000, 1000, Factors));
        }

        /// <summary>
        /// Storages are created in argument order, and the assertions read them back in that same
        /// order.
        /// </summary>
        static List<ResourceStorageState> Storages(params (int capacity, int quantity)[] s)
        {
            var list = new List<ResourceStorageState>();
            foreach (var (capacity, quantity) in s) list.Add(new ResourceStorageState { Capacity = capacity, Quantity = quantity });
            return list;
        }

        [Fact]
        public void Dispense_spreads_evenly_and_fills_small_storages_first()
        {
            var storages = Storages((100, 0), (10, 0), (100, 0));
            // 90 across capacities 100, 10 and 100: the small storage fills to 10, and the
            // remaining 80 splits 40 and 40.
            storages.DispenseResources(90);
            Assert.Equal(new[] { 40, 10, 40 }, storages.ConvertAll(s => s.Quantity).ToArray());

            // With saveCurrentState the 5 are added on top of what is held, so the total goes from
            // 90 to 95.
            storages.DispenseResources(5, saveCurrentState: true);
            Assert.Equal(95, storages.ConvertAll(s => s.Quantity).Sum());
        }

        [Fact]
        public void Discard_takes_shares_and_returns_what_is_missing()
        {
            var storages = Storages((100, 50), (100, 2), (100, 0), (100, 30));
            // 30 from 50, 2, 0 and 30 takes 18, 2, 0 and 10: the empty storage gives nothing, and
            // the nearly empty one gives all it has.
            Assert.Equal(0, storages.DiscardResources(30));
            Assert.Equal(new[] { 32, 0, 0, 20 }, storages.ConvertAll(s => s.Quantity).ToArray());
            // Only 52 remain, so discarding 60 reports 8 as missing.
            Assert.Equal(8, storages.DiscardResources(60));
        }

        static GemsPriceLevel Minutes(int minutes, double price) => new GemsPriceLevel { TimeSpan = TimeSpan.FromMinutes(minutes), Price = price };

        [Fact]
        public void Gems_for_time_interpolate_and_charge_whole_multiples_of_the_last_level()
        {
            // The levels are unsorted on purpose. 150 minutes is one whole 120-minute level (15)
            // plus 30 minutes priced between 0 and 60 minutes (5), which gives 20.
            var levels = new[] { Minutes(60, 10), Minutes(0, 0), Minutes(120, 15) };
            Assert.Equal(20, TimeSpan.FromMinutes(150).ConvertToGems(levels));
            var steep = new[] { Minutes(1, 1), Minutes(60, 20) };
            // Twenty seconds lies below the first level and still costs 1.
            Assert.Equal(1, TimeSpan.FromSeconds(20).ConvertToGems(steep));
            // 59 minutes lies between the two levels and costs 19, less than the 60-minute price.
            Assert.Equal(19, TimeSpan.FromMinutes(59).ConvertToGems(steep));
            Assert.Equal(20, TimeSpan.FromMinutes(60).ConvertToGems(steep));
            // 120 minutes is two whole multiples of the 60-minute level (2 × 20); 61 minutes is
            // one multiple plus 1 for the extra minute.
            Assert.Equal(40, TimeSpan.FromMinutes(120).ConvertToGems(steep));
            Assert.Equal(21, TimeSpan.FromMinutes(61).ConvertToGems(steep));
        }

        [Fact]
        public void Gems_for_missing_resources_after_whole_multiples()
        {
            var levels = new[] { new GemsResourcesPriceLevel { Resources = 100, Price = 10 }, new GemsResourcesPriceLevel { Resources = 1000, Price = 50 } };
            // Below 100 resources the first level's price of 10 applies. 999 reaches 50, and 1500
            // is 1000 (50) plus 500 priced between the levels (28).
            Assert.Equal(10L, 50L.ConvertResourcesToGems(levels));
            Assert.Equal(50L, 999L.ConvertResourcesToGems(levels));
            Assert.Equal(50L, 1000L.ConvertResourcesToGems(levels));
            Assert.Equal(78L, 1500L.ConvertResourcesToGems(levels));
            Assert.Equal(100L, 2000L.ConvertResourcesToGems(levels));
            // An empty price table is refused with ArgumentOutOfRangeException.
            Assert.Throws<ArgumentOutOfRangeException>(() => 5L.ConvertResourcesToGems(new GemsResourcesPriceLevel[0]));
        }
    }
}
