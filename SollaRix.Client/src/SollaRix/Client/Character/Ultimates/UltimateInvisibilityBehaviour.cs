/*
 * Each frame, raises UpdateAction with an argument of 0; the event starts with a no-op handler.
 */
using UnityEngine;
using System;
using SollaRix.Client.Extensions;

namespace SollaRix.Client.Character.Ultimates
{
    public class UltimateInvisibilityBehaviour : MonoBehaviour
    {
        public event Action<float> UpdateAction = (a) => { };

        private void Update()
        {
            UpdateAction.SafeInvoke(0);
        }
    }
}
