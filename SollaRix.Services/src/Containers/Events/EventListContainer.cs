/*
 * Wraps a list of EventItemContainer entries as a single message, with DebugMessage and OpResult.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using SollaRix.Services.Enums.Network;
using SollaRix.Services.Interfaces;

namespace SollaRix.Services.Containers.Events
{
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    [Serializable]
    public class EventListContainer : IContainer
    {
        /// <summary>
        /// The list starts null. protobuf-net serializes it through the public property
        /// EventItemContainers and orders it by that name, not by the field name mEvents.
        /// </summary>
        private List<EventItemContainer> mEvents;

        #region Public Properties

        public List<EventItemContainer> EventItemContainers
        {
            get { return mEvents; }
            set { mEvents = value; }
        }

        #endregion Public Properties

        #region Explicit Interface Properties

        public string DebugMessage
        {
            get;
            set;
        }

        public OperationResult OpResult
        {
            get;
            set;
        }

        #endregion
    }
}
