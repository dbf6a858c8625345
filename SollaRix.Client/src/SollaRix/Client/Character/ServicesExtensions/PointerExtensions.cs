/*
 * Converts integer grid coordinates to world vectors on the ground plane, with Y always 0.
 */
using UnityEngine;

namespace SollaRix.Client.Character.ServicesExtensions
{
    public static class PointerExtensions
    {
        public static Vector3 ToVector3(this SollaRix.Services.IntVector2 intVector)
        {
            return new Vector3(intVector.X, 0, intVector.Z);
        }

        /// <summary>
        /// Scales each axis separately, so (2,3) by (4,5) gives (8,0,15).
        /// </summary>
        public static Vector3 ToVector3Mult(this SollaRix.Services.IntVector2 intVector, SollaRix.Services.IntVector2 mult)
        {
            return new Vector3(intVector.X*mult.X, 0, intVector.Z*mult.Z);
        }
    }
}
