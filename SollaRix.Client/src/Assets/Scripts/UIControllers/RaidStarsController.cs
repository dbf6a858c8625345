using SollaRix.Client.Mechanics.Raid;
using UnityEngine;

namespace Assets.Scripts.UIControllers
{
    /// <summary>
    /// The raid screen's three stars: Initialize runs when a raid starts, clears the stars of the
    /// previous raid and from then on shows as many stars as the raid has won.
    /// </summary>
    public sealed class RaidStarsController : MonoBehaviour
    {
        public GameObject[] Stars = new GameObject[0];

        /// <summary>
        /// The handler is removed before it is added, so a raid started again does not stack it.
        /// </summary>
        public void Initialize()
        {
            RaidController.Instance.StarsAmountChanged -= ShowStars;
            RaidController.Instance.StarsAmountChanged += ShowStars;
            ShowStars(0);
        }

        private void OnDestroy()
        {
            RaidController.Instance.StarsAmountChanged -= ShowStars;
        }

        /// <summary>
        /// Turns on the first count stars, e.g. 2 shows stars 0 and 1 and hides star 2.
        /// </summary>
        private void ShowStars(int count)
        {
            for (int index = 0, length = Stars.Length; index < length; index++)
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
