using System;

namespace SollaRix.Services.Algorithms.Rating
{
    public static class RatingMath
    {
        /// <summary>
        /// Рассчитывает изменение рейтинга для атакующего в случае сражения с вражеской базой.
        /// В случае поражения всегда 0.
        /// В случае успешного нападения атакующий получает очки рейтинга.
        /// </summary>
        /// <param name="attackingPlayerRating">Рейтинг атакующего игрока.</param>
        /// <param name="defendingPlayerRating">Рейтинг защищающегося игрока.</param>
        /// <param name="starsAmount">Кол-во звезд.</param>
        /// <param name="factors">Множество коэффициентов (K можно рассчитать с помощью калькулятора).</param>
        /// <returns>Реальный выигрыш в очках.</returns>
        public static int AttackingPlayerAchievedRating(int attackingPlayerRating, int defendingPlayerRating, int starsAmount, RatingFactors factors)
        {
            // The expected-score term lies in (0, 1) and equals 0.5 at equal ratings; with K2 = 30
            // and equal ratings, three stars give round(30 * 0.5 / 3 * 3) = 15 and one star gives
            // 5.
            var growth = Math.Round(factors.K2 * (1d - 1d / (1d + Math.Pow(10d, (double)(defendingPlayerRating - attackingPlayerRating) / factors.M1))) / 3d * starsAmount);
            
            // The cast follows Math.Round, which uses banker's rounding, so a value of 2.5 becomes
            // 2.
            return (int)growth;
        }

        /// <summary>
        /// Рассчитывает изменение рейтинга для атакующего в случае сражения с вражеской базой.
        /// Всегда отрицательно.
        /// В случае успешной защиты атакующий теряет очки рейтинга (в реальности - выигрыш защищающегося).
        /// </summary>
        /// <param name="attackingPlayerRating">Рейтинг атакующего игрока.</param>
        /// <param name="defendingPlayerRating">Рейтинг защищающегося игрока.</param>
        /// <param name="factors">Множество коэффициентов (K можно рассчитать с помощью калькулятора).</param>
        /// <returns>Реальный проигрыш в очках.</returns>
        public static int AttackingPlayerLostRating(int attackingPlayerRating, int defendingPlayerRating, RatingFactors factors)
        {
            // The term is always negative, so the result is at most zero; with K1 = 30 and equal
            // ratings it is round(-15) = -15.
            var growth = Math.Round(factors.K1 * (-1d / (1d + Math.Pow(10d, (double)(defendingPlayerRating - attackingPlayerRating) / factors.M1))));
            
            return (int)growth;
        }
    }
}
