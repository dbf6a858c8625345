/*
 * Tile state for a tile in conflict: applying it sets the conflict color, and selecting or
 * cancelling editing moves the tile on through its context.
 */
using UnityEngine;
using SollaRix.Client.CityBuilder.Controllers;

namespace SollaRix.Client.CityBuilder
{
    public class ConflictedState : TileState, ITileState
    {
        public ConflictedState(ITileContext context) : base(context) { }

        public void OnSelect()
        {
            ITileState newState;
            // The edit controller's IsNew check on this tile decides the exit: a new tile goes
            // back to the new state, any other tile to the selected state.
            if (EditController.Instance.IsNew(Context.GetTileComponent()))
            {
                newState = Context.GetNewState();
            }
            else
            {
                newState = Context.GetSelectedState();
            }
            Context.SetState(newState);
        }

        public void OnDeselect()
        {
            Debug.LogError("CANT DESELECT, NOT SELECTED");
        }

        public void OnNewBuilding()
        {
            Debug.LogError("CANT SET NEW FROM CONFLICTED STATE");
        }

        public void OnCancelEditing()
        {
            Context.SetState(Context.GetDefaultState());
        }

        public void ApplyState()
        {
            Context.SetColor(GameConst.Instance.TileColorHasConflict);
        }
    }
}
