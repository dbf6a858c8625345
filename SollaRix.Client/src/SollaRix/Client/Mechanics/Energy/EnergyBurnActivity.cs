/*
 * Drains an energy value by frame time at a rate that can be changed, and raises RunOutOfEnergy
 * when the value reaches zero or below. Construction sets the rate to the minimum burn speed.
 * Callers may raise EnergyBurnSpeed and return it to the minimum with SetMinBurnSpeed. Start and
 * Stop do nothing.
 */
using System;
using SollaRix.Client.Extensions;
using UnityEngine;

namespace SollaRix.Client.Mechanics.Energy
{
    public sealed class EnergyBurnActivity : IGameLogicActivity, IEnergyBurnActivity
    {
        public EnergyBurnActivity(float energy, float maxEnergy, float minEnergyBurnSpeed)
        {
            Energy = energy;
            MaxEnergy = maxEnergy;
            MinEnergyBurnSpeed = minEnergyBurnSpeed;
            SetMinBurnSpeed();
        }

        public event Action RunOutOfEnergy;

        void IGameLogicActivity.Start()
        {
        }

        void IGameLogicActivity.Update()
        {
            // Once energy is at or below zero, updates stop burning, so the event fires only on
            // the frame that crosses zero. Setting Energy above zero again through the public
            // setter lets it fire again.
            if (Energy <= 0)
                return;

            // For example, a deltaTime of 0.02 at speed 5 burns 0.1. The result is not clamped, so
            // Energy can end below zero.
            var burnedEnergy = Time.deltaTime * EnergyBurnSpeed;

            Energy -= burnedEnergy;

            if (Energy <= 0)
            {
                RunOutOfEnergy.SafeInvoke();
            }
        }

        void IGameLogicActivity.Stop()
        {
        }

        public float Energy { get; set; }
        public float EnergyBurnSpeed { get; set; }
        public float MaxEnergy { get; private set; }
        public float MinEnergyBurnSpeed { get; private set; }

        public void SetMinBurnSpeed()
        {
            EnergyBurnSpeed = MinEnergyBurnSpeed;
        }
    }
}
