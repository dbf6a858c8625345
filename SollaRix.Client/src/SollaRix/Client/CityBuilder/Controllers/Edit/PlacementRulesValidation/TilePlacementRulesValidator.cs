/*
 * Validates placement of an ordinary tile. Markers off the map, or on a cell where another
 * non-trap tile has a marker at the same position, give a Conflict. Connectivity comes next:
 * either the tile's ConnectedToStart flag, or at least one connecting alley found across its
 * endpoints.
 */
using UnityEngine;
using SollaRix.Services;
using SollaRix.Client.GameMap.MapLoaders.PlayerCastle;

namespace SollaRix.Client.CityBuilder.Controllers.Edit.PlacementRulesValidation
{
    // ReSharper disable once ClassNeverInstantiated.Global
    public sealed class TilePlacementRulesValidator : PlacementRulesValidatorBase
    {
        #region Methods (public)

        public override PlacementRulesValidationResult Validate(TileComponent component, bool checkGraphClosed)
        {
            // validate that all monsters markers are not on top of anything. (except for traps)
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
                    // Traps are ignored here, so a tile's markers may share a cell with a trap's
                    // markers without a Conflict.
                    if (tile == null || (tile == component) || tile.TileType == TileType.Trap)
                    {
                        continue;
                    }

                    if (tile.HaveMarkerInPosition(cell.Position))
                    {
                        return PlacementRulesValidationResult.Conflict;
                    }
                }
            }

            // validate connections
            if (checkGraphClosed)
            {
                // When the graph is being checked as a whole, no neighbour search is done and the
                // stored flag alone decides.
                return component.ConnectedToStart ? PlacementRulesValidationResult.Success : PlacementRulesValidationResult.Issue;
            }
            else
            {
                TileEndpoint[] endpoints = component.GetEndpoints();
                foreach (TileEndpoint endpoint in endpoints)
                {
                    IntVector2 directedPosition = endpoint.DirectedPosition;
                    // An endpoint pointing off the map is simply skipped; it does not fail the
                    // tile by itself.
                    if (MapContainer.ContainsCell(directedPosition))
                    {
                        MapCell farSideCell = MapContainer.Cell(directedPosition);
                        // Only alleys on the far side count, so touching a trap or an attached
                        // building alone never passes this check.
                        foreach (TileComponent tile in farSideCell.EnumerateAlleys())
                        {
                            if (tile == null || tile == component)
                            {
                                continue;
                            }

                            if (component.HaveConnectionEndpoint(tile, endpoints))
                            {
                                return PlacementRulesValidationResult.Success;
                            }
                        }
                    }
                }
            }

            // Reached when no endpoint leads to a connecting alley, including the case where the
            // tile has no endpoints.
            return PlacementRulesValidationResult.Issue;
        }

        #endregion
    }
}
