/*
 * Drives a cooldown overlay for an ultimate button. Reset, when the overlay is not active, fires
 * the chosen ultimate through UltimatesPopupListController and starts DelayedStart. DelayedStart
 * waits until the character manager reports a normalized cooldown below 1, then shows the
 * foreground at full fill. Redraw drains that fill over the total cooldown time and hides the
 * foreground when the time runs out. Releasing the press stops the ultimate.
 */
using System.Collections;
using SollaRix.Client.Character;
using UnityEngine;

namespace Assets.Scripts.UIControllers
{
    public class UltimateButtonController : MonoBehaviour
    {
        public UISprite ButtonForeground;
        public UltimatesPopupListController UltimatesPopupListController;
        public float UltimateCooldownTime = 5;
        private bool _isActive;
        private float _time;

        private void Start()
        {
           
        }

        private void Update()
        {
        }
    
        private void Reset()
        {
            if (!_isActive)
            {
                UltimatesPopupListController.FireUltimate();
                StartCoroutine(DelayedStart());
            }
        }

        private IEnumerator DelayedStart()
        {
            // Polls once per frame, and while the normalized cooldown stays at 1 or above the
            // overlay stays hidden and inactive.
            while (CharacterManager.Instance.GetUltimateCurrentCooldownTimeNormalized >= 1)
            {
                yield return null;
            }

            _isActive = true;
            _time = 0f;
            ButtonForeground.gameObject.SetActive(true);
            ButtonForeground.fillAmount = 1;
        }

        private void Redraw()
        {
            if (_isActive)
            {
                if (_time <= CharacterManager.Instance.GetUltimateTotalCooldownTime)
                {
                    // With a total cooldown of 5 and _time at 2, fill is 1 - 2/5 = 0.6, and _time
                    // then grows by the frame's delta.
                    ButtonForeground.fillAmount = 1 - _time/CharacterManager.Instance.GetUltimateTotalCooldownTime;
                    _time += Time.deltaTime;
                }
                else
                {
                    ButtonForeground.gameObject.SetActive(false);
                    _isActive = false;
                }
            }
        }

        private void OnPress(bool isPressed)
        {
            if (!isPressed)
            {
                UltimatesPopupListController.StopUltimate();
            }
        }
    }
}
