/*
 * Manages a particle cloud shown when the spikes arm. Initialize instantiates the prefab under
 * Parent, hides it, and records each particle system's emission rate and the longest start
 * lifetime. Enable activates the object and starts EffectProcessor on the calling controller. The
 * processor briefly restores the recorded rates, then zeroes them and counts down the longest
 * lifetime, so the emitted particles can expire before the object is hidden. Further Enable calls
 * while the processor is running restart the emission and the countdown instead of starting a
 * second processor.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace SollaRix.Client.Mechanics.TrapControllers.HiddenSpike
{
    [System.Serializable]
    public sealed class HiddenSpikeEffectSettings
    {
        // Sample settings if needed
        public float EmissionRateFadeDuration = 2.0f;

        public Transform Parent;

        public GameObject Prefab;

        private GameObject _effectObject;

        private State _state;

        private ParticleSystem[] _systems;

        /// <summary>
        /// The longest start lifetime among the systems, used as the fade time; it starts at zero.
        /// </summary>
        private float _cloudLifetime;

        /// <summary>
        /// Base emission rates, index-aligned with _systems.
        /// </summary>
        private float[] _cloudEmissionRates;

        private float _currentEffectTime;

        public void Initialize(HiddenSpikesTrapController controller)
        {
            if (Parent == null)
            {
                Debug.LogError("Parent reference missing", controller);
                // With a missing reference nothing is created. Enable and the processor then skip
                // their null object and systems.
                return;
            }

            if (Prefab == null)
            {
                Debug.LogError("Prefab reference missing", controller);
                return;
            }

            // Init default values
            _effectObject = Object.Instantiate(Prefab) as GameObject;
            _effectObject.transform.parent = Parent;
            _effectObject.transform.localPosition = Vector3.zero;
            _effectObject.transform.localRotation = Quaternion.identity;
            _effectObject.transform.localScale = Vector3.one;
            // The effect starts hidden; Enable activates it.
            _effectObject.SetActive(false);

            _state = State.Disabled;

            // Find all particle systems
            _systems = _effectObject.GetComponentsInChildren<ParticleSystem>(true);

            List<float> emissionRates = new List<float>();

            // Collect emission
            foreach (var system in _systems)
            {
                emissionRates.Add(system.emissionRate);
                // Keeps the maximum; for example, lifetimes 1.5 and 3 give 3.
                _cloudLifetime = _cloudLifetime > system.startLifetime
                    ? _cloudLifetime : system.startLifetime;
            }

            _cloudEmissionRates = emissionRates.ToArray();
        }

        internal void Enable(HiddenSpikesTrapController controller)
        {
            // Activate effect if its not active yet
            if (_state == State.Disabled)
            {
                _state = State.Enabled;

                // Activate gameobject of effect
                if (_effectObject != null)
                {
                    _effectObject.SetActive(true);
                }

                // Start effect processor
                controller.StartCoroutine(EffectProcessor());
            }

            // Restart cloud effect timer
            _currentEffectTime = _cloudLifetime;
            // StartCoroutine has already run the processor to its first yield and switched it to
            // Fading. This puts the state back to Enabled, so the next frame restores emission
            // again.
            _state = State.Enabled;
        }

        internal void Disable()
        {
            // This only requests fading; the running processor zeroes emission and hides the
            // object after the countdown.
            _state = State.Fading;
        }

        public IEnumerator EffectProcessor()
        {
            _currentEffectTime = _cloudLifetime;
            var fadeFirstCall = true;

            while (_state != State.Disabled)
            {
                switch (_state)
                {
                    case State.Enabled:
                        // Just restore emission rate of each system to default values
                        if (_systems != null)
                        {
                            // Restoring the rates is immediately followed by a switch to Fading,
                            // so emission runs only briefly after each Enable.
                            var ctr = 0;
                            while (ctr < _systems.Length)
                            {
                                _systems[ctr].emissionRate = _cloudEmissionRates[ctr];
                                ctr++;
                            }
                        }

                        _state = State.Fading;
                        fadeFirstCall = true;
                        break;

                    case State.Fading:
                        // Zero clouds emission rate
                        if (fadeFirstCall)
                        {
                            // Emission is zeroed once per fade, and particles already emitted keep
                            // living.
                            if (_systems != null)
                            {
                                System.Array.ForEach(_systems, sys => sys.emissionRate = 0.0f);
                            }

                            fadeFirstCall = false;
                        }

                        // Decrement timer if effect is fading
                        if (_currentEffectTime < 0.0f)
                        {
                            // The object is hidden once the countdown drops below zero, about the
                            // longest lifetime after the last Enable. For example, 3 s at 60 fps
                            // is roughly 180 frames.
                            if (_effectObject != null)
                            {
                                _effectObject.SetActive(false);
                            }

                            _state = State.Disabled;
                            yield break;
                        }

                        _currentEffectTime -= Time.deltaTime;
                        break;
                }

                // await next frame
                yield return null;
            }
        }

        /// <summary>
        /// Disabled ends the processor loop, and Enable starts a new processor only from this
        /// state.
        /// </summary>
        private enum State
        {
            Enabled,
            Fading,
            Disabled,
        }
    }
}
