/*
 * Compares bytes by value through one shared Instance, since the constructor is private; the
 * members are explicit interface implementations, reachable only through an
 * IEqualityComparer<byte> reference.
 */
using System;
using System.Collections.Generic;

namespace SollaRix.Client.Extensions.EqualityComparers
{
    public sealed class ByteEqualityComparer : IEqualityComparer<Byte>
    {
        private ByteEqualityComparer() { }
        public static readonly IEqualityComparer<Byte> Instance = new ByteEqualityComparer();

        bool IEqualityComparer<Byte>.Equals(Byte x, Byte y)
        {
            return x == y;
        }

        int IEqualityComparer<Byte>.GetHashCode(Byte obj)
        {
            return obj.GetHashCode();
        }
    }
}
