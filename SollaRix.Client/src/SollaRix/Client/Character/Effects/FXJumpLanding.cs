/*
 * Spawns a landing effect at a unit when its jump-out finishes. Initialize validates the prefab,
 * picks a parent transform, computes the effect lifetime once and subscribes to
 * JumpOut.JumpCompleted. Each completion spawns a copy that is destroyed after that lifetime, and
 * Destroy unsubscribes.
 */
using Assets.Scripts.Client;
using Assets.Scripts.Client.FX.Character;
using SollaRix.Client;
using SollaRix.Client.GameMap;
using System;
using UnityEngine;

namespace SollaRix.Client.Character.Effects
{
    [Serializable]
    public sealed class FXJumpLanding : ICharacterFX
    {
        [SerializeField]
        private GameObject _effectPrefab;

        [SerializeField]
        private Transform _parent;

        private float _effectLifeTime;

        private UnitController _unitController;

        public void Initialize(UnitController unitController)
        {
            // Without a map transform, Initialize exits before setting _unitController, so Destroy
            // later does nothing.
            if (MapManager.Instance.MapTransform == null)
            {
                return;
            }

            if (_effectPrefab == null)
            {
                Debug.LogError("FXJumpLanding: effect prefab not assigned");
                return;
            }

            // Passing true includes inactive children, so particle systems that are disabled in
            // the prefab still count.
            var particleSystems = _effectPrefab.GetComponentsInChildren<ParticleSystem>(true);
            if (particleSystems == null || particleSystems.Length == 0)
            {
                Debug.LogError("FXJumpLanding: effect prefab doesn't have particle systems");
                return;
            }

            if (_parent == null)
            {
                Debug.LogWarning("FXJumpLanding: parrent not assigned\nUsing champion transform instead");
                _parent = unitController.transform;
            }

            _unitController = unitController;
            // Computed once from the prefab's particle systems by GetMaximalLifetime and reused
            // for every landing.
            _effectLifeTime = particleSystems.GetMaximalLifetime();

            _unitController.JumpOut.JumpCompleted += OnJumpCompleted;
        }

        private void OnJumpCompleted()
        {
            var effectObject = UnityEngine.Object.Instantiate(_effectPrefab) as GameObject;
            if (effectObject == null)
            {
                Debug.LogError("FXJumpLanding: unable to instantiate effect");
                return;
            }

            // worldPositionStays false keeps the prefab's local offset relative to _parent instead
            // of its world pose.
            effectObject.transform.SetParent(_parent, false);

            UnityEngine.Object.Destroy(effectObject, _effectLifeTime);
        }

        public void Destroy()
        {
            if (_unitController == null)
            {
                return;
            }

            _unitController.JumpOut.JumpCompleted -= OnJumpCompleted;
        }
    }
}
