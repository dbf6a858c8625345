using SollaRix.Client.Network.Scenarios;
using SollaRix.Services.Containers.TowerBuildings.Catalog;
using SollaRix.Services.Containers.TowerBuildings.Develop;
using SollaRix.Services.Enums.TowerBuildings;
using System.Collections.Generic;

namespace SollaRix.Client.Extensions
{
    /// <summary>
    /// Класс расширяющих функций <see cref="TbCatalogItemContainer"/>.
    /// </summary>
    public static class TbCatalogItemContainerExtensions
    {
        /// <summary>
        /// Получение следующего уровня здания.
        /// </summary>
        /// <param name="item">Здание.</param>
        /// <returns>Следующий уровень или null, если его нет.</returns>
        public static TbCatalogItemContainer GetNextLevel(this TbCatalogItemContainer item)
        {
            // A negative NextLevelId means the building is at its top level. A null item throws
            // here.
            if (item.NextLevelId >= 0)
            {
                return ReferenceDataScenario.Instance.GetCatalogItem(item.NextLevelId);
            }

            return null;
        }

        /// <summary>
        /// Получение предыдущего уровня здания.
        /// </summary>
        /// <param name="item">Здание.</param>
        /// <returns>Предыдущий уровень или null, если его нет.</returns>
        public static TbCatalogItemContainer GetPrevLevel(this TbCatalogItemContainer item)
        {
            var catalog = ReferenceDataScenario.Instance.Catalog;

            for (int i = 0, count = catalog.Length; i < count; i++)
            {
                var catalogItem = catalog[i];
                // Matches this item's TowerBuildingId against the other entries' NextLevelId, so
                // the first entry in the catalog that points here is returned.
                if (catalogItem.NextLevelId == item.TowerBuildingId)
                {
                    return catalogItem;
                }
            }

            return null;
        }

        /// <summary>
        /// Расширеяющий метод для проверки типа здания.
        /// </summary>
        /// <param name="item">Проверяемое здание.</param>
        /// <returns>Результат проверки на принадлежность типам <see cref="TbTypes.ManaStorage"/> и <see cref="TbTypes.GoldStorage"/>.</returns>
		public static bool IsStorage(this TbCatalogItemContainer item)
        {
            return item.TowerBuildingType == TbTypes.ManaStorage || item.TowerBuildingType == TbTypes.GoldStorage;
        }


        /// <summary>
        /// Counts TownHall along with the two storage types.
        /// </summary>
        public static bool IsStorageOrMainHall(this TbCatalogItemContainer item)
        {
            return item.IsStorage() || item.TowerBuildingType == TbTypes.TownHall;
        }

        /// <summary>
        /// Расширеяющий метод для проверки типа здания.
        /// </summary>
        /// <param name="item">Проверяемое здание.</param>
        /// <returns>Результат проверки на принадлежность типам <see cref="TbTypes.ManaMine"/> и <see cref="TbTypes.GoldMine"/>.</returns>
		public static bool IsMine(this TbCatalogItemContainer item)
        {
            return item.TowerBuildingType == TbTypes.ManaMine || item.TowerBuildingType == TbTypes.GoldMine;
        }


        /// <summary>
        /// Расширеяющий метод для поиска здания с минимальным временем до окончания строительства.
        /// </summary>
        /// <param name="containers">Проверяемые здания.</param>
        /// <returns>Контейнер <see cref="TBDevContainer"/> с минимальным временем до окончания строительства.</returns>
        public static TBDevContainer FindMinBuildTimeRemainsContainer(this IEnumerable<TBDevContainer> containers)
        {
            // Returns null for an empty sequence. On ties, the earliest container in the sequence
            // is kept.
            TBDevContainer result = null;

            foreach (var cont in containers)
            {
                // A null element is also taken as the "first" value, so the comparison that
                // follows can throw on it.
                if(result == null)
                {
                    result = cont;
                    continue;
                }

                if(cont.BuildTimeRemains < result.BuildTimeRemains)
                {
                    result = cont;
                }
            }

            return result;
        }

        /// <summary>
        /// Расширеяющий метод для проверки типа здания.
        /// </summary>
        /// <param name="catalogItem">Проверяемое здание.</param>
        /// <returns>Результат проверки на принадлежность типам <see cref="TbTypes.City"/>, <see cref="TbTypes.Fence"/>, <see cref="TbTypes.Bonus"/> и <see cref="TbTypes.Trap"/>.</returns>
        public static bool IsInstantConstruction(this TbCatalogItemContainer catalogItem)
        {
            return catalogItem.TowerBuildingType == TbTypes.City ||
                   catalogItem.TowerBuildingType == TbTypes.Fence ||
                   catalogItem.TowerBuildingType == TbTypes.Bonus ||
                   catalogItem.TowerBuildingType == TbTypes.Trap;
        }
    }
}
