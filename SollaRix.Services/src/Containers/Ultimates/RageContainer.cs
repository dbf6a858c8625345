/*
 * Carries design-tuned settings for the Rage ultimate: cooldown, maximum duration, an integer
 * health increase, and a float speed increase and speed cap. UltimateType is fixed to Rage and is
 * not serialized, and the interface cooldown reads CoolDownTime as seconds.
 */
using System;
using SollaRix.Services.Attributes;
using SollaRix.Services.Interfaces;
using ProtoBuf;

namespace SollaRix.Services.Containers.Ultimates
{
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    [Serializable]
    public sealed class RageContainer : IUltimateDataContainer
    {
        [DesignField]
        public float CoolDownTime;

        [DesignField]
        public float MaxUltimateDuration;

        [DesignField]
        public int HealthIncreaceValue;

        [DesignField]
        public float SpeedIncreaceValue;

        [DesignField]
        public float SpeedMaxValue;

        #region IContainer Members

        string debugMessage;
        public string DebugMessage { get { return debugMessage; } set { debugMessage = value; } }
        Enums.Network.OperationResult opResult;
        public Enums.Network.OperationResult OpResult { get { return opResult; } set { opResult = value; } }

        #endregion

        #region Implementation of IUltimateDataContainer

        [ProtoIgnore]
        public UltimateType UltimateType { get { return UltimateType.Rage; } }
        /// <summary>
        /// Implemented explicitly, so it is reachable only through an IUltimateDataContainer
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
