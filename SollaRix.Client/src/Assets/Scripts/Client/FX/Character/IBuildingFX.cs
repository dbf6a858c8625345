/*
 * Building effect that reports whether it is enabled, copies itself onto a tile, and destroys
 * itself.
 */
using SollaRix.Client.CityBuilder;

namespace Assets.Scripts.Client.FX.Character
{
    public interface IBuildingFX
    {
        bool IsEnabled { get; }
        IBuildingFX GetInitializedCopy(TileComponent tileComponent);
        void Destroy();
    }
}
