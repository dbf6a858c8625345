using System;
using System.Linq;
using System.Collections.Generic;

using ProtoBuf;
namespace SollaRix.Services
{
    /// <summary>
    /// Waypoint node. Nabers holds the IDs of connected nodes, with no duplicates added by Connect.
    /// </summary>
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    [Serializable]
    public struct Pointer
    {
        public ushort ID;
        public IntVector2 Position;
        public ushort[] Nabers;

        /// <summary>
        /// Создать связь с указанным нодом.
        /// </summary>
        /// <param name="naberID">Ид ближайшего нода.</param>
        public void Connect(ushort naberID)
        {
            // Nabers must not be null here. This is a struct, so the change applies only to the
            // variable it is called on.
            if (Nabers.Contains(naberID)) return;

            // The array grows by one on each new link. The existing order is kept and the new ID
            // goes last.
            var list = new ushort[this.Nabers.Length + 1];
            this.Nabers.CopyTo(list, 0);
            list[list.Length - 1] = naberID;

            this.Nabers = list;
        }

        /// <summary>
        /// Удалить связь с указанным нодом.
        /// </summary>
        /// <param name="naberID">Ид ближайшего нода.</param>
        public void RemoveNaber(ushort naberID)
        {
            // существует ли связь с нодом?
            if (!Nabers.Contains(naberID)) return;

            // удалить связь.
            var list = new List<ushort>(Nabers);
            // Only the first occurrence is removed.
            list.Remove(naberID);

            Nabers = list.ToArray();
        }
    }
}
