/*
 * Keeps a fixed grid of cells and tracks the tile components placed in them, through add and
 * remove callbacks that each cell calls back into this container. Those callbacks keep an id
 * lookup and a list of alley components. BuildAlleyGraph and RefreshAlleyGraph recompute each
 * alley's neighbours from adjacent cells, then walk connections depth-first from StartComponent.
 * BuildAlleyEdges traces edges outward from the start position, links edges that share endpoints,
 * makes one node per edge end, and runs a Dijkstra-style pass that leaves each node's distance in
 * Weight and its predecessor in Closest. StartComponent must be set before the edge or refresh
 * methods run.
 */
using System;
using System.Collections.Generic;
using System.Text;
using SollaRix.Client.CityBuilder;
using SollaRix.Services;
using SollaRix.Client.Extensions;
using EqualityComparers = SollaRix.Client.Extensions.EqualityComparers;
using UnityEngine;
using Debug = UnityEngine.Debug;

namespace SollaRix.Client.GameMap.MapLoaders.PlayerCastle
{
    public sealed class MapContainer
    {
        /// <summary>
        /// Components keyed by their Id cast to int; adding a second component with the same id
        /// replaces the first in this lookup.
        /// </summary>
        private readonly Dictionary<int, TileComponent> _components = new Dictionary<int, TileComponent>(EqualityComparers.Int32EqualityComparer.Instance);
        /// <summary>
        /// Holds only components for which RequieresAlleyUpdate is true, with no duplicates; both
        /// graph searches iterate this list.
        /// </summary>
        private readonly List<TileComponent> _alleys = new List<TileComponent>();
        private readonly List<MapEdge> _edges = new List<MapEdge>();
        private readonly List<MapNode> _nodes = new List<MapNode>();
        /// <summary>
        /// BuildAlleyGraph returns false when this is null or not a Tile; BuildAlleyEdges and
        /// RefreshAlleyGraph dereference it without checking.
        /// </summary>
        public TileComponent StartComponent;
        private readonly IntVector2 _size;
        /// <summary>
        /// Indexed as _xLines[x][z]; each inner list is one column of cells along z.
        /// </summary>
        private readonly List<List<MapCell>> _xLines;

        public MapContainer(IntVector2 size) : this(size.X, size.Z) { }

        public MapContainer(int xCells, int zCells)
        {
            // These checks only log. A zero count gives an empty grid, and a negative count makes
            // the List capacity constructor throw ArgumentOutOfRangeException.
            if (xCells <= 0) { Debug.LogError("Critical Error. xCells"); }
            if (zCells <= 0) { Debug.LogError("Critical Error. zCells"); }

            _xLines = new List<List<MapCell>>(xCells);

            for (var x = 0; x < xCells; x++)
            {
                var zLine = new List<MapCell>(zCells);

                for (var z = 0; z < zCells; z++)
                {
                    var cell = new MapCell(new IntVector2(x, z), this);
                    // Each cell reports components placed into or taken out of it through these
                    // callbacks, which keep _components and _alleys in step with the grid.
                    cell.ContainerAdd = CellOnContainerAdd;
                    cell.ContainerRemove = CellOnContainerRemove;
                    zLine.Add(cell);
                }

                _xLines.Add(zLine);
            }

            _size = new IntVector2(xCells, zCells);
        }

        #region PUBLIC API

        public IntVector2 Size { get { return _size; } }

        public int EdgeCount { get { return _edges.Count; } }

        public int NodeCount { get { return _nodes.Count; } }

        public IEnumerable<TileComponent> Alleys { get { return _alleys; } }

        public IEnumerable<MapEdge> Edges { get { return _edges; } }

        public IEnumerable<MapNode> Nodes { get { return _nodes; } }

        public IEnumerable<TileComponent> TileComponents { get { return _components.Values; } }

        /// <summary>
        /// Appends one line per cell, with x in the outer loop and z in the inner one, using each
        /// MapCell's own string form.
        /// </summary>
        public override string ToString()
        {
            var sb = new StringBuilder();

            for (var x = 0; x < Size.X; x++)
            {
                for (var z = 0; z < Size.Z; z++)
                {
                    sb.Append(Cell(x, z));
                    sb.AppendLine();
                }
            }

            return sb.ToString();
        }


        /// <summary>
        /// Bounds are half-open: with Size (4, 3), x runs 0..3 and z runs 0..2.
        /// </summary>
        public bool ContainsCell(int x, int z)
        {
            return (x >= 0 && x < Size.X) && (z >= 0 && z < Size.Z);
        }

        public bool ContainsCell(IntVector2 v)
        {
            return ContainsCell(v.X, v.Z);
        }


        public MapCell Cell(IntVector2 position)
        {
            return Cell(position.X, position.Z);
        }

        public MapCell Cell(int x, int z)
        {
            // The check only logs; an out-of-range x or z then throws from the List indexer on the
            // next line.
            if (x < 0 || x >= _xLines.Count)
            {
                Debug.LogError("Critical Error. X coordinate is out of expected values");
            }

            var zLine = _xLines[x];

            if (z < 0 || z >= zLine.Count)
            {
                Debug.LogError("Critical Error. Z coordinate is out of expected values");
            }

            return zLine[z];
        }


        public MapEdge Edge(int index)
        {
            // Logs, then still indexes, so a bad index throws ArgumentOutOfRangeException.
            if (index < 0 || index >= _edges.Count) { Debug.LogError("Critical Error. IndexOutOfRangeException"); }
            return _edges[index];
        }

        /// <summary>
        /// Linear scan in insertion order: returns the first edge containing the position, or null
        /// if none does.
        /// </summary>
        public MapEdge EdgeContaining(IntVector2 position)
        {
            for (int i = 0, iMax = EdgeCount; i < iMax; i++)
            {
                var edge = Edge(i);
                if (!edge.Contains(position)) { continue; }
                return edge;
            }
            return null;
        }


        /// <summary>
        /// No range check or log here; a bad index throws from the List indexer.
        /// </summary>
        public MapNode Node(int index)
        {
            return _nodes[index];
        }

        /// <summary>
        /// Linear search; skips null entries and returns null when no node sits at the position.
        /// </summary>
        public MapNode Node(IntVector2 position)
        {
            for (int i = 0, iMax = NodeCount; i < iMax; i++)
            {
                var node = Node(i);
                if (node != null && node.Position == position) { return node; }
            }
            return null;
        }

        /// <summary>
        /// Returns null when no component has this id.
        /// </summary>
        public TileComponent TileComponent(int clientId)
        {
            TileComponent result;
            _components.TryGetValue(clientId, out result);
            return result;
        }


        public bool BuildAlleyGraph()
        {
            if (StartComponent == null) { return false; }
            if (StartComponent.TileType != TileType.Tile) { return false; }

            // Every alley's neighbour and connection lists are cleared before the searches, so the
            // connection walk below only sees freshly built neighbour lists.
            for (int i = 0, iMax = _alleys.Count; i < iMax; i++)
            {
                var alley = _alleys[i];
                alley.Neighbours.Clear();
                alley.Connections.Clear();
                SearchNeighbours(alley);
            }
            SearchConnectionsStart(StartComponent);
            return true;
        }

        /// <summary>
        /// Refreshes neighbours around one changed component, then rebuilds every alley's
        /// connections from the start.
        /// </summary>
        public void RefreshAlleyGraph(TileComponent component)
        {

            // This first pass runs over the component's old neighbour list, so alleys it used to
            // touch rebuild their own neighbours.
            foreach (var neighbour in component.Neighbours)
            {
                SearchNeighbours(neighbour);
            }

            // Rebuilds the component's own neighbour list; the pass below then covers its new
            // neighbours.
            SearchNeighbours(component);

            foreach (var neighbour in component.Neighbours)
            {
                SearchNeighbours(neighbour);
            }

            // Connections are wiped for all alleys, not only nearby ones, because reachability
            // from the start can change anywhere.
            for (int i = 0, iMax = _alleys.Count; i < iMax; i++)
            {
                var alley = _alleys[i];
                alley.Connections.Clear();
            }

            SearchConnectionsStart(StartComponent);
        }

        public void BuildAlleyEdges()
        {
            _edges.Clear();
            // One edge is traced for each direction the start component offers at its own
            // position.
            var directions = StartComponent.GetDirectionsInPosition(StartComponent.Position);

            for (int i = 0, iMax = directions.Length; i < iMax; i++)
            {
                var edge = MapEdge.Build(this, StartComponent.Position, directions[i]);
                // An edge of one point or fewer has gone nowhere and is dropped.
                if (edge.PointsCount <= 1) { continue; }

                _edges.Add(edge);
                // The negated end direction is the way back into this edge, so the recursion does
                // not retrace it.
                BuildAlleyEdges(edge.End, -edge.EndDirection, edge);
            }

            // LinkAlleyEdges clears and recomputes every LinkedEdges list, so links added during
            // the recursion are replaced by endpoint sharing.
            LinkAlleyEdges();
        }


        /// <summary>
        /// Returns true when there are no alleys at all.
        /// </summary>
        public bool AllAlleysConnectedToStart()
        {
            for (int i = 0, iMax = _alleys.Count; i < iMax; i++)
            {
                var alley = _alleys[i];
                if (!alley.ConnectedToStart)
                {
                    return false;
                }
            }
            return true;
        }

        public void Clear()
        {


            for (int x = 0, xMax = Size.X; x < xMax; x++)
            {

                for (int z = 0, zMax = Size.Z; z < zMax; z++)
                {
                    Cell(x, z).Clear();
                }

                // Each column list is emptied after its cells are cleared, while Size keeps its
                // values.
                _xLines[x].Clear();
            }

            StartComponent = null;
            _alleys.Clear();
            _components.Clear();
            _edges.Clear();
            _nodes.Clear();
        }

        #endregion

        #region PRIVATE API

        /// <summary>
        /// Returns the existing node at this position if one exists, so edges sharing an endpoint
        /// share one node. Either way its Weight is reset to int.MaxValue and Closest to null
        /// before the shortest-path pass.
        /// </summary>
        private MapNode CreateNode(IntVector2 position)
        {
            var result = Node(position);
            if (result == null)
            {
                result = new MapNode(position) { Weight = int.MaxValue };
                _nodes.Add(result);
            }

            result.Weight = int.MaxValue;
            result.Closest = null;
            return result;
        }

        private void BuildAlleyEdges(IntVector2 start, IntVector2 sourceDirection, MapEdge sourceEdge)
        {
            // Stops when the point is outside the grid or its cell holds no alley.
            if (!ContainsCell(start)) { return; }

            var cell = Cell(start);
            var alley = cell.GetAnyAlley();
            if (alley == null) { return; }

            var directions = alley.GetDirectionsInPosition(start);

            for (int i = 0, iMax = directions.Length; i < iMax; i++)
            {
                var dir = directions[i];
                // Skips the direction leading back into the edge that led here.
                if (dir == sourceDirection) { continue; }

                var nextCellPosition = alley.Position + dir;
                if (ContainsCell(nextCellPosition))
                {
                    cell = Cell(nextCellPosition);
                    var comp = cell.GetAnyAlley();
                    // An adjacent cell holding a different alley with no connection endpoint to
                    // this alley is not followed: the two touch but do not join.
                    if (comp != null && comp != alley && !alley.HaveConnectionEndpoint(comp, alley.GetEndpoints())) { continue; }
                }

                var edge = MapEdge.Build(this, start, dir);

                if (edge.PointsCount <= 1) { continue; }
                // Skips edges already recorded, as well as loops that end where they started.
                if (_edges.Contains(edge)) { continue; }
                if (edge.Start == edge.End) { continue; }

                _edges.Add(edge);

                // Records the new edge as continuing from the one that led here, without
                // duplicates.
                if (!sourceEdge.LinkedEdges.Contains(edge))
                {
                    sourceEdge.LinkedEdges.Add(edge);
                }

                BuildAlleyEdges(edge.End, -edge.EndDirection, edge);
            }
        }

        /// <summary>
        /// Two edges are linked when either end of one lies on the other.
        /// </summary>
        private void LinkAlleyEdges()
        {
            // Nodes are rebuilt from scratch, so CreateNode reuse only merges shared endpoints
            // within this pass.
            _nodes.Clear();

            for (int i = 0, iMax = _edges.Count; i < iMax; i++)
            {

                var edge = _edges[i];
                edge.LinkedEdges.Clear();

                for (int j = 0, jMax = EdgeCount; j < jMax; j++)
                {

                    var other = _edges[j];
                    if (other == edge) { continue; }
                    if (!other.Contains(edge.Start) && !other.Contains(edge.End)) { continue; }
                    if (edge.LinkedEdges.Contains(other)) { continue; }

                    edge.LinkedEdges.Add(other);
                }

                CreateNode(edge.Start);
                CreateNode(edge.End);
            }

            // No node exists at the start position when no edge begins or ends there; every Weight
            // then stays int.MaxValue.
            var startNode = Node(StartComponent.Position);
            if (startNode == null) { return; }

            startNode.Weight = 0;

            var neighbours = new List<MapNode>(IntVector2.GridDirections.Length);
            var visitedNodes = new HashSet<MapNode>();

            // Each round takes the unvisited node with the lowest Weight, relaxes its neighbours,
            // then marks it visited.
            while (visitedNodes.Count < _nodes.Count)
            {
                var minWeightedNode = FindMinWeightNode(_nodes, visitedNodes);

                // Null means every node has been visited.
                if (minWeightedNode == null) { break; }

                neighbours.Clear();
                neighbours.AddRange(minWeightedNode.GetNeighbours(this));

                for (int i = 0, iMax = neighbours.Count; i < iMax; i++)
                {
                    var node = neighbours[i];
                    if (visitedNodes.Contains(node)) { continue; }

                    // If the chosen node has Weight 3 and the edge to a neighbour has length 4,
                    // the candidate is 7; it replaces the neighbour's Weight only when strictly
                    // lower, and Closest then points back along the shorter path.
                    var totalWeight = minWeightedNode.Weight + node.EdgeLength(minWeightedNode);

                    if (totalWeight >= node.Weight) { continue; }

                    node.Weight = totalWeight;
                    node.Closest = minWeightedNode;
                }

                visitedNodes.Add(minWeightedNode);
            }
        }

        /// <summary>
        /// Ties keep the earliest node in list order because the comparison is strict. Returns null
        /// for an empty list or when all nodes are visited; a null visited set means none are
        /// skipped.
        /// </summary>
        private static MapNode FindMinWeightNode(IList<MapNode> nodes, HashSet<MapNode> visited)
        {
            MapNode result = null;

            for (int i = 0, iMax = nodes.Count; i < iMax; i++)
            {
                var node = nodes[i];

                if (visited != null && visited.Contains(node)) { continue; }

                if (result == null)
                {
                    result = node;
                }
                else if (result.Weight > node.Weight)
                {
                    result = node;
                }

            }

            return result;
        }

        private void SearchConnectionsStart(TileComponent startComponent)
        {
            startComponent.Connections.Clear();

            // The start's own connection has zero direction and zero offset.
            startComponent.Connections.Add(new TileEndpoint()
            {
                Direction = IntVector2.Zero,
                Offset = IntVector2.Zero
            });

            var endpoints = startComponent.GetEndpoints();

            foreach (var neighbour in startComponent.Neighbours)
            {

                TileEndpoint connection;
                // Only neighbours the start actually joins through an endpoint are walked.
                if (!startComponent.GetConnectionEndpoint(neighbour, endpoints, out connection)) { continue; }

                SearchConnectionsDFS(neighbour, startComponent);
            }
        }

        /// <summary>
        /// First records endpoints toward neighbours already connected to the start, then recurses
        /// into the others.
        /// </summary>
        private void SearchConnectionsDFS(TileComponent destComponent, TileComponent sourceComponent)
        {
            var endpoints = destComponent.GetEndpoints();

            for (int i = 0, iMax = destComponent.Neighbours.Count; i < iMax; i++)
            {
                var component = destComponent.Neighbours[i];
                if (component == null || component.gameObject == null) { continue; }

                TileEndpoint connection;
                if (!destComponent.GetConnectionEndpoint(component, endpoints, out connection)) { continue; }

                // Unconnected neighbours and endpoints already recorded add nothing.
                if (!component.ConnectedToStart || destComponent.Connections.Contains(connection)) { continue; }

                destComponent.Connections.Add(connection);
            }

            for (int i = 0, iMax = destComponent.Neighbours.Count; i < iMax; i++)
            {
                var component = destComponent.Neighbours[i];
                if (component == null || component.gameObject == null) { continue; }

                TileEndpoint connection;
                // Recursion skips the component it came from. It also skips any neighbour whose
                // endpoint was recorded in the first loop, which keeps the walk from cycling back
                // into the connected part.
                if (component != sourceComponent
                    && destComponent.GetConnectionEndpoint(component, endpoints, out connection)
                    && !destComponent.Connections.Contains(connection))
                {

                    SearchConnectionsDFS(component, destComponent);
                }
            }
        }

        private void SearchNeighbours(TileComponent component)
        {
            // Components whose Unity object has been destroyed compare equal to null through
            // gameObject and are rejected.
            if (component == null || component.gameObject == null)
            {
                Debug.LogError("component is null");
                return;
            }

            component.Neighbours.Clear();
            component.NeighbourEndpoints.Clear();

            if (component.Layout == null)
            {
                Debug.LogError(component.name + " layout is null", component);
                return;
            }

            // Every marker position is checked in every grid direction, so a multi-cell component
            // picks up neighbours along all its sides.
            var positions = component.GetMarkerPositions();
            var directions = IntVector2.GridDirections;
            var endpoints = component.GetEndpoints();

            for (int i = 0, iMax = positions.Length; i < iMax; i++)
            {
                var position = positions[i];

                for (int j = 0, jMax = directions.Length; j < jMax; j++)
                {
                    var direction = directions[j];

                    var nextPosition = position + direction;
                    if (!ContainsCell(nextPosition)) { continue; }

                    var cell = Cell(nextPosition);
                    var cellAlleys = cell.EnumerateAlleys();

                    foreach (var cellAlley in cellAlleys)
                    {
                        if (cellAlley == null || cellAlley.gameObject == null) { continue; }
                        if (cellAlley == component) { continue; }
                        // Each alley is added once, even when it touches several marker positions.
                        if (component.Neighbours.Contains(cellAlley)) { continue; }

                        component.Neighbours.Add(cellAlley);

                        TileEndpoint endpoint;
                        // Neighbours are kept even without a connection endpoint;
                        // NeighbourEndpoints lists only the endpoints that do connect.
                        if (component.GetConnectionEndpoint(cellAlley, endpoints, out endpoint))
                        {
                            component.NeighbourEndpoints.Add(endpoint);
                        }
                    }
                }
            }
        }

        private void CellOnContainerAdd(TileComponent tileComponent)
        {
            if (tileComponent == null)
            {
                Debug.LogError("Add null");
                return;
            }

            // Every component goes into the id lookup; only alley types go into _alleys.
            _components[(int)tileComponent.Id] = tileComponent;

            if (!RequieresAlleyUpdate(tileComponent)) { return; }

            if (!_alleys.Contains(tileComponent))
            {
                _alleys.Add(tileComponent);
            }
        }

        private void CellOnContainerRemove(TileComponent tileComponent)
        {
            if (tileComponent == null)
            {
                Debug.LogError("Remove null");
                return;
            }

            // Removes by id, so it drops whatever component currently holds that id.
            _components.Remove((int)tileComponent.Id);

            if (!RequieresAlleyUpdate(tileComponent)) { return; }

            _alleys.Remove(tileComponent);
        }

        /// <summary>
        /// Tile components always count as alleys, traps never, buildings only when not attached,
        /// and any other type never.
        /// </summary>
        internal static bool RequieresAlleyUpdate(TileComponent tileComponent)
        {
            switch (tileComponent.TileType)
            {
                case TileType.Tile: return true;
                case TileType.Trap: return false;
                case TileType.Building: return !tileComponent.IsAttachedBuilding;
                default: return false;
            }
        }

        #endregion
    }
}
