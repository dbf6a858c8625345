/*
 * Holds the Bomb ultimate's design values, serialized by protobuf-net from every public member. It
 * exposes the stored cooldown seconds as a TimeSpan only through the IUltimateDataContainer
 * interface.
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
    public sealed class BombContainer : IUltimateDataContainer
    {
        #region Fields

        /// <summary>
        /// Seconds as a float. This is the serialized form, and the interface's CooldownTime is
        /// derived from it on each read.
        /// </summary>
        [DesignField] public float CoolDownTime;

        [DesignField] public float StartSpeed;

        [DesignField] public float StartAngle;

        [DesignField] public float ExplosionRadius;
        #endregion


        #region Implementation of IContainer

        public string DebugMessage { get; set; }
        public OperationResult OpResult { get; set; }

        #endregion

        #region Implementation of IUltimateDataContainer

        [ProtoIgnore]
        public UltimateType UltimateType => UltimateType.Bomb;

        [ProtoIgnore]
        TimeSpan IUltimateDataContainer.CooldownTime
        {
            get
            {
                // FromSeconds widens the float to double, so 2.5 gives a TimeSpan of 2.5 seconds.
                // NaN throws ArgumentException, and infinity throws OverflowException.
                return TimeSpan.FromSeconds(CoolDownTime);
            }
        }
        #endregion
    }
}
