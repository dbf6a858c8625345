/*
 * Shows one notification at a time in a single label and hides it once its time has passed.
 * ShowNotification replaces any current notification and restarts the timer. Update adds unscaled
 * frame time and clears the notification when the total reaches its Time. HideNotifications only
 * hides the label and leaves the timer state alone.
 */
using System;
using UnityEngine;

namespace SollaRix.UIScreens.Builder.Notifications
{
    public sealed class UINotificationsManager : MonoBehaviour
    {
        #region Private Fields

        [SerializeField]
        private UILabel _label;

        private UINotification _notification;

        private TimeSpan _elapsed;

        #endregion Private Fields

        #region Public Methods

        public void ShowNotification(UINotification notification)
        {
            _notification = notification;
            _elapsed = TimeSpan.Zero;

            if (_label != null)
            {
                gameObject.SetActive(true);
                _label.text = _notification.Text;
                _label.color = _notification.Color;
                _label.gameObject.SetActive(true);
            }
        }

        public void HideNotifications()
        {
            if (_label != null)
            {
                _label.gameObject.SetActive(false);
            }
        }

        #endregion Public Methods

        #region Private Methods

        /// <summary>
        /// Without a label the whole object is switched off, so Update never runs. Otherwise the
        /// object stays on with the label hidden until the first notification.
        /// </summary>
        private void Awake()
        {
            if (_label == null)
            {
                Debug.LogError("Label reference missing!", this);
                gameObject.SetActive(false);
            }
            else
            {
                gameObject.SetActive(true);
                _label.gameObject.SetActive(false);
            }
        }

        private void Update()
        {
            // Unscaled time keeps the countdown running when Time.timeScale is zero.
            TimeSpan deltaTime = TimeSpan.FromSeconds(Time.unscaledDeltaTime);

            if (_notification == null)
            {
                return;
            }

            _elapsed += deltaTime;

            // Example: with a Time of 2 seconds at 50 frames per second, the label hides after
            // about 100 frames. A Time of zero hides it on the next Update.
            if (_elapsed < _notification.Time)
            {
                return;
            }

            HideNotifications();
            _notification = null;
            _elapsed = TimeSpan.Zero;
        }

        #endregion Private Methods
    }
}
