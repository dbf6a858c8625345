/*
 * Switches a unit's skinned mesh material into a fresnel-style look while its invisibility ult
 * effect runs, and back afterwards. Initialize grabs the material and subscribes two handlers to
 * the unit's Invisibility events. The handlers only write shader properties, and Destroy removes
 * the subscriptions.
 */
using SollaRix.Client;
using UnityEngine;

namespace Assets.Scripts.Client.FX.Character
{
    [System.Serializable]
    public class FXShadowInvisibility : ICharacterFX
    {
        [SerializeField]
        private Color _frenselColor;

        /// <summary>
        /// Written to the material's `_emission` property when the ult starts; the inspector limits
        /// it to the range 0 to 11.
        /// </summary>
        [Range(0F, 11F)]
        [SerializeField]
        private float _frenselEmission;

        private UnitController _unitController;

        private Material _material;

        public void Initialize(UnitController unitController)
        {
            _unitController = unitController;

            SkinnedMeshRenderer skinnedMeshRenderer = _unitController.transform.GetComponentInChildren<SkinnedMeshRenderer>();
            if (skinnedMeshRenderer == null)
            {
                Debug.LogError("FXShadowInvisibility: Unable to find SkinnedMeshRenderer");
                return;
            }

            // Renderer.material gives this renderer its own material instance, so the property
            // changes below affect only this unit.
            _material = skinnedMeshRenderer.renderer.material;

            _unitController.Invisibility.UltEffectStarted += InvisibilityOnUltEffectStarted;
            _unitController.Invisibility.UltEffectEnded += InvisibilityOnUltEffectEnded;
        }

        private void InvisibilityOnUltEffectStarted()
        {
            _material.SetFloat("_UseTexture", 0);
            _material.SetFloat("_emission", _frenselEmission);
            _material.SetColor("_color", _frenselColor);
        }

        /// <summary>
        /// Writes fixed values (`_UseTexture` 1, `_emission` 0, `_color` black) rather than values
        /// saved before the ult started.
        /// </summary>
        private void InvisibilityOnUltEffectEnded()
        {
            _material.SetFloat("_UseTexture", 1);
            _material.SetFloat("_emission", 0);
            _material.SetColor("_color", Color.black);
        }

        public void Destroy()
        {
            if (_unitController != null)
            {
                _unitController.Invisibility.UltEffectStarted -= InvisibilityOnUltEffectStarted;
                _unitController.Invisibility.UltEffectEnded -= InvisibilityOnUltEffectEnded;
            }
        }
    }
}
