/*
 * Flashes a unit's skinned mesh with a glow color whose emission fades to zero each time the unit
 * takes damage, and can also spawn a particle effect. Initialize finds the renderer, validates the
 * prefab, caches the material and effect lifetime, then subscribes to the damage and
 * ultimate-start events; Destroy unsubscribes. OnDamageTaken sets the countdown and starts
 * ShowEmission on the unit controller. ShowEmission fades the emission each frame and resets the
 * material when the countdown ends. The ultimate-start handler ends that countdown early.
 */
using System;
using System.Collections;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Assets.Scripts.Client.FX.Character
{
    [Serializable]
    public class FXIncomingDamage : ICharacterFX
    {
        /// <summary>
        /// How long the effect should last.
        /// </summary>
        [SerializeField]
        private float _glowTime;

        /// <summary>
        /// The maximum emission value for a champion skin.
        /// </summary>
        [SerializeField]
        private float _maximumEmissionValue;

        /// <summary>
        /// The color which should "glow" when the champion gets hurt.
        /// </summary>
        [SerializeField]
        private Color _glowColor;

        /// <summary>
        /// Particle system to instantiate.
        /// </summary>
        [SerializeField]
        private GameObject _effectPrefab;

        /// <summary>
        /// The parent of instantiated effect. 
        /// </summary>
        /// <remarks>Self if unassigned.</remarks>
        [SerializeField]
        private Transform _parent;

        private float _effectLifeTime;

        /// <summary>
        /// Countdown that every running ShowEmission coroutine reads and decrements; with two
        /// overlapping hits it drops by twice deltaTime per frame.
        /// </summary>
        private float _glowTimeRemaining;

        private Material _material;

        private SollaRix.Client.UnitController _unitController;

        public void Initialize(SollaRix.Client.UnitController unitController)
        {
            // Assigned before validation, so Destroy still goes on to the unsubscribes even if a
            // check below returned early.
            _unitController = unitController;

            var model = unitController.transform.GetComponentInChildren<SkinnedMeshRenderer>();
            if (model == null)
            {
                Debug.LogError("FXIncomingDamage: Unable to find SkinnedMeshRenderer");
                return;
            }

            if (_effectPrefab == null)
            {
                Debug.LogError("FXIncomingDamage: effect prefab not assigned");
                return;
            }

            var ps = _effectPrefab.GetComponentsInChildren<ParticleSystem>(true);
            if (ps == null || ps.Length == 0)
            {
                Debug.LogError("FXIncomingDamage: effect prefab doesn't have particle systems");
                return;
            }

            if (_parent == null)
            {
                Debug.LogWarning("FXIncomingDamage: parrent not assigned\nUsing champion transform instead");
                _parent = unitController.transform;
            }

            _material = model.renderer.material;
            _effectLifeTime = ps.GetMaximalLifetime();

            _unitController.SpeedRegulator.DamageTaken += OnDamageTaken;
            _unitController.Invisibility.UltEffectStarted += InvisibilityOnUltEffectStarted;
        }

        private void InvisibilityOnUltEffectStarted()
        {
            _glowTimeRemaining = 0;
        }

        private IEnumerator ShowEmission()
        {
            while (_glowTimeRemaining > 0)
            {
                _glowTimeRemaining -= Time.deltaTime;

                // Lerp goes from full emission to zero as time elapses; with glowTime 0.5, maximum
                // 2 and 0.3 s left, t is 0.4 and the value is 1.2. Lerp clamps t, so a negative
                // remainder gives 0.
                var value = Mathf.Lerp(_maximumEmissionValue, 0, 1 - (_glowTimeRemaining / _glowTime));
                _material.SetFloat("_emission", value );

                yield return null;
            }

            // Clearing the countdown and writing zero emission and a black color leaves the
            // material unlit, whether the loop ended by time or through the ultimate handler.
            _glowTimeRemaining = 0;
            _material.SetFloat("_emission", 0);
            _material.SetColor("_color", Color.black);
        }

        private void OnDamageTaken(bool showEffect)
        {
            _glowTimeRemaining = _glowTime;

            _material.SetFloat("_emission", _maximumEmissionValue);
            _material.SetColor("_color", _glowColor);
            _unitController.StartCoroutine(ShowEmission());

            if (showEffect)
            {
                var effect = Object.Instantiate(_effectPrefab) as GameObject;
                if (effect == null)
                {
                    Debug.LogError("FXIncomingDamage: unable to instantiate effect");
                    return;
                }

                // With worldPositionStays false, the prefab's local offset is kept relative to the
                // parent.
                effect.transform.SetParent(_parent, false);
                Object.Destroy(effect, _effectLifeTime);
            }
        }

        public void Destroy()
        {
            if (_unitController == null)
            {
                return;
            }

            _unitController.SpeedRegulator.DamageTaken -= OnDamageTaken;
            _unitController.Invisibility.UltEffectStarted -= InvisibilityOnUltEffectStarted;
        }
    }
}
