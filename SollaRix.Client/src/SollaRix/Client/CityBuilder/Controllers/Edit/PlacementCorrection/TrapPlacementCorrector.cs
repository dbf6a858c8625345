/*
 * Puts a trap on the nearest straight alley whose cell holds no trap yet, measured by squared
 * distance from the trap's current position. The first alley in MapContainer.Alleys wins ties. The
 * rotation is searched only after the move, and Success needs both a free alley and a passing
 * rotation.
 */
using SollaRix.Client.CityBuilder.Controllers.Edit.PlacementRulesValidation;
using SollaRix.Client.GameMap.MapLoaders.PlayerCastle;
using SollaRix.Services;

namespace SollaRix.Client.CityBuilder.Controllers.Edit.PlacementCorrection
{
    internal sealed class TrapPlacementCorrector : PlacementCorrectorBase
    {
        public override PlacementCorrectionResult<IntVector2> CorrectPosition(TileComponent tileComponent, PlacementRulesValidatorBase validator)
        {
            TileComponent target = null;
            // distance starts at 0 but is compared only once target is set, so the first eligible
            // alley is always taken.
            int distance = 0;
            IntVector2 newPosition = IntVector2.Zero;
            foreach (TileComponent alley in MapContainer.Alleys)
            {
                if (!alley.IsStraightAlley)
                {
                    continue;
                }
                MapCell cell = MapContainer.Cell(alley.Position);
                if (cell.GetTrap() != null)
                {
                    continue;
                }
                // Only squared distances are compared, so no square root is needed to order the
                // alleys.
                int alleyDistance = (tileComponent.Position - alley.Position).SqrMagnitude();
                if (target == null)
                {
                    target = alley;
                    distance = alleyDistance;
                    newPosition = target.Position;
                }
                else if (distance > alleyDistance)
                {
                    target = alley;
                    distance = alleyDistance;
                    newPosition = target.Position;
                }
            }
            // When no alley qualifies, the component is not touched and Value stays
            // IntVector2.Zero.
            bool success = target != null;
            if (success)
            {
                Move(tileComponent, tileComponent.Position, newPosition);
                // After a failed rotation search the trap stays on the alley at the last rotation
                // tried. EditController.Add then moves it back to its original position and
                // rotation because the correction failed.
                success = CorrectRotation(tileComponent, validator);
            }
            return new PlacementCorrectionResult<IntVector2>
                {
                    Success = success,
                    Value = newPosition
                };
        }
    }
}
