/*
 * Tile state for a building being placed: applying it resets the color and turns grayscale on, and
 * leaving it asks the edit controller whether the tile has conflicts or issues.
 */
using UnityEngine;
using SollaRix.Client.CityBuilder.Controllers;

namespace SollaRix.Client.CityBuilder
{
    public class NewState : TileState, ITileState
    {
        public NewState(ITileContext context) : base(context) { }

        public void OnSelect()
        {
        }

        /// <summary>
        /// Deselecting changes state only when the controller reports conflicts or issues, in which
        /// case the tile moves to the error state; otherwise it stays in the new state.
        /// </summary>
        public void OnDeselect()
        {
            EditController controller = EditController.Instance;
            if (controller.HaveConflicts(TileComponent) || controller.HaveIssues(TileComponent))
            {
                Context.SetState(Context.GetErrorState());
            }
        }

        public void OnNewBuilding()
        {
            Debug.LogError("CANT SET NEW, ALREADY NEW STATE");
        }

        public void OnCancelEditing()
        {
            // Grayscale is reset before either transition, so it happens whether the tile goes to
            // the error state or the default state.
            Context.SetDefaultGrayScale();
            EditController controller = EditController.Instance;
            if (controller.HaveConflicts(TileComponent) || controller.HaveIssues(TileComponent))
            {
                Context.SetState(Context.GetErrorState());
            }
            else
            {
                Context.SetState(Context.GetDefaultState());
            }
        }

        public void ApplyState()
        {
            Context.SetDefaultColor();
            Context.SetGrayScale();
        }
    }
}
