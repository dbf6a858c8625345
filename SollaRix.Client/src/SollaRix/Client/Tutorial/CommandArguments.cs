/*
 * Generic arguments for a tutorial command: two each of bool, int, float and string, plus a target
 * object.
 */
using System;
using UnityEngine;

namespace SollaRix.Client.Tutorial
{
	[Serializable]
	public sealed class CommandArguments
	{
		/// <summary>
		/// Left out of serialization, so it has to be assigned at runtime.
		/// </summary>
		[NonSerialized]
		public GameObject Target;

		public bool BoolArg1;

		public bool BoolArg2;

		public int IntArg1;

		public int IntArg2;

		public float FloatArg1;

		public float FloatArg2;

		public string StringArg1;

		public string StringArg2;
	}
}
