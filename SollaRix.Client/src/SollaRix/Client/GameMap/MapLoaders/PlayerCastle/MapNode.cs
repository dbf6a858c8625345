/*
 * Treats a point on the castle map as a graph node whose neighbours come from the map's edges, and
 * carries mutable Weight and Closest fields for callers to set; equality and hashing use only
 * Position, so those fields are ignored when nodes are compared.
 */
namespace SollaRix.Client.GameMap.MapLoaders.PlayerCastle
{
    using System;
    using System.Collections.Generic;

    using SollaRix.Services;

    public sealed class MapNode : IEquatable<MapNode>
    {
        public readonly IntVector2 Position;

        public int Weight;

        public MapNode Closest;

        public MapNode(IntVector2 position)
        {
            this.Position = position;
        }

        /// <summary>
        /// A position strictly inside an edge reaches both endpoints, while an endpoint reaches
        /// only the opposite end; a node can be yielded once per matching edge.
        /// </summary>
        public IEnumerable<MapNode> GetNeighbours(MapContainer map)
        {
            foreach (var edge in map.Edges)
            {
                if (edge.Contains(Position))
                {
                    if (edge.Inside(Position))
                    {
                        yield return map.Node(edge.Start);
                        yield return map.Node(edge.End);
                    }
                    else
                    {
                        var isStart = edge.Start == Position;
                        MapNode node;

                        if (isStart)
                        {
                            node = map.Node(edge.End);
                            yield return node;
                        }
                        else
                        {
                            node = map.Node(edge.Start);
                            yield return node;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Assumes both positions share a row or column: an X gap of 3 gives 3, and an equal X
        /// gives the Z gap instead.
        /// </summary>
        public int EdgeLength(MapNode other)
        {
            var diff = (this.Position - other.Position).Abs();
            return diff.X > 0 ? diff.X : diff.Z;
        }

        public bool Equals(MapNode other)
        {
            return other != null && other.Position == Position;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as MapNode);
        }

        public override int GetHashCode()
        {
            return Position.GetHashCode();
        }

        /// <summary>
        /// Returns a negative value when n1 is lighter, which orders nodes by ascending Weight.
        /// </summary>
        public static int WeightComparison(MapNode n1, MapNode n2)
        {
            return n1.Weight - n2.Weight;
        }
    }
}
