using ProtoBuf;
using System;
using SollaRix.Services.Enums;
using SollaRix.Services.Enums.Network;
using SollaRix.Services.Interfaces;

/// <summary>
/// Кого грабанули
/// </summary>
namespace SollaRix.Services.Containers.Raid
{
	/// <summary>
	/// Records the loot taken from one building. The building is identified by its id on the
	/// client, not by a server id.
	/// </summary>
	[Serializable]
	[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
	public class RobberryContainer : IContainer
	{

        /// <summary>
        ///     Id соперника
        /// </summary>
        public int OppnonentId { get; set; }

	    /// <summary>
		/// Id ограбленного строения на клиенте
        /// </summary>
		public int RobberryTbClientId { get; set; }

	    /// <summary>
	   ///  Тип ресурса
	   /// </summary>
	    public ResourceTypes ResourceType { get; set; }

	    /// <summary>
		/// Сколько награбили
		/// </summary>
		public int Loot { get; set; }

        #region IContainer реализация

        /// <summary>
        /// Part of the same alphabetical numbering as the loot fields.
        /// </summary>
        public string DebugMessage { get; set; }
        public OperationResult OpResult { get; set; }

		#endregion
	}
}
