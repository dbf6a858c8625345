/*
 * Builds the raid's waypoint network from map.WayPoints. Waypoints are first placed in an array
 * indexed by ID and sized by the largest ID plus one; for example, IDs 0, 2 and 7 give length 8.
 * That array turns each neighbour ID in Nabers into a position. Each waypoint-neighbour pair
 * becomes an Edge, and AddEdge drops duplicates, so a link listed from both sides is kept once.
 * Each Point then gathers every edge that ends at its position.
 */
using System;
using System.Collections.Generic;
using SollaRix.Services;
using SollaRix.Services.MapFormats.v4;

namespace SollaRix.Client.GameMap.MapLoaders.Raid
{
    internal sealed class Graph
    {
        public List<Edge> Edges;

        public List<Point> Points;

        public Graph(Map map)
        {
            int maxPointID = 0;
            foreach (Pointer p in map.WayPoints)
            {
                if (p.ID > maxPointID) maxPointID = p.ID;
            }

            var pointMap = new Pointer[maxPointID + 1];

            foreach (Pointer p in map.WayPoints)
            {
                pointMap[p.ID] = p;
            }

            Edges = new List<Edge>();
            foreach (Pointer p in map.WayPoints)
            {
                foreach (ushort nID in p.Nabers)
                {
                    IntVector2 neighborPos = pointMap[nID].Position;

                    var e = new Edge(p.Position, neighborPos);
                    AddEdge(e);
                }
            }

            Points = new List<Point>(map.WayPoints.Length);
            foreach (Pointer p in map.WayPoints)
            {
                var aPoint = new Point(p);
                foreach (Edge e in Edges)
                {
                    if (e.EndSegmentContains(p.Position))
                        aPoint.AddEdge(e);
                }
                Points.Add(aPoint);
            }
        }

        /// <summary>
        /// Returns the cells of the waypoint at pointPos, meaning its own cell plus those of its
        /// edges; throws when no waypoint sits there.
        /// </summary>
        public IntVector2[] GetArea(IntVector2 pointPos)
        {
            foreach (Point nPoint in Points)
            {
                if (nPoint.Pointer.Position == pointPos)
                    return nPoint.Positions.ToArray();
            }

            throw new NotImplementedException(string.Format("Not found area at " + pointPos));
        }

        private void AddEdge(Edge nEdge)
        {
            foreach (Edge e in Edges)
            {
                if (e.Equals(nEdge))
                    return;
            }
            Edges.Add(nEdge);
        }
    }
}
