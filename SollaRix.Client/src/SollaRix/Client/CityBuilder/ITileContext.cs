using UnityEngine;

namespace SollaRix.Client.CityBuilder
{
    /// <summary>
    /// What a tile highlight state may ask of the tile it belongs to: its states, the switch
    /// between them, and the tint, grey and glow of its materials.
    /// </summary>
    public interface ITileContext
    {
        void StartGlow();
        void StopGlow();

        ITileState GetNewState();
        ITileState GetDefaultState();
        ITileState GetErrorState();
        ITileState GetSelectedState();

        void SetState(ITileState state);

        void SetColor(Color color);
        void SetDefaultColor();
        void SetGrayScale();
        void SetDefaultGrayScale();
        void RestoreMaterialToDefault();

        TileComponent GetTileComponent();
    }
}
