/*
 * Holds the discthrower trap's launcher and missile design values. Its member set matches
 * BallistaTrapContainer field for field, and only the fixed, unserialized TrapType tells the two
 * apart.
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
    public class DiscthrowerTrapContainer : ITrapDataContainer
    {
        #region Implementation of IContainer

        public string DebugMessage { get; set; }
        public OperationResult OpResult { get; set; }

        #endregion

        #region Implementation of ITrapDataContainer

        /// <summary>
        /// Computed on each read and ignored by protobuf-net, so it takes no space on the wire.
        /// </summary>
        [ProtoIgnore]
        public TrapType TrapType => TrapType.Discthrower;
        #endregion

        #region Fields


        [DesignField]
        public int LauncherDamage;

        [DesignField]
        public float LauncherShootingPeriod;

        [DesignField]
        public int MissileDamage;

        /// <summary>
        /// Kept as an int, unlike the float Speed and MaxDistance of DiscthrowerMissileContainer.
        /// </summary>
        [DesignField]
        public int MissileSpeed;

        [DesignField]
        public int MissileMaxDistance;

        [DesignField]
        public float DefenceRatingFactor;
        #endregion
    }
}
