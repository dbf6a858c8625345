/*
 * A grave object in the scene that pays out the loot of a champion catalog entry. CanBeCollected
 * and CollectResources both look the entry up by ChampionCatalogId. The property reports whether
 * gold and mana storage have room. Collection limits gold and mana to free capacity, adds gems
 * straight to the player's crystals, records the harvest by Id, notifies the graves manager and
 * hides the object. Gems are not checked against any capacity in either member.
 */
using UnityEngine;
using SollaRix.Client.Network.Scenarios;

namespace SollaRix.Client.Mechanics.ChampionGraves
{
    public sealed class ChampionGraveComponent : MonoBehaviour
    {
        public int Id { get; set; }

        public int ChampionCatalogId { get; set; }

        public bool CanBeCollected
        {
            get
            {
                var entry = ReferenceDataScenario.Instance.GetChampionsCatalogEntry(ChampionCatalogId);
                if (entry == null)
                {
                    Debug.LogError(string.Format("Not found champions catalog entry for {0}.", ChampionCatalogId), this);
                    return false;
                }

                var loot = entry.GraveLoot;

                // Only resources the loot actually contains are checked, so a grave with gold is
                // not collectable when gold storage is full, even if its mana would fit.
                if (loot.Gold > 0)
                {
                    var capacity = BuildingProcessScenario.Instance.GetFreeCapacity(Services.Enums.ResourceTypes.Gold);
                    if (capacity <= 0)
                        return false;
                }

                if (loot.Mana > 0)
                {
                    var capacity = BuildingProcessScenario.Instance.GetFreeCapacity(Services.Enums.ResourceTypes.Mana);
                    if (capacity <= 0)
                        return false;
                }

                return true;
            }
        }

        public void CollectResources()
        {
            var entry = ReferenceDataScenario.Instance.GetChampionsCatalogEntry(ChampionCatalogId);
            if (entry == null)
            {
                Debug.LogError(string.Format("Not found champions catalog entry for {0}.", ChampionCatalogId), this);
                return;
            }

            var loot = entry.GraveLoot;

            if (loot.Gold > 0)
            {
                var capacity = BuildingProcessScenario.Instance.GetFreeCapacity(Services.Enums.ResourceTypes.Gold);
                // The amount is limited to free capacity: a loot of 300 gold with 120 free
                // dispenses 120. The limited value is written back into loot, so OnCollected
                // receives what was paid out.
                loot.Gold = capacity >= loot.Gold ? loot.Gold : capacity;
                BuildingProcessScenario.Instance.DispenceResources(Services.Enums.ResourceTypes.Gold, loot.Gold);
            }

            if (loot.Mana > 0)
            {
                var capacity = BuildingProcessScenario.Instance.GetFreeCapacity(Services.Enums.ResourceTypes.Mana);
                loot.Mana = capacity >= loot.Mana ? loot.Mana : capacity;
                BuildingProcessScenario.Instance.DispenceResources(Services.Enums.ResourceTypes.Mana, loot.Mana);
            }

            if (loot.Gems > 0)
            {
                PlayerIdentityScenario.Instance.Player.Crystals += loot.Gems;
                PlayerIdentityScenario.Instance.UpdatePlayerBill();
            }

            // The harvest is recorded for this grave's Id before the manager is told and the
            // object is hidden.
            PlayerIdentityScenario.Instance.HarvestChampionGrave(Id);

            ChampionGravesManager.Instance.OnCollected(this, loot);

            // Hiding comes last, so the grave stays visible if any earlier call throws.
            gameObject.SetActive(false);
        }
    }
}
