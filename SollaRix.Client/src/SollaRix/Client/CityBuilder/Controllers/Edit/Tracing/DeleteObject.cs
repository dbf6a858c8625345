/*
 * Undo record for a deletion; it is always significant. Reverting only re-enables the tile's
 * GameObject, so the deleted tile must still exist, deactivated, for the undo to bring it back.
 */
using UnityEngine;
using SollaRix.Services;
using SollaRix.Client.Extensions;
using SollaRix.Client.GameMap.MapLoaders.PlayerCastle;

namespace SollaRix.Client.CityBuilder.Controllers.Edit.Tracing
{
    public sealed class DeleteObject : EditActionBase
    {
        #region Properties (public)

        public override bool IsSignificant
        {
            get { return true; }
        }

        #endregion

        #region Methods (public)

        public override void Revert()
        {
            TileComponent.gameObject.SetActive(true);
        }

        #endregion
    }
}
