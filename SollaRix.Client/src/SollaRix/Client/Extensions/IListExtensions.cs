using System.Collections.Generic;
using SollaRix.Services;

namespace SollaRix.Client.Extensions
{
    /// <summary>
    /// Класс расширяющих методов для списков.
    /// </summary>
    public static class IListExtensions
    {
        /// <summary>
        /// Расширяющий метод для проверки наличия элемента в списке.
        /// </summary>
        /// <param name="list">Список.</param>
        /// <param name="value">Искомый элемент.</param>
        public static bool SafeContains(this IList<int> list, int value)
        {
            // Built on SafeIndexOf, and treats any negative index as "not found".
            return list.SafeIndexOf(value) >= 0;
        }
    }
}
