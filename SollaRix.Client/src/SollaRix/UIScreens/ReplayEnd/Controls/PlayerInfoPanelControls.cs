/*
 * Adds a rating readout to the defender panel controls, used on the replay end screen to show each
 * player's rating change.
 */
using System;
using SollaRix.UIScreens.Replay.Controls;
using UnityEngine;

namespace SollaRix.UIScreens.ReplayEnd.Controls 
{
    [Serializable]
    public sealed class PlayerInfoPanelControls : DefenderPanelControls 
    {
        public UILabel RatingLabel;

        private int _rating;

        public int Rating
        {
            get { return _rating; }
            // Stores the value even when there is no label. The text uses invariant culture, so
            // -12 shows as "-12" whatever the device locale.
            set
            {
                _rating = value;
                if (RatingLabel!= null)
                    RatingLabel.text = value.ToString(System.Globalization.CultureInfo.InvariantCulture);
            }
        }

        public override void ValidateReferences(UnityEngine.Object context)
        {
            base.ValidateReferences(context);

            if (RatingLabel == null)
                Debug.LogError("RatingLabel reference missing!", context);
        }
    }
}
