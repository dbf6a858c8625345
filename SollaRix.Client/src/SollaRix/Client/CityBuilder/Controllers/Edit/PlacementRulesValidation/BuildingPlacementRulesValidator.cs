/*
 * Decides whether a building may stand where it was dropped, returning Conflict, Issue or Success.
 * Any monster marker that lies off the map, or on a cell where another tile has a marker at the
 * same position, gives a Conflict. An attached building must then hook onto neighbouring tiles at
 * every endpoint. When there are several endpoints, each hooked tile has to share a tile with
 * another endpoint or reach the start through a connected neighbour. A normal building passes if
 * it is connected to the start, or if it connects to any tile across one of its endpoints.
 */
using UnityEngine;
using SollaRix.Services;
using SollaRix.Client.GameMap.MapLoaders.PlayerCastle;

namespace SollaRix.Client.CityBuilder.Controllers.Edit.PlacementRulesValidation
{
    // ReSharper disable once ClassNeverInstantiated.Global
    public sealed class BuildingPlacementRulesValidator : PlacementRulesValidatorBase
    {
        #region Methods (public)

        public override PlacementRulesValidationResult Validate(TileComponent component, bool checkGraphClosed)
        {
            // validate that all monsters markers are not on top of any other marker.
            var markerPositions = component.GetMarkerPositions();
            for (int i = 0, count = markerPositions.Length; i < count; i++)
            {
                var markerPosition = markerPositions[i];

                if (!MapContainer.ContainsCell(markerPosition)) // beyond map
                {
                    return PlacementRulesValidationResult.Conflict;
                }

                MapCell cell = MapContainer.Cell(markerPosition);
                foreach (var tile in cell)
                {
                    // The cell can hold the building being validated, so it is skipped or it would
                    // clash with its own markers.
                    if (tile == null || (tile == component))
                    {
                        continue;
                    }

                    if (tile.HaveMarkerInPosition(cell.Position))
                    {
                        return PlacementRulesValidationResult.Conflict;
                    }
                }
            }

            // validate attachments and connections
            if (component.IsAttachedBuilding) // special demands for attached building
            {
                // One slot per endpoint; a slot still null after the loop means that endpoint
                // found no usable tile on its far side.
                TileEndpoint[] endpoints = component.GetEndpoints();
                TileComponent[] attachedTiles = new TileComponent[endpoints.Length];

                for (int ei = 0, count = endpoints.Length; ei < count; ei++)
                {
                    var endpoint = endpoints[ei];

                    IntVector2 directedPosition = endpoint.DirectedPosition;
                    // Unlike a normal building, an attached building fails outright when any
                    // endpoint points off the map.
                    if (!MapContainer.ContainsCell(directedPosition)) // beyond map
                    {
                        return PlacementRulesValidationResult.Issue;
                    }

                    MapCell farSideCell = MapContainer.Cell(directedPosition);
                    foreach (TileComponent tile in farSideCell.EnumerateTiles())
                    {
                        // A far-side tile that has a direction pointing back at this endpoint
                        // rejects the placement. For example, with an endpoint Direction of (0,1),
                        // a tile reporting (0,-1) at the directed position gives Issue, while
                        // (1,0) is skipped.
                        IntVector2[] directions = tile.GetDirectionsInPosition(directedPosition);

                        for (int i = 0, directionsCount = directions.Length; i < directionsCount; i++)
                        {
                            IntVector2 direction = directions[i];
                            if (direction != -endpoint.Direction)
                            {
                                continue;
                            }

                            return PlacementRulesValidationResult.Issue;
                        }

                        // If the far cell holds several tiles, each one overwrites the slot, so
                        // the last tile enumerated is the one kept.
                        attachedTiles[ei] = tile;
                    }
                }

                if (attachedTiles.Length > 1) // several attachments
                {
                    // ensure each attachment is not null and not a start tile
                    for (int oi = 0, outerCount = attachedTiles.Length; oi < outerCount; oi++)
                    {
                        TileComponent outerTile = attachedTiles[oi];
                        // A missing attachment fails, and so does hooking onto the start
                        // component.
                        if (outerTile == null || outerTile == MapContainer.StartComponent)
                        {
                            return PlacementRulesValidationResult.Issue;
                        }

                        // ensure each attachment is (another attachment) or (connected to an attachment that is connected to start)
                        //          an attachment is validated either by being on the same tile or by being a tile we connected to
                        bool isValidated = false;
                        TileEndpoint[] outerTileEndpoints = outerTile.GetEndpoints();
                        // The scan stops at the first other slot that holds the same tile or
                        // connects to this tile. Only that slot's result counts, so a first
                        // connected neighbour that is not ConnectedToStart fails the building even
                        // if a later one would pass.
                        for (int ii = 0, innerCount = attachedTiles.Length; ii < innerCount; ii++)
                        {
                            if (ii == oi)
                            {
                                continue;
                            }

                            TileComponent innerTile = attachedTiles[ii];
                            // Two endpoints landing on the same tile validate each other; for
                            // example, both ends of a building resting on one alley pass without
                            // any start check.
                            if (outerTile == innerTile)
                            {
                                isValidated = true;
                                break;
                            }

                            if (innerTile == null)
                            {
                                continue;
                            }

                            if (outerTile.HaveConnectionEndpoint(innerTile, outerTileEndpoints))
                            {
                                if (innerTile.ConnectedToStart)
                                {
                                    isValidated = true;
                                }
                                break;
                            }
                        }
                        if (isValidated)
                        {
                            continue;
                        }

                        return PlacementRulesValidationResult.Issue;
                    }
                }
                else // single attachment
                {
                    // With a single endpoint, the only rule is that its far side produced a tile.
                    if (attachedTiles[0] == null)
                    {
                        return PlacementRulesValidationResult.Issue;
                    }
                }

                return PlacementRulesValidationResult.Success;
            }

            // normal building
            if (checkGraphClosed)
            {
                // When the graph is being checked as a whole, the tile's own ConnectedToStart flag
                // decides the result.
                return component.ConnectedToStart ? PlacementRulesValidationResult.Success : PlacementRulesValidationResult.Issue;
            }
            else
            {
                TileEndpoint[] endpoints = component.GetEndpoints();
                foreach (TileEndpoint endpoint in endpoints)
                {
                    IntVector2 directedPosition = endpoint.DirectedPosition;
                    // Endpoints that point off the map are skipped here rather than failing, so
                    // one in-map connection is enough.
                    if (MapContainer.ContainsCell(directedPosition))
                    {
                        MapCell farSideCell = MapContainer.Cell(directedPosition);
                        foreach (TileComponent tile in farSideCell)
                        {
                            if (tile == null || (tile == component))
                            {
                                continue;
                            }

                            // All endpoints are passed, not just the current one, so the match may
                            // come through any endpoint of the building.
                            if (component.HaveConnectionEndpoint(tile, endpoints))
                            {
                                return PlacementRulesValidationResult.Success;
                            }
                        }
                    }
                }
            }

            // Reached when no far-side tile connects, or when every endpoint points off the map.
            return PlacementRulesValidationResult.Issue;
        }

        #endregion
    }
}
