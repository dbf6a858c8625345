using System;
using System.Collections.Generic;
using System.Linq;

namespace SollaRix.Services.Algorithms.Resources
{
    public static class ResourceDiscardExtensions
    {
        /// <summary>
        /// Списывает указанное кол-во ресурсов с помощью плавного алгоритма.
        /// </summary>
        /// <param name="amount">Необходимое списать кол-во ресурсов.</param>
        /// <param name="storages">Хранилища ресурсов, на которых следует искать эти ресурсы.</param>
        /// <returns>Остаток.</returns>
        public static int DiscardResources(this IList<ResourceStorageState> storages, int amount)
        {
            return DiscardResourcesInternal(EmptyStorages(storages), amount);
        }

        /// <summary>
        /// Списывает указанное кол-во ресурсов с помощью плавного алгоритма.
        /// </summary>
        /// <param name="amount">Необходимое списать кол-во ресурсов.</param>
        /// <param name="storages">Хранилища ресурсов, на которых следует искать эти ресурсы.</param>
        /// <returns>Остаток.</returns>
        private static int DiscardResourcesInternal(this IList<ResourceStorageState> storages, int amount)
        {
            var remainder = 0;
            var storagesCount = storages.Count;
            var checkIndex = 0;
            // With no non-empty storages, nothing can be taken, so the whole amount comes back.
            if (storages.Count <= 0)
            {
                return amount;
            }
            
            // Each storage first gets an equal share; for example, 10 over 3 storages takes 3 from
            // each and leaves 1 in the remainder.
            var surplus = amount / storages.Count;
            remainder = amount - storages.Count * surplus;
            for (var i = 0; i < storagesCount; i++)
            {
                // checkIndex only advances when nothing is removed, because RemoveAt shifts the
                // next storage into the current slot.
                var storage = storages[checkIndex];
                var quantity = storage.Quantity;
                if (quantity < surplus)
                {
                    // A storage holding less than its share is drained, and whatever it could not
                    // cover moves into the remainder for the fuller storages.
                    remainder += surplus - storage.Quantity;
                    storage.Quantity = 0;
                    storages.RemoveAt(checkIndex);
                }
                else
                {
                    storage.Quantity -= surplus;
                    checkIndex++;
                }
            }

            // The leftover is taken from the fullest storage first, and the loop only stops early
            // when every storage is empty; the return value is then the amount that could not be
            // taken.
            while (remainder != 0)
            {
                var storage = MostFullStorage(storages);
                if (storage == null)
                    break;
                
                if (storage.Quantity < remainder)
                {
                    remainder -= storage.Quantity;
                    storage.Quantity = 0;
                    storages.Remove(storage);
                }
                else
                {
                    storage.Quantity -= remainder;
                    remainder = 0;
                }
            }

            return remainder;
        }

        /// <summary>
        /// Убирает пустые хранилища ресурсов.
        /// </summary>
        /// <param name="storages">Список хранилищ.</param>
        private static List<ResourceStorageState> EmptyStorages(this IEnumerable<ResourceStorageState> storages)
        {
            // The copy is filtered, so removals during the discard leave the caller's list intact
            // while the storage objects themselves are still modified.
            return new List<ResourceStorageState>(storages.Where(s => s.Quantity > 0));
        }

        /// <summary>
        /// Ищет по максимуму заполненное хранилище ресурсов.
        /// </summary>
        /// <param name="storages">Список хранилищ.</param>
        private static ResourceStorageState MostFullStorage(this IList<ResourceStorageState> storages)
        {
            if (storages == null || storages.Count < 1)
                return null;

            var mostFull = storages[0];
            for (var i = 1; i < storages.Count; i++)
            {
                var storage = storages[i];
                if (storage.Quantity > mostFull.Quantity)
                    mostFull = storage;
            }

            return mostFull;
        }
    }
}
