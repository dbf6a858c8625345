/*
 * Groups the end screen's scene references: the panel, both player panels, the champion list, the
 * star progress and two buttons. ValidateReferences logs a missing panel or button and lets each
 * player panel check its own fields; Champions and Progress are not checked.
 */
using System;
using UnityEngine;
using SollaRix.UIScreens.Replay.Controls;
using SollaRix.UIScreens.ReplayEnd.Controls;

namespace SollaRix.UIScreens.ReplayEnd
{
    [Serializable]
    public sealed class ReplayEndScreenControls
    {
        public GameObject Panel;

        public PlayerInfoPanelControls Defender;
        public PlayerInfoPanelControls Attacker;
        public ChampionsControls Champions;
        public ProgressControls Progress;

        public UIButtonController ExitButton;
        public UIButtonController PlayAgainButton;

        public void ValidateReferences(UnityEngine.Object context)
        {
            if (Panel == null) Debug.LogError("Panel reference missing!", context);
            Defender.ValidateReferences(context);
            Attacker.ValidateReferences(context);

            if (ExitButton == null) Debug.LogError("ExitButton reference missing!", context);
            if (PlayAgainButton == null) Debug.LogError("PlayAgainButton reference missing!", context);
        }
    }
}
