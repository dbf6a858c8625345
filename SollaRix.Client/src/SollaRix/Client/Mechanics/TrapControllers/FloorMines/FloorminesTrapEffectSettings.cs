/*
 * Explosion effect for the floor mine. Initialize creates a hidden copy of PrefabExplosion at
 * ParentExpolsion's pose and adds a Dummy component to it to run coroutines. Enable shows the copy
 * and starts EffectProcessor, which hides it again after MaxLifeTimeTemp seconds and sets the
 * state back to Disabled; IsEnabled is true for that whole span. Initialize must run before
 * Enable, and Destroy removes the effect object.
 */
using System;
using System.Collections;
using Assets.Scripts.Client.Mechanics.TrapControllers;
using UnityEngine;

namespace SollaRix.Client.Mechanics.TrapControllers.FloorMines
{
    [Serializable]
    public sealed class FloorminesTrapEffectSettings : ITrapVisualEffect
    {
        private enum State
        {
            Enabled,
            Fading,
            Disabled
        }

        /// <summary>
        /// Fixed display time in seconds that EffectProcessor waits before hiding the effect.
        /// </summary>
        private const float MaxLifeTimeTemp = 0.8f;

        public Transform ParentExpolsion;
        public GameObject PrefabExplosion;

        private MonoBehaviour _coroutineTargetController;
        private State _state;
        private GameObject _effectObj;
        private ParticleSystem[] _systems;
        private float[] _emissions;
        private float _maxLifeTime;

        public bool IsEnabled
        {
            get { return this._state != State.Disabled; }
        }

        public void Initialize(TrapControllerBase controller)
        {
            if (this.ParentExpolsion == null)
            {
                throw new Exception("FloorminesTrapEffectSettings: ParentExpolsion missing");
            }
            if (this.PrefabExplosion == null)
            {
                throw new Exception("FloorminesTrapEffectSettings: PrefabExplosion missing");
            }



            // Placed at the parent's pose but not parented, so it stays active when the mine's
            // object is hidden.
            this._effectObj = (GameObject)UnityEngine.Object.Instantiate(PrefabExplosion);
            this._effectObj.transform.position = this.ParentExpolsion.transform.position;
            this._effectObj.transform.rotation = this.ParentExpolsion.transform.rotation;

            // Coroutines need an active MonoBehaviour; hosting them on the effect object lets them
            // run after the mine deactivates.
            this._coroutineTargetController = this._effectObj.AddComponent<Dummy>();
            this._systems = this._effectObj.GetComponentsInChildren<ParticleSystem>(true);
            this._emissions = new float[this._systems.Length];
            // Records each system's emission rate and keeps the largest start lifetime, e.g. 0.5,
            // 1.2 and 0.9 give 1.2.
            for (var i = 0; i < this._systems.Length; i++)
            {
                this._emissions[i] = this._systems[i].emissionRate;
                this._maxLifeTime = this._maxLifeTime < this._systems[i].startLifetime ?
                    this._systems[i].startLifetime : this._maxLifeTime;
            }
            this._effectObj.SetActive(false);
            this._state = State.Disabled;
        }

        /// <summary>
        /// Only a Disabled effect starts a new processor. Calling Enable while one runs just sets
        /// Enabled, and that processor still hides the effect on schedule.
        /// </summary>
        public void Enable(TrapControllerBase controller)
        {
            if (this._state == State.Disabled)
            {
                this._state = State.Enabled;
                this._effectObj.SetActive(true);
                this._coroutineTargetController.StartCoroutine(this.EffectProcessor());
            }
            this._state = State.Enabled;
        }

        /// <summary>
        /// Only moves Enabled to Fading; the effect still hides on the processor's timer.
        /// </summary>
        public void Disable(TrapControllerBase controller)
        {
            if (this._state == State.Enabled)
            {
                this._state = State.Fading;
            }
        }

        public void Destroy()
        {
            UnityEngine.Object.Destroy(this._effectObj);
        }

        /// <summary>
        /// Enabled turns into Fading without yielding. Fading then waits 0.8 s, hides the object
        /// and ends, leaving the state Disabled.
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
                        yield return new WaitForSeconds(MaxLifeTimeTemp);
                        this._effectObj.SetActive(false);
                        this._state = State.Disabled;
                        yield break;
                }
            }
            yield return null;
        }
    }
}
