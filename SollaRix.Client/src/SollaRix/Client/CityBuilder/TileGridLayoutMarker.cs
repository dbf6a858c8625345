/*
 * Serializable grid cell of a footprint, where X and Z hold its offset from the tile origin and
 * four flags mark which neighbouring sides it connects to. Position wraps X and Z as an
 * IntVector2. Rotated and absolute positions rotate that offset and then add the tile position.
 * GetDirections turns the flags into a cached vector list that the rotated overload and IsStraight
 * both reuse.
 */
using SollaRix.Services;
using UnityEngine;
using System;
using System.Collections.Generic;

namespace SollaRix.Client.CityBuilder
{
    [Serializable]
    public class TileGridLayoutMarker
    {
        [SerializeField]
        public int X;
        [SerializeField]
        public int Z;
        [SerializeField]
        public bool Forward;
        [SerializeField]
        public bool Backward;
        [SerializeField]
        public bool Left;
        [SerializeField]
        public bool Right;
        [SerializeField]
        public bool IsEntrance;

        /// <summary>
        /// Cached on first call. Changing the direction flags afterwards does not update it.
        /// </summary>
        IntVector2[] _directions;

        public TileGridLayoutMarker()
        {
        }

        public TileGridLayoutMarker(int x, int z)
        {
            // Position's setter writes X and Z, so both constructors store their input through it.
            Position = new IntVector2(x, z);
        }

        public TileGridLayoutMarker(IntVector2 position)
        {
            Position = position;
        }

        public bool IsZero
        {
            get { return X == 0 && Z == 0; }
        }

        /// <summary>
        /// True only for exactly two opposite connections. Because of the order in GetDirections,
        /// Forward/Backward or Right/Left are the only pairs that can qualify.
        /// </summary>
        public bool IsStraight
        {
            get
            {
                IntVector2[] directions = GetDirections();
                // One, three or four connections fail here, and a two-connection corner such as
                // Forward with Right fails the opposite check below.
                if (directions.Length != 2)
                {
                    return false;
                }
                IntVector2 dir1 = directions[0];
                IntVector2 dir2 = directions[1];

                return dir2 == -dir1;
            }
        }

        public IntVector2 Position
        {
            // A new value is built on each read, so changing the returned vector does not touch X
            // or Z.
            get { return new IntVector2(X, Z); }
            set
            {
                X = value.X;
                Z = value.Z;
            }
        }

        public IntVector2 GetAbsolutePosition(IntVector2 tilePosition, byte rotation)
        {
            // The offset is rotated around the tile origin before the tile position is added, so
            // the tile position itself is never rotated.
            IntVector2 pos = GetRotatedRelativePosition(rotation);
            return new IntVector2
            {
                X = tilePosition.X + pos.X,
                Z = tilePosition.Z + pos.Z
            };
        }

        public IntVector2 GetRotatedRelativePosition(byte rotation)
        {
            return Position.Rotate(rotation);
        }

        public IntVector2[] GetDirections()
        {
            if (_directions == null)
            {
                // Order is Forward, Backward, Right, Left. IsStraight and the endpoint order
                // depend on it.
                List<IntVector2> directions = new List<IntVector2>(4);
                if (Forward) directions.Add(IntVector2.Forward);
                if (Backward) directions.Add(IntVector2.Backward);
                if (Right) directions.Add(IntVector2.Right);
                if (Left) directions.Add(IntVector2.Left);
                _directions = directions.ToArray();
            }

            return _directions;
        }

        public IntVector2[] GetDirections(byte rotation)
        {
            IntVector2[] directions = GetDirections();
            // A new array is returned on each call, so callers of this overload cannot change the
            // cached unrotated directions through it.
            IntVector2[] result = new IntVector2[directions.Length];
            for (int i = 0, len = directions.Length; i < len; i++)
            {
                result[i] = directions[i].Rotate(rotation);
            }
            return result;
        }

        /// <summary>
        /// Copies the position only; the direction flags and IsEntrance return to their defaults.
        /// </summary>
        public TileGridLayoutMarker Clone()
        {
            return new TileGridLayoutMarker(Position);
        }

        public override string ToString()
        {
            // Only the position is printed, and the direction flags are left out.
            return Position.ToString();
        }

        public static TileGridLayoutMarker GetZero()
        {
            // Returns a new marker on each call, not a shared instance.
            return new TileGridLayoutMarker(0, 0);
        }
    }
}
