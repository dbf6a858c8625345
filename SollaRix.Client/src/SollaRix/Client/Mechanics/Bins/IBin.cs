using System;
using System.Collections.Generic;

namespace SollaRix.Client.Mechanics.Bins
{
    /// <summary>
    /// Stock of one kind of city object (tiles, traps or buildings) that the player may still
    /// place, counted by type name.
    /// </summary>
    public interface IBin
    {
        Boolean Contains(String type);

        Int32 FreeCountOf(String type);

        Int32 TotalCountOf(String type);

        Int32 MaxUpgradeLevel(String type);

        Int32 NextTownHallLevel(String type);

        IEnumerable<String> Types { get; }

        /// <summary>
        /// Gives one object of the type back to the stock.
        /// </summary>
        Boolean Push(String type);
    }
}
