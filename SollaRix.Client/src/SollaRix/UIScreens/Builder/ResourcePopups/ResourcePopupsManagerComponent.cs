/*
 * Shows a popup over each champion grave whose resources are collected, listening to
 * ChampionGravesManager only while this component is enabled.
 */
using SollaRix.Client.Mechanics.ChampionGraves;
using SollaRix.UIScreens.Builder.Buildings.Mines;
using UnityEngine;

namespace SollaRix.UIScreens.Builder.ResourcePopups
{
    public sealed class ResourcePopupsManagerComponent : MonoBehaviour
    {
        public ResourcePopupControl ChampionGravePopupTemplate;

        private void OnEnable()
        {
            if (ChampionGravePopupTemplate != null)
            {
                // The template is kept inactive and serves only as the source for clones.
                ChampionGravePopupTemplate.gameObject.SetActive(false);
            }

            ChampionGravesManager.Instance.Collected += OnChampionGraveCollected;
        }

        private void OnChampionGraveCollected(ChampionGraveComponent championGraveComponent, Services.GameResources resources)
        {
            var resourcePopupControl = (ResourcePopupControl) Instantiate(ChampionGravePopupTemplate);

            // A clone of the inactive template starts inactive, so it is switched on here.
            resourcePopupControl.gameObject.SetActive(true);
            // Only the Mana amount of the collected resources is shown.
            resourcePopupControl.Text = resources.Mana.ToString();

            resourcePopupControl.AnchorTo(championGraveComponent.transform);
            resourcePopupControl.ObjectsToDestroy.Add(championGraveComponent.gameObject);
        }

        private void OnDisable()
        {
            ChampionGravesManager.Instance.Collected -= OnChampionGraveCollected;
        }
    }
}
