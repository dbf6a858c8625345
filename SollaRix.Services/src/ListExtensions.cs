/*
 * Linear-search helpers that return the first index of a matching IntVector2, Structure or int, or
 * -1. The SafeContains overloads delegate to the matching SafeIndexOf. The list overloads treat a
 * null list as empty, but the array overload reads Length directly and so needs a non-null array.
 */
using System.Collections.Generic;
using SollaRix.Services.MapFormats.v4;

namespace SollaRix.Services
{
    public static class ListExtensions
    {
        public static bool SafeContains(this IList<IntVector2> list, IntVector2 v)
        {
            return list.SafeIndexOf(v) >= 0;
        }

        public static int SafeIndexOf(this IList<IntVector2> list, IntVector2 v)
        {
            if (list == null) return -1;
            // Count is read once, so the search covers only the items present when it starts.
            var length = list.Count;
            for (int i = 0; i < length; i++)
            {
                if (list[i] == v)
                {
                    return i;
                }
            }
            return -1;
        }

        public static bool SafeContains(this IList<Structure> list, Structure structure)
        {
            return list.SafeIndexOf(structure) >= 0;
        }

        /// <summary>
        /// Structures match on equal Id, Position, Rotation and Type, with Type compared by string
        /// value; a null list yields -1.
        /// </summary>
        public static int SafeIndexOf(this IList<Structure> list, Structure structure)
        {
            if (list != null)
            {
                var length = list.Count;
                for (int i = 0; i < length; i++)
                {
                    var item = list[i];
                    if (item.Id == structure.Id &&
                        item.Position == structure.Position && 
                        item.Rotation == structure.Rotation &&
                        item.Type == structure.Type)
                    {
                        return i;
                    }
                }
            }

            return -1;
        }

        /// <summary>
        /// A null array is not treated as empty here; reading Length throws NullReferenceException.
        /// </summary>
        public static int SafeIndexOf(this IntVector2[] array, IntVector2 v)
        {
            var length = array.Length;
            for (int i = 0; i < length; i++)
            {
                if (array[i] == v)
                {
                    return i;
                }
            }

            return -1;
        }

        /// <summary>
        /// Безопасно возвращает индекс указаного элемента.
        /// </summary>
        public static int SafeIndexOf(this IList<int> list, int value)
        {
            // A null list counts as empty rather than throwing.
            if (list == null)
            {
                return -1;
            }

            var length = list.Count;
            for (int i = 0; i < length; i++)
            {
                if (list[i] == value)
                {
                    return i;
                }
            }

            return -1;
        }
    }
}
