/*
 * Resting tile state: applying it stops any glow and restores the default material, selecting or
 * starting a new building hands the tile to the context's selected or new state, and deselecting
 * or cancelling does nothing.
 */
using UnityEngine;
using SollaRix.Client.CityBuilder.Controllers;

namespace SollaRix.Client.CityBuilder
{
    public class DefaultState : TileState, ITileState
    {
        public DefaultState(ITileContext context) : base(context) { }

        public void OnSelect()
        {
            Context.SetState(Context.GetSelectedState());
        }

        public void OnNewBuilding()
        {
            Context.SetState(Context.GetNewState());
        }

        public void OnCancelEditing()
        {
        }

        public void ApplyState()
        {
            Context.StopGlow();
            Context.RestoreMaterialToDefault();
        }

        public void OnDeselect()
        {
        }
    }
}
