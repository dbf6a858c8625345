using System;
using SollaRix.Services;

namespace SollaRix.Client.CityBuilder
{
    /// <summary>
    /// Open side of a layout cell: the cell (Offset) and the grid direction it opens to. Two
    /// endpoints are equal when both values are equal.
    /// </summary>
    [Serializable]
    public struct TileEndpoint : IEquatable<TileEndpoint>
    {
        public static readonly TileEndpoint Empty = new TileEndpoint();

        public IntVector2 Offset { get; set; }

        public IntVector2 Direction { get; set; }

        /// <summary>
        /// The cell next to the open side.
        /// </summary>
        public IntVector2 DirectedPosition
        {
            get { return Offset + Direction; }
        }

        public bool Equals(TileEndpoint other)
        {
            return Offset == other.Offset && Direction == other.Direction;
        }

        public override bool Equals(object obj)
        {
            return obj is TileEndpoint && Equals((TileEndpoint)obj);
        }

        public override int GetHashCode()
        {
            return (Offset.GetHashCode() * 397) ^ Direction.GetHashCode();
        }

        public override string ToString()
        {
            return string.Format("offset:({0}) direction:({1})", Offset, Direction);
        }

        public static bool operator ==(TileEndpoint one, TileEndpoint two)
        {
            return one.Equals(two);
        }

        public static bool operator !=(TileEndpoint one, TileEndpoint two)
        {
            return !one.Equals(two);
        }
    }
}
