/*
 * Toggles the disc thrower launcher between showing a loaded dummy disc and its recharged state,
 * driving the animator and reporting completion through Recharged.
 */
using System;
using UnityEngine;

namespace SollaRix.Client.Mechanics.TrapControllers.Discthrower
{
    class DiscthrowerLauncherController : MonoBehaviour
    {
        private const string ArmTrapTriggerName = "ArmTrapTrigger";

        [SerializeField]
        GameObject MissileDummy;

        [SerializeField]
        Animator LauncherAnimator;

        [SerializeField]
        BoxCollider Collider;

        public Action Recharged = () => { Debug.Log("Recharged"); };

        public void RechargeLauncher()
        {
            MissileDummy.SetActive(true);
            Collider.enabled = true;
            LauncherAnimator.SetTrigger(ArmTrapTriggerName);
        }

        /// <summary>
        /// Undoes what RechargeLauncher turned on, then raises Recharged, whose default handler
        /// only logs.
        /// </summary>
        void LauncherRecharged()
        {
            MissileDummy.SetActive(false);
            Collider.enabled = false;
            Recharged();
        }
    }
}
