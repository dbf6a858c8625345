/*
 * Base class for tile states: holds the context that states change and style the tile through, and
 * caches the tile component fetched from it on first use.
 */
using UnityEngine;

namespace SollaRix.Client.CityBuilder
{
    public class TileState
    {
        protected ITileContext Context;
        private TileComponent _tileComponent;

        public TileState(ITileContext context)
        {
            Context = context;
        }

        protected TileComponent TileComponent
        {
            get { return _tileComponent ?? (_tileComponent = Context.GetTileComponent()); }
        }

    }
}
