using UnityEngine;

namespace SollaRix.Client.Mechanics.Raid.ResourceGathering.Layouts
{
    /// <summary>
    /// Carries a loot layout on a prefab of the resource layouts collection.
    /// </summary>
    public sealed class RaidResourcesLayoutComponent : MonoBehaviour
    {
        public RaidResourcesLayout Layout = new RaidResourcesLayout();
    }
}
