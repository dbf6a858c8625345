/*
 * Walks champion catalog levels, which form chains linked by NextId, and derives per-level stats
 * as fractions of the final level's values. Lookups go through ReferenceDataScenario.Instance.
 * Each normalized getter calls GetLastLevel and divides this entry's value by the last level's
 * value.
 */
using SollaRix.Client.Network.Scenarios;
using SollaRix.Services.Containers.Champions;
using SollaRix.Services.Containers.Ultimates;

namespace SollaRix.Client.Extensions
{
    /// <summary>
    /// Класс с расширяющими функциями для <see cref="ChampionsCatalogEntryContainer"/>.
    /// </summary>
    public static class ChampionsCatalogEntryContainerExtensions
    {
        public static ChampionsCatalogEntryContainer GetNextLevel(this ChampionsCatalogEntryContainer container)
        {
            // A null container returns null without touching the scenario; otherwise NextId is
            // passed as is, even when it is negative.
            return container == null ? null : ReferenceDataScenario.Instance.GetChampionsCatalogEntry(container.NextId);
        }

        public static ChampionsCatalogEntryContainer GetLastLevel(this ChampionsCatalogEntryContainer container)
        {
            // The loop exits only on a null entry or a negative NextId; for example, the chain 3 →
            // 7 → -1 returns entry 7, and a null container returns null.
            while (true)
            {
                if (container == null || container.NextId < 0)
                {
                    return container;
                }

                container = ReferenceDataScenario.Instance.GetChampionsCatalogEntry(container.NextId);
            }
        }

        public static float GetNormalizedHealth(this ChampionsCatalogEntryContainer container)
        {
            var lastLevel = container.GetLastLevel();

            // This branch is also taken for a null container, since GetLastLevel returns null for
            // it, so callers get NaN instead of an exception.
            if (lastLevel == null)
            {
                return float.NaN;
            }

            float health = container.Health;
            float lastHealth = lastLevel.Health;

            // Health 300 with a last-level health of 1200 gives 0.25; the last level itself gives
            // 1.
            return health / lastHealth;
        }

        public static float GetNormalizedPreparationTime(this ChampionsCatalogEntryContainer container)
        {
            var lastLevel = container.GetLastLevel();

            if (lastLevel == null)
            {
                return float.NaN;
            }

            var preparationTime = container.PreparationTime.TotalSeconds;
            var lastPreparationTime = lastLevel.PreparationTime.TotalSeconds;

            // Uses TotalSeconds, so fractional seconds count; the double ratio is narrowed to
            // float.
            return (float)(preparationTime / lastPreparationTime);
        }

        public static float GetNormalizedPreparationPrice(this ChampionsCatalogEntryContainer container)
        {
            var lastLevel = container.GetLastLevel();

            if (lastLevel == null)
            {
                return float.NaN;
            }

            float preparationPrice = container.PreparationPrice;
            float lastPreparationPrice = lastLevel.PreparationPrice;

            return preparationPrice / lastPreparationPrice;
        }

        public static float GetNormalizedEnergyBurnSpeed(this ChampionsCatalogEntryContainer container)
        {
            var lastLevel = container.GetLastLevel();

            if (lastLevel == null)
            {
                return float.NaN;
            }

            float energyBurnSpeed = container.EnergyBurnSpeed;
            float lastEnergyBurnSpeed = lastLevel.EnergyBurnSpeed;

            return energyBurnSpeed / lastEnergyBurnSpeed;
        }

        public static ChampionsCatalogEntryContainer GetPreviousLevel(this ChampionsCatalogEntryContainer container)
        {
            if (container == null)
            {
                return null;
            }

            var catalog = ReferenceDataScenario.Instance.ChampionsCatalog;

            // Linear scan of the whole catalog; the first entry whose NextId equals this Id wins,
            // and the first level of a chain yields null.
            foreach (var item in catalog)
            {
                if (item.NextId == container.Id)
                {
                    return item;
                }
            }

            return null;
        }

        public static UltimatesDataCatalogEntryContainer GetUltimatesCatalogEntry(this ChampionsCatalogEntryContainer container)
        {
            // A null container returns null; otherwise UltimateId is resolved through the scenario
            // lookup.
            return container == null ? null : ReferenceDataScenario.Instance.GetUltimatesCatalogEntry(container.UltimateId);
        }
    }
}
