/*
 * Base for undo records. Each record keeps the tile it touched and the controller that edited it,
 * reports whether it changed anything worth keeping, and knows how to undo itself.
 */
using SollaRix.Client.Extensions;

namespace SollaRix.Client.CityBuilder.Controllers.Edit.Tracing
{
    public abstract class EditActionBase
    {
        #region Fields (public)

        public TileComponent TileComponent;
        public EditController EditController;
        /// <summary>
        /// Subclasses return false when the action left no net change.
        /// </summary>
        public abstract bool IsSignificant { get; }

        #endregion

        #region Methods (public)

        public abstract void Revert();

        #endregion
    }

}
