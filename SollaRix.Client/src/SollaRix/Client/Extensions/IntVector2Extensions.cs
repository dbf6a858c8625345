using UnityEngine;
using SollaRix.Services;

namespace SollaRix.Client.Extensions
{
    /// <summary>
    /// Расширяющий класс для контейнеров целочисленных векторов.
    /// </summary>
    public static class IntVector2Extensions
    {
        /// <summary>
        /// Расширяющий метод для нахождения магнитуды вектора. 
        /// </summary>
        /// <param name="v">Вектор.</param>
        public static int IntMagnitude(this IntVector2 v)
        {
            // Rounds the real length to the nearest integer, so (1,1) gives 1 because sqrt 2 is
            // about 1.41.
            return Mathf.RoundToInt(Mathf.Sqrt(v.SqrMagnitude()));
        }
    }
}
