/*
 * Adds star objects to the defender panel. ShowStars activates the first count entries and hides
 * the rest, so count 2 with three stars shows the first two; unassigned entries are skipped.
 */
using System;
using UnityEngine;

namespace SollaRix.UIScreens.Replay.Controls
{
    [Serializable]
    public sealed class AttackerPanelControls:DefenderPanelControls
    {
        public GameObject[] Stars;

        public void ShowStars(int count)
        {
            for (int index = 0, iLen = Stars.Length; index < iLen; index++)
            {
                GameObject star = Stars[index];

                if (star != null)
                {
                    star.SetActive(index < count);
                }
            }
        }
    }
}
