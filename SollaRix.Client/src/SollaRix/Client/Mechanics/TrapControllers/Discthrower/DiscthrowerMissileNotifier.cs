/*
 * Relays a launch signal through Launched; the missile controller replaces the logging default
 * with its own handler in Awake.
 */
using System;
using UnityEngine;

namespace SollaRix.Client.Mechanics.TrapControllers.Discthrower
{
    public class DiscthrowerMissileNotifier : MonoBehaviour
    {
        #region PublicFields
        public Action Launched = () => { Debug.Log("Rocket is moving"); };
        #endregion
        #region PrivateMethods
        private void RocketLaunched()
        {
            Launched();
        }
        #endregion
    }
}
