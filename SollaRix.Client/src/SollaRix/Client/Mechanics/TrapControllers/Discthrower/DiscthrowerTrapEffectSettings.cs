/*
 * Placeholder visual effect for the disc thrower: every method is empty, and IsEnabled is never
 * set, so it stays false.
 */
using System;
using Assets.Scripts.Client.Mechanics.TrapControllers;
using UnityEngine;

namespace SollaRix.Client.Mechanics.TrapControllers.Discthrower
{
    [Serializable]
    public sealed class DiscthrowerTrapEffectSettings : ITrapVisualEffect
    {
        public bool IsEnabled { get; private set; }

        public void Initialize(TrapControllerBase controller)
        {

        }

        public void Enable(TrapControllerBase controller)
        {

        }

        public void Disable(TrapControllerBase controller)
        {

        }

        public void Destroy()
        {
        }
    }
}
