/*
 * Turns a player's castle layout into the server Map record. Placed structures are split into
 * tiles, traps and buildings, and the grid markers of each road-carrying piece become way points.
 * It accepts two sources: a live MapContainer whose cells hold TileComponents, or arrays of built
 * and in-development buildings resolved through the reference catalog and the layout collection;
 * the list overload first wraps its lists in a CommonMapContainer. Both paths collect marker
 * positions, link each point to the neighbours its directions reach through CreateRoad, then let
 * OptimizeRoad drop middle points of straight runs. Way point IDs start at 1 so that 0 can mean
 * "no point" or "removed point".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SollaRix.Client.CityBuilder;
using SollaRix.Client.CityBuilder.Layouts;
using SollaRix.Client.Collections.Syncronized;
using SollaRix.Client.Extensions;
using SollaRix.Client.Extensions.EqualityComparers;
using SollaRix.Client.Network.Scenarios;
using SollaRix.Services;
using SollaRix.Services.Containers.Maps;
using SollaRix.Services.Containers.TowerBuildings.Catalog;
using SollaRix.Services.Containers.TowerBuildings.Completed;
using SollaRix.Services.Containers.TowerBuildings.Develop;
using SollaRix.Services.Enums.TowerBuildings;
using SollaRix.Services.MapFormats.v4;
using UnityEngine;
using Debug = UnityEngine.Debug;
using Object = UnityEngine.Object;

namespace SollaRix.Client.GameMap.MapLoaders.PlayerCastle {
    public static class MapConverter {

        /// <summary>
        /// Перевод из объекта игровой карты в данные для сохранения на сервер.
        /// </summary>
        public static Map Convert( this MapContainer map ) {
            //Карта
            var containedTiles = new List<Structure>();
            var containedTraps = new List<Structure>();
            var containedBuildings = new List<Structure>();
            // Marker positions that carry at least one direction, in discovery order; CreateRoad
            // gives each one the ID index + 1, so this order fixes the way point IDs.
            var alleysPositions = new List<IntVector2>();

            for ( int x = 0 , w = map.Size.X; x < w; x++ ) {
                for ( int z = 0 , h = map.Size.Z; z < h; z++ ) {
                    var cell = map.Cell( x , z );

                    if ( cell.Count <= 0 ) {
                        continue;
                    }

                    for ( int i = 0 , c = cell.Count; i < c; i++ ) {
                        TileComponent t = cell[i];
                        // A tile whose own position lies outside the map aborts the whole
                        // conversion: it is logged with the component as context and an exception
                        // is thrown, so no partial map is produced.
                        if ( !map.ContainsCell( t.Position ) ) {
                            Debug.LogError( "No position for " + t.Type , t );
                            throw new InvalidOperationException( "No position for " + t.Type );
                        }

                        // Tiles of any other TileType are neither saved nor turned into way
                        // points.
                        switch ( t.TileType ) {
                            case TileType.Tile:
                                // A structure covering several cells appears in each of those
                                // cells, so the SafeContains check keeps one entry per structure.
                                if ( !containedTiles.SafeContains( t.Structure ) ) {
                                    containedTiles.Add( t.Structure );
                                }
                                AddLayout( alleysPositions , t );
                                break;
                            case TileType.Trap:
                                if ( !containedTraps.SafeContains( t.Structure ) ) {
                                    containedTraps.Add( t.Structure );
                                }
                                AddLayout( alleysPositions , t );
                                break;
                            case TileType.Building:
                                if ( !containedBuildings.SafeContains( t.Structure ) ) {
                                    containedBuildings.Add( t.Structure );
                                }
                                //Подключается к стене
                                if ( !t.IsAttachedBuilding ) {
                                    // Only free-standing buildings contribute road markers;
                                    // attached ones are still saved in Buildings.
                                    AddLayout( alleysPositions , t );
                                }
                                break;
                        }
                    }
                }
            }

            // Each way point's links come from the directions of the first road-carrying tile in
            // its cell (see GetDirections); straight runs are then collapsed.
            return new Map {
                Size = map.Size ,
                StartPosition = map.StartComponent.Position ,
                Tiles = containedTiles.ToArray() ,
                Traps = containedTraps.ToArray() ,
                Buildings = containedBuildings.ToArray() ,
                WayPoints = alleysPositions.CreateRoad( map ).OptimizeRoad()
            };
        }

        /// <summary>
        /// Builds a server map from the player's built and in-development buildings, using the
        /// player defaults for name, size and skybox. A null list makes ToArray throw.
        /// </summary>
        public static Map Convert(
            IList<TbBuiltContainer> fins ,
            IList<TBDevContainer> devs
            ) {

            var res = new CommonMapContainer {
                MapName = "Player map" ,
                Size = GameConst.PlayerDefaultMapSize ,
                SkyboxType = GameConst.PlayerDefaultMapSkybox ,
                BuiltBuildings = fins.ToArray() ,
                DevBuildings = devs.ToArray()
            };

            return Convert( res );
        }

        /// <summary>
        /// Looks up each built and in-development building in the reference catalog by server id
        /// and finds its layout by catalog title. It files the building by the tile type of its
        /// catalog type and records the markers' rotated directions in directionsPool, so
        /// CreateRoad can link points without a live grid. Null arrays are skipped, and types that
        /// map to NotDetected are dropped.
        /// </summary>
        public static Map Convert( this CommonMapContainer mapContainer ) {
            //Карта
            var startPosition = IntVector2.Zero;

            var containedTiles = new List<Structure>();
            var containedTraps = new List<Structure>();
            var containedBuildings = new List<Structure>();
            var alleysPositions = new List<IntVector2>();

            var referenceData = ReferenceDataScenario.Instance;
            var buildingsInLayout = SyncAssetCollections.Layouts;
            // Every position AddLayout adds to alleysPositions also gets an entry here, and the
            // pool-based CreateRoad relies on that; a point that is already listed keeps the
            // directions of the first structure that claimed it.
            var directionsPool = new Dictionary<IntVector2 , IntVector2[]>( IntVector2EqualityComparer.Instance );

            TbBuiltContainer[] fins = mapContainer.BuiltBuildings;
            if ( fins != null ) {
                for ( int i = 0 , c = fins.Length; i < c; i++ ) {
                    TbBuiltContainer fin = fins[i];
                    TbCatalogItemContainer catalogItem = referenceData.GetCatalogItem( fin.TowerBuildingServerId );
                    // The client id is cast to ushort for the saved structure; Type is the catalog
                    // title, which also keys the layout lookup.
                    var structure = new Structure {
                        Id = ( ushort ) fin.TowerBuildingClientId ,
                        Position = fin.Position ,
                        Rotation = fin.Rotation ,
                        Type = catalogItem.Title
                    };
                    switch ( catalogItem.TowerBuildingType.ToTileType() ) {
                        case TileType.Tile:
                            containedTiles.Add( structure );
                            GridLayout finLayout = buildingsInLayout.GetItem( structure.Type );
                            var finTransform = new GridTransform( structure.Position , structure.Rotation );
                            alleysPositions.AddLayout( finLayout , finTransform , directionsPool );
                            // Only a built portal sets the start: with several, the last one in
                            // the array wins, and with none the start stays IntVector2.Zero.
                            // In-development portals are saved as tiles but do not move the start.
                            if ( catalogItem.TowerBuildingType == TbTypes.Portal ) {
                                startPosition = structure.Position;
                            }
                            break;
                        case TileType.Trap:
                            // A trap lies on the road, so its markers are path points, as in the
                            // MapContainer variant.
                            containedTraps.Add( structure );
                            alleysPositions.AddLayout( buildingsInLayout.GetItem( structure.Type ) , new GridTransform( structure.Position , structure.Rotation ) , directionsPool );
                            break;
                        case TileType.Building:
                            containedBuildings.Add( structure );
                            GridLayout tLayout = buildingsInLayout.GetItem( structure.Type );
                            // Attached buildings are saved but give no way points, matching the
                            // IsAttachedBuilding check in the MapContainer overload.
                            if ( !tLayout.Attached ) {
                                var tnsfrmTrt = new GridTransform( structure.Position , structure.Rotation );
                                alleysPositions.AddLayout( tLayout , tnsfrmTrt , directionsPool );
                            }
                            break;
                    }
                }
            }

            // In-development buildings are classified after the built ones, so their markers come
            // later in alleysPositions and get higher way point IDs; a point already claimed by a
            // built piece keeps that piece's directions.
            TBDevContainer[] devs = mapContainer.DevBuildings;
            if ( devs != null ) {
                for ( int i = 0 , c = devs.Length; i < c; i++ ) {
                    TBDevContainer dev = devs[i];
                    TbCatalogItemContainer catalogItem = referenceData.GetCatalogItem( dev.TowerBuildingId );
                    var structure = new Structure {
                        Id = ( ushort ) dev.ClientId ,
                        Position = dev.Position ,
                        Rotation = dev.Rotation ,
                        Type = catalogItem.Title
                    };
                    switch ( catalogItem.TowerBuildingType.ToTileType() ) {
                        case TileType.Tile:
                            containedTiles.Add( structure );
                            var gridTransform = new GridTransform( structure.Position , structure.Rotation );
                            alleysPositions.AddLayout( buildingsInLayout.GetItem( structure.Type ) , gridTransform , directionsPool );
                            break;
                        case TileType.Trap:
                            containedTraps.Add( structure );
                            alleysPositions.AddLayout( buildingsInLayout.GetItem( structure.Type ) , new GridTransform( structure.Position , structure.Rotation ) , directionsPool );
                            break;
                        case TileType.Building:
                            containedBuildings.Add( structure );
                            GridLayout tLayout = buildingsInLayout.GetItem( structure.Type );
                            if ( !tLayout.Attached ) {
                                var transform = new GridTransform( structure.Position , structure.Rotation );
                                alleysPositions.AddLayout( tLayout , transform , directionsPool );
                            }
                            break;
                    }
                }
            }

            // Unlike the MapContainer overload, this one also fills Name and SkyboxType.
            return new Map {
                Name = mapContainer.MapName ,
                Size = mapContainer.Size ,
                SkyboxType = mapContainer.SkyboxType ,
                StartPosition = startPosition ,
                Tiles = containedTiles.ToArray() ,
                Traps = containedTraps.ToArray() ,
                Buildings = containedBuildings.ToArray() ,
                WayPoints = alleysPositions.CreateRoad( directionsPool ).OptimizeRoad()
            };
        }

        /// <summary>
        /// Сортировка точек сбора по диагонали x+z.
        /// </summary>
        private static int PointersComparison( IntVector2 v1 , IntVector2 v2 ) {
            // Orders by the diagonal index x+z: comparing (1,2) with (2,2) gives 3 - 4 = -1, and
            // points on the same diagonal compare equal.
            return ( v1.X + v1.Z ) - ( v2.X + v2.Z );
        }

        /// <summary>
        /// Сортировка узлов карты по диагонали x+z.
        /// </summary>
        private static int NodesComparison( MapNode n1 , MapNode n2 ) {
            // Uses the same x+z key for nodes, so in CreateOptimizedRoad the nodes nearest the
            // (0,0) corner get the lowest IDs.
            return ( n1.Position.X + n1.Position.Z ) - ( n2.Position.X + n2.Position.Z );
        }

        /// <summary>
        /// Numbers the map's nodes from 0 in diagonal order and stores, for each node, the
        /// sorted-list indices of its neighbours from GetNeighbours; unlike CreateRoad, these IDs
        /// start at 0.
        /// </summary>
        private static Pointer[] CreateOptimizedRoad( this MapContainer map ) {
            //Копируем узлы в отсортированный список по диагоналям и создаем текущие координаты
            var sorted = new List<MapNode>( map.NodeCount );
            sorted.AddRange( map.Nodes );
            sorted.Sort( NodesComparison );

            //Сопоставляем соседей
            var pointers = new List<Pointer>( map.NodeCount );
            var nabers = new List<MapNode>();
            for ( int i = 0 , c = sorted.Count; i < c; i++ ) {
                MapNode current = sorted[i];
                nabers.Clear();
                nabers.AddRange( current.GetNeighbours( map ) );
                var nabInds = new ushort[nabers.Count];
                for ( int j = 0 , w = nabers.Count; j < w; j++ ) {
                    MapNode nab = nabers[j];
                    // IndexOf is a linear search, so building the neighbour lists takes time
                    // quadratic in the node count.
                    nabInds[j] = ( ushort ) sorted.IndexOf( nab );
                }
                var pointer = new Pointer {
                    ID = ( ushort ) i ,
                    Position = current.Position ,
                    Nabers = nabInds
                };
                pointers.Add( pointer );
            }

            return pointers.ToArray();
        }

        /// <summary>
        /// Gives each collected position the ID index + 1, then connects each point to every
        /// collected point one direction vector away, using the directions of the first
        /// road-carrying tile in its cell. Links are one-way: A lists B only if A's own directions
        /// reach B. For example, (0,0) with direction (0,1) links to the point at (0,1) if that
        /// point was collected.
        /// </summary>
        private static Pointer[] CreateRoad( this IList<IntVector2> pull , MapContainer map ) {
            var pointers = new Pointer[pull.Count];
            //Создаем точки без направлений
            for ( int i = 0; i < pull.Count; i++ ) {
                var pointer = new Pointer {
                    ID = ( ushort ) ( i + 1 ) ,
                    Position = pull[i] ,
                    Nabers = new ushort[0]
                };
                pointers[i] = pointer;
            }

            //Указываем направления точек
            for ( int i = 0; i < pointers.Length; i++ ) {
                IntVector2[] directions = GetDirections( map , pointers[i].Position );
                for ( int j = 0; j < directions.Length; j++ ) {
                    IntVector2 desiredPosition = pointers[i].Position + directions[j];
                    // FindPointerInArray returns 0 when nothing matches, which is why IDs start at
                    // 1; the linear search makes this pass quadratic in the point count.
                    ushort foundPointer = FindPointerInArray( pointers , desiredPosition );
                    if ( foundPointer != 0 ) {
                        pointers[i].Connect( foundPointer );
                    }
                }
            }

            return pointers;
        }

        /// <summary>
        /// Links points the same way as the MapContainer overload, but reads directions from
        /// directionsPool, which AddLayout filled with rotated marker directions. Every position in
        /// pull was added together with its pool entry, so the dictionary lookup finds its key.
        /// </summary>
        private static Pointer[] CreateRoad( this IList<IntVector2> pull , IDictionary<IntVector2 , IntVector2[]> directionsPool ) {
            var pointers = new Pointer[pull.Count];
            //Создаем точки без направлений
            for ( int i = 0; i < pull.Count; i++ ) {
                var pointer = new Pointer {
                    ID = ( ushort ) ( i + 1 ) ,
                    Position = pull[i] ,
                    Nabers = new ushort[0]
                };
                pointers[i] = pointer;
            }

            //Указываем направления точек
            for ( int i = 0; i < pointers.Length; i++ ) {
                IntVector2[] directions = directionsPool[pointers[i].Position];
                for ( int j = 0; j < directions.Length; j++ ) {
                    IntVector2 desiredPosition = pointers[i].Position + directions[j];
                    ushort foundPointer = FindPointerInArray( pointers , desiredPosition );
                    if ( foundPointer != 0 ) {
                        pointers[i].Connect( foundPointer );
                    }
                }
            }

            return pointers;
        }

        /// <summary>
        /// Linear search by position that returns the first match's ID, or 0 when no point sits at
        /// key.
        /// </summary>
        private static ushort FindPointerInArray( Pointer[] array , IntVector2 key ) {
            for ( int i = 0; i < array.Length; i++ ) {
                Pointer pointer = array[i];
                if ( pointer.Position == key ) {
                    return pointer.ID;
                }
            }
            return 0;
        }

        /// <summary>
        /// Collapses straight runs. A point with exactly two neighbours that share a row or column
        /// is removed and its neighbours are linked to each other, unless some other point still
        /// links to it. For example, the chain A(0,0)-B(0,1)-C(0,2), with B linked only by A and C,
        /// becomes A-C. Removed points get ID 0 and are filtered out at the end; survivors keep
        /// their IDs, so the result can have gaps.
        /// </summary>
        private static Pointer[] OptimizeRoad( this IList<Pointer> pointersArr ) {
            //Top id
            int highId = 0;
            foreach ( Pointer pointer in pointersArr ) {
                if ( pointer.ID > highId ) {
                    highId = pointer.ID;
                }
            }

            //Create pointers list
            var pointers = new Pointer[highId + 1];

            foreach ( Pointer pointer in pointersArr ) {
                pointers[pointer.ID] = pointer;
            }

            //Обработка маршрута
            ushort[] identifiers = Identifiers( pointersArr );

            foreach ( ushort id in identifiers ) {
                if ( pointers[id].Nabers.Length != 2 ) {
                    continue;
                }

                Pointer pointerLeft = pointers[pointers[id].Nabers[0]];
                Pointer pointerRight = pointers[pointers[id].Nabers[1]];

                IntVector2 left1 = pointerLeft.Position;
                IntVector2 right1 = pointerRight.Position;

                //Разные строки или столбцы
                if ( left1.X != right1.X && left1.Z != right1.Z ) {
                    continue;
                }

                //Другие точки ссылаются на эту
                if ( IsLinkedByOthers( pointers , id , pointerLeft.ID , pointerRight.ID ) ) {
                    continue;
                }

                // The removed point is replaced by a direct link between its neighbours, in both
                // directions.
                pointerLeft.RemoveNaber( id );
                pointerLeft.Connect( pointerRight.ID );

                pointerRight.RemoveNaber( id );
                pointerRight.Connect( pointerLeft.ID );

                pointers[id].ID = 0;
                // The updated neighbours are stored back under their IDs so that later iterations
                // and the final filter read them.
                pointers[pointerLeft.ID] = pointerLeft;
                pointers[pointerRight.ID] = pointerRight;
            }

            return pointers.WithPositiveId();
        }

        /// <summary>
        /// Returns true when any live point other than the candidate and its two neighbours lists
        /// id among its neighbours; removed points (ID 0) are ignored.
        /// </summary>
        private static bool IsLinkedByOthers( Pointer[] pointers , ushort id , ushort left , ushort right ) {
            for ( int i = 0 , c = pointers.Length; i < c; i++ ) {
                Pointer pointer = pointers[i];
                if ( pointer.ID == 0 || pointer.ID == id || pointer.ID == left || pointer.ID == right ) {
                    continue;
                }
                if ( pointer.Nabers.Contains( id ) ) {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Keeps only points with an ID above 0, which drops removed points and slot 0 while
        /// preserving ID order.
        /// </summary>
        private static Pointer[] WithPositiveId( this Pointer[] pointers ) {
            var filtered = new List<Pointer>( pointers.Length );
            for ( int i = 0 , c = pointers.Length; i < c; i++ ) {
                Pointer pointer = pointers[i];
                if ( pointer.ID > 0 ) {
                    filtered.Add( pointer );
                }
            }
            return filtered.ToArray();
        }

        /// <summary>
        /// Collects the IDs in list order; OptimizeRoad takes them before its loop changes any of
        /// them.
        /// </summary>
        private static ushort[] Identifiers( this IList<Pointer> pointers ) {
            var output = new ushort[pointers.Count];
            for ( int i = 0 , c = pointers.Count; i < c; i++ ) {
                output[i] = pointers[i].ID;
            }
            return output;
        }

        /// <summary>
        /// Adds the layout's marker positions, placed by the transform, that have at least one
        /// direction and aren't listed yet, and stores their rotated directions in directionsPool
        /// when one is given. Each position's marker is found with SafeIndexOf on the positions
        /// array, so GetMarkerPositions must return positions in Markers order; if two markers fall
        /// on one position, the first one's directions are used.
        /// </summary>
        private static void AddLayout(
            this IList<IntVector2> vectors ,
            GridLayout layout ,
            GridTransform transform ,
            IDictionary<IntVector2 , IntVector2[]> directionsPool = null
            ) {
            IntVector2[] points = layout.GetMarkerPositions( transform.Position , transform.Rotation );
            for ( int i = 0 , c = points.Length; i < c; i++ ) {
                IntVector2 point = points[i];
                // A point already claimed by an earlier structure keeps that structure's
                // directions.
                if ( vectors.SafeContains( point ) ) {
                    continue;
                }
                int markerIndex = points.SafeIndexOf( point );
                if ( markerIndex >= 0 ) {
                    TileGridLayoutMarker marker = layout.Markers[markerIndex];
                    IntVector2[] directions = marker.GetDirections( transform.Rotation );
                    // Markers without directions are not road points and are left out.
                    if ( directions.Length > 0 ) {
                        vectors.Add( point );
                        if ( directionsPool != null ) {
                            directionsPool[point] = directions;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the unrotated directions of the first marker whose layout position equals
        /// position, or a new empty array if no marker matches.
        /// </summary>
        private static IntVector2[] GetDirections( GridLayout layout , IntVector2 position , GridTransform transform ) {
            foreach ( TileGridLayoutMarker marker in layout.Markers ) {
                if ( marker.Position == position ) {
                    return marker.GetDirections();
                }
            }
            return new IntVector2[0];
        }

        /// <summary>
        /// Works like the layout overload, but for a placed tile: it keeps the marker positions
        /// where the tile has directions and that aren't listed yet. It stores no directions,
        /// because the MapContainer path reads them from the grid again in GetDirections.
        /// </summary>
        private static void AddLayout( this IList<IntVector2> vectors , TileComponent tileComponent ) {
            IntVector2[] positions = tileComponent.GetMarkerPositions();
            for ( int i = 0 , c = positions.Length; i < c; i++ ) {
                IntVector2 position = positions[i];
                if ( !vectors.SafeContains( position ) && tileComponent.HaveDirectionsInPosition( position ) ) {
                    vectors.Add( position );
                }
            }
        }

        /// <summary>
        /// A shared empty result, so cells without a road piece allocate nothing.
        /// </summary>
        private static readonly IntVector2[] Empty = new IntVector2[0];

        /// <summary>
        /// Takes a cell's directions from the first tile in it that is a road tile, a trap or a
        /// free-standing building; attached buildings and other types are passed over, and a cell
        /// without any of these gives Empty.
        /// </summary>
        private static IntVector2[] GetDirections( this MapContainer map , IntVector2 cellId ) {
            MapCell cell = map.Cell( cellId );
            for ( int i = 0 , c = cell.Count; i < c; i++ ) {
                TileComponent tile = cell[i];
                TileType type = tile.TileType;
                if ( type == TileType.Tile || ( type == TileType.Building && !tile.IsAttachedBuilding ) || type == TileType.Trap ) {
                    return tile.GetDirectionsInPosition( cellId );
                }
            }
            return Empty;
        }

        /// <summary>
        /// Maps catalog building types onto the three saved categories: road tiles (including the
        /// portal), traps, and the listed building types. Any other value gives NotDetected, which
        /// the Convert methods leave out of the map.
        /// </summary>
        public static TileType ToTileType( this TbTypes type ) {
            switch ( type ) {
                case TbTypes.StraightTile:
                case TbTypes.LTurnTile:
                case TbTypes.TTurnTile:
                case TbTypes.Portal:
                    return TileType.Tile;
                case TbTypes.Trap:
                    return TileType.Trap;
                case TbTypes.Building:
                case TbTypes.GoldMine:
                case TbTypes.ManaMine:
                case TbTypes.GoldStorage:
                case TbTypes.ManaStorage:
                case TbTypes.TownHall:
                case TbTypes.Forge:
                case TbTypes.Tavern:
                case TbTypes.HutBuilder:
                    return TileType.Building;
                default:
                    return TileType.NotDetected;
            }
        }
    }
}
