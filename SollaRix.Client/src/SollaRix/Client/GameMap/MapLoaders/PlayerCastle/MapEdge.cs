/*
 * A graph edge on the castle road grid: a straight run of road cells stored as an ordered point
 * list. Build creates it by walking from a start cell in one direction until the road turns,
 * branches, ends, leaves the map or repeats a cell. Start and End are the first and last points,
 * and StartDirection and EndDirection point outward from the edge at each end. Two edges are equal
 * when they cover the same points in the same or reversed order.
 */
using System;
using System.Collections.Generic;
using SollaRix.Client.CityBuilder;
using SollaRix.Client.Extensions;
using SollaRix.Services;

namespace SollaRix.Client.GameMap.MapLoaders.PlayerCastle {
    /// <summary>
    /// Структура данных определяющая ребро графа.
    /// </summary>
    public sealed class MapEdge : IEquatable<MapEdge> {
        /// <summary>
        /// Ordered cells from Start to End; Build adds the start cell first, so every edge it
        /// returns has at least one point.
        /// </summary>
        public readonly List<IntVector2> Points = new List<IntVector2>();

        public readonly List<MapEdge> LinkedEdges = new List<MapEdge>();

        /// <summary>
        /// The constructor is private, so edges come only from Build.
        /// </summary>
        private MapEdge() {
        }

        /// <summary>
        /// Начальная точка ребра графа.
        /// </summary>
        public IntVector2 Start {
            get { return Points[0]; }
        }

        /// <summary>
        /// Вектор направления от точки входящей в ребро (Points[1]) до первой точки (Points[0]).
        /// </summary>
        public IntVector2 StartDirection {
            get {
                if ( Points.Count <= 1 ) {
                    return IntVector2.Zero;
                }
                // For example, Points (2,0),(1,0) give (1,0), pointing away from the edge's second
                // point.
                return Points[0] - Points[1];
            }
        }

        /// <summary>
        /// Конечная точка ребра графа.
        /// </summary>
        public IntVector2 End {
            get { return Points[Points.Count - 1]; }
        }

        /// <summary>
        /// Вектор направления от точки входящей в ребро (Points[Points.Count - 2]) до последней точки (Points[Points.Count - 1]).
        /// </summary>
        public IntVector2 EndDirection {
            get {
                if ( Points.Count <= 1 ) {
                    return IntVector2.Zero;
                }
                // For example, points ending (0,1),(0,2) give (0,1).
                return Points[Points.Count - 1] - Points[Points.Count - 2];
            }
        }

        public int PointsCount {
            get { return Points.Count; }
        }

        /// <summary>
        /// Two edges are equal when their endpoints match in order and every point matches position
        /// by position, or when the endpoints match swapped and the point lists are exact reverses.
        /// For example, [(0,0),(0,1),(0,2)] equals [(0,2),(0,1),(0,0)]. A one-point edge is decided
        /// by the first branch.
        /// </summary>
        public bool Equals( MapEdge other ) {
            IntVector2 s1 = Start;
            IntVector2 s2 = other.Start;
            IntVector2 e1 = End;
            IntVector2 e2 = other.End;
            if ( s1 == s2 && e1 == e2 ) {
                //same
                if ( PointsCount == other.PointsCount ) {
                    for ( int i = 0 , c = PointsCount; i < c; i++ ) {
                        if ( Points[i] != other.Points[i] ) {
                            return false;
                        }
                    }
                    return true;
                }
                return false;
            }
            if ( s1 == e2 && s2 == e1 ) {
                //reverse
                if ( PointsCount == other.PointsCount ) {
                    for ( int i = 0 , c = PointsCount; i < c; i++ ) {
                        if ( Points[i] != other.Points[c - ( i + 1 )] ) {
                            return false;
                        }
                    }
                    return true;
                }
                return false;
            }

            return false;
        }

        public override bool Equals( object obj ) {
            var other = obj as MapEdge;
            return other != null && Equals( other );
        }

        public override int GetHashCode() {
            return base.GetHashCode();
        }

        public bool Contains( IntVector2 position ) {
            return Points.SafeContains( position );
        }

        /// <summary>
        /// Compares position only with the endpoints and does not check that it lies on the edge;
        /// pair it with Contains to test for an inner point.
        /// </summary>
        public bool Inside( IntVector2 position ) {
            return position != Start && position != End;
        }

        /// <summary>
        /// Walks cell by cell from start along direction, adding each road cell it reaches. It
        /// stops after adding a cell whose directions are not exactly two opposite ones (a turn,
        /// junction or dead end). It also stops before adding a cell that is off the map, has no
        /// alley tile, or is already in the edge; that last case is logged as a possible loop.
        /// </summary>
        public static MapEdge Build( MapContainer map , IntVector2 start , IntVector2 direction ) {
            var edge = new MapEdge();
            direction.ChopOff();
            edge.Points.Add( start );
            bool exit = false;

            while ( !exit ) {
                IntVector2 next = start + direction;
                if ( !map.ContainsCell( next ) ) {
                    exit = true;
                    continue;
                }

                MapCell nextCell = map.Cell( next );
                TileComponent nextTile = nextCell.GetAnyAlley();
                if ( nextTile == null ) {
                    exit = true;
                    continue;
                }

                if ( edge.Points.SafeContains( next ) ) {
                    UnityEngine.Debug.LogWarning( "Loop?" );
                    exit = true;
                    continue;
                }

                edge.Points.Add( next );

                // For example, a straight piece with directions (1,0),(-1,0) lets the walk go on,
                // while an L piece with (-1,0),(0,1) ends the edge here, with next as its last
                // point.
                IntVector2[] nextDirs = nextTile.GetDirectionsInPosition( next );
                if ( nextDirs.Length != 2 ) {
                    exit = true;
                    continue;
                }

                if ( nextDirs[0] != -nextDirs[1] ) {
                    exit = true;
                    continue;
                }

                // Looks one cell ahead: if a road tile there has no direction back toward next,
                // the road does not continue through it, so next becomes the end. An off-map or
                // empty cell ahead passes this check and is caught at the top of the next loop.
                var future = next + direction;
                if ( map.ContainsCell( future ) ) {
                    MapCell futureCell = map.Cell( future );
                    TileComponent futureTile = futureCell.GetAnyAlley();
                    if ( futureTile != null ) {
                        nextDirs = futureTile.GetDirectionsInPosition( future );
                        bool isFuture = false;
                        for ( int i = 0 , c = nextDirs.Length; i < c; i++ ) {
                            IntVector2 futDir = nextDirs[i];
                            if ( futDir == -direction ) {
                                isFuture = true;
                                break;
                            }
                        }
                        if ( !isFuture ) {
                            exit = true;
                            continue;
                        }
                    }
                }

                // direction never changes, so every point lies on a straight line from the
                // original start.
                start = next;
            }

            return edge;
        }
    }
}
