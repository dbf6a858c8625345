/*
 * Undo record for moving or rotating a tile. It stores the position and rotation the tile had
 * before the move. It counts as significant only when either one changed, and reverting restores
 * both through the edit controller.
 */
using UnityEngine;
using SollaRix.Services;
using SollaRix.Client.Extensions;
using SollaRix.Client.GameMap.MapLoaders.PlayerCastle;

namespace SollaRix.Client.CityBuilder.Controllers.Edit.Tracing
{
    // ReSharper disable once ClassNeverInstantiated.Global
    public sealed class MoveObject : EditActionBase
    {
        #region Fields (public)

        public IntVector2 OriginPosition;
        public byte OriginRotation;

        #endregion

        #region Properties (public)

        public override bool IsSignificant
        {
            // A tile picked up and dropped back on the same spot with the same rotation gives
            // false here.
            get { return TileComponent.Position != OriginPosition || TileComponent.Rotation != OriginRotation; }
        }

        #endregion

        #region Methods (public)

        public override void Revert()
        {
            if (TileComponent.Position != OriginPosition)
            {
                EditController.Move(TileComponent, TileComponent.Position, OriginPosition);
            }
            if (TileComponent.Rotation != OriginRotation)
            {
                // The rotation in place before the undo is saved before OriginRotation overwrites
                // it, so the controller can still be told which rotation the tile is leaving.
                byte currentRotation = TileComponent.Rotation;
                TileComponent.Rotation = OriginRotation;
                TileComponent.SyncRotation();
                EditController.Rotate(TileComponent, currentRotation);
            }

            // The steps after this one run in every case, even when neither position nor rotation
            // differed.
            ObjectsDragController.PutDown(TileComponent);

            // The transform is snapped to the world position of the origin cell, so any offset
            // left from dragging is discarded.
            TileComponent.transform.position = GameMath.RealPosition(OriginPosition);
            TileComponent.gameObject.SetActive(true);
        }

        #endregion
    }
}
