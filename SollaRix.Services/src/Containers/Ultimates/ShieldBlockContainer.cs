/*
 * Carries the only design-tuned setting of the ShieldBlock ultimate, its cooldown in seconds,
 * which IUltimateDataContainer exposes as a TimeSpan. UltimateType is fixed to ShieldBlock and is
 * not serialized.
 */
using System;
using SollaRix.Services.Attributes;
using SollaRix.Services.Interfaces;
using ProtoBuf;

namespace SollaRix.Services.Containers.Ultimates
{
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    [Serializable]
    public sealed class ShieldBlockContainer : IUltimateDataContainer
    {
        [DesignField]
        public float CoolDownTime;

        #region IContainer Members

        string debugMessage;
        public string DebugMessage { get { return debugMessage; } set { debugMessage = value; } }
        Enums.Network.OperationResult opResult;
        public Enums.Network.OperationResult OpResult { get { return opResult; } set { opResult = value; } }

        #endregion

        #region Implementation of IUltimateDataContainer

        [ProtoIgnore]
        public UltimateType UltimateType { get { return UltimateType.ShieldBlock; } }
        [ProtoIgnore]
        TimeSpan IUltimateDataContainer.CooldownTime
        {
            // A CoolDownTime of 30 becomes a 30-second TimeSpan.
            get { return TimeSpan.FromSeconds(CoolDownTime); }
        }

        #endregion
    }
}
