/*
 * Holds the tuning shared by frost sphere traps: the damage, the sphere's speed in local units per
 * second, the end pause and snap tolerance, the freeze effect's duration and unfreeze damage, and
 * the sphere link that subclasses wire up.
 */
namespace SollaRix.Client.Mechanics.TrapControllers.FrostSphere
{
    public abstract class FrostSphereTrapControllerBase : TrapControllerBase
    {
         #region Fields

        //
        // General
        //
        public int Damage;

        public float SphereMovementSpeed;

        public float SpherePauseTime;

        public float DistanceTolerance;

        //
        // Effects
        //
        public float FreezeTime;

        public int UnfreezeDamageAmount;

        //
        // Links
        //

        // Container for different trap types
        public FrostSphereController Sphere;
        #endregion
    }
}
