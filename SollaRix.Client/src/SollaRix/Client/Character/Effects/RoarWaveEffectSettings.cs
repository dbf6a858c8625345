/*
 * Drives one shared roar wave visual. Initialize instantiates the prefab once, reads the starting
 * intensity vectors of its three materials and the ring particle system's emission rate and
 * lifetime, then hides the object. Enable places it at Parent with the controller's rotation,
 * restores emission and shows it. Update follows the caller's x/z position and applies the given
 * factor to the intensities. Disable stops emission and starts two coroutines on the controller:
 * one pushes the object forward and the other hides it once the particle lifetime has passed. Most
 * of the state is static, so every instance drives the same object, and Initialize must run before
 * the other calls.
 */
using System;
using System.Collections;
using UnityEngine;
using Object = UnityEngine.Object;

namespace SollaRix.Client.Character.Effects
{
    [Serializable]
    public sealed class RoarWaveEffectSettings
    {
        public float EffectTime = 1.0f;
        public Transform Parent;
        public GameObject RoarWaveEffectPrefab;

        /// <summary>
        /// Static, so the first Initialize that gets this far creates the object, and later calls
        /// return early at the null check and reuse it.
        /// </summary>
        private static GameObject _waveField;
        private GameObject _core;
        private GameObject _rings;

        private static Material _waveFieldMaterial;
        private static Material _coreMaterial;
        private static Material _ringsMaterial;

        /// <summary>
        /// Starting vector values read in Initialize. SetProperties overwrites only some
        /// components, so the components it leaves alone keep the prefab's values.
        /// </summary>
        private static Vector4 _waveFieldMaterialParam;
        private static Vector4 _coreMaterialParam;
        private static Vector4 _ringsMaterialParam;

        private static ParticleSystem _particleSystem;
        /// <summary>
        /// Emission rate and start lifetime taken from the prefab's ring system. Enable restores
        /// the rate after Disable has zeroed it, and Disable waits for the lifetime before hiding
        /// the object.
        /// </summary>
        private static float _emissionRate;
        private static float _maxLifetime;
        /// <summary>
        /// Loop flag for Move. DelayedDisable clears it, so the movement coroutine ends when the
        /// object is hidden.
        /// </summary>
        private bool _moveSelf;

        private enum Status
        {
            Enabled,
            Fading,
            Disabled
        }

        public void Initialize(UnitController controller)
        {
            if (Parent == null)
            {
                Debug.LogWarning("Roar Wawe Effect: parrent not assigned");
                return;
            }

            if (RoarWaveEffectPrefab == null)
            {
                Debug.LogError("Roar Wawe Effect: effect prefab not assigned");
            }

            if (_waveField != null)
            {
                return;
            }
            _waveField = (GameObject)Object.Instantiate(RoarWaveEffectPrefab);
            // The object is parented to the map transform rather than to Parent, so it stays in
            // the world instead of following the unit.
            _waveField.transform.parent = GameMap.MapManager.Instance.MapTransform;
            _waveField.transform.position = Parent.position;
            _waveField.transform.rotation = controller.transform.rotation;
            _waveField.transform.localScale = Vector3.one;

            // Unity's renderer.material gives this renderer its own material instance, so the
            // SetVector calls change only this object.
            _waveFieldMaterial = _waveField.renderer.material;

            // FindChild looks for a direct child named "Core" (and below, "Rings"); if the prefab
            // has no such child, .gameObject throws.
            _core = _waveField.transform.FindChild("Core").gameObject;
            _coreMaterial = _core.renderer.material;
            _rings = _waveField.transform.FindChild("Rings").gameObject;
            _ringsMaterial = _rings.renderer.material;

            _waveFieldMaterialParam = _waveFieldMaterial.GetVector("_Intensities");
            _coreMaterialParam = _coreMaterial.GetVector("_Intensities");
            _ringsMaterialParam = _ringsMaterial.GetVector("_MainCC");

            _particleSystem = _rings.GetComponent<ParticleSystem>();
            _emissionRate = _particleSystem.emissionRate;
            _maxLifetime = _particleSystem.startLifetime;

            // Stays hidden until Enable.
            _waveField.SetActive(false);
        }

        public void Enable(UnitController controller)
        {
            try
            {
                _waveField.transform.parent = GameMap.MapManager.Instance.MapTransform;
                _waveField.transform.position = Parent.position;
                _waveField.transform.rotation = controller.transform.rotation;
                _waveField.transform.localScale = Vector3.one;
                _particleSystem.emissionRate = _emissionRate;
                _waveField.SetActive(true);
                // Starts fully faded; Update then sets the intensity from its factor.
                SetProperties(0.0f);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }

        public void Update(Vector3 position, float factor)
        {
            // Keeps the field's own height; only x and z follow the given position.
            _waveField.transform.position = new Vector3(position.x,_waveField.transform.position.y,position.z);
            
            // Each call applies the caller's factor to the intensities.
            SetProperties(factor);
        }

        public void Disable(UnitController controller, float speed)
        {
            // Zero emission lets live particles finish. DelayedDisable waits the stored lifetime,
            // so with startLifetime 2 the object is hidden about 2 seconds later.
            _particleSystem.emissionRate = 0;
            _moveSelf = true;
            controller.StartCoroutine(Move(speed));
            controller.StartCoroutine(DelayedDisable(_maxLifetime));
        }

        private void SetProperties(float factor)
        {
            // Keeps factor in 0..1; for example, 1.4 becomes 1 and -0.2 becomes 0.
            factor = Mathf.Clamp01(factor);
                    
            // Only w of the wave field vector and z of the rings vector take the factor, while the
            // core vector is replaced as a whole.
            _waveFieldMaterialParam.w = factor;
            _coreMaterialParam = new Vector4(factor, factor, factor, factor);
            _ringsMaterialParam.z = factor;

            _waveFieldMaterial.SetVector("_Intensities", _waveFieldMaterialParam);
            _coreMaterial.SetVector("_Intensities", _coreMaterialParam);
            _ringsMaterial.SetVector("_MainCC", _ringsMaterialParam);
        }

        private IEnumerator DelayedDisable(float time)
        {
            yield return new WaitForSeconds(time);

            _moveSelf = false;
            _waveField.SetActive(false);
        }

        private IEnumerator Move(float speed)
        {
            while (_moveSelf)
            {
                // Moves along the object's own forward axis at speed units per second; deltaTime
                // makes the movement independent of frame rate.
                _waveField.transform.position += speed * Time.deltaTime * _waveField.transform.forward;

                yield return null;
            }
        }
    }
}
