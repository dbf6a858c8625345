/*
 * Base for placement correctors. It holds a result struct that converts to bool through Success, a
 * search over the four rotations, and Move and Rotate helpers that keep the map cells in step with
 * the component's position and rotation. Correctors reach the map through EditController.Instance,
 * so they work only while that controller holds a map.
 */
using SollaRix.Client.CityBuilder.Controllers.Edit.PlacementRulesValidation;
using SollaRix.Client.GameMap.MapLoaders.PlayerCastle;
using SollaRix.Services;

namespace SollaRix.Client.CityBuilder.Controllers.Edit.PlacementCorrection
{
    public struct PlacementCorrectionResult<TValue>
    {
        public bool Success;
        public TValue Value;

        /// <summary>
        /// Lets callers write if (result) or assign a result straight to a bool.
        /// </summary>
        public static implicit operator bool(PlacementCorrectionResult<TValue> result)
        {
            return result.Success;
        }
    }

    public abstract class PlacementCorrectorBase
    {
        protected MapContainer MapContainer { get { return EditController.Instance.MapContainer; } }

        public virtual PlacementCorrectionResult<byte> CorrectRotation(TileComponent tileComponent, PlacementRulesValidatorBase validator)
        {
            var result = new PlacementCorrectionResult<byte>();
            // Rotations 0 to 3 are tried in order and the first that passes is kept, with the
            // component left in it. If none passes, Success is false, Value is 0 and the component
            // is left at rotation 3.
            for (byte rotation = 0, length = 4; rotation < length; rotation++)
            {
                Rotate(tileComponent, tileComponent.Rotation, rotation);
                PlacementRulesValidationResult validationResult = validator.Validate(tileComponent, false);
                if (validationResult != PlacementRulesValidationResult.Success)
                {
                    continue;
                }
                result.Success = true;
                result.Value = rotation;
                break;
            }
            return result;
        }

        public abstract PlacementCorrectionResult<IntVector2> CorrectPosition(TileComponent tileComponent, PlacementRulesValidatorBase validator);

        protected static void Move(TileComponent tileComponent, IntVector2 fromPosition, IntVector2 toPosition)
        {
            MapContainer map = EditController.Instance.MapContainer;
            // The component carries fromPosition while the old cell removes it and toPosition
            // while the new cell adds it, so each cell call sees the state that belongs to it.
            tileComponent.Position = fromPosition;
            map.Cell(fromPosition).Remove(tileComponent);
            tileComponent.Position = toPosition;
            map.Cell(toPosition).Add(tileComponent);
        }

        protected static void Rotate(TileComponent tileComponent, byte fromRotation, byte toRotation)
        {
            MapContainer map = EditController.Instance.MapContainer;
            IntVector2 position = tileComponent.Position;
            // Uses the same pattern: the old rotation is in place during removal and the new one
            // during adding, and the position is written back in between.
            tileComponent.Rotation = fromRotation;
            map.Cell(position).Remove(tileComponent);
            tileComponent.Position = position;
            tileComponent.Rotation = toRotation;
            map.Cell(position).Add(tileComponent);
        }
    }
}
