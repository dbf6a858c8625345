using System;
using UnityEngine;
using Object = UnityEngine.Object;

namespace SollaRix.Client.CityBuilder.TileView
{
    /// <summary>
    /// The visible model of a tile: created from the normal view prefab, turned with the tile and
    /// switched between its built, construction, upgrade and ruined looks.
    /// </summary>
    public interface ITileViewComponent
    {
        event Action<TileViewComponentState> StateChanged;

        GameObject ContentGameObject { get; }

        TileViewComponentState State { get; }

        void Initialize(TileComponent tileComponent, Object normalViewPrefab);

        void DisplayRotation(byte rotation);

        void DisplayBuild();

        void DisplayConstruction();

        void DisplayUpgrade();

        void DisplayRuined();
    }
}
