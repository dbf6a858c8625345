/*
 * Adds three text fields for boost time, price and remains to the boost and functional buttons
 * inherited from UltimateContextUIController, so one panel can both raise those button events and
 * show boost details. Each property reads or writes its label's text. Reads give an empty string
 * when the label is unassigned, and writes log an error with this component as context and drop
 * the value.
 */
using SollaRix.Client.UI.ContextUI.SubControllers;
using UnityEngine;

namespace Assets.Scripts.UIScreens.Builder.ContextUI.SubControllers
{
    public sealed class BoostableContextUIController : UltimateContextUIController
    {
        #region Public Fields

        public UILabel BoostTimeLabel;

        public UILabel BoostPriceLabel;

        public UILabel BoostRemainsLabel;

        #endregion Public Fields

        #region Public Properties

        public string BoostTime
        {
            get { return BoostTimeLabel != null ? BoostTimeLabel.text : string.Empty; }
            set
            {
                // The text lives only in the label, so a write without a label is lost and a later
                // read returns empty.
                if (BoostTimeLabel != null) BoostTimeLabel.text = value;
                else Debug.LogError("BoostTimeLabel reference missing", this);
            }
        }

        public string BoostPrice
        {
            get { return BoostPriceLabel != null ? BoostPriceLabel.text : string.Empty; }
            set
            {
                if (BoostPriceLabel != null) BoostPriceLabel.text = value;
                else Debug.LogError("BoostPriceLabel reference missing", this);
            }
        }

        public string BoostRemains
        {
            get { return BoostRemainsLabel != null ? BoostRemainsLabel.text : string.Empty; }
            set
            {
                if (BoostRemainsLabel != null) BoostRemainsLabel.text = value;
                else Debug.LogError("BoostRemainsLabel reference missing", this);
            }
        }

        #endregion Public Properties
    }
}
