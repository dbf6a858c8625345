/*
 * Plays a one-shot stun hit burst. Initialize instantiates the prefab under Parent, or under the
 * controller's transform if Parent is missing, hides it, and stores and then zeroes each child
 * particle system's emission rate. Enable restores those rates, shows the object and starts a
 * coroutine. On its first step the coroutine switches to Fading, so emission runs for about one
 * frame, and it then waits out the longest start lifetime before hiding the object. No outside
 * call ends the effect; the coroutine finishes it on its own.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

namespace SollaRix.Client.Character.Effects
{
    [Serializable]
    public sealed class StunHitEffectSettings
    {
        public Transform Parent;
        public GameObject StunHitPrefab;

        private GameObject _stunHitObj;

        private enum Status
        {
            Enabled,
            Fading,
            Disabled
        }

        private Status _status;
        private float[] _emissionsStunHit;
        private ParticleSystem[] _systemsStunHit;

        public void Initialize(UnitController controller)
        {
            if (Parent == null)
            {
                Debug.LogError("Parent reference missing", controller);
                // Falls back to the unit's own transform so the effect still has a place to
                // attach.
                Parent = controller.transform;
            }

            if (StunHitPrefab == null)
            {
                Debug.LogError("Stun hit prefab reference missing", controller);
                return;
            }

            _stunHitObj = (GameObject)Object.Instantiate(StunHitPrefab);
            _stunHitObj.transform.parent = Parent;
            _stunHitObj.transform.localPosition = Vector3.zero;
            _stunHitObj.transform.localRotation = Quaternion.identity;
            _stunHitObj.transform.localScale = Vector3.one;
            _stunHitObj.SetActive(false);

            _status = Status.Disabled;

            List<float> emissionsDebuffDamagTemp = new List<float>();
            _systemsStunHit = _stunHitObj.GetComponentsInChildren<ParticleSystem>(true);
            foreach (var effect in _systemsStunHit)
            {
                emissionsDebuffDamagTemp.Add(effect.emissionRate);
                effect.emissionRate = 0;
            }
            _emissionsStunHit = emissionsDebuffDamagTemp.ToArray();

            if (_stunHitObj == null)
            {
                Debug.Log("instantiation failed");
            }
        }

        internal void Enable(UnitController controller)
        {
            _status = Status.Enabled;

            // Still null if Initialize returned early because the prefab was missing.
            if (_systemsStunHit != null)
            {
                for (int i = 0; i < _systemsStunHit.Length; i++)
                {
                    // В редакторе могут возникать ошибки при изменении структуры префаба
                    if (_systemsStunHit[i] != null)
                    {
                        _systemsStunHit[i].emissionRate = _emissionsStunHit[i];
                    }
                }
            }

            _stunHitObj.SetActive(true);

            controller.StartCoroutine(StunEffect());
        }

        /// <summary>
        /// Private: only the coroutine moves the status to Fading.
        /// </summary>
        private void Disable()
        {
            _status = Status.Fading;
        }

        private IEnumerator StunEffect()
        {
            float maxLifetime = 0;
            while (_status != Status.Disabled)
            {
                switch (_status)
                {
                    // The coroutine's first step runs inside Enable and switches at once to
                    // Fading. The next frame zeroes emission, so the restored rates emit for about
                    // one frame.
                    case Status.Enabled:
                        Disable();
                        break;
                    case Status.Fading:
                        // Counts down the longest start lifetime; with 1 second, the object is
                        // hidden about 1 second after emission stops.
                        if (maxLifetime > 0)
                        {
                            maxLifetime -= Time.deltaTime;
                            if (maxLifetime <= 0)
                            {
                                _stunHitObj.SetActive(false); 
                                _status = Status.Disabled;
                            }
                        }
                        else
                        {
                            // If every startLifetime is 0, this branch repeats each frame and the
                            // status stays Fading.
                            foreach (
                                var system in _systemsStunHit)
                            {
                                maxLifetime = maxLifetime > system.startLifetime ? maxLifetime : system.startLifetime;
                                system.emissionRate = 0;
                            }
                        }

                        break;
                }
                yield return null;
            }
        }
    }
}
