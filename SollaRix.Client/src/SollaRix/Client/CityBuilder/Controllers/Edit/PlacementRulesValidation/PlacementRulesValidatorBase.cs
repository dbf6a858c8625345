/*
 * Serves as the common base for the placement validators. Each subclass implements Validate for
 * one kind of tile, and all of them read the map through the shared edit controller instance
 * rather than holding their own copy.
 */
using SollaRix.Client.CityBuilder.Controllers.Edit;
using SollaRix.Client.GameMap.MapLoaders.PlayerCastle;

namespace SollaRix.Client.CityBuilder.Controllers.Edit.PlacementRulesValidation
{
    public abstract class PlacementRulesValidatorBase
    {
        #region Constructors

        protected PlacementRulesValidatorBase()
        {
        }

        #endregion

        #region Properties (protected)

        /// <summary>
        /// This is looked up on every access, so validators always see the map the EditController
        /// singleton holds at the moment of the call.
        /// </summary>
        protected MapContainer MapContainer => EditController.Instance.MapContainer;

        #endregion

        #region Methods (public)

        public abstract PlacementRulesValidationResult Validate(TileComponent tileComponent, bool checkGraphClosed);

        #endregion
    }
}
