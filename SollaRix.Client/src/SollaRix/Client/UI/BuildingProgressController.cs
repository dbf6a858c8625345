/*
 * Shows a countdown label and a progress bar for one building under construction. Assigning
 * DevContainer loads the elapsed and remaining seconds, and Update then advances them locally
 * every frame. Completion is not taken from the local timer. It is taken from BuildingsManager
 * data updates that report the build as finished. At that point BuildingFinished fires and the
 * controller marks itself finalized, so later updates are ignored until a new container is
 * assigned.
 */
#region Using Directives

using System;
using SollaRix.Client.Extensions;
using SollaRix.Client.GameMap;
using SollaRix.Services.Containers.TowerBuildings.Develop;
using UnityEngine;

#endregion

namespace SollaRix.Client.UI
{
    public class BuildingProgressController : MonoBehaviour
    {
#pragma warning disable 108,114

        #region Fields

        [SerializeField]
        public UILabel TimeLeftLabel;

        [SerializeField]
        public UIProgressBar ProgressBar;

        #endregion

#pragma warning restore 108,114

        #region Fields

        /// <summary>
        /// Starts as a no-op lambda so invoking it is harmless before the manager assigns its
        /// callback.
        /// </summary>
        public Action<TBDevContainer> BuildingFinished = s => { };

        private TBDevContainer _devContainer;
        private float _timeElapsed;
        private float _timeRemains;
        private float _totalTime;

        #endregion

        /// <summary>
        /// Starts true so the first DevContainer assignment plays the start sound. Assigning again
        /// while a build is running does not play it again.
        /// </summary>
        private bool _finalized = true;

        #region Methods

        /// <summary>
        /// Must be called once after instantiation. OnDestroy removes the subscription it adds.
        /// </summary>
        public void Initialize()
        {
            BuildingsManager.Instance.DataUpdated += OnDataUpdated;
        }

        public TBDevContainer DevContainer
        {
            set
            {
                _devContainer = value;
                _timeElapsed = (float) _devContainer.BuildTimeElapsed.TotalSeconds;
                _timeRemains = (float) _devContainer.BuildTimeRemains.TotalSeconds;
                // The total is fixed when the container is assigned. For example, 30 seconds
                // elapsed plus 90 remaining gives 120, so the bar starts at 0.25.
                _totalTime = _timeElapsed + _timeRemains;
                if (_finalized)
                {
                    MusicManager.PlayObjectBuildingStartSound();
                }
                _finalized = false;
            }
        }

        private void OnDestroy()
        {
            BuildingsManager.Instance.DataUpdated -= OnDataUpdated;
            BuildingFinished = null;
        }

        private void OnDataUpdated()
        {
            // A finalized controller ignores data updates until a new DevContainer arrives.
            if (_finalized) return;

            if (BuildingsManager.Instance.IsBuildFinished(_devContainer.ClientId))
            {
                MusicManager.PlayObjectBuildingFinishSound();
                // Finalizing after the callback means one finished build is reported only once.
                BuildingFinished.SafeInvoke(_devContainer);
                _finalized = true;
            }
        }

        private void Update()
        {
            var timeRemains = TimeSpan.FromSeconds(_timeRemains);

            TimeLeftLabel.text = timeRemains.ToUIString();

            _timeElapsed += Time.deltaTime;
            _timeRemains -= Time.deltaTime;

            // Clamp01 keeps the bar between 0 and 1 even when elapsed time passes the total.
            ProgressBar.value = Mathf.Clamp01(_timeElapsed/_totalTime);

            if (ProgressBar.value > 1)
                gameObject.SetActive(false);
        }

        #endregion
    }
}
