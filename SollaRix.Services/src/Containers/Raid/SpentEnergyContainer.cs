/*
 * Protobuf message carrying one float energy amount plus the IContainer status fields.
 */
using ProtoBuf;
using System;
using SollaRix.Services.Enums.Network;
using SollaRix.Services.Interfaces;

namespace SollaRix.Services.Containers.Raid
{
	[Serializable]
	[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
	public class SpentEnergyContainer : IContainer
	{
		/// <summary>
		/// Single-precision float, so values keep only about seven significant digits.
		/// </summary>
		public float Energy { get; set; }

	    #region IContainer реализация

		public string DebugMessage { get; set; }
        public OperationResult OpResult { get; set; }

		#endregion
	}
}
