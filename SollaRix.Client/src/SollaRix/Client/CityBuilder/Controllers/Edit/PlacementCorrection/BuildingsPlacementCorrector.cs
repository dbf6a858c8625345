/*
 * Relocates a building that failed placement by searching the whole map for the passing cell
 * nearest to where it was dropped. For each cell it calls the base class's CorrectRotation, which
 * tries the four rotations. Attached and runnable buildings go to separate methods that run the
 * same search. The search moves and rotates the component through the map cells with the base
 * class's Move and Rotate, so the cells are in a passing state only after the final Move and
 * Rotate put the component on the chosen cell. The result says whether any cell passed and which
 * cell was chosen.
 */
using SollaRix.Client.CityBuilder.Controllers.Edit.PlacementRulesValidation;
using SollaRix.Services;

namespace SollaRix.Client.CityBuilder.Controllers.Edit.PlacementCorrection
{
    public sealed class BuildingsPlacementCorrector : PlacementCorrectorBase
    {
        public override PlacementCorrectionResult<IntVector2> CorrectPosition(TileComponent tileComponent, PlacementRulesValidatorBase validator)
        {
            // IsAttachedBuilding only picks the method; both branches run the same
            // nearest-passing-cell search.
            return tileComponent.IsAttachedBuilding
                ? CorrectAttachedBuildingPosition(tileComponent, validator)
                : CorrectRunnableBuildingPosition(tileComponent, validator);
        }

        /// <summary>
        /// Корректировка позиции для присоединённых построек.
        /// К данному моменту уже есть позиция.
        /// </summary>
        private PlacementCorrectionResult<IntVector2> CorrectAttachedBuildingPosition(TileComponent tileComponent,
                                                                         PlacementRulesValidatorBase validator)
        {
            // The position on entry is the point that distances are measured from, and also the
            // fallback when no cell passes.
            IntVector2 expectedPosition = tileComponent.Position;
            IntVector2 newPosition = tileComponent.Position;
            byte newRotation = tileComponent.Rotation;
            // int.MaxValue also marks "nothing found yet" and is checked again after the loops.
            int distance = int.MaxValue;           // минимальная дистанция
            IntVector2 mapSize = MapContainer.Size;
            // Every cell is visited, x outer and z inner, and each costs up to four validations,
            // so the work grows as 4 × X × Z.
            for (int x = 0; x < mapSize.X; x++)
            {
                for (int z = 0; z < mapSize.Z; z++)
                {
                    IntVector2 currentPosition = new IntVector2(x, z);
                    // Each move starts from the cell the previous iteration left the component on,
                    // so removal always targets the cell that actually holds it.
                    Move(tileComponent, tileComponent.Position, currentPosition);
                    PlacementCorrectionResult<byte> correctionResult = CorrectRotation(tileComponent, validator);
                    if (!correctionResult)
                    {
                        continue;
                    }
                    int currentDistance = (expectedPosition - tileComponent.Position).SqrMagnitude();
                    // Strict less-than keeps the first cell found among equals: with the drop
                    // point at (5,5), passing cells (4,5) and (5,4) are both at distance 1, and
                    // (4,5) wins because x = 4 is visited before x = 5.
                    if (currentDistance < distance)
                    {
                        newPosition = tileComponent.Position;
                        newRotation = tileComponent.Rotation;
                        distance = currentDistance;
                    }
                }
            }
            // If nothing passed, newPosition and newRotation still hold the entry values, so the
            // two calls below put the component back where it started and Success is false.
            bool success = distance < int.MaxValue;
            Move(tileComponent, tileComponent.Position, newPosition);
            Rotate(tileComponent, tileComponent.Rotation, newRotation);
            return new PlacementCorrectionResult<IntVector2>
                {
                    Success = success,
                    Value = newPosition
                };
        }

        /// <summary>
        /// Runs the same search as the attached variant, keeping the rotation on entry as the
        /// fallback when no cell passes.
        /// </summary>
        private PlacementCorrectionResult<IntVector2> CorrectRunnableBuildingPosition(TileComponent tileComponent,
                                                                PlacementRulesValidatorBase validator)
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
            bool success = distance < int.MaxValue;
            Move(tileComponent, tileComponent.Position, newPosition);
            Rotate(tileComponent, tileComponent.Rotation, newRotation);
            return new PlacementCorrectionResult<IntVector2>
            {
                Success = success,
                Value = newPosition
            };
        }

        /// <summary>
        /// Returns, in their original order, the endpoints whose Direction equals direction, or an
        /// empty array when none match.
        /// </summary>
        private static TileEndpoint[] FilterEndpoints(System.Collections.Generic.IList<TileEndpoint> endpoints, IntVector2 direction)
        {
            var result = new System.Collections.Generic.List<TileEndpoint>(endpoints.Count);
            for (int index = 0, length = endpoints.Count; index < length; index++)
            {
                TileEndpoint edge = endpoints[index];
                if (edge.Direction == direction)
                {
                    result.Add(edge);
                }
            }
            return result.ToArray();
        }
    }
}
