/*
 * Holds the Flight ultimate's design values as a protobuf-net contract that serializes every
 * public member implicitly. These cover duration, speed bonus, height and step, lift distance,
 * turn parameters and a banking multiplier. The cooldown is exposed as a TimeSpan through
 * IUltimateDataContainer.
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
    public sealed class FlightContainer : IUltimateDataContainer
    {
        #region Fields

        [DesignField] public float CoolDownTime;

        [DesignField] public float MaxTimeDuration;

        [DesignField] public float SpeedBonus;

        [DesignField] public float MaxHight;
        [DesignField] public float VerticalStep;

        /// <summary>
        /// The lift and turn values are independent floats. Nothing here orders TurnStartDistance
        /// against TurnEnd or checks their signs.
        /// </summary>
        [DesignField] public float LiftDistance;
        [DesignField] public float TurnTangentsMult;
        [DesignField] public float TurnEnd;
        [DesignField] public float TurnStartDistance;
        [DesignField] public float TurnSwipeReceiveDist;

        [DesignField] public float BankingMult;
        #endregion

        #region Implementation of IContainer

        public string DebugMessage { get; set; }
        public OperationResult OpResult { get; set; }

        #endregion

        #region Implementation of IUltimateDataContainer

        [ProtoIgnore]
        public UltimateType UltimateType => UltimateType.Flight;

        [ProtoIgnore]
        TimeSpan IUltimateDataContainer.CooldownTime
        {
            get
            {
                // A CoolDownTime of 12 yields a 12-second TimeSpan. Negative values give a
                // negative TimeSpan rather than an error.
                return TimeSpan.FromSeconds(CoolDownTime);
            }
        }
        #endregion
    }
}
