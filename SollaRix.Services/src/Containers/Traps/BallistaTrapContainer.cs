/*
 * Holds the design values for the ballista trap in one protobuf-net contract, covering both the
 * launcher and the missile it fires. All public members are serialized implicitly, and TrapType is
 * computed rather than stored.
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
    public class BallistaTrapContainer : ITrapDataContainer
    {
        #region Implementation of IContainer

        public string DebugMessage { get; set; }
        public OperationResult OpResult { get; set; }

        #endregion

        #region Implementation of ITrapDataContainer

        [ProtoIgnore]
        public TrapType TrapType => TrapType.Ballista;
        #endregion

        #region Fields

        [DesignField]
        public int LauncherDamage;

        [DesignField]
        public float LauncherShootingPeriod;

        [DesignField]
        public int MissileDamage;

        /// <summary>
        /// MissileSpeed and MissileMaxDistance are ints here, while BallistaMissileContainer keeps
        /// its Speed and MaxDistance as floats, so this container cannot carry fractional values
        /// for them.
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
