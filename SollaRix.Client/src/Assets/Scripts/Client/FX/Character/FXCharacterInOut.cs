/*
 * Plays a particle effect at a unit's position when the unit is killed, and parents another copy
 * of it under a transform when the raid's champion changes. Initialize validates the prefab and
 * parent, records the effect lifetime and subscribes both handlers; Destroy unsubscribes them. The
 * two handlers coordinate through a static field shared by every instance, so a death effect
 * spawned by any unit suppresses the champion-change effect until that effect is destroyed.
 */
using System;
using SollaRix.Client.Mechanics.Raid;
using SollaRix.Client.Mechanics.Raid.Champions;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Assets.Scripts.Client.FX.Character
{
    [Serializable]
    public class FXCharacterInOut : ICharacterFX
    {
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

        /// <summary>
        /// Seconds after which each spawned copy is destroyed, taken from the prefab's particle
        /// systems during Initialize.
        /// </summary>
        private float _effectLifeTime;

        private SollaRix.Client.UnitController _unitController;

        /// <summary>
        /// Static, so it is shared by all instances; Unity's null check treats it as null again
        /// once the object has been destroyed.
        /// </summary>
        private static GameObject _deathEffect;

        public void Initialize(SollaRix.Client.UnitController unitController)
        {
            if (_effectPrefab == null)
            {
                Debug.LogError("FXCharacterInOut: effect prefab not assigned");
                return;
            }

            var ps = _effectPrefab.GetComponentsInChildren<ParticleSystem>(true);
            if (ps == null || ps.Length == 0)
            {
                Debug.LogError("FXCharacterInOut: effect prefab doesn't have particle systems");
                return;
            }

            if (_parent == null)
            {
                Debug.LogWarning("FXCharacterInOut: parrent not assigned\nUsing champion transform instead");
                _parent = unitController.transform;
            }

            // Set only after every check passes, which lets Destroy tell whether the handlers were
            // subscribed.
            _unitController = unitController;
            _effectLifeTime = ps.GetMaximalLifetime();

            
            _unitController.Killed += UnitControllerOnKilled;
            RaidController.Instance.ChampionChanged += OnChampionChanged;
        }

        private void OnChampionChanged(RaidChampionDescription raidChampionDescription)
        {
            if (_deathEffect == null)
            {
                var deathEffect = Object.Instantiate(_effectPrefab) as GameObject;
                if (deathEffect == null)
                {
                    Debug.LogError("FXCharacterInOut: unable to instantiate effect");
                    return;
                }

                deathEffect.transform.SetParent(_parent, false);

                Object.Destroy(deathEffect, _effectLifeTime);
            }
        }

        private void UnitControllerOnKilled()
        {
            // Spawned unparented at the parent's world position offset by the prefab's own
            // position; for example, a parent at (1,0,2) and a prefab at (0,1,0) give (1,1,2).
            _deathEffect = Object.Instantiate(_effectPrefab, _parent.transform.position + _effectPrefab.transform.position,
                _effectPrefab.transform.localRotation) as GameObject;

            if (_deathEffect == null)
            {
                Debug.LogError("FXCharacterInOut: unable to instantiate effect");
                return;
            }

            Object.Destroy(_deathEffect, _effectLifeTime);
        }

        public void Destroy()
        {
            if (_unitController == null)
            {
                return;
            }

            _unitController.Killed -= UnitControllerOnKilled;
            RaidController.Instance.ChampionChanged -= OnChampionChanged;
        }
    }
}
