/*
 * Carries design-tuned settings for the ShieldRush ultimate: cooldown, maximum distance, start
 * speed and braking acceleration. UltimateType is fixed to ShieldRush, and the interface cooldown
 * converts CoolDownTime from seconds; both are kept out of serialization.
 */
using System;
using SollaRix.Services.Attributes;
using SollaRix.Services.Interfaces;
using ProtoBuf;

namespace SollaRix.Services.Containers.Ultimates
{
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    [Serializable]
    public sealed class ShieldRushContainer : IUltimateDataContainer
    {
        [DesignField]
        public float CoolDownTime;

        [DesignField]
        public float MaxDistance;

        [DesignField]
        public float StartSpeed;

        [DesignField]
        public float BrakingAcceleration;

        #region IContainer Members

        string debugMessage;
        public string DebugMessage { get { return debugMessage; } set { debugMessage = value; } }
        Enums.Network.OperationResult opResult;
        public Enums.Network.OperationResult OpResult { get { return opResult; } set { opResult = value; } }

        #endregion

        #region Implementation of IUltimateDataContainer

        [ProtoIgnore]
        public UltimateType UltimateType { get { return UltimateType.ShieldRush; } }
        /// <summary>
        /// Explicit implementation: callers see it only through an IUltimateDataContainer
        /// reference.
        /// </summary>
        [ProtoIgnore]
        TimeSpan IUltimateDataContainer.CooldownTime
        {
            get { return TimeSpan.FromSeconds(CoolDownTime); }
        }

        #endregion
    }
}
