/*
 * No-op visual effect for the electroshocker trap: none of its methods do anything.
 */
using System;
using Assets.Scripts.Client;
using Assets.Scripts.Client.Mechanics.TrapControllers;
using UnityEngine;

namespace SollaRix.Client.Mechanics.TrapControllers.Electroshockers
{
    [Serializable]
    public class ElectroshockerTrapEffectSettings : ITrapVisualEffect
    {
        /// <summary>
        /// Always reports true, because this effect tracks no playback state.
        /// </summary>
        public bool IsEnabled
        {
            get { return true; }
        }

        public void Initialize( TrapControllerBase controller )
        { }

        public void Enable( TrapControllerBase controller )
        {
          
        }

        public void Disable( TrapControllerBase controller )
        { }

        public void Destroy()
        {
          
        }
    }
}
