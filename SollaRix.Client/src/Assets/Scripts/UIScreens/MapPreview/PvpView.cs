/*
 * Extends the preview view with PvP-only data: the opponent's level, the rating gain and loss, and
 * the price of looking up another opponent, each written to its label when set. Awake runs the
 * base checks and button wiring first, then checks its own references and turns the Next button's
 * click into the NextClick event.
 */
using System;
using System.Globalization;
using UnityEngine;

namespace Assets.Scripts.UIScreens.MapPreview
{
    public sealed class PvpView : PveView
    {
        public UILabel PlayerLevelLabel;
        public UILabel MapRatingGainLabel;
        public UILabel MapRatingLossLabel;
        public UIButtonController NextButtonController;
        public UILabel NextOpponentPriceLabel;
        public Color PriceAvailableColor;
        public Color PriceUnavailableColor;

        /// <summary>
        /// Backing fields hold the last value set; the labels only mirror them.
        /// </summary>
        private int _mapLevel;
        private int _mapRatingGain;
        private int _mapRatingLoss;
        private int _nextOpponentPrice;

        public event Action<PvpView> NextClick;

        public int MapLevel
        {
            get { return _mapLevel; }
            set
            {
                _mapLevel = value;
                if (PlayerLevelLabel != null)
                {
                    PlayerLevelLabel.text = _mapLevel.ToString(CultureInfo.CurrentCulture);
                }
            }
        }

        public int MapRatingGain
        {
            get { return _mapRatingGain; }
            set
            {
                _mapRatingGain = value;
                if (MapRatingGainLabel != null)
                {
                    MapRatingGainLabel.text = _mapRatingGain.ToString(CultureInfo.CurrentCulture);
                }
            }
        }

        public int MapRatingLoss
        {
            get { return _mapRatingLoss; }
            set
            {
                _mapRatingLoss = value;
                if (MapRatingLossLabel != null)
                {
                    MapRatingLossLabel.text = _mapRatingLoss.ToString(CultureInfo.CurrentCulture);
                }
            }
        }

        /// <summary>
        /// A missing label here is logged as an error on every set, while the other setters skip it
        /// silently. The parameterless ToString formats with the current culture.
        /// </summary>
        public int NextOpponentPrice
        {
            get { return _nextOpponentPrice; }
            set
            {
                _nextOpponentPrice = value;
                if (NextOpponentPriceLabel != null)
                {
                    NextOpponentPriceLabel.text = _nextOpponentPrice.ToString();
                }
                else
                {
                    Debug.LogError("NextOpponentPriceLabel reference missing", this);
                }
            }
        }

        /// <summary>
        /// base.Awake runs first so the inherited label checks and the Raid and Back wiring happen
        /// before the PvP checks.
        /// </summary>
        protected override void Awake()
        {
            base.Awake();

            if (PlayerLevelLabel == null)
            {
                Debug.LogError("PlayerLevelLabel reference missing", this);
            }

            if (MapRatingGainLabel == null)
            {
                Debug.LogError("MapRatingGainLabel reference missing", this);
            }

            if (MapRatingLossLabel == null)
            {
                Debug.LogError("MapRatingLossLabel reference missing", this);
            }

            if (NextButtonController == null)
            {
                Debug.LogError("NextButtonController reference missing", this);
            }
            else
            {
                NextButtonController.Click += NextButtonControllerOnClick;
            }
        }

        /// <summary>
        /// Raises NextClick only when there is a subscriber, so clicks while MapPreviewScreen is
        /// detached are ignored.
        /// </summary>
        private void NextButtonControllerOnClick(UIButtonController uiButtonController)
        {
            if (NextClick != null)
            {
                NextClick(this);
            }
        }
    }
}
