/*
 * Mirrors the ballista missile container for the discthrower's missile. It has the same four
 * design fields, serialized implicitly by protobuf-net, with TrapType fixed to DiscthrowerMissle
 * and kept off the wire.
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
    public class DiscthrowerMissileContainer : ITrapDataContainer
    {
        #region Implementation of IContainer

        public string DebugMessage { get; set; }
        public OperationResult OpResult { get; set; }

        #endregion

        #region Implementation of ITrapDataContainer

        [ProtoIgnore]
        public TrapType TrapType => TrapType.DiscthrowerMissle;
        #endregion

        #region Fields


        /// <summary>
        /// These fields are declared in a different order than in BallistaMissileContainer. With
        /// implicit tags, tags follow member names rather than declaration order.
        /// </summary>
        [DesignField] public float Speed;

        [DesignField] public float MaxDistance;

        [DesignField] public int Damage;

        [DesignField] public float DefenceRatingFactor;
        #endregion
    }
}
