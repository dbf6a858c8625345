using System;

namespace SollaRix.Client.Mechanics.Energy
{
    /// <summary>
    /// The raid's energy drain, run as a game logic activity.
    /// </summary>
    public interface IEnergyBurnActivity : IGameLogicActivity
    {
        float Energy { get; set; }
        float MaxEnergy { get; }
        float EnergyBurnSpeed { get; set; }
        float MinEnergyBurnSpeed { get; }

        event Action RunOutOfEnergy;

        void SetMinBurnSpeed();
    }
}
