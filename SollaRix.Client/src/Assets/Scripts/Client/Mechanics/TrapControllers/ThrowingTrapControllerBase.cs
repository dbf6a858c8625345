/*
 * Base for traps that throw missiles: subclasses call RaiseMissleCreated to fire MissileCreated,
 * and OnDestroy drops every subscriber.
 */
using System;
using SollaRix.Client.Extensions;
using SollaRix.Client.Mechanics.TrapControllers;

namespace Assets.Scripts.Client.Mechanics.TrapControllers
{
	public abstract class ThrowingTrapControllerBase : TrapControllerBase
	{
		protected ThrowingTrapControllerBase()
		{
		}

		public event Action MissileCreated;

		protected void RaiseMissleCreated()
		{
			MissileCreated.SafeInvoke();
		}

		protected virtual void OnDestroy()
		{
			MissileCreated = null;
		}
	}
}
