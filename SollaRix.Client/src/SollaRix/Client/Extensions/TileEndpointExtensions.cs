using System.Collections.Generic;
using SollaRix.Client.CityBuilder;

namespace SollaRix.Client.Extensions
{
    /// <summary>
    /// Класс расширяющих функций для структуры точек привязки <see cref="TileEndpoint"/>.
    /// </summary>
    public static class TileEndpointExtensions
    {
        /// <summary>
        /// A linear scan using TileEndpoint's == operator. Null endpoints throw.
        /// </summary>
        public static bool SafeContains(this IEnumerable<TileEndpoint> endpoints, TileEndpoint endpoint)
        {
            foreach (var tileEndpoint in endpoints)
            {
                if (tileEndpoint == endpoint)
                    return true;
            }

            return false;
        }
    }
}
