/*
 * Carries design-tuned settings for this ultimate: cooldown, start speed, acceleration, distance
 * and AdditionalTumbleDisatnce. UltimateType reports SnowBall, and the interface cooldown converts
 * CoolDownTime from seconds; both are excluded from serialization.
 */
using System;
using SollaRix.Services.Attributes;
using SollaRix.Services.Interfaces;
using ProtoBuf;
namespace SollaRix.Services.Containers.Ultimates
{
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    [Serializable]
    public sealed class SnawBallContainer : IUltimateDataContainer
    {
        [DesignField]
        public float CoolDownTime;

        [DesignField]
        public float StartSpeed;

        [DesignField]
        public float Acceleration;

        [DesignField]
        public float Distance;

        [DesignField]
        public float AdditionalTumbleDisatnce;

        #region IContainer Members

        string debugMessage;
        public string DebugMessage { get { return debugMessage; } set { debugMessage = value; } }
        Enums.Network.OperationResult opResult;
        public Enums.Network.OperationResult OpResult { get { return opResult; } set { opResult = value; } }

        #endregion

        #region Implementation of IUltimateDataContainer

        [ProtoIgnore]
        public UltimateType UltimateType { get { return UltimateType.SnowBall; } }
        /// <summary>
        /// Explicit implementation, reachable only through an IUltimateDataContainer reference.
        /// </summary>
        [ProtoIgnore]
        TimeSpan IUltimateDataContainer.CooldownTime
        {
            get { return TimeSpan.FromSeconds(CoolDownTime); }
        }

        #endregion
    }
}
