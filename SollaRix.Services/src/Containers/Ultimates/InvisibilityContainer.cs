/*
 * Carries design-tuned settings for the Invisibility ultimate, a cooldown and a duration, both
 * floats. UltimateType is fixed and not serialized, and the interface cooldown is computed from
 * CoolDownTime. Adding or removing a public member can shift the implicit protobuf tags of the
 * others.
 */
using System;
using SollaRix.Services.Attributes;
using SollaRix.Services.Interfaces;
using ProtoBuf;

namespace SollaRix.Services.Containers.Ultimates
{
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    [Serializable]
    public sealed class InvisibilityContainer : IUltimateDataContainer
    {
        [DesignField]
        public float CoolDownTime;

        [DesignField]
        public float Duration;

        #region IContainer Members

        string debugMessage;
        public string DebugMessage { get { return debugMessage; } set { debugMessage = value; } }
        Enums.Network.OperationResult opResult;
        public Enums.Network.OperationResult OpResult { get { return opResult; } set { opResult = value; } }

        #endregion

        #region Implementation of IUltimateDataContainer

        [ProtoIgnore]
        public UltimateType UltimateType { get { return UltimateType.Invisibility; } }
        [ProtoIgnore]
        TimeSpan IUltimateDataContainer.CooldownTime
        {
            // Converts seconds to a TimeSpan, so a CoolDownTime of 2.5 gives 2.5 seconds.
            get { return TimeSpan.FromSeconds(CoolDownTime); }
        }

        #endregion
    }
}
