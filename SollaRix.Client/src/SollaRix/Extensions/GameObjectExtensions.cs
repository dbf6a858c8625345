using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace SollaRix.Extensions
{
    /// <summary>
    /// Extension methods for <see cref="GameObject"/>.
    /// </summary>
    public static class GameObjectExtensions
    {
        /// <summary>
        /// Puts the object and all its children, active or not, on the given layer.
        /// </summary>
        /// <param name="gameObject">Root object.</param>
        /// <param name="layer">Layer index.</param>
        public static void SetLayer(this GameObject gameObject, int layer)
        {
            gameObject.layer = layer;

            foreach (Transform child in gameObject.transform)
            {
                child.gameObject.SetLayer(layer);
            }
        }

        /// <summary>
        /// The object's components that are of type T, which may be an interface.
        /// </summary>
        public static IEnumerable<T> GetObjectComponents<T>(this GameObject gameObject)
        {
            return gameObject.GetComponents<Component>().OfType<T>();
        }
    }
}
