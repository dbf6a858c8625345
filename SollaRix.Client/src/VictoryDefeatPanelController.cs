/*
 * Fills in and shows the end-of-raid panel from a TotalRaidContainer. Zero stars shows defeat and
 * more shows victory, each with its own music. The panel then sets the star toggles, champion
 * icons, collected gold and mana, and rating, and can hide the detailed stats and rating rows. The
 * return button covers the screen with clouds and, once they are shown, goes back to the player
 * castle, hides the panel, reloads the player map and lifts the clouds.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using SollaRix.Client.Extensions;
using SollaRix.Client.Mechanics.Raid;
using SollaRix.Client.Mechanics.Raid.Champions;
using SollaRix.Client.UI;
using static SollaRix.Client.UI.GameUI;
using SollaRix.Services.Containers.Raid;
using UnityEngine;

// ReSharper disable DelegateSubtraction

public class VictoryDefeatPanelController : MonoBehaviour
{
    public VictoryDefeatPanelControls Controls;

    public void RaidComplete(TotalRaidContainer totalRaidContainer, bool displayResources = true, bool displayRating = true)
    {
        Controls.Panel.gameObject.SetActive(true);

        foreach (var championIcon in Controls.ChampionIcons)
        {
            championIcon.gameObject.SetActive(false);
        }

        // Zero stars means defeat; a positive count means victory.
        if (totalRaidContainer.StarsAmount <= 0)
        {
            Controls.VictoryLabel.gameObject.SetActive(false);
            Controls.DefeatLabel.gameObject.SetActive(true);
            MusicManager.PlayDefeatMusic();
        }
        else
        {
            Controls.VictoryLabel.gameObject.SetActive(true);
            Controls.DefeatLabel.gameObject.SetActive(false);
            MusicManager.PlayVictoryMusic();
        }

        // Runs alongside the setup below, playing one sound per star, 0.2 seconds apart.
        StartCoroutine(PlayMusicForStars(totalRaidContainer.StarsAmount));
        for (var i = 0; i < totalRaidContainer.StarsAmount; i++)
        {
            // Stars must have at least StarsAmount entries, and the next loop unchecks the rest.
            // With three stars out of five, toggles 0 to 2 are checked and 3 and 4 are unchecked.
            Controls.Stars[i].Checked = true;
        }
        for (var i = totalRaidContainer.StarsAmount; i < Controls.Stars.Length; i++)
        {
            Controls.Stars[i].Checked = false;
        }
 
        RaidChampionsCollection champions = RaidController.Instance.Champions;
        int numChampions = 0;
        if (champions != null)
        {
            Func<RaidChampionDescription, bool> filter;
			// On a three-star result the icons show champions whose health is zero or below;
			// otherwise they show every champion marked used.
			if (totalRaidContainer.StarsAmount == 3)
			{
                filter = c => c.CurrentChampionHealth <= 0;
			}
			else
			{
			    filter = c => c.Used;
            }

            foreach (RaidChampionDescription champ in champions.Where(filter))
            {
                // Each matching champion takes one free icon, and numChampions counts a match even
                // when no icon is free for it.
                ShowChampionIcon(champ.Type);
                numChampions++;
            }
        }

        if (Controls.NoneChampionsExpanded != null)
        {
            Controls.NoneChampionsExpanded.gameObject.SetActive(numChampions <= 0);
        }

        // Repositions the grid after the icons' visibility has changed.
        Controls.Grid.Reposition();

        if (Controls.DetailedStatsPanel != null)
        {
            Controls.DetailedStatsPanel.SetActive(displayResources);
        }
        else
        {
            Debug.LogError("DetailedStatsPanel reference missing!", this);
        }

        if (Controls.RatingLabel != null)
        {
            // The label's parent object is what gets shown or hidden for displayRating.
            Controls.RatingLabel.transform.parent.gameObject.SetActive(displayRating);

            Controls.RatingLabel.text = "" + totalRaidContainer.ObtainedRating;
        }
        else
        {
            Debug.LogError("RatingLabel reference missing!", this);
        }

        if (Controls.GoldLabel != null)
        {
            Controls.GoldLabel.text = RaidController.Instance.GoldCollected.ToString(CultureInfo.InvariantCulture);
        }
        else
        {
            Debug.LogError("GoldLabel reference missing!", this);
        }

        if (Controls.ManaLabel != null)
        {
            Controls.ManaLabel.text = RaidController.Instance.ManaCollected.ToString(CultureInfo.InvariantCulture);
        }
        else
        {
            Debug.LogError("ManaLabel reference missing!", this);
        }

        if (Controls.RatingLabel != null)
        {
            // Replaces the plain text set above with the ToUIString form of the rating.
            Controls.RatingLabel.text = totalRaidContainer.ObtainedRating.ToUIString();
        }

        if (Controls.ReturnButton != null)
        {
            // Each call adds the handler again, and it is removed inside the clouds callback once
            // return is pressed.
            Controls.ReturnButton.Click += OnReturnClick;
        }
    }

    private IEnumerator PlayMusicForStars(int amount)
    {
        while (amount > 0)
        {
            MusicManager.PlayRaidResultsIconAppearSound();
            amount--;
            yield return new WaitForSeconds(0.2f);
        }
    }
    
    private void OnReturnClick(UIButtonController uiButtonController)
    {
        // The callback is stored before ShowClouds is called, and it sets CloudsShown back to null
        // when it runs.
        CloudsController.CloudsShown =
                    delegate
                        {
                            Controls.ReturnButton.Click -= OnReturnClick;
                            CloudsController.CloudsShown = null;

                            MusicManager.Play();
                            PlayerCastle.OpenScreen();
                            gameObject.SetActive(false);
                            

                            SollaRix.Client.CityBuilder.CityBuilderController.Instance.LoadPlayerMap();
                            CloudsController.HideClouds(3);
                        };
                CloudsController.ShowClouds();
    }

    private void ShowChampionIcon(string championType)
    {
        // A null or empty type falls back to the icon named Empty.
        if (string.IsNullOrEmpty(championType))
        {
            championType = "Empty";
        }

        foreach (var championIcon in Controls.ChampionIcons)
        {
            // Icons already shown are skipped, so two champions of the same type use two icons
            // with that name.
            if (championIcon != null && !championIcon.gameObject.activeSelf && championIcon.name == championType)
            {
                championIcon.gameObject.SetActive(true);
                return;
            }
        }
    }

    /// <summary>
    /// Serializable so that the grouped references can be set in the Unity inspector through the
    /// Controls field.
    /// </summary>
    [Serializable]
    public sealed class VictoryDefeatPanelControls
    {
        public UIWidget Panel;
        public UILabel VictoryLabel;
        public UILabel DefeatLabel;
        public UIGrid Grid;
        public ToggleControl[] Stars;
        public UIWidget[] ChampionIcons;
        public UIWidget NoneChampionsExpanded;
        public UILabel GoldLabel;
        public UILabel ManaLabel;
        public UILabel RatingLabel;
        public GameObject DetailedStatsPanel;
        public UIButtonController ReturnButton;
    }
}
