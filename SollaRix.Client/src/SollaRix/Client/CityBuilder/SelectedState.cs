/*
 * Selected look for a tile: ApplyState tints it with the selected colour and starts a glow.
 * Deselecting asks EditController about conflicts or issues on the tile and moves to the error
 * state if either exists, otherwise to the default state, while cancelling always returns to
 * default. Selecting again or marking as new only logs an error and keeps the current state.
 */
using UnityEngine;
using SollaRix.Client.CityBuilder.Controllers;

namespace SollaRix.Client.CityBuilder
{
    public class SelectedState : TileState, ITileState
    {
        public SelectedState(ITileContext context) : base(context) { }

        public void OnSelect()
        {
            Debug.LogError("CANT SELECT, ALREADY SELLECTED STATE");
        }

        public void OnDeselect()
        {
            // Glow is stopped here because neither the error state nor the default state shown in
            // ConflictedState does so.
            Context.StopGlow();
            EditController controller = EditController.Instance;
            if (controller.HaveConflicts(TileComponent) || controller.HaveIssues(TileComponent))
            {
                Context.SetState(Context.GetErrorState());
            } else
            {
                Context.SetState(Context.GetDefaultState());
            }
        }

        public void OnNewBuilding()
        {
            Debug.LogError("CANT SET AS NEW, STATE = SELECTED");
        }

        public void OnCancelEditing()
        {
            Context.SetState(Context.GetDefaultState());
        }

        public void ApplyState()
        {
            Context.SetColor(GameConst.Instance.TileColorSelected);
            Context.StartGlow();
        }
    }
}
