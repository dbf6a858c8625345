/*
 * Validates placing a trap, which must sit on a single cell holding a straight alley and no
 * building or second trap. Cell-level clashes return Conflict. A missing or unsuitable alley, or a
 * trap facing the wrong way, returns Issue.
 */
using UnityEngine;
using SollaRix.Services;
using SollaRix.Client.GameMap.MapLoaders.PlayerCastle;

namespace SollaRix.Client.CityBuilder.Controllers.Edit.PlacementRulesValidation
{
    // ReSharper disable once ClassNeverInstantiated.Global
    public sealed class TrapPlacementRulesValidator : PlacementRulesValidatorBase
    {
        #region Methods (public)

        public override PlacementRulesValidationResult Validate(TileComponent trap, bool checkGraphClosed)
        {
            if (!MapContainer.ContainsCell(trap.Position)) // beyond map
            {
                return PlacementRulesValidationResult.Conflict;
            }

            MapCell cell = MapContainer.Cell(trap.Position);
            // Any building in the cell blocks the trap.
            if (cell.CountOf(TileType.Building) > 0)
            {
                return PlacementRulesValidationResult.Conflict;
            }

            // The limit is a count above one, so a cell holding just one trap passes this check.
            if (cell.CountOf(TileType.Trap) > 1)
            {
                return PlacementRulesValidationResult.Conflict;
            }

            // The alley used below is whichever tile GetTile returns for the cell.
            TileComponent tile = cell.GetTile();
            if (tile == null)
            {
                return PlacementRulesValidationResult.Issue;
            }

            // Curves, crossings and other alley shapes give Issue even though they are not a
            // Conflict.
            if (!tile.IsStraightAlley) // only straight alleys are allowed
            {
                return PlacementRulesValidationResult.Issue;
            }

            // only when one of the trap's ends points the same way as one of the alley's ends
            TileEndpoint[] trapEndpoints = trap.GetEndpoints();
            TileEndpoint[] tileEndpoints = tile.GetEndpoints();

            // One shared direction is enough. For example, an alley with ends (0,1) and (0,-1)
            // accepts a trap with an end at (0,1), but rejects a trap rotated to (1,0) and (-1,0).
            foreach (TileEndpoint te in trapEndpoints)
            {
                foreach (TileEndpoint ae in tileEndpoints)
                {
                    if (te.Direction == ae.Direction)
                    {
                        return PlacementRulesValidationResult.Success;
                    }
                }
            }

            return PlacementRulesValidationResult.Issue;
        }

        #endregion
    }
}
