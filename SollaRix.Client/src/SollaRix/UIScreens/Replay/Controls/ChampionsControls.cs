/*
 * Manages the row of champion slots. ShowChampions fills slots in order from a name array, and
 * SelectChampion marks at most one slot as selected.
 */
using System;
using UnityEngine;

namespace SollaRix.UIScreens.Replay.Controls
{
    [Serializable]
    public sealed class ChampionsControls
    {
        public ChampionItemControls[] Items;

        /// <summary>
        /// All slots are hidden first, so with three names only the first three slots can reappear,
        /// each reset to full health 1.0.
        /// </summary>
        public void ShowChampions(string[] champions)
        {
            HideItems();

            for (int index = 0, iLen = champions.Length; index < iLen; index++)
            {
                ChampionItemControls item = Items[index];

                if (item != null)
                {
                    item.ShowChampion(champions[index]);
                    item.Health = 1.0f;
                }
            }
        }

        /// <summary>
        /// An index outside the array, such as -1, deselects every slot.
        /// </summary>
        public void SelectChampion(int index)
        {
            for (int i = 0, iLen = Items.Length; i < iLen; i++)
			{
                ChampionItemControls item = Items[i];
			    item.IsSelected = (i == index);
            }
        }

        private void HideItems()
        {
            for (int index = 0, iLen = Items.Length; index < iLen; index++)
            {
                ChampionItemControls item = Items[index];

                if (item != null)
                {
                    item.gameObject.SetActive(false);
                }
            }
        }
    }
}
