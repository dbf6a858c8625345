/*
 * A route over the castle road graph from a given position to the portal, read off the Closest
 * links stored on the map's nodes. CalculateRouteToPortal finds or creates the node for the
 * position, then follows Closest from it, expanding each node-to-node hop into the straight run of
 * cells between them, and finishes with the portal position. LengthComparison orders routes by
 * point count so that callers can sort them.
 */
using System;
using System.Collections.Generic;
using SollaRix.Client.Extensions;
using SollaRix.Client.Extensions.EqualityComparers;
using SollaRix.Services;
using UnityEngine;

namespace SollaRix.Client.GameMap.MapLoaders.PlayerCastle {
    public sealed class MapRoute {
        /// <summary>
        /// Start is the position the route was requested for and End is the portal position; the
        /// point list runs from Start toward End.
        /// </summary>
        public readonly IntVector2 Start;
        public readonly IntVector2 End;

        private MapRoute( IntVector2 start , IntVector2 end ) {
            Start = start;
            End = end;
        }

        public int PointsCount {
            get { return _points.Count; }
        }

        public IntVector2 GetPoint( int index ) {
            return _points[index];
        }

        /// <summary>
        /// The direction of the first step; it needs at least two points, otherwise the index
        /// throws.
        /// </summary>
        public IntVector2 StartDirection {
            get { return _points[1] - _points[0]; }
        }

        /// <summary>
        /// A null route counts as zero points, so nulls sort before non-empty routes and tie with
        /// empty ones.
        /// </summary>
        public static int LengthComparison( MapRoute r1 , MapRoute r2 ) {
            if ( r1 == null && r2 == null ) {
                return 0;
            }
            if ( r1 == null ) {
                return ( 0 ).CompareTo( r2.PointsCount );
            }
            if ( r2 == null ) {
                return r1.PointsCount.CompareTo( 0 );
            }
            return r1.PointsCount.CompareTo( r2.PointsCount );
        }

        private List<IntVector2> _points;

        /// <summary>
        /// Walks from endNode through Closest, adding the cells of each straight hop and skipping
        /// repeats, until it reaches startNode. If a node has no Closest before the start is
        /// reached, the method logs an error and the route ends there; it still returns true.
        /// </summary>
        private bool CalculateRoute( MapNode startNode , MapNode endNode ) {
            MapNode current = endNode;
            _points = new List<IntVector2>();

            while ( true ) {
                foreach ( IntVector2 point in GetStraightLine( current , current.Closest ) ) {
                    if ( !_points.SafeContains( point ) ) {
                        _points.Add( point );
                    }
                }
                current = current.Closest;

                // The end point of the last stretch is never yielded, so End is added here to
                // finish the route.
                if ( current.Equals( startNode ) ) {
                    if ( !_points.SafeContains( End ) ) {
                        _points.Add( End );
                    }
                    break;
                }

                if ( current.Closest == null ) {
                    Debug.LogError( "No closest node " + current.Position );
                    break;
                }
            }

            return true;
        }

        public static MapRoute CalculateRouteToPortal( MapContainer map , IntVector2 startPosition ) {
            MapNode startNode = map.Node( startPosition );
            if ( startNode == null ) {
                // A position between nodes gets a temporary node, not added to the map, that hangs
                // off the lower-weight end of the edge it lies on; a position on no edge gives a
                // null route.
                startNode = new MapNode( startPosition );

                MapEdge edge = map.EdgeContaining( startPosition );
                if ( edge == null ) {
                    return null;
                }

                MapNode edgeStart = map.Node( edge.Start );
                MapNode edgeEnd = map.Node( edge.End );

                // Ties go to the edge's start; the new node's weight is that node's weight plus
                // the IntMagnitude of the offset.
                MapNode closestBorderNode = edgeStart.Weight <= edgeEnd.Weight ? edgeStart : edgeEnd;
                startNode.Weight = closestBorderNode.Weight + ( startPosition - closestBorderNode.Position ).IntMagnitude();
                startNode.Closest = closestBorderNode;
            }

            MapNode toNode = map.Node( map.StartComponent.Position );
            if ( toNode == null ) {
                Debug.LogError( "Portal node not found" );
                return null;
            }

            var mapRoute = new MapRoute( startPosition , toNode.Position );

            // The portal node is passed as startNode, where the walk stops, and the position's
            // node as endNode, where it begins, so the points run from startPosition to the
            // portal.
            return mapRoute.CalculateRoute( toNode , startNode ) ? mapRoute : null;
        }

        /// <summary>
        /// Yields cells from from (inclusive) to to (exclusive), stepping by the chopped offset.
        /// With a step of (0,1), going from (0,0) to (0,3) yields (0,0),(0,1),(0,2). Because this
        /// is an iterator, the argument checks run on first enumeration, not at the call.
        /// </summary>
        private static IEnumerable<IntVector2> GetStraightLine( MapNode from , MapNode to ) {
            if ( from == null ) {
                throw new ArgumentNullException( "from" );
            }
            if ( to == null ) {
                throw new ArgumentNullException( "to" );
            }

            IntVector2 dir = ( to.Position - from.Position ).ChopOff();
            // The two nodes must share a row or column; a diagonal step could pass by to and never
            // stop.
            if ( dir.X != 0 && dir.Z != 0 ) {
                throw new InvalidOperationException( "Diagonal line" );
            }

            IntVector2 position = from.Position;
            while ( position != to.Position ) {
                yield return position;
                position += dir;
            }
        }
    }
}
