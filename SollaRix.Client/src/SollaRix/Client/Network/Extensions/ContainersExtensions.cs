/*
 * Looks up the catalog entry for a player's champion building by scanning
 * ReferenceDataScenario.Instance.ChampionsCatalog for the first entry whose Id equals the
 * container's CharId; a null container or no match returns null.
 */
using SollaRix.Services.Containers;
using SollaRix.Services.Containers.Champions;
using SollaRix.Client.Network.Scenarios;

namespace SollaRix.Client.Network.Extensions
{
    public static class ContainersExtensions
    {
        public static ChampionsCatalogEntryContainer GetChampionCatalogEntryContainer (this PlayerChampionBuildingContainer container)
        {
            if (container != null)
            {
                foreach (var entry in ReferenceDataScenario.Instance.ChampionsCatalog)
                {
                    if (entry.Id == container.CharId)
                    {
                        return entry;
                    }
                }
            }
            return null;
        }
    }
}
