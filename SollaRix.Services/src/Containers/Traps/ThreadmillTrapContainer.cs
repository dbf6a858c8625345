/*
 * Bundles the Threadmill trap's design values into one protobuf-net contract that serializes every
 * public member implicitly. These cover step damage and timing, total duration, speed limits,
 * acceleration figures, halt time and a defence rating factor. TrapType stays fixed and
 * unserialized.
 */
using ProtoBuf;
using SollaRix.Services.Attributes;
using SollaRix.Services.Containers.Traps;
using SollaRix.Services.Enums.Network;

namespace SollaRix.Services.Containers.Traps
{
    #region usings
    #endregion

    [System.Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class ThreadmillTrapContainer : ITrapDataContainer
    {
        #region Implementation of IContainer

        public string DebugMessage { get; set; }
        public OperationResult OpResult { get; set; }

        #endregion

        #region Implementation of ITrapDataContainer

        [ProtoIgnore]
        public TrapType TrapType => TrapType.Threadmill;
        #endregion


        #region Fields

        [DesignField]
        public int InfluenceStepDamage;

        [DesignField]
        public float InfluenceStepDuration;

        [DesignField]
        public float TotalDuration;

        [DesignField]
        public float Speed;

        /// <summary>
        /// Speed, MaxOvercomeSpeed, OvercomeAcceleration and TakeoffDecceleration are separate
        /// floats. The class neither checks their signs nor compares them.
        /// </summary>
        [DesignField]
        public float MaxOvercomeSpeed;

        [DesignField]
        public float OvercomeAcceleration;

        [DesignField]
        public float TakeoffDecceleration;

        [DesignField]
        public float HaltDuration;

        [DesignField]
        public float DefenceRatingFactor; 
        #endregion
    }
}
