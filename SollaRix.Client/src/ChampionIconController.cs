/*
 * Activates only the portraits whose GameObject name matches the champion type and hides the rest;
 * null entries are skipped.
 */
using SollaRix.Client;
using UnityEngine;

public class ChampionIconController : MonoBehaviour
{
    public GameObject[] Portraits;

    public void ShowPortrait(string championType)
    {
        for (int i = 0, count = Portraits.Length; i < count; i++)
        {
            var portrait = Portraits[i];
            if (portrait != null)
            {
                portrait.SetActive(portrait.name == championType);
            }
        }
    }
}
