/*
 * Named, serializable list of command groups.
 */
using System;
using System.Collections.Generic;

namespace SollaRix.Client.Tutorial
{
	[Serializable]
	public sealed class CommandPack
	{
		public string Name;

		public List<CommandGroup> Groups;
	}
}
