/*
 * Shows the remaining time and a progress bar for a tavern's preparation or a magic forge's
 * upgrade. Initialize receives the building as an object and keeps it only if it is one of those
 * two types. Every frame, Redraw reads the times from that building again, so the display follows
 * the building's own state instead of a local clock. The widget deactivates itself when progress
 * reaches 1.
 */
#region Using Directives

using System;
using SollaRix.Client.Extensions;
using SollaRix.Client.Mechanics.Buildings.MagicForges;
using SollaRix.Client.Mechanics.Buildings.Taverns;
using UnityEngine;

#endregion

namespace SollaRix.Client.UI
{
    public class ChampionTrainingProgressController : MonoBehaviour
    {
#pragma warning disable 108,114
        [SerializeField]
#pragma warning restore 108,114

        public UIWidget ChampionTrainingProgressContainer;

        [SerializeField]
        public UILabel TimeLeftLabel;

        [SerializeField]
        public UIProgressBar ProgressBar;

        #region Fields

        private float _timeElapsed;
        private float _timeRemains;
        private float _totalTime;

        private TavernAvatar _tavern;
        private MagicForgeAvatar _magicForge;
        #endregion

        #region Properties

        private TimeSpan TimeElapsed
        {
            set { _timeElapsed = (float) value.TotalSeconds; }
        }

        private TimeSpan TimeRemains
        {
            set { _timeRemains = (float) value.TotalSeconds; }
        }

        #endregion

        #region Methods Private

        public void Initialize(bool isActive, object building)
        {
            // If the object is neither type, both references are null and UpdateTime leaves the
            // times unchanged.
            _tavern = building as TavernAvatar;
            _magicForge = building as MagicForgeAvatar;
            
            UpdateTime();

            // The total is fixed here. For example, 20 elapsed plus 60 remaining gives 80, and
            // each later Redraw divides the fresh elapsed time by 80.
            _totalTime = _timeElapsed + _timeRemains;
            // Unity's overloaded equality reports destroyed objects as null, so this skips
            // SetActive on a destroyed component.
            if (this != null && gameObject != null)
            {
                gameObject.SetActive(isActive);
            }
        }

        private void UpdateTime()
        {
            if (_tavern != null)
            {
                TimeElapsed = _tavern.PreparationTimeElapsed;
                TimeRemains = _tavern.PreparationTimeRemains;
            }

            if (_magicForge != null)
            {
                TimeElapsed = _magicForge.UpgradeTimeElapsed;
                TimeRemains = _magicForge.UpgradeTimeRemains;
            }
        }

        public void Redraw()
        {
            UpdateTime();

            // Any exception while drawing is discarded and that frame is left undrawn.
            try
            {
                var timeRemains = TimeSpan.FromSeconds(_timeRemains);
                TimeLeftLabel.text = timeRemains.ToUIString();

                var progress = Mathf.Clamp01(_timeElapsed / _totalTime);
                ProgressBar.value = progress;

                // Deactivating the object also stops Update, so redrawing ends until the widget is
                // enabled again.
                if (progress >= 1f)
                    gameObject.SetActive(false);
            }
            catch (Exception)
            {
                // ignored
            }
        }

        private void Update()
        {
            Redraw();
        }

        #endregion
    }
}
