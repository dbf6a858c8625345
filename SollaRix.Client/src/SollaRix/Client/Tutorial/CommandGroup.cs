/*
 * Named, serializable group of tutorial command records, kept as separate command, undo and init
 * lists.
 */
using System;
using System.Collections.Generic;

namespace SollaRix.Client.Tutorial
{
	[Serializable]
	public sealed class CommandGroup
	{
		public string Name;

		public List<CommandRecord> Commands;

		public List<CommandRecord> UndoCommands;

		public List<CommandRecord> InitCommands;
	}
}
