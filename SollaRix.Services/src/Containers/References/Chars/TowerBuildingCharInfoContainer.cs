/*
 * Wraps an array of tower building character items so the whole set travels as one protobuf
 * message.
 */
using ProtoBuf;
using System;
using SollaRix.Services.Enums.Network;
using SollaRix.Services.Interfaces;

namespace SollaRix.Services.Containers.References.Chars
{
    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
	public class TowerBuildingCharInfoContainer : IContainer
	{
        /// <summary>
        /// protobuf-net makes no difference between null and empty arrays on the wire, so this can
        /// be null after deserialization.
        /// </summary>
        public TowerBuildingCharItemContainer[] TowerBuildingCharItemContainers { get; set; }
	    #region IContainer реализация

	    public string DebugMessage { get; set; }
        public OperationResult OpResult { get; set; }

		#endregion
	}
}
