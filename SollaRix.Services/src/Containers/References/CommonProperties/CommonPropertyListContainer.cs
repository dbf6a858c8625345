/*
 * Holds a list of common property entries under one protobuf message.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using SollaRix.Services.Enums.Network;
using SollaRix.Services.Interfaces;

namespace SollaRix.Services.Containers.References.CommonProperties
{
	[Serializable]
	[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
	public class CommonPropertyListContainer : IContainer
	{
        /// <summary>
        /// With no initializer, protobuf-net leaves this list null when no entries were written, so
        /// a sent empty list comes back null.
        /// </summary>
        public List<CommonPropertEntryContainer> CommonPropertEntryContainersList { get; set; }
        #region IContainer реализация

        public string DebugMessage { get; set; }
		public OperationResult OpResult { get; set; }

		#endregion
	}
}
