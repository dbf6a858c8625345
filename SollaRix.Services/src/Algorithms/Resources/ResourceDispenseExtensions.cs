/*
 * Spreads an amount of a resource across storages, giving each an equal share per round. A storage
 * that cannot take its share is filled to capacity and dropped, and later rounds split what is
 * left over the rest. Only the caller's list is copied, so the ResourceStorageState objects it
 * holds get their Quantity changed in place. Anything that fits in no storage is not returned.
 */
using System;
using System.Collections.Generic;

namespace SollaRix.Services.Algorithms.Resources
{
    public static class ResourceDispenseExtensions
    {
        /// <summary>
        /// Распределяет указанное кол-во ресурсов по заданным хранилищам.
        /// </summary>
        /// <param name="resourceQuantity">Кол-во ресурсов.</param>
        /// <param name="storages">Хранилища.</param>
        /// <param name="saveCurrentState">Сохранять ли существующее распределение.</param>
        public static void DispenseResources(this IList<ResourceStorageState> storages, int resourceQuantity, bool saveCurrentState = false)
        {
            DispenseResourcesInternal(new List<ResourceStorageState>(storages), resourceQuantity, saveCurrentState);
        }

        /// <summary>
        /// Распределяет указанные кол-во ресурса по заданным хранилищам.
        /// </summary>
        /// <param name="storages">Хранилища.</param>
        /// <param name="resourceQuantity">Кол-во ресурсов.</param>
        /// <param name="saveCurrentState">Сохранять ли существующее распределение.</param>
        private static void DispenseResourcesInternal(this IList<ResourceStorageState> storages, int resourceQuantity, bool saveCurrentState = false)
        {
            // Чистим хранилища
            if (!saveCurrentState)
                ResetResources(storages);

            while (storages.Count > 0)
            {
                var i = 0;
                var storagesCount = storages.Count;
                var checkIndex = 0;
                // The share is rounded up so a round never leaves a remainder behind; example: 10
                // units over empty storages with capacities 2, 10, 10 gives a share of 4. The
                // first storage takes 2 and is removed, and the next two take 4 each, leaving 0.
                var surplus = (int)Math.Ceiling(((double)resourceQuantity) / storagesCount);
                while (i < storagesCount)
                {
                    var storage = storages[checkIndex];
                    var freeCapacity = storage.FreeCapacity;
                    // Near the end of a round, the rounded-up share can be more than what is left,
                    // so the smaller of the two is given.
                    var positive = Math.Min(resourceQuantity, surplus);
                    if (freeCapacity < positive)
                    {
                        storage.Quantity += freeCapacity;
                        resourceQuantity -= freeCapacity;
                        // checkIndex is not advanced here because RemoveAt shifts the next storage
                        // into the current slot.
                        storages.RemoveAt(checkIndex);
                    }
                    else
                    {
                        storage.Quantity += positive;
                        resourceQuantity -= positive;
                        checkIndex++;
                    }
                    i++;
                }

                // The round is repeated while resource remains and some storage still has room;
                // each new round recomputes the share from the smaller list.
                if (resourceQuantity <= 0 || storages.Count <= 0)
                    break;
            }
        }

        /// <summary>
        /// Обнуляет текущее состояние ресурса.
        /// </summary>
        /// <param name="storages">Хранилища.</param>
        private static void ResetResources(this IList<ResourceStorageState> storages)
        {
            for (var i = 0; i < storages.Count; i++)
            {
                var st = storages[i];
                st.Quantity = 0;
                // Writes the same reference back; the zeroing itself happens on the shared object
                // through st.
                storages[i] = st;
            }
        }
    }
}
