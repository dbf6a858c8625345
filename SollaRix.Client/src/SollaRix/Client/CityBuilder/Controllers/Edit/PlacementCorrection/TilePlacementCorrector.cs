/*
 * Moves a plain tile that failed validation to the passing cell nearest its drop point, trying all
 * four rotations on every map cell in x-then-z order. The smallest squared distance wins, and the
 * earliest visited cell wins ties. The component is then moved and rotated onto that cell. If no
 * cell passes, the component is put back at its starting position and rotation and Success is
 * false.
 */
using SollaRix.Client.CityBuilder.Controllers.Edit.PlacementRulesValidation;
using SollaRix.Services;

namespace SollaRix.Client.CityBuilder.Controllers.Edit.PlacementCorrection
{
    internal sealed class TilePlacementCorrector : PlacementCorrectorBase
    {
        public override PlacementCorrectionResult<IntVector2> CorrectPosition(TileComponent tileComponent, PlacementRulesValidatorBase validator)
        {
            IntVector2 expectedPosition = tileComponent.Position;
            byte originalRotation = tileComponent.Rotation;
            int distance = int.MaxValue;
            IntVector2 newPosition = expectedPosition;
            byte newRotation = originalRotation;

            IntVector2 mapSize = MapContainer.Size;
            for (int x = 0; x < mapSize.X; x++)
            {
                for (int z = 0; z < mapSize.Z; z++)
                {
                    IntVector2 currentPosition = new IntVector2(x, z);
                    // Each move starts from the cell the previous iteration left the component on.
                    Move(tileComponent, tileComponent.Position, currentPosition);
                    PlacementCorrectionResult<byte> correctionResult = CorrectRotation(tileComponent, validator);
                    if (!correctionResult)
                    {
                        continue;
                    }
                    int currentDistance = (expectedPosition - tileComponent.Position).SqrMagnitude();
                    if (currentDistance < distance)
                    {
                        newPosition = tileComponent.Position;
                        newRotation = tileComponent.Rotation;
                        distance = currentDistance;
                    }
                }
            }
            // The fallback values set above make the final Move and Rotate restore the starting
            // placement when the search found nothing.
            bool success = distance < int.MaxValue;
            Move(tileComponent, tileComponent.Position, newPosition);
            Rotate(tileComponent, tileComponent.Rotation, newRotation);
            return new PlacementCorrectionResult<IntVector2>
                {
                    Success = success,
                    Value = newPosition
                };
        }
    }
}
