using System;
using UnityEngine;
using SollaRix.UIScreens.Replay.Controls;

namespace SollaRix.UIScreens.Replay
{
    [Serializable]
    public sealed class ReplayScreenControls
    {
        public GameObject Panel;

        public AttackerPanelControls Attacker;
        public DefenderPanelControls Defender;
        public ChampionsControls Champions;

        public UIButtonController ExitButton;
        public UIButtonController SpeedButton;

        public UISlider EnergyBar;
        public UILabel EnergyLabel;

        /// <summary>
        /// Time scales the speed button steps through; the first one is the "1x" the screen starts
        /// with.
        /// </summary>
        public float[] ReplaySpeedTimescales = { 1f, 2f, 4f };

        /// <summary>
        /// Only logs missing references and never throws. The energy bar and label are optional, so
        /// they are not checked.
        /// </summary>
        public void ValidateReferences(UnityEngine.Object context)
        {
            if (Panel == null) Debug.LogError("Panel reference missing!", context);
            Attacker.ValidateReferences(context);
            Defender.ValidateReferences(context);

            if (ExitButton == null) Debug.LogError("ExitButton reference missing!", context);
            if (SpeedButton == null) Debug.LogError("SpeedButton reference missing!", context);
        }
    }
}
