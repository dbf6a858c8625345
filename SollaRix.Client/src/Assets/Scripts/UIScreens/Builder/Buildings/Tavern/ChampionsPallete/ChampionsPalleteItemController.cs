/*
 * Drives one champion slot in the tavern's champion palette. It checks its inspector references
 * and forwards clicks on its portrait and info buttons as Activate and ShowInfo events that carry
 * the slot itself. It also switches between three panels: ready (time and price), preparation in
 * progress, and unavailable. The window controller fills the slot by calling ShowAvailble with a
 * catalog entry or by calling ShowUnavailable. The entry passed in is kept for later reads through
 * ChampionsCatalogEntry.
 */
using SollaRix.Client.Extensions;
using SollaRix.Services.Containers.Champions;
using UnityEngine;

namespace Assets.Scripts.UIScreens.Builder.Buildings.Tavern.ChampionsPallete
{
    public sealed class ChampionsPalleteItemController : MonoBehaviour
    {
        /// <summary>
        /// The window compares this value with a catalog entry's Type to decide which entry the
        /// slot displays. An empty value makes Awake stop before the buttons are wired.
        /// </summary>
        public string ChampionType;

        public UIButtonController PortraitButtonController;
        public UIButtonController InfoButtonController;

        /// <summary>
        /// Each of these three groups holds one panel. Every Show method activates one group's
        /// Container and deactivates the other two.
        /// </summary>
        [SerializeField] public PreparationReadyControls PreparationReady;
        [SerializeField] public PreparationProgressControls PreparationProgress;
        [SerializeField] public UnavailableControls Unavailable;

        /// <summary>
        /// Both events pass this slot as the argument, so one handler can serve every slot. They
        /// can only be raised if Awake reached the Click subscriptions at its end.
        /// </summary>
        public event System.Action<ChampionsPalleteItemController> ShowInfo;
        public event System.Action<ChampionsPalleteItemController> Activate;

        /// <summary>
        /// Returns the entry last given to ShowAvailble. It is null until that has run, and
        /// ShowUnavailable does not clear it.
        /// </summary>
        public ChampionsCatalogEntryContainer ChampionsCatalogEntry
        {
            get { return _championsCatalogEntryContainer; }
        }

        #region component

        [System.Serializable]
        public sealed class UnavailableControls
        {
            public GameObject Container;
            public UILabel Label;
        }

        [System.Serializable]
        public sealed class PreparationReadyControls
        {
            public GameObject Container;
            public UILabel TimeLabel;
            public UILabel PriceLabel;
        }

        [System.Serializable]
        public sealed class PreparationProgressControls
        {
            public GameObject Container;
            public UIProgressBar ProgressBar;
            public UILabel ProgressLabel;
        }

        #endregion

        private ChampionsCatalogEntryContainer _championsCatalogEntryContainer;


        #region unity

        /// <summary>
        /// Checks every serialized reference in order and returns at the first missing one, logging
        /// it against this object. Because the Click subscriptions come last, any missing reference
        /// leaves both buttons unwired for the life of the component.
        /// </summary>
        private void Awake()
        {
            if (string.IsNullOrEmpty(ChampionType))
            {
                Debug.LogError("ChampionType is null or empty", this);
                return;
            }

            if (PortraitButtonController == null)
            {
                Debug.LogError("PortraitButtonController is null or empty", this);
                return;
            }

            if (InfoButtonController == null)
            {
                Debug.LogError("InfoButtonController is null or empty", this);
                return;
            }

            if (PreparationReady.Container == null)
            {
                Debug.LogError("PreparationReady.Container reference missing", this);
                return;
            }

            if (PreparationReady.TimeLabel == null)
            {
                Debug.LogError("PreparationReady.TimeLabel reference missing", this);
                return;
            }

            if (PreparationReady.PriceLabel == null)
            {
                Debug.LogError("PreparationReady.PriceLabel reference missing", this);
                return;
            }

            if (PreparationProgress.Container == null)
            {
                Debug.LogError("PreparationProgress.Container reference missing", this);
                return;
            }

            if (PreparationProgress.ProgressBar == null)
            {
                Debug.LogError("PreparationProgress.ProgressBar reference missing", this);
                return;
            }

            if (PreparationProgress.ProgressLabel == null)
            {
                Debug.LogError("PreparationProgress.ProgressLabel reference missing", this);
                return;
            }

            if (Unavailable.Container == null)
            {
                Debug.LogError("Unavailable.Container reference missing", this);
                return;
            }

            if (Unavailable.Label == null)
            {
                Debug.LogError("Unavailable.Label reference missing", this);
                return;
            }


            PortraitButtonController.Click += PortraitOnClick;
            InfoButtonController.Click += InfoOnClick;
        }

        #endregion


        /// <summary>
        /// Shows only the progress panel. It does not change whether the buttons are enabled, and
        /// it does not fill the progress bar or progress label.
        /// </summary>
        public void ShowPreparationProcess()
        {
            Debug.LogWarning("Preparing " + ChampionType);

            PreparationReady.Container.gameObject.SetActive(false);
            Unavailable.Container.gameObject.SetActive(false);
            PreparationProgress.Container.SetActive(true);
        }

        /// <summary>
        /// Disables only the portrait button, so Activate can no longer fire from this slot. The
        /// info button keeps whatever enabled state it already had.
        /// </summary>
        public void ShowUnavailable()
        {
            PreparationProgress.Container.SetActive(false);
            PreparationReady.Container.SetActive(false);
            Unavailable.Container.SetActive(true);

            PortraitButtonController.Button.isEnabled = false;
        }

        /// <summary>
        /// Re-enables both buttons, which undoes ShowUnavailable, then fills the ready panel. The
        /// price is shown through its default ToString and the time through the ToUIString
        /// extension.
        /// </summary>
        public void ShowAvailble(ChampionsCatalogEntryContainer catalogEntry)
        {
            _championsCatalogEntryContainer = catalogEntry;

            PortraitButtonController.Button.isEnabled = true;
            InfoButtonController.Button.isEnabled = true;

            PreparationProgress.Container.SetActive(false);
            Unavailable.Container.SetActive(false);
            PreparationReady.Container.SetActive(true);

            PreparationReady.PriceLabel.text = catalogEntry.PreparationPrice.ToString();
            PreparationReady.TimeLabel.text = catalogEntry.PreparationTime.ToUIString();
        }

        /// <summary>
        /// Ignores which button was clicked and re-raises the event with this slot as the argument.
        /// Nothing happens when no handler is subscribed; PortraitOnClick below works the same way
        /// for Activate.
        /// </summary>
        private void InfoOnClick(UIButtonController uiButtonController)
        {
            if (ShowInfo != null)
            {
                ShowInfo(this);
            }
        }

        private void PortraitOnClick(UIButtonController uiButtonController)
        {
            if (Activate != null)
            {
                Activate(this);
            }
        }
    }
}
