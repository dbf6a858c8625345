using System;

namespace SollaRix.Client.Extensions
{
    /// <summary>
    /// Класс расширяющих функций для структуры представления времени <see cref="TimeSpan"/>.
    /// </summary>
    public static class TimeSpanExtensions
    {
        /// <summary>
        /// Расширеяющий метод для форматирования строки.
        /// </summary>
        /// <param name="timeSpan"><see cref="TimeSpan"/>.</param>
        /// <returns>Возвращает строку в представлении <see cref="TimeSpan"/> с добавлением строк ч и м.</returns>
        public static string ToUIString(this TimeSpan timeSpan)
        {
            // Only the two largest units are shown, for example 1 day 5 hours 30 minutes gives "1d
            // 05h". Negative spans fall through to seconds.
            if (timeSpan.Days > 0)
            {
                return string.Format("{0}d {1:00}h", timeSpan.Days, timeSpan.Hours);
            }

            if (timeSpan.Hours > 0)
            {
                return string.Format("{0}h {1:00}m", timeSpan.Hours, timeSpan.Minutes);
            }

            if (timeSpan.Minutes > 0)
            {
                return string.Format("{0}m {1:00}s", timeSpan.Minutes, timeSpan.Seconds);
            }

            // Below one minute, seconds are padded, so 7 seconds shows "07s" and zero shows "00s".
            return string.Format("{0:00}s", timeSpan.Seconds);
        }

        /// <summary>
        /// Расширеяющий метод для форматирования строки.
        /// </summary>
        /// <param name="timeSpan"><see cref="TimeSpan"/>.</param>
        /// <returns>Возвращает строку в представлении <see cref="TimeSpan"/> с добавлением строк ч и м и отсечением нулевого времени.</returns>
        public static string ToUIStringTrunkZero(this TimeSpan timeSpan)
        {
            if (timeSpan.Days > 0)
            {
                return string.Format("{0}d {1:00}h", timeSpan.Days, timeSpan.Hours);
            }

            if (timeSpan.Hours > 0)
            {
                return string.Format("{0}h {1:00}m", timeSpan.Hours, timeSpan.Minutes);
            }

            if (timeSpan.Minutes > 0)
            {
                return string.Format("{0}m {1:00}s", timeSpan.Minutes, timeSpan.Seconds);
            }

            // Differs from ToUIString only here: less than one second gives an empty string
            // instead of "00s".
            if (timeSpan.Seconds >= 1)
            {
                return string.Format("{0:00}s", timeSpan.Seconds);
            }

            return string.Empty;
        }
    }
}
