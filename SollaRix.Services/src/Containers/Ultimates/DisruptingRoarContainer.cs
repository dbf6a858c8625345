/*
 * Describes the DisruptingRoar ultimate's design values: a cooldown, start speed, acceleration,
 * distance and start delay. They are serialized implicitly by protobuf-net, and the cooldown is
 * also offered as a TimeSpan for IUltimateDataContainer.
 */
#region usings

using System;
using ProtoBuf;
using SollaRix.Services.Attributes;
using SollaRix.Services.Containers.Ultimates;
using SollaRix.Services.Enums.Network;

#endregion

namespace SollaRix.Services.Containers.Ultimates
{

    [System.Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public sealed class DisruptingRoarContainer : IUltimateDataContainer
    {
        #region Fields

        [DesignField] public float CoolDownTime;

        [DesignField] public float StartSpeed;
        [DesignField] public float Acceleration;

        [DesignField] public float Distance;

        /// <summary>
        /// StartDelay is separate from CoolDownTime, and only CoolDownTime feeds the interface's
        /// TimeSpan.
        /// </summary>
        [DesignField]
        public float StartDelay;
        #endregion


        #region Implementation of IContainer

        public string DebugMessage { get; set; }
        public OperationResult OpResult { get; set; }

        #endregion

        #region Implementation of IUltimateDataContainer

        [ProtoIgnore]
        public UltimateType UltimateType => UltimateType.DisruptingRoar;

        /// <summary>
        /// Marked ignored and derived from CoolDownTime, so only the float travels on the wire.
        /// </summary>
        [ProtoIgnore]
        TimeSpan IUltimateDataContainer.CooldownTime
        {
            get
            {
                return TimeSpan.FromSeconds(CoolDownTime);
            }
        }
        #endregion
    }
}
