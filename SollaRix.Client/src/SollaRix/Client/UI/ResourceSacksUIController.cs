/*
 * Places a clickable button over each resource sack of each resource producer, cloned from a
 * template chosen by resource type, and harvests the sack's owner when it is clicked.
 * OnCellsEngaged builds buttons for every sack, while OnCellsClear and OnClearProducerCells go
 * through ClearProducer to detach and destroy them. The _button dictionary maps each sack to its
 * button. ButtonOnClick scans it to find which sack was clicked. Awake hides the templates so that
 * only clones appear.
 */
using System;
using System.Collections.Generic;
using SollaRix.Client.CityBuilder;
using SollaRix.Client.Extensions;
using SollaRix.Client.Mechanics.Buildings;
using SollaRix.Client.Mechanics.Buildings.Resources.Production;
using SollaRix.Client.Mechanics.Buildings.Resources.Storage;
using SollaRix.Services.Enums;
using UnityEngine;

namespace SollaRix.Client.UI
{
    public sealed class ResourceSacksUIController : MonoBehaviour
    {
        public UIButtonController GoldButtonTemplate;
        public UIButtonController ManaButtonTemplate;
        public UIButtonController OilButtonTemplate;

        /// <summary>
        /// Keyed by the sack component reference. ProvideButton assigns with the indexer, so a
        /// second call for the same sack replaces the stored entry.
        /// </summary>
        private readonly Dictionary<ResourceSackComponent, UIButtonController> _button = new Dictionary<ResourceSackComponent, UIButtonController>();

        public void Visible(bool isShown)
        {
            // The buttons are parented to this object in ProvideButton, so hiding it hides all of
            // them together.
            gameObject.SetActive(isShown);
        }

        private void Awake()
        {
            if (GoldButtonTemplate == null)
            {
                Debug.LogError("GoldButtonTemplate reference missing", this);
            }
            else
            {
                GoldButtonTemplate.gameObject.SetActive(false);
            }

            if (ManaButtonTemplate == null)
            {
                Debug.LogError("ManaButtonTemplate reference missing", this);
            }
            else
            {
                ManaButtonTemplate.gameObject.SetActive(false);
            }

            if (OilButtonTemplate == null)
            {
                Debug.LogError("OilButtonTemplate reference missing", this);
            }
            else
            {
                OilButtonTemplate.gameObject.SetActive(false);
            }
        }

        private void OnClearProducerCells(ResourceProductionBuildingComponent producer)
        {
            ClearProducer(producer);
        }

        private void OnCellsClear()
        {
            // Reads the producer list as it is when the call runs; sacks of producers added later
            // get no button from this call.
            List<ResourceProductionBuildingComponent> producers = ResourceProductionManager.Instance.Producers;
            for (int i = 0, n = producers.Count; i < n; i++)
            {
                ResourceProductionBuildingComponent producer = producers[i];
                ClearProducer(producer);
            }
        }

        private void OnCellsEngaged()
        {
            List<ResourceProductionBuildingComponent> producers = ResourceProductionManager.Instance.Producers;
            for (int i = 0, n = producers.Count; i < n; i++)
            {
                ResourceProductionBuildingComponent producer = producers[i];
                List<ResourceSackComponent> sacks = producer.ResourceSacks;
                for (int k = 0, l = sacks.Count; k < l; k++)
                {
                    ResourceSackComponent sack = sacks[k];
                    ProvideButton(sack);
                }
            }
        }

        private void ClearProducer(ResourceProductionBuildingComponent producer)
        {
            List<ResourceSackComponent> sacks = producer.ResourceSacks;
            for (int k = 0, l = sacks.Count; k < l; k++)
            {
                ResourceSackComponent sack = sacks[k];
                RecycleButton(sack);
                // RecycleButton already removes the entry on success. This Remove drops it even
                // when RecycleButton returned early because the button was gone. Remove on a
                // missing key returns false rather than throwing.
                _button.Remove(sack);
            }
        }

        private void ProvideButton(ResourceSackComponent sack)
        {
            // GetTemplate returns a template only for Gold and Mana. Any other type logs and
            // throws, which also stops the loop in OnCellsEngaged.
            ResourceTypes resourceType = (ResourceTypes) sack.ResourceType;
            UIButtonController button;

            UIButtonController template = GetTemplate(resourceType);

            button = Instantiate(template) as UIButtonController;
            button.transform.parent = transform;
            button.transform.localScale = Vector3.one;

            // All buttons share one handler, which identifies the sack through the dictionary
            // rather than through the button itself.
            button.Click += ButtonOnClick;

            // At creation, the button's visibility copies the sack's own active flag.
            button.gameObject.SetActive(sack.gameObject.activeSelf);

            // Anchoring the sprite to the sack's transform makes the button follow the sack on
            // screen. UpdateAnchors applies this at once.
            button.Sprite.SetAnchor(sack.transform);
            button.Sprite.UpdateAnchors();

            _button[sack] = button;
        }

        private void ButtonOnClick(UIButtonController controller)
        {
            // Clicks do nothing unless the player's own map is loaded.
            if (!CityBuilderController.Instance.IsPlayerMap)
                return;

            ResourceSackComponent sack = null;
            // Reverse lookup by scanning every entry. There is no break, so if several entries
            // hold this button, the last one found wins.
            foreach (KeyValuePair<ResourceSackComponent, UIButtonController> pair in _button)
            {
                if (pair.Value == controller)
                {
                    sack = pair.Key;
                }
            }

            // Unity's overloaded == treats destroyed objects as null. A button without a live sack
            // is hidden and destroyed at once, and nothing is harvested.
            if (sack == null || sack.gameObject == null)
            {
                Debug.LogError("sack is null");
                controller.gameObject.SetActive(false);
                DestroyImmediate(controller.gameObject);
                return;
            }

            // The harvest is asked for the sack's Owner, and the sound below also uses the owner's
            // resource type.
            ResourceStorageManager.Instance.Harvest(sack.Owner);

            var resourceType = (ResourceTypes)sack.Owner.ResourceType;
            // Only Gold and Mana play a collecting sound; any other type is harvested silently.
            switch (resourceType)
            {
                case ResourceTypes.Gold:
                    MusicManager.PlayGoldCollectingSound();
                    break;

                case ResourceTypes.Mana:
                    MusicManager.PlayElexirCollectingSound();
                    break;
            }
        }

        private void RecycleButton(ResourceSackComponent sack)
        {
            UIButtonController button = null;
            // A sack with no entry logs an error and leaves the dictionary unchanged.
            if (!_button.TryGetValue(sack, out button))
            {
                Debug.LogError("Button not found!", sack);
                return;
            }

            if (button == null || button.gameObject == null)
            {
                return;
            }

            // Clearing all four anchor targets and updating detaches the sprite from the sack
            // before the button is destroyed.
            button.Sprite.topAnchor.target = null;
            button.Sprite.bottomAnchor.target = null;
            button.Sprite.leftAnchor.target = null;
            button.Sprite.rightAnchor.target = null;

            button.Sprite.UpdateAnchors();

            _button.Remove(sack);
            // The button is hidden at once, and then destroyed through the Destroy extension.
            button.gameObject.SetActive(false);
            button.gameObject.Destroy();
        }

        private UIButtonController GetTemplate(ResourceTypes resourceType)
        {
            switch (resourceType)
            {
                case ResourceTypes.Gold:
                    {
                        return GoldButtonTemplate;
                    }
                case ResourceTypes.Mana:
                    {
                        return ManaButtonTemplate;
                    }
            }
            Debug.LogError(resourceType);
            throw new NotImplementedException();
        }
    }
}
