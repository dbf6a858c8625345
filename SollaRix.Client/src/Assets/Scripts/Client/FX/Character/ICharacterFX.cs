/*
 * Character effect that is set up with a unit controller and later destroyed.
 */
using SollaRix.Client;

namespace Assets.Scripts.Client.FX.Character
{
    public interface ICharacterFX
    {
        void Initialize(UnitController unitController);
        void Destroy();
    }
}
