/*
 * Forwards hits on this collider to TrapController, which does the trap's real work. Enters and
 * exits reach the target only after this activator's own switch-off check has let them through.
 */
using UnityEngine;

namespace SollaRix.Client.Mechanics.TrapControllers
{
	[RequireComponent(typeof(Collider))]
	public sealed class TrapActivator : TrapControllerBase
	{
		public TrapControllerBase TrapController;

		public override void ArmTrap()
		{
			// Не используется
		}

		protected override void DestroyerCollisionEnter(ITrapDestructor destroyer, Collider source)
		{
			// Calling through IDestructableTrap runs the target's switch-off check too. Since
			// TrapControllerBase implements it, the cast fails only when TrapController is null.
			var trap = TrapController as IDestructableTrap;
			if (trap != null)
			{
				trap.DestroyerCollisionEnter(destroyer, source);
			}
		}

		protected override void DestroyerCollisionExit(ITrapDestructor destroyer, Collider source)
		{
			var trap = TrapController as IDestructableTrap;
			if (trap != null)
			{
				// The exit is forwarded to the target trap as an exit.
				trap.DestroyerCollisionExit(destroyer, source);
			}
		}
	}
}
