/*
 * Serializable data holder for a material, a desaturation amount and a tint color.
 */
using UnityEngine;

namespace SollaRix.Client.Character.Effects
{
    [System.Serializable]
    public sealed class FreezeEffectSettings
    {
        /// <summary>
        /// Still serialized, but hidden from the Unity Inspector.
        /// </summary>
        [HideInInspector]
        public Material Material;

        public float Desaturate;
        public Color Color = Color.blue;
    }
}
