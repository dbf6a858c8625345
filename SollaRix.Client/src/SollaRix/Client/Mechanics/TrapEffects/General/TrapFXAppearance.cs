/*
 * Shows a short-lived effect whenever the assigned throwing trap creates a missile. Awake
 * validates the fields and subscribes to MissileCreated; OnDestroy unsubscribes.
 */
using Assets.Scripts.Client.Mechanics.TrapControllers;
using UnityEngine;

namespace SollaRix.Client.Mechanics.TrapEffects.General
{
    public sealed class TrapFXAppearance : MonoBehaviour
    {
        public GameObject AppearanceEffectPrefab;

        public ThrowingTrapControllerBase ThrowingTrapController;

        public Transform AppearancePosition;

        /// <summary>
        /// Seconds each spawned effect lives; 0.5 unless it is set in the inspector.
        /// </summary>
        public float EffectLifetime = 0.5f;

        private void Awake()
        {
            if (AppearanceEffectPrefab == null)
            {
                Debug.LogError("Effect prefab not assigned");
                return;
            }

            if (ThrowingTrapController == null)
            {
                Debug.LogError("ThrowingTrapController not assigned");
                return;
            }

            ThrowingTrapController.MissileCreated += ThrowingTrapControllerOnMissileCreated;
        }

        private void ThrowingTrapControllerOnMissileCreated()
        {
            // Uses AppearancePosition's world position at spawn time and leaves the effect
            // unparented, so it stays put if the trap moves.
            GameObject effectObject = Instantiate(AppearanceEffectPrefab, AppearancePosition.position, Quaternion.identity) as GameObject;
            Destroy(effectObject, EffectLifetime);
        }

        private void OnDestroy()
        {
            ThrowingTrapController.MissileCreated -= ThrowingTrapControllerOnMissileCreated;
        }
    }
}
