/*
 * Serializable settings: a desaturate amount and a colour, plus a material kept out of the
 * inspector.
 */
using System;
using UnityEngine;

namespace SollaRix.Client.Character.Effects
{
    [Serializable]
    public sealed class StupefyGasEffectSettings
    {
        [HideInInspector]
        public Material Material;

        public float Desaturate;
        public Color Color = Color.green;
    }
}
