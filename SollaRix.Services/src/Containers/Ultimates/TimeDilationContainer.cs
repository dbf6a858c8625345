/*
 * Carries design-tuned settings for the TimeDilation ultimate: cooldown, duration and a time scale
 * factor. UltimateType is fixed to TimeDilation, and the interface cooldown converts CoolDownTime
 * from seconds; both are kept out of serialization.
 */
using System;
using SollaRix.Services.Attributes;
using SollaRix.Services.Interfaces;
using ProtoBuf;

namespace SollaRix.Services.Containers.Ultimates
{
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    [Serializable]
    public sealed class TimeDilationContainer : IUltimateDataContainer
    {
        [DesignField]
        public float CoolDownTime;

        [DesignField]
        public float Duration;

        [DesignField]
        public float TimeScaleFactor;

        #region IContainer Members

        string debugMessage;
        public string DebugMessage { get { return debugMessage; } set { debugMessage = value; } }
        Enums.Network.OperationResult opResult;
        public Enums.Network.OperationResult OpResult { get { return opResult; } set { opResult = value; } }

        #endregion

        #region Implementation of IUltimateDataContainer

        [ProtoIgnore]
        public UltimateType UltimateType { get { return UltimateType.TimeDilation; } }
        [ProtoIgnore]
        TimeSpan IUltimateDataContainer.CooldownTime
        {
            // A CoolDownTime of 45 yields a 45-second TimeSpan.
            get { return TimeSpan.FromSeconds(CoolDownTime); }
        }

        #endregion
    }
}
