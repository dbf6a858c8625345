using System;
using SollaRix.Client.Extensions;
using UnityEngine;

namespace Assets.Scripts.UIScreens
{
    /// <summary>
    /// Overlay shown while another player raids this player's castle: login waits for the raid to
    /// end, and the label counts the remaining time down until then.
    /// </summary>
    public sealed class CastleUnderAttackScreen : MonoBehaviour
    {
        [SerializeField]
        private UILabel _attackRemainsLabel;

        private float _attackEndTime;

        public void Show(TimeSpan attackRemains)
        {
            _attackEndTime = Time.realtimeSinceStartup + (float) attackRemains.TotalSeconds;
            gameObject.SetActive(true);
            UpdateLabel();
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }

        private void Update()
        {
            UpdateLabel();
        }

        /// <summary>
        /// The remaining time stops at zero, e.g. "00s", until the login hides the overlay.
        /// </summary>
        private void UpdateLabel()
        {
            if (_attackRemainsLabel == null)
            {
                return;
            }

            var remains = Mathf.Max(0f, _attackEndTime - Time.realtimeSinceStartup);
            _attackRemainsLabel.text = TimeSpan.FromSeconds(remains).ToUIString();
        }
    }
}
