using System;
using ProtoBuf;
using SollaRix.Services.Enums.Network;
using SollaRix.Services.Interfaces;

/// <summary>
/// Урон по зданию на территории соперника
/// </summary>
namespace SollaRix.Services.Containers.Raid
{
	/// <summary>
	/// Reports whether one building on the opponent's map was damaged, identified by its id on the
	/// client.
	/// </summary>
	[Serializable]
	[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
	public sealed class StructureDamageContainer : IContainer
	{
	    /// <summary>
	    /// Нанесен ли урон
	    /// </summary>
	    public bool IsDamaged { get; set; }

	    /// <summary>
	    /// Id на клиенте
	    /// </summary>
	    public int ClientId { get; set; }

		#region IContainer реализация

		/// <summary>
		/// DebugMessage sorts before IsDamaged, so these fields are numbered in with the flag and
		/// the id.
		/// </summary>
		public string DebugMessage { get; set; }
		public OperationResult OpResult { get; set; }

		#endregion
	}
}
