using System;
using System.Globalization;

namespace SollaRix.Client.Extensions
{
    /// <summary>
    /// Класс расширяющих функций для чисел и строк.
    /// </summary>
    public static class NumberExtentions
    {
        /// <summary>
        /// Информация о типизированном формате.
        /// </summary>
        private static readonly NumberFormatInfo NumberFormat;

        /// <summary>
        /// Копия инвариантной культуры.
        /// </summary>
        private static readonly CultureInfo CultureInfo;

        /// <summary>
        /// Статический конструктор.
        /// </summary>
        static NumberExtentions()
        {
            // The invariant culture is read-only, so the code changes a clone of it instead.
            CultureInfo = (CultureInfo)CultureInfo.InvariantCulture.Clone();
            NumberFormat = CultureInfo.NumberFormat;
            // Example: 1234567 formats as "1 234 567".
            NumberFormat.NumberGroupSeparator = " ";
            // With zero decimals, "N" rounds floats, so 2.5 and 3.5 may both print as whole
            // numbers.
            NumberFormat.NumberDecimalDigits = 0;
        }

        /// <summary>
        /// Расширяющая функция для типа int.
        /// </summary>
        /// <param name="i">Преобразуемое значение.</param>
        /// <returns>Строковое значение нового формата.</returns>
        public static string ToUIString(this int i)
        {
            return i.ToString("N", NumberFormat);
        }

        /// <summary>
        /// Расширяющая функция для типа float.
        /// </summary>
        /// <param name="s">Значение типа float.</param>
        /// <returns>Строковое значение нового формата.</returns>
        public static string ToUIString(this float s)
        {
            return s.ToString("N", NumberFormat);
        }

        /// <summary>
        /// Расширяющая функция для типа float.
        /// </summary>
        /// <param name="s">Количество секунд.</param>
        /// <returns>Строка в представлении времени.</returns>
        public static string ToTimeStringFromSeconds(this float s)
        {
            // TimeSpan.FromSeconds throws on NaN or on values beyond the TimeSpan range.
            return TimeSpan.FromSeconds(s).ToUIString();
        }
    }
}
