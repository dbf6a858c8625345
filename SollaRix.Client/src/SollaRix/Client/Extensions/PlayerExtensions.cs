using SollaRix.Services.Containers.Credentials;
using SollaRix.Services.Enums;
using UnityEngine;

namespace SollaRix.Client.Extensions
{
    /// <summary>
    /// Класс расширяющих функций для <see cref="PlayerContainer"/>.
    /// </summary>
    public static class PlayerExtensions
    {
        /// <summary>
        /// Получить ресурс.
        /// </summary>
        /// <param name="player"><see cref="PlayerContainer"/>.</param>
        /// <param name="resourceTypes">Тип ресурса.</param>
        /// <returns>Возвращает кол-во ресурса.</returns>
        public static int Get(this PlayerContainer player, ResourceTypes resourceTypes)
        {
            // Crystals, gold and mana are the only resources handled. Any other type is logged and
            // read as 0.
            switch (resourceTypes)
            {
                case ResourceTypes.Gold:
                    return player.Gold;
                case ResourceTypes.Mana:
                    return player.Mana;
                case ResourceTypes.Gems:
                    return player.Crystals;
                default:
                    Debug.LogError("Unhandled resource type: " + resourceTypes);
                    return 0;
            }
        }

        /// <summary>
        /// Установка ресурса.
        /// </summary>
        /// <param name="player"><see cref="PlayerContainer"/>.</param>
        /// <param name="resourceTypes">Тип ресурса.</param>
        /// <param name="amount">Количество ресурса.</param>
        public static void Set(this PlayerContainer player, ResourceTypes resourceTypes, int amount)
        {
            switch (resourceTypes)
            {
                case ResourceTypes.Gold:
                    player.Gold = amount;
                    break;
                case ResourceTypes.Mana:
                    player.Mana = amount;
                    break;
                case ResourceTypes.Gems:
                    player.Crystals = amount;
                    break;
                default:
                    // An unknown type is logged and nothing is written.
                    Debug.LogError("Unhandled resource type: " + resourceTypes);
                    break;
            }
        }

        /// <summary>
        /// Трата ресурса.
        /// </summary>
        /// <param name="player"><see cref="PlayerContainer"/>.</param>
        /// <param name="resourceTypes">Тип ресурса.</param>
        /// <param name="amount">Количество ресурса.</param>
        public static void Take(this PlayerContainer player, ResourceTypes resourceTypes, int amount)
        {
            // No lower bound is applied, so taking more than the player has leaves a negative
            // amount. There is no overflow check either.
            player.Set(resourceTypes, player.Get(resourceTypes) - amount);
        }

        /// <summary>
        /// Получение ресурса.
        /// </summary>
        /// <param name="player"><see cref="PlayerContainer"/>.</param>
        /// <param name="resourceTypes">Тип ресурса.</param>
        /// <param name="amount">Количество ресурса.</param>
        public static void Give(this PlayerContainer player, ResourceTypes resourceTypes, int amount)
        {
            // Giving is a Take with the sign flipped. Example: Give(Gold, 50) on 100 gold gives
            // 150.
            player.Take(resourceTypes, -amount);
        }
    }
}
