/*
 * Carries the Dash ultimate's design values as a protobuf-net contract. Implicit tags follow
 * member names alphabetically, so BrakingAcceleration, CoolDownTime, DebugMessage, MaxDistance,
 * OpResult and StartSpeed take tags 1 to 6. Renaming or adding a member can shift the rest.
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
    public sealed class DashContainer : IUltimateDataContainer
    {
        #region Fields

        [DesignField] public float CoolDownTime;

        [DesignField] public float MaxDistance;

        [DesignField] public float StartSpeed;

        [DesignField] public float BrakingAcceleration;
        #endregion


        #region Implementation of IContainer

        public string DebugMessage { get; set; }
        public OperationResult OpResult { get; set; }

        #endregion

        #region Implementation of IUltimateDataContainer

        [ProtoIgnore]
        public UltimateType UltimateType => UltimateType.Dash;

        /// <summary>
        /// This is an explicit implementation, so callers reach it only through an
        /// IUltimateDataContainer reference. On every read it converts CoolDownTime, turning 4 into
        /// four seconds.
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
