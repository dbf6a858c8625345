/*
 * Lights the first count of the star objects and hides the rest, skipping null slots: three stars
 * with a count of 2 show the first two.
 */
using System;
using UnityEngine;

namespace SollaRix.UIScreens.ReplayEnd.Controls
{
    [Serializable]
    public sealed class ProgressControls
    {
        public GameObject[] Stars;

        public void ShowStars(int count)
        {
            for (int i = 0, length = Stars.Length; i < length; i++)
            {
                var star = Stars[i];
                if (star != null)
                    star.SetActive(i < count);
            }
        }
    }
}
