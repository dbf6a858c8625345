/*
 * Displays one raid row of the inbox notification panel: level, attacker nickname, time since the
 * raid and rating change. Each property stores its value and at once writes it into the matching
 * label, so the row is refreshed just by assigning properties. A missing label is logged in Awake,
 * and the setters then skip it while still keeping the value.
 */
using System;
using System.Globalization;
using SollaRix.Client.Extensions;
using UnityEngine;

namespace SollaRix.UIScreens.Inbox.Notification
{
    public sealed class InboxRaidNotificationItemController : MonoBehaviour
    {
        [SerializeField]
        private UILabel _levelLabel;
        [SerializeField]
        private UILabel _nicknameLabel;
        [SerializeField]
        private UILabel _timeLabel;
        [SerializeField]
        private UILabel _ratingDiffLabel;

        /// <summary>
        /// Backing fields hold the last assigned values whether or not the labels exist.
        /// </summary>
        private int _playerLevel;
        private string _playerNickname;
        private TimeSpan _elapsedTime;
        private int _ratingDiff;

        public int PlayerLevel
        {
            get
            {
                return _playerLevel;
            }
            set
            {
                _playerLevel = value;

                if (_levelLabel != null)
                {
                    _levelLabel.text = value.ToString(CultureInfo.InvariantCulture);
                }
            }
        }

        public string PlayerNickname
        {
            get
            {
                return _playerNickname;
            }
            set
            {
                _playerNickname = value;

                if (_nicknameLabel != null)
                {
                    _nicknameLabel.text = value;
                }
            }
        }

        /// <summary>
        /// The label text comes from the ToUIString extension for TimeSpan.
        /// </summary>
        public TimeSpan ElapsedTime
        {
            get
            {
                return _elapsedTime;
            }
            set
            {
                _elapsedTime = value;

                if (_timeLabel != null)
                {
                    _timeLabel.text = value.ToUIString();
                }
            }
        }

        /// <summary>
        /// Unlike the level, this value is formatted with the operating system's installed UI
        /// culture, so its sign and digits follow that culture.
        /// </summary>
        public int RatingDiff
        {
            get
            {
                return _ratingDiff;
            }
            set
            {
                _ratingDiff = value;

                if (_ratingDiffLabel != null)
                {
                    _ratingDiffLabel.text = value.ToString(CultureInfo.InstalledUICulture);
                }
            }
        }

        /// <summary>
        /// Only reports missing label references; the row can still be filled, and unset labels are
        /// skipped.
        /// </summary>
        private void Awake()
        {
            if (_levelLabel == null)
            {
                Debug.LogError("LevelLabel reference missing!", this);
            }

            if (_nicknameLabel == null)
            {
                Debug.LogError("NicknameLabel reference missing!", this);
            }

            if (_timeLabel == null)
            {
                Debug.LogError("TimeLabel reference missing!", this);
            }
            
            if (_ratingDiffLabel == null)
            {
                Debug.LogError("Rating diff label reference missing", this);
            }
        }
    }
}
