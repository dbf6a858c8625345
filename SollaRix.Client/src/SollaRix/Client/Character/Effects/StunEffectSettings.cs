/*
 * Shows two copies of a stun prefab under Parent that spin in opposite directions around the
 * vertical axis, and fades them out by stopping particle emission and waiting for the longest
 * particle lifetime. Initialize creates both copies hidden, stores each child particle system's
 * emission rate and sets it to zero. Enable restores those rates, shows both copies and starts one
 * coroutine on the controller. Disable only sets the status to Fading; the coroutine then handles
 * the fade frame by frame. Initialize must run first, because Enable uses the arrays and objects
 * it fills.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

namespace SollaRix.Client.Character.Effects
{ 
    [Serializable]
    public sealed class StunEffectSettings
    {
        public float AngularSpeed = 0.01f;
        public Transform Parent;
        public GameObject Prefab;

        private GameObject _stunObj1;
        private GameObject _stunObj2;

        private enum Status
        {
            Enabled,
            Fading,
            Disabled
        }

        /// <summary>
        /// Shared between the calls and the coroutine: Enabled spins, Fading spins while particles
        /// die out, and Disabled ends the loop.
        /// </summary>
        private Status _status;
        /// <summary>
        /// Rotation steps applied once per frame, so AngularSpeed is in degrees per frame; 0.01 at
        /// 60 frames per second is 0.6 degrees per second.
        /// </summary>
        private Quaternion _step1Rotatoion;
        /// <summary>
        /// Parallel arrays: rate i belongs to system i, in the order GetComponentsInChildren
        /// returned them.
        /// </summary>
        private float[] _emissionsStun1;
        private ParticleSystem[] _systemsStun1;
        private Quaternion _step2Rotatoion;
        private float[] _emissionsStun2;
        private ParticleSystem[] _systemsStun2;

        public void Initialize(UnitController controller)
        {
            if (Prefab == null)
            {
                Debug.LogError("Parent reference missing", controller);
                return;
            }

            if (Prefab == null)
            {
                Debug.LogError("Prefab reference missing", controller);
                return;
            }

            _stunObj1 = (GameObject)Object.Instantiate(Prefab);
            _stunObj1.transform.parent = Parent;
            _stunObj1.transform.localPosition = Vector3.zero;
            _stunObj1.transform.localRotation = Quaternion.identity;
            _stunObj1.transform.localScale = Vector3.one;
            _stunObj1.SetActive(false);
            _stunObj2 = (GameObject)Object.Instantiate(Prefab);
            _stunObj2.transform.parent = Parent;
            _stunObj2.transform.localPosition = Vector3.zero;
            _stunObj2.transform.localRotation = Quaternion.identity;
            _stunObj2.transform.localScale = Vector3.one;
            _stunObj2.SetActive(false);

            _status = Status.Disabled;
            // Opposite angles make the two copies turn against each other.
            _step1Rotatoion = Quaternion.AngleAxis(AngularSpeed, Vector3.up);
            _step2Rotatoion = Quaternion.AngleAxis(-AngularSpeed, Vector3.up);

            List<float> emissionsStun1Temp = new List<float>();
            // Passing true includes particle systems on inactive objects, which is needed because
            // the copies were just deactivated.
            _systemsStun1 = _stunObj1.GetComponentsInChildren<ParticleSystem>(true);
            foreach (var effect in _systemsStun1)
            {
                emissionsStun1Temp.Add(effect.emissionRate);
                // Set to zero so nothing emits until Enable copies the stored rates back.
                effect.emissionRate = 0;
            }
            _emissionsStun1 = emissionsStun1Temp.ToArray();
            // Cleared so the reused list gives the second array only the second copy's rates.
            emissionsStun1Temp.Clear();

            _systemsStun2 = _stunObj2.GetComponentsInChildren<ParticleSystem>(true);
            foreach (var effect in _systemsStun2)
            {
                emissionsStun1Temp.Add(effect.emissionRate);
                effect.emissionRate = 0;
            }
            _emissionsStun2 = emissionsStun1Temp.ToArray();


            if (_stunObj1 == null || _stunObj2 == null)
            {
                Debug.Log("instantiation failed");
            }
        }

        internal void Enable(UnitController controller)
        {
            _status = Status.Enabled;

            for (int i = 0; i < _systemsStun1.Length; i++)
            {
                _systemsStun1[i].emissionRate = _emissionsStun1[i];
            }
            for (int i = 0; i < _systemsStun2.Length; i++)
            {
                _systemsStun2[i].emissionRate = _emissionsStun2[i];
            }

            _stunObj1.SetActive(true);
            _stunObj2.SetActive(true);

            // Each Enable call starts another coroutine, so two calls before the fade ends leave
            // two loops, each applying the rotation step every frame.
            controller.StartCoroutine(StunEffect());
        }

        internal void Disable()
        {
            _status = Status.Fading;
        }

        private IEnumerator StunEffect()
        {
            // Zero means the fade has not started. The first Fading frame sets this to the longest
            // start lifetime, and later frames count it down.
            float maxLifetime = 0;
            while (_status != Status.Disabled)
            {
                switch (_status)
                {
                    case Status.Enabled:
                        _stunObj1.transform.localRotation *= _step1Rotatoion;
                        _stunObj2.transform.localRotation *= _step2Rotatoion;
                        break;
                    case Status.Fading:
                        _stunObj1.transform.localRotation *= _step1Rotatoion;
                        _stunObj2.transform.localRotation *= _step2Rotatoion;

                        // For example, lifetimes of 1.5 and 2 give 2, so about 2 seconds of frames
                        // later both copies are hidden and the loop exits.
                        if (maxLifetime > 0)
                        {
                            maxLifetime -= Time.deltaTime;
                            if (maxLifetime <= 0)
                            {
                                _stunObj1.SetActive(false);
                                _stunObj2.SetActive(false);
                                _status = Status.Disabled;
                            }
                        }
                        else
                        {
                            // If every startLifetime is 0, maxLifetime stays 0 and this branch
                            // repeats each frame while the status stays Fading.
                            foreach (
                                var system in _systemsStun1)
                            {
                                maxLifetime = maxLifetime > system.startLifetime ? maxLifetime : system.startLifetime;
                                system.emissionRate = 0;
                            }
                            foreach (
                                var system in _systemsStun2)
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
