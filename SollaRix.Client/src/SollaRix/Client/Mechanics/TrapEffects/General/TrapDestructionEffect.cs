/*
 * Plays a trap's destruction particles. Inintialize runs only when the map transform exists. It
 * creates the prefab at Parent (or the trap's transform if Parent is unset), reparents it under
 * the map, records the emission rates and longest lifetime, and hides it with emission off. Enable
 * restores emission and shows the object. After DestructionTime, Disable turns emission off and
 * hides the object once the longest particle lifetime has passed, so live particles can finish.
 * The coroutines run on GameLogic.Instance, not on the trap.
 */
namespace SollaRix.Client.Mechanics.TrapEffects.General
{
    using System;
    using System.Collections;
    using System.Collections.Generic;

    using Assets.Scripts.Client;
    using SollaRix.Client.GameMap;
    using SollaRix.Client.Mechanics.TrapControllers;
    using SollaRix.Client;

    using UnityEngine;

    /// <summary>
    /// Trap visual destruction effect.
    /// </summary>
    [Serializable]
    public sealed class TrapDestructionEffect
    {
        /// <summary>
        /// The destruction effect prefab.
        /// </summary>
        public GameObject DestructionEffectPrefab;

        /// <summary>
        /// The destruction time.
        /// </summary>
        public float DestructionTime = 0.1F;

        /// <summary>
        /// The parent.
        /// </summary>
        public Transform Parent;

        /// <summary>
        /// This is created by Inintialize; Enable and Disable use it and the particle arrays
        /// without checking whether they exist.
        /// </summary>
        private GameObject _destructionEffectGameObject;

        private ParticleSystem[] _particleSystems;

        private float[] _particleSystemsEmmisionRates;

        private float _maxLifetime;

        /// <summary>
        /// 	Inintializes this instance.
        /// </summary>
        public void Inintialize(TrapControllerBase trap)
        {
            // If there is no map transform, nothing is created.
            if (MapManager.Instance.MapTransform != null)
            {
                if (DestructionEffectPrefab == null)
                {
                    Debug.LogError("Trap Destruction Effect: effect prefab not assigned");
                    return;
                }

                // A missing Parent is replaced by the trap's transform, with a warning.
                if (Parent == null)
                {
                    Debug.LogWarning("Trap Destruction Effect: parrent not assigned\nUsing trap transform instead");
                    Parent = trap.transform;
                }

                _destructionEffectGameObject = (GameObject)GameObject.Instantiate(DestructionEffectPrefab);
                _destructionEffectGameObject.AttachToParent(Parent);
                _destructionEffectGameObject.transform.rotation = Parent.rotation;

                // After it takes its placement from Parent, the object is reparented under the map
                // transform, so its parent is the map and not the trap.
                _destructionEffectGameObject.transform.parent = MapManager.Instance.MapTransform;

                _particleSystems = _destructionEffectGameObject.GetComponentsInChildren<ParticleSystem>(true);
                _particleSystemsEmmisionRates = _particleSystems.GetParticleSystemsEmissionRates();
                _maxLifetime = _particleSystems.GetMaximalLifetime();

                _destructionEffectGameObject.SetActive(false);
                // The same null call appears in Disable, while Enable passes back the rates
                // recorded above.
                _particleSystems.SetParticleSystemsEmissionRates(null);
            }
        }
        
        /// <summary>
        /// 	Enables this instance.
        /// </summary>
        public void Enable()
        {
            _particleSystems.SetParticleSystemsEmissionRates(_particleSystemsEmmisionRates);
            _destructionEffectGameObject.SetActive(true);
            // A DestructionTime of 0 switches emission off at once. Otherwise it is switched off
            // after that delay. For example, the default 0.1 s with a 1.5 s longest lifetime hides
            // the object at about 1.6 s.
            if (DestructionTime == 0)
            {
                Disable();
            }
            else
            {
                GameLogic.Instance.StartCoroutine(DelayedDisable(DestructionTime));
            }
        }

        /// <summary>
        /// 	Disables this instance.
        /// </summary>
        public void Disable()
        {
            _particleSystems.SetParticleSystemsEmissionRates(null);
            GameLogic.Instance.StartCoroutine(DelayedFinalize(_maxLifetime));
        }

        /// <summary>
        /// 	Delayed Disable.
        /// </summary>
        /// <param name="delayTime">Delay time.</param>
        private IEnumerator DelayedDisable(float delayTime)
        {
            yield return new WaitForSeconds(delayTime);
            Disable();
        }

        /// <summary>
        /// 	Delayed Finalize.
        /// </summary>
        /// <param name="delayTime">Delay time.</param>
        private IEnumerator DelayedFinalize(float delayTime)
        {
            yield return new WaitForSeconds(delayTime);

            // The object may have been destroyed during the wait, so it is only hidden if it still
            // exists.
            if (_destructionEffectGameObject != null)
            {
                _destructionEffectGameObject.SetActive(false);
            }
        }
    }
}
