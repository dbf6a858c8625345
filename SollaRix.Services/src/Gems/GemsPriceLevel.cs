/*
 * Price tiers pairing a duration or a resource amount with a price.
 */
using System;

namespace SollaRix.Services.Gems
{
    public struct GemsPriceLevel
    {
        public TimeSpan TimeSpan;
        public double Price;
    }

    public struct GemsResourcesPriceLevel
    {
        public long Resources;
        public long Price;
    }
}
