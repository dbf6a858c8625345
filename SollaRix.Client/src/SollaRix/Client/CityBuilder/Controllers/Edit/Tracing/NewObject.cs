/*
 * Undo record for a newly placed tile; it is always significant. Reverting removes the tile from
 * the edit controller and returns it to the objects sequence manager. If the GameObject still
 * exists, it is then deactivated and destroyed.
 */
using UnityEngine;
using SollaRix.Services;
using SollaRix.Client.Extensions;
using SollaRix.Client.GameMap.MapLoaders.PlayerCastle;

namespace SollaRix.Client.CityBuilder.Controllers.Edit.Tracing
{
    public sealed class NewObject : EditActionBase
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
            // The controller and the sequence manager are updated before the object is destroyed,
            // while the component is still valid.
            EditController.DeleteNew(TileComponent);
            ObjectsSequenceManager.Instance.ReturnObject(TileComponent);

            if (TileComponent == null || TileComponent.gameObject == null)
            {
                return;
            }

            TileComponent.gameObject.SetActive(false);
            TileComponent.gameObject.Destroy();
        }

        #endregion
    }
}
