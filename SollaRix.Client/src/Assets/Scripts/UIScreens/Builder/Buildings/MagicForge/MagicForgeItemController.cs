/*
 * Drives one champion entry on the magic forge screen, switching between three panels: upgrade
 * price, unavailable, and upgrade in progress. ShowPrice enables the main button and arms clicks
 * unless the forge is already upgrading. ShowUnavailable and ShowInProgress disable the main
 * button and disarm clicks. Update calls the swappable _update delegate. It is a no-op until
 * ShowInProgress installs OnUpdate, which reads the timing from the MagicForge avatar, counts down
 * locally each frame, and then reverts to a no-op. MagicForge must be assigned from outside before
 * ShowPrice runs and before any progress frames.
 */
using System;
using System.Globalization;
using SollaRix.Client.Extensions;
using SollaRix.Client.Mechanics.Buildings.MagicForges;
using SollaRix.Services.Containers.Champions;
using UnityEngine;

namespace Assets.Scripts.UIScreens.Builder.Buildings.MagicForge
{
    public sealed class MagicForgeItemController : MonoBehaviour
    {
        [Serializable]
        public sealed class UpgradePriceControls
        {
            public UIWidget Container;
            public UILabel PriceLabel;
            public UILabel TimeLabel;
        }

        [Serializable]
        public sealed class UnavailableControls
        {
            public UIWidget Container;
            public UILabel TextLabel;
            public string TextFormat;
        }

        [Serializable]
        public sealed class UpgradeInProgressControls
        {
            public UIWidget Container;
            public UILabel TextLabel;
            public UIProgressBar ProgressBar;
        }

        /// <summary>
        /// Activate comes from the main button and ShowInfo from the info button. Each passes this
        /// item, and each fires only while clicks are armed.
        /// </summary>
        public event Action<MagicForgeItemController> Activate;
        public event Action<MagicForgeItemController> ShowInfo;

        public string ChampionType;
        public UIButtonController MainButtonController;
        public UIButtonController InfoButtonController;

        public UpgradePriceControls UpgradePrice;
        public UnavailableControls Unavailable;
        public UpgradeInProgressControls UpgradeInProgress;

        public PlayerChampionBuildingContainer Container { get; set; }
        public MagicForgeAvatar MagicForge { get; set; }

        /// <summary>
        /// Also works as a "not yet seeded" flag: while it is zero or below, OnUpdate keeps asking
        /// the forge for the timing.
        /// </summary>
        private float _timeElapsed;
        private float _timeRemains;
        /// <summary>
        /// Fixed when the timing is seeded, as elapsed plus remaining. For example, 30 s elapsed
        /// and 90 s remaining give 120 s.
        /// </summary>
        private float _timeTotal;
        /// <summary>
        /// Gates both click events. Only ShowPrice can set it true.
        /// </summary>
        private bool _isActive;
        /// <summary>
        /// Starts as a no-op so Update does nothing before ShowInProgress.
        /// </summary>
        private Action _update = () => { };

        public void ShowInProgress()
        {
            // Tracks whether all three containers are present. If any is missing, the error is
            // logged and progress setup is skipped, leaving _update and _isActive as they were.
            var flag = true;
            if (UpgradeInProgress.Container != null)
            {
                UpgradeInProgress.Container.gameObject.SetActive(true);
                MainButtonController.Button.isEnabled = false;
            }
            else
            {
                Debug.LogError("UpgradeInProgress.Container reference missing", this);
                flag = false;
            }
            if (UpgradePrice.Container != null)
            {
                UpgradePrice.Container.gameObject.SetActive(false);
            }
            else
            {
                Debug.LogError("UpgradePrice.Container reference missing", this);
                flag = false;
            }
            if (Unavailable.Container != null)
            {
                Unavailable.Container.gameObject.SetActive(false);
            }
            else
            {
                Debug.LogError("Unavailable.Container reference missing", this);
                flag = false;
            }
            if (!flag)
            {
                return;
            }
            // Zeroing the timers forces the next OnUpdate to reseed from the forge, even if an
            // earlier countdown had run.
            InitializeProgress();
            _update = OnUpdate;
            // Clicks are ignored while the upgrade runs.
            _isActive = false;
        }

        public void ShowUnavailable()
        {
            if (UpgradeInProgress.Container != null)
            {
                UpgradeInProgress.Container.gameObject.SetActive(false);
            }
            else
            {
                Debug.LogError("UpgradeInProgress.Container reference missing", this);
            }
            if (UpgradePrice.Container != null)
            {
                UpgradePrice.Container.gameObject.SetActive(false);
            }
            else
            {
                Debug.LogError("UpgradePrice.Container reference missing", this);
            }
            if (Unavailable.Container != null)
            {
                Unavailable.Container.gameObject.SetActive(true);
                MainButtonController.Button.isEnabled = false;
            }
            else
            {
                Debug.LogError("Unavailable.Container reference missing", this);
            }
            // Unlike the in-progress state, the unavailable state also hides the info button.
            if(InfoButtonController != null)
            {
                InfoButtonController.gameObject.SetActive(false);
            }
            else
            {
                Debug.LogError("InfoButtonController reference missing", this);
            }
            _isActive = false;
        }

        public void ShowPrice(int price, Color priceColor, TimeSpan timeSpan)
        {
            if (UpgradeInProgress != null)
            {
                UpgradeInProgress.Container.gameObject.SetActive(false);
            }
            else
            {
                Debug.LogError("UpgradeInProgress.Container reference missing", this);
            }
            if (UpgradePrice.Container != null)
            {
                UpgradePrice.Container.gameObject.SetActive(true);
                // Formats the price with the invariant culture, so the digits do not change with
                // the user's locale.
                UpgradePrice.PriceLabel.text = price.ToString(CultureInfo.InvariantCulture);
                UpgradePrice.PriceLabel.color = priceColor;
                UpgradePrice.TimeLabel.text = timeSpan.ToUIString();
                MainButtonController.Button.isEnabled = true;
            }
            else
            {
                Debug.LogError("UpgradePrice.Container reference missing", this);
            }
            if (Unavailable.Container != null)
            {
                Unavailable.Container.gameObject.SetActive(false);
            }
            else
            {
                Debug.LogError("Unavailable.Container reference missing", this);
            }
            if (InfoButtonController != null)
            {
                InfoButtonController.gameObject.SetActive(true);
            }
            else
            {
                Debug.LogError("InfoButtonController reference missing", this);
            }
            // The price panel is shown, but clicks stay disarmed while the forge is busy upgrading
            // a character.
            _isActive = !MagicForge.IsUpgradingCharacter;
        }

        private void Awake()
        {
            if(MainButtonController == null)
            {
                Debug.LogError("MainButtonController reference missing", this);
            }
            else
            {
                // Handlers are wired once here. Whether a click does anything is decided later by
                // _isActive.
                MainButtonController.Click += MainButtonOnClick;
            }
            if(InfoButtonController == null)
            {
                Debug.LogError("InfoButtonController reference missing", this);
            }
            else
            {
                InfoButtonController.Click += InfoButtonOnClick;
            }
        }

        private void Update()
        {
            _update();
        }

        private void InitializeProgress()
        {
            _timeElapsed = 0f;
            _timeRemains = 0f;
            UpgradeInProgress.ProgressBar.value = 0f;
        }

        private void OnUpdate()
        {
            // данные еще не инициализированы?
            if (_timeElapsed <= 0f)
            {
                // Seeding waits until the forge reports an upgrade that is running and unfinished.
                // If the reported elapsed time is exactly 0, _timeElapsed stays 0, so the next
                // frame reads from the forge again.
                if (MagicForge.IsUpgradingCharacter && !MagicForge.IsCharacterUpgradeFinished)
                {
                    _timeElapsed = (float)MagicForge.UpgradeTimeElapsed.TotalSeconds;
                    _timeRemains = (float)MagicForge.UpgradeTimeRemains.TotalSeconds;
                    _timeTotal = _timeElapsed + _timeRemains;
                }
            }
            else
            {
                // After seeding, time advances only by the frame delta, with no further reads from
                // the forge. For example, with 30 of 120 seconds elapsed the bar reads 0.25, and
                // one second of frames later it reads 31/120.
                _timeElapsed += Time.deltaTime;
                _timeRemains -= Time.deltaTime;
                if (_timeElapsed >= _timeTotal)
                {
                    // When elapsed time reaches the total, the delegate goes back to a no-op and
                    // the timers are cleared. The bar keeps its last value, and this method does
                    // not switch panels.
                    _update = () => { };
                    _timeElapsed = 0f;
                    _timeRemains = 0f;
                    return;
                }
                // Clamp01 keeps the bar within 0 to 1 even if a large frame delta overshoots.
                UpgradeInProgress.ProgressBar.value = Mathf.Clamp01(_timeElapsed / _timeTotal);
                UpgradeInProgress.TextLabel.text = TimeSpan.FromSeconds(_timeRemains).ToUIString();
            }
        }

        private void InfoButtonOnClick(UIButtonController uiButtonController)
        {
            // Does nothing when no one subscribes or clicks are disarmed.
            if(ShowInfo != null && _isActive)
            {
                ShowInfo(this);
            }
        }

        private void MainButtonOnClick(UIButtonController uiButtonController)
        {
            if (Activate != null && _isActive)
            {
                Activate(this);
            }
        }
    }
}
