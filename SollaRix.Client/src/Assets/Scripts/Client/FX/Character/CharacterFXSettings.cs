using UnityEngine;

namespace Assets.Scripts.Client.FX.Character
{
    /// <summary>
    /// Wires each champion effect to the UnitController on the same object and unsubscribes them
    /// all on destroy.
    /// </summary>
    public class CharacterFXSettings : MonoBehaviour
    {
        /// <summary>
        /// Settings for effects created on a champion jump and landing.
        /// </summary>
        [SerializeField] private SollaRix.Client.Character.Effects.FXJumpLanding _fxJumpLanding;

        /// <summary>
        /// Settings for effects displayed when a champion is hurt.
        /// </summary>
        [SerializeField] private FXIncomingDamage _fxIncomingDamage;

        /// <summary>
        /// Settings for effects displayed when enabling/disabling shadow invisibility..
        /// </summary>
        [SerializeField] private FXShadowInvisibility _fxShadowInvisibility;

        [SerializeField] private FXCharacterInOut _fxCharacterInOut;

        private SollaRix.Client.UnitController _unitController;

        private void Awake()
        {
            _unitController = GetComponent<SollaRix.Client.UnitController>();

            if (_unitController == null)
            {
                Debug.LogError("FX Settings: no unit controller");
                return;
            }

            // If the UnitController is missing, no effect is initialized, and later Destroy calls
            // then return early because their controllers are null.
            _fxJumpLanding.Initialize(_unitController);
            _fxShadowInvisibility.Initialize(_unitController);
            _fxCharacterInOut.Initialize(_unitController);
        }

        /// <summary>
        /// The damage effect is set up in Start rather than Awake, which means it runs after every
        /// Awake, including the one on the UnitController.
        /// </summary>
        private void Start()
        {
            _fxIncomingDamage.Initialize(_unitController);
        }

        private void OnDestroy()
        {
            _fxJumpLanding.Destroy();
            _fxIncomingDamage.Destroy();
            _fxShadowInvisibility.Destroy();
            _fxCharacterInOut.Destroy();
        }
    }
}
