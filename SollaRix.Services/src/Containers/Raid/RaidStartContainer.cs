/*
 * Protobuf message pairing a raid id with an opponent id, plus the IContainer status fields
 * DebugMessage and OpResult.
 */
using ProtoBuf;
using System;
using SollaRix.Services.Enums.Network;
using SollaRix.Services.Interfaces;

namespace SollaRix.Services.Containers.Raid
{
	[Serializable]
	[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
	public class RaidStartContainer : IContainer
	{
		public int RaidId { get; set; }

		/// <summary>
		/// Tags come from alphabetical member order, so a new public member whose name sorts
		/// earlier shifts later tags and breaks older payloads.
		/// </summary>
		public int OpponentId { get; set; }

		#region IContainer реализация

		public string DebugMessage { get; set; }
		public OperationResult OpResult { get; set; }

		#endregion
	}
}
