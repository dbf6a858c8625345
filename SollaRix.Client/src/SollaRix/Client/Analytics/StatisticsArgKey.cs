/*
 * String keys for analytics event arguments, grouped as level, energy, purchase item and champion
 * keys.
 */
namespace SollaRix.Client.Analytics
{
    public static class StatisticsArgKey
    {
        public const string PlayerLevel = "Player_Level";
        /// <summary>
        /// The stored text differs from the member name, so senders must use the constant.
        /// </summary>
        public const string TownHallLevel = "TH_Level";

        public const string EnergySpend = "EnergySpend";
        public const string NoEnergy = "NoEnergy";

        public const string Item = "Item";
        public const string Cost = "Cost";
        public const string Amount = "Amount";

        public const string ChampionId = "Champion_Id";
    }
}
