using ProtoBuf;
using System;
using SollaRix.Services.Enums.TowerBuildings;
using SollaRix.Services.Enums.Network;
using SollaRix.Services.Interfaces;

namespace SollaRix.Services.Containers.References.Chars
{
	/// <summary>
	/// One link between a character and a tower building, with the building's level and type.
	/// </summary>
	[Serializable]
	[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
	public class TowerBuildingCharItemContainer : IContainer
	{
        /// <summary>
        ///  Айди персонажа
        /// </summary>
        public int CharId { get; set; }

	    /// <summary>
		/// Айди строения башни
	    /// </summary>
	    public int TowerBuilingId { get; set; }

	    /// <summary>
		/// Уровень строения
	    /// </summary>
	    public int TbLevel { get; set; }

	    /// <summary>
		/// Тип строения
	    /// </summary>
	    public TbTypes TbType { get; set; }

        #region IContainer реализация

        /// <summary>
        /// Part of the same alphabetical numbering as CharId, TbLevel, TbType and TowerBuilingId.
        /// </summary>
        public string DebugMessage { get; set; }
		public OperationResult OpResult { get; set; }

		#endregion
	}
}
