/*
 * Shows a label in a fixed color for SecondsOnScreen seconds and then hides it, counting down the
 * remaining time each frame; Show restarts the countdown and Hide ends it at once.
 */
using UnityEngine;

namespace Assets.Scripts.UIScreens.Builder.Buildings.Tavern
{
    public sealed class TextNotificationControllerComponent : MonoBehaviour
    {
        public Color TextColor;

        public float SecondsOnScreen;

        public UILabel Label;
        /// <summary>
        /// Seconds left before the label hides; a value at or below zero means no countdown is
        /// running.
        /// </summary>
        private float _remains;

        #region unity

        private void Awake()
        {
            if (Label != null)
            {
                Label.color = TextColor;
                Label.gameObject.SetActive(false);
            }
            else
            {
                Debug.LogError("Label reference missing", this);
            }
        }

        private void Update()
        {
            // Example: with SecondsOnScreen set to 2 at 60 frames per second, the label hides
            // after about 120 frames.
            if (_remains <= 0) return;

            _remains -= Time.deltaTime;

            if (_remains <= 0)
            {
                Label.gameObject.SetActive(false);
            }
        }

        #endregion

        public void Show()
        {
            Label.gameObject.SetActive(true);
            _remains = SecondsOnScreen;
        }

        public void Show(string text)
        {
            Label.text = text;
            Show();
        }

        public void Hide()
        {
            Label.gameObject.SetActive(false);
            // float.MinValue keeps Update from counting down until the next Show.
            _remains = float.MinValue;
        }
    }
}
