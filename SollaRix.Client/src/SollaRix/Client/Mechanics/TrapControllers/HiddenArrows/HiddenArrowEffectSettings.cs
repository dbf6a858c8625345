/*
 * Switches one effect GameObject on and off and records the result in IsEnabled. The arrow trap's
 * Update uses that flag to toggle the effect only when the animator enters or leaves its Shot
 * state.
 */
using UnityEngine;


namespace SollaRix.Client.Mechanics.TrapControllers.HiddenArrows
{
    [System.Serializable]
    public sealed class HiddenArrowEffectSettings
    {
        public GameObject effect;

        public bool IsEnabled { get; private set; }

        public void Initialize(HiddenArrowsTrapController controller)
        {
            Disable();
        }

        internal void Enable(HiddenArrowsTrapController controller)
        {
            this.effect.SetActive(true);
            this.IsEnabled = true;
        }

        internal void Disable()
        {
            this.effect.SetActive(false);
            this.IsEnabled = false;
        }
    }
}
