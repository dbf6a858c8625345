/*
 * Keeps the raid scene's loot prefabs behind a static Instance and builds collectable piles from
 * them. CreateStorageInstance gives one pile for the loot held in a storage. CreateInstance gives
 * a parent object with one pile per layout position. Both paths go through CreatePile, which makes
 * sure a RaidResourceComponent is present and sets the owner client id.
 */
using SollaRix.Client.Mechanics.Raid.ResourceGathering.Layouts;
using SollaRix.Services.Enums;
using UnityEngine;

namespace SollaRix.Client.Mechanics.Raid.ResourceGathering.Prefabs
{
    /// <summary>
    /// The raid scene's loot prefabs, and the factory that turns loot into collectable piles.
    /// </summary>
    public sealed class RaidResourcesPrefabsListComponent : MonoBehaviour
    {
        public GameObject StarStoragePrefab;
        public GameObject GoldStoragePrefab;
        public GameObject ManaStoragePrefab;
        public GameObject GoldPrefab;
        public GameObject ManaPrefab;

        public static RaidResourcesPrefabsListComponent Instance { get; private set; }

        private void Awake()
        {
            // When several of these components wake, the last one becomes Instance.
            Instance = this;
        }

        private void OnDestroy()
        {
            // The check stops a destroyed older component from clearing the reference held by a
            // newer one.
            if (Instance == this)
                Instance = null;
        }

        /// <summary>
        /// The loot on a storage or the town hall, as one pile at the given position. The town
        /// hall's pile holds both resources.
        /// </summary>
        public GameObject CreateStorageInstance(StorageResourceType type, int gold, int mana, Vector3 position, int ownerClientId, int ownerCatalogId)
        {
            GameObject prefab;
            // Star gets both gold and mana, Gold only gold and Mana only mana, which the
            // conditions at 880 and 882 decide. For example, Gold with gold 100 and mana 50 gives
            // a pile holding only 100 gold.
            switch (type)
            {
                case StorageResourceType.Star:
                    prefab = StarStoragePrefab;
                    break;
                case StorageResourceType.Gold:
                    prefab = GoldStoragePrefab;
                    break;
                case StorageResourceType.Mana:
                    prefab = ManaStoragePrefab;
                    break;
                default:
                    Debug.LogError("Unhandled StorageResourceType." + type, this);
                    // Callers get null for an unhandled type, and no object is created.
                    return null;
            }

            RaidResourceComponent pile = CreatePile(prefab, "StorageResources" + type, ownerClientId);
            pile.IsStorageResource = true;
            if (type != StorageResourceType.Mana)
                pile.Resources[ResourceTypes.Gold] = gold;
            if (type != StorageResourceType.Gold)
                pile.Resources[ResourceTypes.Mana] = mana;
            pile.transform.position = position;

            return pile.gameObject;
        }

        /// <summary>
        /// A loot sack: one pile per position of the layout, the amount shared between them (the
        /// first piles take the remainder). A layout without positions gives a single pile.
        /// </summary>
        public GameObject CreateInstance(RaidResourcesLayout layout, ResourceTypes type, int amount, int ownerClientId, int ownerCatalogId)
        {
            // Any type other than Gold is built from ManaPrefab.
            GameObject prefab = type == ResourceTypes.Gold ? GoldPrefab : ManaPrefab;
            var sack = new GameObject("RaidResources" + type);

            // The fallback puts a single pile at the sack's origin.
            Vector3[] positions = layout.PilePositions.Length > 0 ? layout.PilePositions : new[] {Vector3.zero};
            for (int i = 0; i < positions.Length; i++)
            {
                RaidResourceComponent pile = CreatePile(prefab, "RaidResource" + type, ownerClientId);
                pile.IsStorageResource = false;
                // Integer division shares the amount, and the first amount % n piles take one
                // extra. For example, 10 over 3 positions gives 4, 3 and 3, and 2 over 3 positions
                // gives 1, 1 and 0.
                pile.Resources[type] = amount / positions.Length + (i < amount % positions.Length ? 1 : 0);
                // The pile is parented first, so the layout position is read relative to the sack
                // object.
                pile.transform.parent = sack.transform;
                pile.transform.localPosition = positions[i];
            }

            return sack;
        }

        private RaidResourceComponent CreatePile(GameObject prefab, string name, int ownerClientId)
        {
            GameObject pileObject;
            if (prefab != null)
            {
                pileObject = (GameObject) Instantiate(prefab);
            }
            else
            {
                Debug.LogError(name + " prefab is not assigned", this);
                // An unassigned prefab still yields a bare named object, so the loot is not lost.
                pileObject = new GameObject(name);
            }

            var pile = pileObject.GetComponent<RaidResourceComponent>();
            // The component is added when the prefab does not carry one, so callers can always set
            // its resources.
            if (pile == null)
                pile = pileObject.AddComponent<RaidResourceComponent>();
            pile.OwnerClientId = ownerClientId;
            return pile;
        }
    }
}
