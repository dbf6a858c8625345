/*
 * Serializable tutorial command record whose serialized fields are reached only through explicit
 * ICommandRecord members, each a plain get/set over one field. The command type is held as a
 * string, and a record is undonable unless set otherwise.
 */
using System;
using UnityEngine;

namespace SollaRix.Client.Tutorial
{
	[Serializable]
	public sealed class CommandRecord : ICommandRecord
	{
		[SerializeField]
		private string CommandTypeString;

		[SerializeField]
		private string _targetObjectHash;
		string ICommandRecord.TargetObjectHash 
		{ 
			get { return _targetObjectHash; }
			set { _targetObjectHash = value; }
		}
		
		[SerializeField]
		private CommandArguments _args;
		CommandArguments ICommandRecord.CommandArgs 
		{ 
			get { return _args; }
			set { _args = value; }
		}

		[SerializeField]
		private bool _undonable = true;
		bool ICommandRecord.Undonable 
		{ 
			get { return _undonable; }
			set { _undonable = value; }
		}

		string ICommandRecord.CommandType 
		{ 
			get { return CommandTypeString; }
			set { CommandTypeString = value; }
		}
	}
}
