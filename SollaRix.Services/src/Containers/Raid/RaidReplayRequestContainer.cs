/*
 * Serializable protobuf message holding one raid id plus the DebugMessage and OpResult status
 * fields from IContainer.
 */
using ProtoBuf;
using System;
using SollaRix.Services.Enums.Network;
using SollaRix.Services.Interfaces;

namespace SollaRix.Services.Containers.Raid
{
	[Serializable]
	[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
	public class RaidReplayRequestContainer : IContainer
	{
		/// <summary>
		/// With AllPublic implicit fields, wire tags follow member name order, so renaming a member
		/// can shift tags.
		/// </summary>
		public int RaidId { get; set; }

		#region IContainer реализация

		public string DebugMessage { get; set; }
		public OperationResult OpResult { get; set; }

		#endregion
	}
}
