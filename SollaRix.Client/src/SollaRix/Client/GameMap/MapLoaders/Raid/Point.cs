/*
 * Collects one waypoint's incident edges and the set of cells they cover, starting with the
 * waypoint's own cell. AddEdge adds the edge's interior cells and both ends, and AddMarker skips
 * any cell already present. Example: for a waypoint at (0,0) with edges to (3,0) and (0,2),
 * Positions holds (0,0), (1,0), (2,0), (3,0), (0,1) and (0,2).
 */
using System.Collections.Generic;
using SollaRix.Services;

namespace SollaRix.Client.GameMap.MapLoaders.Raid
{
    internal sealed class Point
    {
        public List<Edge> Edges;
        public Pointer Pointer;
        public List<IntVector2> Positions;

        public Point(Pointer pointer)
        {
            Pointer = pointer;
            Edges = new List<Edge>();
            Positions = new List<IntVector2>
            {
                pointer.Position
            };
        }


        public void AddEdge(Edge edge)
        {
            Edges.Add(edge);
            foreach (IntVector2 vector in edge.Line)
            {
                AddMarker(vector);
            }

            AddMarker(edge.StartPos);
            AddMarker(edge.EndPos);
        }

        private void AddMarker(IntVector2 vector)
        {
            foreach (IntVector2 v in Positions)
            {
                if (v == vector)
                    return;
            }
            Positions.Add(vector);
        }
    }
}
