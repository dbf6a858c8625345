using SollaRix.Client.Mechanics.TrapControllers;

namespace SollaRix.Client.Character.Ultimates
{
    /// <summary>
    /// Replacement for UltimatesBase.ModifyDamage that an ultimate swaps in while it runs.
    /// </summary>
    public delegate int CustomModifyDamage(int damage, IDestructableTrap incident);
}
