/*
 * Shows a sparks effect while a coals trap is active. Initialize creates the sparks under
 * ParentSparks with an identity local transform, hidden. It also records each particle system's
 * emission rate and the longest start lifetime. Enable restores those rates and shows the object;
 * Disable stops emission through a coroutine on the controller, which waits the longest lifetime
 * and then hides the object. Initialize must run first; if a reference is missing, it logs an
 * error and the other methods skip the missing object.
 */
using System;
using System.Collections;
using UnityEngine;

namespace SollaRix.Client.Mechanics.TrapControllers.Coals
{
    /// <summary>
    /// Visual effect related to trap activation
    /// </summary>
    [Serializable]
    public sealed class CoalsActivateEffectSettings : ITrapVisualEffect
    {
        private enum State
        {
            Enabled,
            Fading,
            Disabled
        }

        public Transform ParentSparks;
        public GameObject PrefabSparks;

        /// <summary>
        /// Holds Enabled, the enum default, until Initialize sets Disabled.
        /// </summary>
        private State _state;

        private GameObject _effectObj;
        private ParticleSystem[] _systems;
        private Single[] _emissions;
        private Single _maxLifeTime;

        #region ITrapVisualEffect implementations

        public bool IsEnabled { get { return _state != State.Disabled; } }

        public void Initialize(TrapControllerBase controller)
        {
            if (this.ParentSparks == null)
            {
                Debug.LogError("CoalsActivateEffectSettings: ParentSparks missing");
                return;
            }

            if (this.PrefabSparks == null)
            {
                Debug.LogError("CoalsActivateEffectSettings: PrefabSparks missing");
                return;
            }

            this._effectObj = UnityEngine.Object.Instantiate(this.PrefabSparks) as GameObject;
            this._effectObj.transform.parent = this.ParentSparks;
            this._effectObj.transform.localPosition = Vector3.zero;
            this._effectObj.transform.localRotation = Quaternion.identity;
            this._effectObj.transform.localScale = Vector3.one;

            this._effectObj.SetActive(false);

            _systems = this._effectObj.GetComponentsInChildren<ParticleSystem>(true);
            // _emissions[i] is the original emission rate of _systems[i]; the rates are left
            // unchanged because the object starts hidden.
            _emissions = new Single[this._systems.Length];
            for (int ctr = 0; ctr < this._systems.Length; ++ctr)
            {
                this._emissions[ctr] = this._systems[ctr].emissionRate;
                // Example: lifetimes of 0.8 and 1.2 give a 1.2 s fade.
                _maxLifeTime = _maxLifeTime < this._systems[ctr].startLifetime ? this._systems[ctr].startLifetime : _maxLifeTime;
            }

            this._state = State.Disabled;
        }

        public void Enable(TrapControllerBase controller)
        {
            if (this._systems != null)
            {
                for (Int32 ctr = 0; ctr < this._systems.Length; ++ctr)
                {
                    this._systems[ctr].emissionRate = this._emissions[ctr];
                }
            }

            if (this._effectObj != null)
            {
                this._effectObj.SetActive(true);
            }

            this._state = State.Enabled;
        }

        public void Disable(TrapControllerBase controller)
        {
            this._state = State.Fading;

            // Each call starts a new processor on the controller, so the controller's object must
            // be active for the fade to run.
            controller.StartCoroutine(EffectProcessor());
        }

        public void Destroy()
        {
            if (this._effectObj != null)
            {
                UnityEngine.Object.Destroy(this._effectObj);
            }
        }

        #endregion

        /// <summary>
        /// Enabled turns into Fading without yielding, so both cases run in the same step. Fading
        /// zeroes emission, waits _maxLifeTime, hides the object and ends as Disabled.
        /// </summary>
        private IEnumerator EffectProcessor()
        {
            while (this._state != State.Disabled)
            {
                switch (this._state)
                {
                    case State.Enabled:
                        this._state = State.Fading;
                        break;
                    case State.Fading:
                        if (this._systems != null)
                        {
                            Array.ForEach(this._systems, sys =>
                            {
                                sys.emissionRate = 0;
                            });
                        }

                        // The wait lets particles already emitted finish their lifetime before the
                        // object is hidden.
                        yield return new WaitForSeconds(_maxLifeTime);

                        if (this._effectObj != null)
                        {
                            this._effectObj.SetActive(false);
                        }

                        this._state = State.Disabled;

                        yield break;
                }
            }

            yield return null;
        }
    }
}
