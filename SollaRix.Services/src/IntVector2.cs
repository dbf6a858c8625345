/*
 * Integer two-component vector on an X/Z grid, serialized by protobuf through its two public
 * fields. It offers value equality that agrees across ==, Equals and GetHashCode, componentwise
 * arithmetic, dot products and quarter-turn rotation. GridDirections holds the four unit steps in
 * the same order that Rotate steps through.
 */
using System;
using ProtoBuf;

namespace SollaRix.Services
{
    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public struct IntVector2 : IEquatable<IntVector2>
    {
        public int X;
        public int Z;

        public IntVector2(int x, int z)
        {
            X = x;
            Z = z;
        }

        // Some arithmetic constants.
        public static readonly IntVector2 Zero = new IntVector2(0, 0);
        public static readonly IntVector2 One = new IntVector2(1, 1);
        public static readonly IntVector2 Forward = new IntVector2(0, 1);
        public static readonly IntVector2 Backward = new IntVector2(0, -1);
        public static readonly IntVector2 Right = new IntVector2(1, 0);
        public static readonly IntVector2 Left = new IntVector2(-1, 0);
        public static readonly IntVector2 MaxValue = new IntVector2(int.MaxValue, int.MaxValue);
        public static readonly IntVector2 MinValue = new IntVector2(int.MinValue, int.MinValue);

        /// <summary>
        /// Index r equals Forward.Rotate(r): Forward (0,1) turns to Right (1,0), Backward (0,-1),
        /// then Left (-1,0).
        /// </summary>
        public static readonly IntVector2[] GridDirections = { Forward, Right, Backward, Left };

        public bool Equals(IntVector2 other)
        {
            return X == other.X && Z == other.Z;
        }

        /// <summary>
        /// Clamps each component to the range -1..1, e.g. (5,-3) becomes (1,-1). It changes this
        /// instance in place and also returns the clamped value.
        /// </summary>
        public IntVector2 ChopOff()
        {
            if (X > 1)
            {
                X = 1;
            }
            else if (X < -1)
            {
                X = -1;
            }

            if (Z > 1)
            {
                Z = 1;
            }
            else if (Z < -1)
            {
                Z = -1;
            }

            return this;
        }

        /// <summary>
        /// Turns by rotation quarter turns in the order of GridDirections. Only 0 to 3 are
        /// accepted; any other byte throws ArgumentOutOfRangeException.
        /// </summary>
        public IntVector2 Rotate(byte rotation)
        {
            switch (rotation)
            {
                // forward
                case 0:
                    return this;
                // right
                case 1:
                    return new IntVector2(Z, -X);
                // backward
                case 2:
                    return new IntVector2(-X, -Z);
                // left
                case 3:
                    return new IntVector2(-Z, X);
            }

            throw new ArgumentOutOfRangeException("rotation");
        }

        public IntVector2 Abs()
        {
            return new IntVector2(Math.Abs(X), Math.Abs(Z));
        }

        /// <summary>
        /// Sum of squared components with no square root, e.g. (3,4) gives 25.
        /// </summary>
        public int SqrMagnitude()
        {
            return X * X + Z * Z;
        }

        public int Dot(IntVector2 other)
        {
            return Dot(this, other);
        }

        public override string ToString()
        {
            return string.Format("x:{0} z:{1}", X, Z);
        }

        public override bool Equals(object obj)
        {
            return obj is IntVector2 && Equals((IntVector2)obj);
        }

        public override int GetHashCode()
        {
            // Mixes both components so swapped pairs rarely collide, e.g. (1,2) gives 397^2 = 399.
            return (X * 397) ^ Z;
        }

        public static bool operator ==(IntVector2 one, IntVector2 two)
        {
            return one.X == two.X && one.Z == two.Z;
        }

        public static bool operator !=(IntVector2 one, IntVector2 two)
        {
            return !(one == two);
        }

        /// <summary>
        /// Multiplies component by component, not a dot or cross product: (2,3)*(4,5) is (8,15).
        /// </summary>
        public static IntVector2 operator *(IntVector2 one, IntVector2 two)
        {
            var returnValue = new IntVector2(one.X * two.X, one.Z * two.Z);
            return returnValue;
        }

        public static IntVector2 operator +(IntVector2 one, IntVector2 two)
        {
            var returnValue = new IntVector2(one.X + two.X, one.Z + two.Z);
            return returnValue;
        }

        public static IntVector2 operator -(IntVector2 one, IntVector2 two)
        {
            var returnValue = new IntVector2(one.X - two.X, one.Z - two.Z);
            return returnValue;
        }

        public static IntVector2 operator -(IntVector2 v)
        {
            return new IntVector2(-v.X, -v.Z);
        }

        public static int Dot(IntVector2 v1, IntVector2 v2)
        {
            return v1.X * v2.X + v1.Z * v2.Z;
        }

        /// <summary>
        /// Compares by the sum X+Z, not per component, e.g. (3,-1) sums to 2 and (0,1) to 1, so
        /// (0,1) is returned. On equal sums v2 is returned.
        /// </summary>
        public static IntVector2 Min(IntVector2 v1, IntVector2 v2)
        {
            return v1.X + v1.Z
                   < v2.X + v2.Z ? v1 : v2;
        }

        /// <summary>
        /// Uses the same X+Z sum as Min. On equal sums v2 is also returned.
        /// </summary>
        public static IntVector2 Max(IntVector2 v1, IntVector2 v2)
        {
            return v1.X + v1.Z
                   > v2.X + v2.Z ? v1 : v2;
        }
    }
}
