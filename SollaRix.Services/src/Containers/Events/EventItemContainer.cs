using System;
using ProtoBuf;
using SollaRix.Services.Enums.Events;
using SollaRix.Services.Enums.Network;
using SollaRix.Services.Interfaces;

namespace SollaRix.Services.Containers.Events
{
    /// <summary>
    /// One event of the player's inbox. Explicit tags: Content carries its concrete type.
    /// </summary>
    [Serializable]
    [ProtoContract]
    public class EventItemContainer : IContainer
    {
        /// <summary>
        /// With explicit tags, members can be renamed or reordered, but a tag number must not be
        /// reused for another meaning.
        /// </summary>
        [ProtoMember(1)]
        public int Id { get; set; }

        [ProtoMember(2)]
        public EventTypes EventType { get; set; }

        [ProtoMember(3)]
        public bool Viewed { get; set; }

        [ProtoMember(4)]
        public DateTime EventDate { get; set; }

        /// <summary>
        /// DynamicType writes the concrete type's name with the value, so renaming or moving a
        /// content class breaks reading stored events. AsReference writes an object that appears
        /// twice only once.
        /// </summary>
        [ProtoMember(5, DynamicType = true, AsReference = true)]
        public IContainer Content { get; set; }

        [ProtoMember(6)]
        public string DebugMessage { get; set; }

        [ProtoMember(7)]
        public OperationResult OpResult { get; set; }
    }
}
