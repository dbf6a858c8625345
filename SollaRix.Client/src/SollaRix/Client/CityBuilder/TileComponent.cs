/*
 * A placed city-builder object on the grid, such as a tile, trap, building, road block, resource
 * sack or champion grave. It holds the grid position, rotation and type string, together with a
 * layout, a view and a collider controller. Rotation changes go to View and Colliders, and
 * straight-tile rotations are folded into two values. Layout turns position and rotation into
 * occupied cells and endpoints. These are used to match endpoints against a neighbour and to find
 * unconnected ones. The category is worked out from the type string and cached on first use. For
 * these lookups the behaviour depends on developer mode: the name parser is used when it is on,
 * and reference data when it is off.
 */
using System.Collections.Generic;

using SollaRix.Client.Camera;
using SollaRix.Client.CityBuilder.Controllers;
using SollaRix.Client.Collections.Syncronized;
using SollaRix.Client.CityBuilder.TilesRandomizer;
using SollaRix.Client.CityBuilder.TileView;
using SollaRix.Client.Network.Scenarios;

using SollaRix.Services;
using SollaRix.Services.Containers.TowerBuildings.Catalog;
using SollaRix.Services.Enums.TowerBuildings;
using SollaRix.Services.Containers.Traps;
using UnityEngine;

namespace SollaRix.Client.CityBuilder
{
    [SelectionBase]
    public sealed class TileComponent : MonoBehaviour
    {
        #region Fields

        /// <summary>
        /// One shared empty result, returned whenever there is no layout or no marker.
        /// </summary>
        private static readonly IntVector2[] EmptyLayout = new IntVector2[0];

        [System.NonSerialized, UnityEngine.HideInInspector]
        public readonly List<TileComponent> Neighbours = new List<TileComponent>();

        [System.NonSerialized, UnityEngine.HideInInspector]
        public readonly List<TileEndpoint> NeighbourEndpoints = new List<TileEndpoint>();

        [System.NonSerialized, UnityEngine.HideInInspector]
        public readonly List<TileEndpoint> Connections = new List<TileEndpoint>();

        public TileGridLayout Layout;
        public TileCollidersController Colliders;
        public ITileViewComponent View;

        private TileType _tileType = TileType.NotDetected;

        #endregion

        #region Properties

        /// <summary>
        /// Id of instance for specific classes
        /// </summary>
        public ushort Id { get; set; }

        /// <summary>
        /// ID of catalog object
        /// </summary>
        public int CatalogId { get; set; }

        public IntVector2 Position { get; set; }
        public byte Rotation { get; set; }
        public string Type { get; set; }

        /// <summary>
        /// Evaluated lazily from Type. Once it is resolved to anything but NotDetected, it is
        /// cached, and later changes to Type do not alter it. An undetected result is computed
        /// again on each read.
        /// </summary>
        public TileType TileType
        {
            get
            {
                if (_tileType == TileType.NotDetected)
                {
                    _tileType = DetermineTileType(Type);
                }
                return _tileType;
            }
        }

        public Tile Tile
        {
            get { return new Tile { Position = Position, Rotation = Rotation, Type = Type }; }
            // Rotation is normalised only after Type is set, because the straight-tile check reads
            // TileType and the catalog item from Type.
            set
            {
                Position = value.Position;
                Rotation = value.Rotation;
                Type = value.Type;

                ConvertRotationStraightAlley();
            }
        }
        
        public Structure Structure
        {
            get { return new Structure { Id = Id, Position = Position, Rotation = Rotation, Type = Type }; }
            set
            {
                Id = value.Id;
                Position = value.Position;
                Rotation = value.Rotation;
                Type = value.Type;

                ConvertRotationStraightAlley();
            }
        }

        /// <summary>
        /// True as soon as Connections holds any entry.
        /// </summary>
        public bool ConnectedToStart { get { return Connections.Count > 0; } }

        // Straight alley
        public bool IsStraightAlley { get { return Layout != null && Layout.Markers.Count == 1 && Layout.Markers[0].IsStraight; } }

        public bool IsAttachedBuilding { get { return Layout != null && Layout.Attached; } }
        #endregion

        #region Unity events

        [ContextMenu("Center Camera On")]
        public void CenterCameraOn()
        {
            CameraController.Instance.ShiftCameraToTile(this, false);
        }

        [ContextMenu("Center Camera On Fast")]
        public void CenterCameraOnF()
        {
            CameraController.Instance.ShiftCameraToTile(this, true);
        }

        private void OnDestroy()
        {
            // Clears the drag controller's selection if this object is selected, so it does not
            // keep referring to a destroyed component.
            if (ObjectsDragController.Instance.SelectedComponent == this) ObjectsDragController.Instance.SelectedComponent = null;
        }

        #endregion

        #region Methods

        public void Rotate()
        {
            // Traps rotate only when their kind allows it. A non-rotatable trap returns before the
            // view and colliders are touched. Other categories fall through to the common rotation
            // below.
            if (TileType == TileType.Trap)
            {
                if (!CityBuilderController.Instance.DeveloperModeEnabled)
                {
                    // Outside developer mode the trap kind comes from the reference catalog entry
                    // for CatalogId.
                    ITrapDataContainer trapContainer = ReferenceDataScenario.Instance.GetTrapsCatalogItem(CatalogId).TrapContainer;
                    TrapType trapType = trapContainer.TrapType;

                    switch (trapType)
                    {
                        case TrapType.Ballista:
                        case TrapType.Discthrower:
                        case TrapType.Wallmines:
                        case TrapType.Floormines:
                        case TrapType.Threadmill:
                            Rotation = GameMath.RotateClockwise(Rotation);
                            break;
                        default:
                            return;
                    }
                }
                else
                {
                    // In developer mode the type name alone decides whether the trap can rotate.
                    if (TileNameParser.IsRotatableTrap(Type))
                    {
                        Rotation = GameMath.RotateClockwise(Rotation);
                    }
                    else
                    {
                        return;
                    }
                }
            }

            Rotation = GameMath.RotateClockwise(Rotation);

            // Straight tiles are folded to step 0 or 1 before the new rotation is displayed.
            ConvertRotationStraightAlley();

            View.DisplayRotation(Rotation);
            // Requires View and Colliders to be set.
            Colliders.Rotate(Layout, Rotation);
        }

        public void SyncRotation()
        {
            View.DisplayRotation(Rotation);
            Colliders.Rotate(Layout, Rotation);
        }

        public void SyncPositionAndRotation()
        {
            // Moves the object to the world position of its grid cell, then reapplies the rotation
            // to the view and colliders.
            transform.position = GameMath.RealPosition(Position);

            SyncRotation();
        }

        public IntVector2[] GetMarkerPositions()
        {
            // Returns the cells the layout occupies at the current position and rotation, or the
            // shared empty array when there is no layout.
            return Layout == null ? EmptyLayout : Layout.GetMarkerPositions(Position, Rotation);
        }

        public IntVector2[] GetBounds()
        {
            // Unlike GetMarkerPositions, this and GetEndpoints require a non-null Layout.
            return Layout.GetMinMax(this);
        }

        public TileEndpoint[] GetEndpoints()
        {
            return Layout.GetEndpoints(Position, Rotation);
        }

        /// <summary>
        /// This overload passes only the rotation, not the current Position.
        /// </summary>
        public TileEndpoint[] GetEndpoints(byte rotation)
        {
            return Layout.GetEndpoints(rotation);
        }

        /// <summary>
        /// Keeps each own endpoint, in order, that is not equal to any entry in NeighbourEndpoints.
        /// With no neighbour endpoints, all endpoints are returned.
        /// </summary>
        public TileEndpoint[] GetUnconnectedEndpoins()
        {
            TileEndpoint[] endpoints = GetEndpoints();
            List<TileEndpoint> unconnected = new List<TileEndpoint>(endpoints.Length);

            for (int i = 0, length = endpoints.Length; i < length; i++)
            {
                TileEndpoint endpoint = endpoints[i];

                bool isContains = false;

                for (int j = 0, jLength = NeighbourEndpoints.Count; j < jLength; j++)
                {
                    TileEndpoint neighbourEndpoint = NeighbourEndpoints[j];
                    if (neighbourEndpoint == endpoint) isContains = true;
                }

                if (!isContains) unconnected.Add(endpoint);
            }

            return unconnected.ToArray();
        }

        public bool HaveConnectionEndpoint(TileComponent neighbour, TileEndpoint[] endpoints)
        {
            TileEndpoint endpoint;
            return GetConnectionEndpoint(neighbour, endpoints, out endpoint);
        }

        public bool GetConnectionEndpoint(TileComponent neighbour, TileEndpoint[] endpoints, out TileEndpoint connectionEndpoint)
        {
            // Null inputs only log a message and report no match, with TileEndpoint.Empty as the
            // result, instead of throwing.
            if (neighbour == null)
            {
                UnityEngine.Debug.Log("throw new ArgumentNullException = neighbour");
                connectionEndpoint = TileEndpoint.Empty;
                return false;
            }
            if (endpoints == null)
            {
                UnityEngine.Debug.Log("throw new ArgumentNullException = endpoints");
                connectionEndpoint = TileEndpoint.Empty;
                return false;
            }

            TileEndpoint[] neighbourEndpoints = neighbour.GetEndpoints();

            for (int i = 0, length = endpoints.Length; i < length; i++)
            {
                TileEndpoint endpoint = endpoints[i];
                IntVector2 endpointPosition = endpoint.DirectedPosition;

                for (int j = 0, jLength = neighbourEndpoints.Length; j < jLength; j++)
                {
                    TileEndpoint neighbourEndpoint = neighbourEndpoints[j];

                    // A pair matches only when the neighbour endpoint's Offset equals this
                    // endpoint's DirectedPosition and the Dot of their directions is negative.
                    // Same or perpendicular results, that is a Dot of 0 or more, are skipped.
                    if (neighbourEndpoint.Offset != endpointPosition) continue;
                    if (endpoint.Direction.Dot(neighbourEndpoint.Direction) >= 0) continue;

                    // The first match in the order of the given endpoints wins, and the result is
                    // this tile's endpoint, not the neighbour's.
                    connectionEndpoint = endpoint;
                    return true;
                }
            }
            connectionEndpoint = TileEndpoint.Empty;
            return false;
        }

        public TileGridLayoutMarker GetMarkerInPosition(IntVector2 position)
        {
            if (Layout == null) return null;

            var positions = Layout.GetMarkerPositions(Position, Rotation);
            // The position's index among the rotated marker positions is used as the marker index,
            // which relies on both lists sharing one order. A negative index means the cell is not
            // covered.
            int index = positions.SafeIndexOf(position);

            return index < 0 ? null : Layout.Markers[index];
        }

        public IntVector2[] GetDirectionsInPosition(IntVector2 position)
        {
            TileGridLayoutMarker marker = GetMarkerInPosition(position);
            // Directions are returned already turned by the current rotation. For an uncovered
            // cell, the empty array is returned.
            return marker == null ? EmptyLayout : marker.GetDirections(Rotation);
        }

        public bool HaveDirectionsInPosition(IntVector2 position)
        {
            TileGridLayoutMarker marker = GetMarkerInPosition(position);
            if (marker == null) return false;

            // Only whether any direction exists matters here, so the unrotated directions are
            // used.
            IntVector2[] directions = marker.GetDirections();
            return directions != null && directions.Length > 0;
        }

        public bool HaveMarkerInPosition(IntVector2 position)
        {
            return GetMarkerInPosition(position) != null;
        }

        private void ConvertRotationStraightAlley()
        {
            if (TileType == TileType.Tile)
            {
                if (CityBuilderController.Instance.DeveloperModeEnabled)
                {
                    if (TileNameParser.IsStraightTile(Type))
                    {
                        // Folds the rotation to two values: rotation 2 becomes 0 and rotation 3
                        // becomes 1.
                        Rotation = (byte) (Rotation % 2);
                    }
                }
                else
                {
                    // Outside developer mode, the straight check uses the tower-building type of
                    // the catalog entry for Type.
                    TbCatalogItemContainer tileContainer = ReferenceDataScenario.Instance.GetCatalogItem(Type);
                    TbTypes tileType = tileContainer.TowerBuildingType;

                    if (tileType == TbTypes.StraightTile)
                    {
                        Rotation = (byte) (Rotation % 2);
                    }
                }
            }
        }

        #endregion

        #region Static methods

        private static TileType DetermineTileType(string typeString)
        {
            // Resolution comes first from the object type parsed from the name. If no known name
            // matches, the asset collections are checked in a fixed order, traps before tiles,
            // buildings, road blocks and resource sacks. The first collection containing the
            // string decides the category.
            string objectType = TileNameParser.GetObjectType(typeString);

            switch (objectType)
            {
                case "Tile": return TileType.Tile;
                case "Trap": return TileType.Trap;
                case "Building": return TileType.Building;
                case "RoadBlock": return TileType.RoadBlock;
                case "ResourceSack": return TileType.ResourceSack;
                case "ChampionGrave": return TileType.ChampionGrave;
            }

            if (SyncAssetCollections.Traps.Contains(typeString)) return TileType.Trap;
            if (SyncAssetCollections.Tiles.Contains(typeString)) return TileType.Tile;
            if (SyncAssetCollections.Buildings.Contains(typeString)) return TileType.Building;
            if (SyncAssetCollections.RoadBlocks.Contains(typeString)) return TileType.RoadBlock;
            if (SyncAssetCollections.ResourceSacks.Contains(typeString)) return TileType.ResourceSack;

            // No match leaves NotDetected, which the TileType property does not cache.
            return TileType.NotDetected;
        }
        #endregion
    }
}
