/*
 * Compares ints by value with int.Equals and hashes them with int.GetHashCode; the private
 * constructor leaves the static Instance as the only object.
 */
using System;
using System.Collections.Generic;

namespace SollaRix.Client.Extensions.EqualityComparers
{
    public sealed class Int32EqualityComparer : IEqualityComparer<Int32>
    {
        private Int32EqualityComparer() { }
        public static readonly Int32EqualityComparer Instance = new Int32EqualityComparer();

        public bool Equals(int x, int y)
        {
            return x.Equals(y);
        }

        public Int32 GetHashCode(Int32 obj)
        {
            return obj.GetHashCode();
        }
    }
}
