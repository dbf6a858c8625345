using UnityEngine;
using SollaRix.Services;

namespace SollaRix.Client
{
    /// <summary>
    /// Extension forms of the <see cref="GameMath"/> conversions.
    /// </summary>
    public static class GameMathExtensions
    {
        /// <summary>
        /// World position of a grid cell, as <see cref="GameMath.RealPosition(IntVector2)"/>.
        /// </summary>
        public static Vector3 RealPosition(this IntVector2 position)
        {
            return GameMath.RealPosition(position);
        }
    }
}
