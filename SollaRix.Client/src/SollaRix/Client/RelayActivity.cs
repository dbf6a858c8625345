/*
 * Adapters that let plain delegates act as an IGameLogicActivity. Each interface call runs the
 * matching public delegate field through SafeInvoke. The generic forms also bind one or two
 * arguments at construction and pass the same values to every call. The interface methods are
 * implemented explicitly because the fields already use the names Start, Update and Stop, which a
 * class cannot also give to its own methods.
 */
using System;
using SollaRix.Client.Extensions;

namespace SollaRix.Client
{
	public sealed class RelayActivity : IGameLogicActivity
	{
		public Action Start;
		public Action Update;
		public Action Stop;

		void IGameLogicActivity.Start()
		{
			this.Start.SafeInvoke();
		}

		void IGameLogicActivity.Update()
		{
			this.Update.SafeInvoke();
		}

		void IGameLogicActivity.Stop()
		{
			this.Stop.SafeInvoke();
		}
	}

	public sealed class RelayActivity<TArg0> : IGameLogicActivity
	{
		public Action<TArg0> Start;
		public Action<TArg0> Update;
		public Action<TArg0> Stop;

		/// <summary>
		/// Fixed for the activity's lifetime: the field never points elsewhere, though a
		/// reference-type argument can still change inside.
		/// </summary>
		private readonly TArg0 _arg0;

		public RelayActivity(TArg0 arg0)
		{
			this._arg0 = arg0;
		}

		void IGameLogicActivity.Start()
		{
			this.Start.SafeInvoke(this._arg0);
		}

		void IGameLogicActivity.Update()
		{
			this.Update.SafeInvoke(this._arg0);
		}

		void IGameLogicActivity.Stop()
		{
			this.Stop.SafeInvoke(this._arg0);
		}
	}

	public sealed class RelayActivity<TArg0, TArg1> : IGameLogicActivity
	{
		public Action<TArg0, TArg1> Start;
		public Action<TArg0, TArg1> Update;
		public Action<TArg0, TArg1> Stop;

		private readonly TArg0 _arg0;
		private readonly TArg1 _arg1;

		public RelayActivity(TArg0 arg0, TArg1 arg1)
		{
			this._arg0 = arg0;
			this._arg1 = arg1;
		}

		void IGameLogicActivity.Start()
		{
			this.Start.SafeInvoke(this._arg0, this._arg1);
		}

		void IGameLogicActivity.Update()
		{
			this.Update.SafeInvoke(this._arg0, this._arg1);
		}

		void IGameLogicActivity.Stop()
		{
			this.Stop.SafeInvoke(this._arg0, this._arg1);
		}
	}
}
