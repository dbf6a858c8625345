using System.Collections.Generic;
using SollaRix.Services.Containers.Credentials;

namespace SollaRix.Client.Extensions
{
    /// <summary>
    /// Extension methods for the player's list of shield cooldowns.
    /// </summary>
    public static class CoolDownItemListExtensions
    {
        /// <summary>
        /// Cooldown of the shield with the given id; null when the shield has none or the list is
        /// null.
        /// </summary>
        /// <param name="items">Cooldown list.</param>
        /// <param name="shieldId">Shield id.</param>
        public static CoolDownItem GetCooldownItem(this List<CoolDownItem> items, int shieldId)
        {
            if (items == null)
            {
                return null;
            }

            for (int i = 0, count = items.Count; i < count; i++)
            {
                CoolDownItem item = items[i];
                if (item != null && item.ShieldId == shieldId)
                {
                    return item;
                }
            }

            return null;
        }
    }
}
