    /*
     * Converts the network container types to and from the Protocol Buffers wire format, using
     * protobuf-net's low-level ProtoWriter, ProtoReader and BclHelpers calls. Each Write emits one
     * container's members as numbered fields in ascending order and omits null, zero and false
     * values. EnvironmentContainer, EventItemContainer and EventListContainer also have a Read,
     * which loops over incoming field headers, creates the target object on the first field and
     * assigns each recognised member. EventListContainer nests EventItemContainer by calling that
     * type's Write and Read inside sub-item tokens. Field numbers and enum-to-integer tables must
     * match between each Write and Read pair, or values land in the wrong member or fail to
     * decode.
     */
    using SollaRix.Services.Containers.Environment;
    using SollaRix.Services.Containers.Events;
    using SollaRix.Services.Containers.Events.Raid;
    using ProtoBuf;
    using ProtoBuf.Meta;
    using System;
    using System.Collections.Generic;
    using SollaRix.Services.Enums.Network;
    using SollaRix.Services.Enums.Events;
    using SollaRix.Services.Interfaces;

    public sealed partial class NetworkContainersSerializer : global::ProtoBuf.Meta.TypeModel
    {
        /// <summary>
        /// Writes fields 1 to 6 into a message or sub-item the caller has already opened. This
        /// method only emits field headers and values, never the outer framing.
        /// </summary>
        private static void Write(SollaRix.Services.Containers.Environment.EnvironmentContainer instance, ProtoBuf.ProtoWriter writer)
        {
            // Checks the exact runtime type. A subclass could carry members this method does not
            // know, so anything other than EnvironmentContainer itself goes to
            // ThrowUnexpectedSubtype instead of being written in part.
            if (((object)(instance.GetType())) != ((object)(typeof(SollaRix.Services.Containers.Environment.EnvironmentContainer)))) TypeModel.ThrowUnexpectedSubtype(typeof(SollaRix.Services.Containers.Environment.EnvironmentContainer), instance.GetType());
            System.DateTime field = instance.ClientDateTime;
            // DateTime fields 1 and 5 are written every time, even for default(DateTime). The
            // header declares a length-delimited wire type because BclHelpers encodes the value as
            // a nested message.
            ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
            global::ProtoBuf.BclHelpers.WriteDateTime(field, writer);
            string field2 = instance.ClientVersion;
            // A null string is left off the wire, so a reader keeps whatever value the property
            // already had. An empty string is not null and is still written.
            if (field2 != null)
            {
                ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
                ProtoWriter.WriteString(field2, writer);
            }
            string field3 = instance.DebugMessage;
            if (field3 != null)
            {
                ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
                ProtoWriter.WriteString(field3, writer);
            }
            SollaRix.Services.Enums.Network.OperationResult field4 = instance.OpResult;
            // The test compares against the underlying value zero, not a named member. Whichever
            // OperationResult member equals 0 is therefore never written, and the reader leaves
            // OpResult at its existing value.
            if (field4 != (SollaRix.Services.Enums.Network.OperationResult)0)
            {
                ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer);
                // Maps each named member to a fixed wire integer (Nop 0, Ok 1, Error 2, Warning
                // 3), regardless of its numeric value in the enum. Any other value, such as an
                // out-of-range int cast to the enum, goes to ThrowEnumException.
                switch (field4)
                {
                    case OperationResult.Nop: ProtoWriter.WriteInt32((int)0, writer); break;
                    case OperationResult.Ok: ProtoWriter.WriteInt32((int)1, writer); break;
                    case OperationResult.Error: ProtoWriter.WriteInt32((int)2, writer); break;
                    case OperationResult.Warning: ProtoWriter.WriteInt32((int)3, writer); break;
                    default:
                        ProtoWriter.ThrowEnumException(writer, field4);
                        break;
                }
            }
            System.DateTime field5 = instance.ServerDateTime;
            ProtoWriter.WriteFieldHeader(5, WireType.String, writer);
            global::ProtoBuf.BclHelpers.WriteDateTime(field5, writer);
            string field6 = instance.ServerVersion;
            if (field6 != null)
            {
                ProtoWriter.WriteFieldHeader(6, WireType.String, writer);
                ProtoWriter.WriteString(field6, writer);
            }
        }
        /// <summary>
        /// Reads fields until the current message or sub-item ends and applies each one to
        /// instance. Passing null lets the method create the object itself, which is how list items
        /// are built.
        /// </summary>
        private static SollaRix.Services.Containers.Environment.EnvironmentContainer Read(SollaRix.Services.Containers.Environment.EnvironmentContainer instance, ProtoBuf.ProtoReader reader)
        {
            global::System.Int32 num;
            // Declared outside the loop so it lives across iterations. It is assigned only when
            // field 4 arrives.
            OperationResult field4 = default(OperationResult);
            // ReadFieldHeader returns 0 at the end of the message or sub-item, which ends the
            // loop. Fields may arrive in any order, and a repeated scalar field simply overwrites
            // the earlier value.
            while ((num = reader.ReadFieldHeader()) > 0)
                switch (num)
                {
                    case 1:
                        // Creates the target lazily on the first field and registers it with
                        // NoteObject before any member is set, so the reader can record it for
                        // reference tracking. The same guard repeats in every case because any
                        // field may come first.
                        if (instance == null) { EnvironmentContainer __newItem1 = new EnvironmentContainer(); ProtoReader.NoteObject(__newItem1, reader); instance = __newItem1; }
                        System.DateTime field = global::ProtoBuf.BclHelpers.ReadDateTime(reader);
                        instance.ClientDateTime = field;
                        break;
                    case 2:
                        if (instance == null) { EnvironmentContainer __newItem2 = new EnvironmentContainer(); ProtoReader.NoteObject(__newItem2, reader); instance = __newItem2; }
                        string field2 = reader.ReadString();
                        if (field2 != null)
                        {
                            instance.ClientVersion = field2;
                        }
                        break;
                    case 3:
                        if (instance == null) { EnvironmentContainer __newItem3 = new EnvironmentContainer(); ProtoReader.NoteObject(__newItem3, reader); instance = __newItem3; }
                        string field3 = reader.ReadString();
                        if (field3 != null)
                        {
                            instance.DebugMessage = field3;
                        }
                        break;
                    case 4:
                        if (instance == null) { EnvironmentContainer __newItem4 = new EnvironmentContainer(); ProtoReader.NoteObject(__newItem4, reader); instance = __newItem4; }
                        // Translates the wire integer through the same table the writer uses. For
                        // example, wire 2 becomes OperationResult.Error, while wire 7 goes to
                        // ThrowEnumException.
                        int opResultValue = reader.ReadInt32();
                        switch (opResultValue)
                        {
                            case 0: field4 = OperationResult.Nop; break;
                            case 1: field4 = OperationResult.Ok; break;
                            case 2: field4 = OperationResult.Error; break;
                            case 3: field4 = OperationResult.Warning; break;
                            default:
                                reader.ThrowEnumException(typeof(SollaRix.Services.Enums.Network.OperationResult), opResultValue);
                                break;
                        }

                        OperationResult field7 = field4;
                        instance.OpResult = field7;
                        break;
                    case 5:
                        if (instance == null) { EnvironmentContainer __newItem5 = new EnvironmentContainer(); ProtoReader.NoteObject(__newItem5, reader); instance = __newItem5; }
                        System.DateTime field8 = global::ProtoBuf.BclHelpers.ReadDateTime(reader);
                        instance.ServerDateTime = field8;
                        break;
                    case 6:
                        if (instance == null) { EnvironmentContainer __newItem6 = new EnvironmentContainer(); ProtoReader.NoteObject(__newItem6, reader); instance = __newItem6; }
                        string field9 = reader.ReadString();
                        if (field9 != null)
                        {
                            instance.ServerVersion = field9;
                        }
                        break;
                    // Unknown field numbers are skipped, so a payload carrying extra fields still
                    // decodes. The instance is created first, so a message holding only unknown
                    // fields still yields an object.
                    default:
                        if (instance == null) { EnvironmentContainer __newItem7 = new EnvironmentContainer(); ProtoReader.NoteObject(__newItem7, reader); instance = __newItem7; }
                        reader.SkipField();
                        break;
                }
            // An empty message never enters the loop. This guard makes Read return a new default
            // EnvironmentContainer instead of null when none was passed in.
            if (instance == null) { EnvironmentContainer __newItem8 = new EnvironmentContainer(); ProtoReader.NoteObject(__newItem8, reader); instance = __newItem8; }
            return instance;
        }
        /// <summary>
        /// Writes an event item as fields 1 to 7. EventListContainer's Write calls this overload
        /// once per list entry, inside a sub-item.
        /// </summary>
        private static void Write(SollaRix.Services.Containers.Events.EventItemContainer instance, ProtoBuf.ProtoWriter writer)
        {
            if (((object)(instance.GetType())) != ((object)(typeof(SollaRix.Services.Containers.Events.EventItemContainer)))) TypeModel.ThrowUnexpectedSubtype(typeof(SollaRix.Services.Containers.Events.EventItemContainer), instance.GetType());
            int field = instance.Id;
            // An Id of zero is omitted, so after a round trip a zero Id cannot be told apart from
            // a missing one.
            if (field != 0)
            {
                ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
                ProtoWriter.WriteInt32(field, writer);
            }
            SollaRix.Services.Enums.Events.EventTypes field2 = instance.EventType;
            // EventTypes has only one wire mapping: Raid is written as 1. Any other non-zero value
            // goes to ThrowEnumException, so adding a member to the enum means extending both this
            // switch and the one in Read.
            if (field2 != (SollaRix.Services.Enums.Events.EventTypes)0)
            {
                ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
                switch (field2)
                {
                    case EventTypes.Raid: ProtoWriter.WriteInt32((int)1, writer); break;
                    default:
                        ProtoWriter.ThrowEnumException(writer, field2);
                        break;
                }
            }
            bool field3 = instance.Viewed;
            // Only true is written. A missing field 3 leaves Viewed at whatever value the reading
            // instance already held.
            if (field3)
            {
                ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
                ProtoWriter.WriteBoolean(field3, writer);
            }
            System.DateTime field4 = instance.EventDate;
            ProtoWriter.WriteFieldHeader(4, WireType.String, writer);
            global::ProtoBuf.BclHelpers.WriteDateTime(field4, writer);
            // Content is declared as the IContainer interface, so its concrete class cannot be
            // known from the member type alone.
            SollaRix.Services.Interfaces.IContainer field5 = instance.Content;
            if (field5 != null)
            {
                ProtoWriter.WriteFieldHeader(5, WireType.String, writer);
                // DynamicType stores the concrete type's identity with the data, so Read can
                // rebuild the matching IContainer implementation. AsReference writes an object
                // that appears again in the same stream as a reference to its first copy.
                global::ProtoBuf.BclHelpers.WriteNetObject(field5, writer, -1, BclHelpers.NetObjectOptions.DynamicType | BclHelpers.NetObjectOptions.AsReference);
            }
            string field6 = instance.DebugMessage;
            if (field6 != null)
            {
                ProtoWriter.WriteFieldHeader(6, WireType.String, writer);
                ProtoWriter.WriteString(field6, writer);
            }
            SollaRix.Services.Enums.Network.OperationResult field7 = instance.OpResult;
            if (field7 != (SollaRix.Services.Enums.Network.OperationResult)0)
            {
                ProtoWriter.WriteFieldHeader(7, WireType.Variant, writer);
                switch (field7)
                {
                    case OperationResult.Nop: ProtoWriter.WriteInt32((int)0, writer); break;
                    case OperationResult.Ok: ProtoWriter.WriteInt32((int)1, writer); break;
                    case OperationResult.Error: ProtoWriter.WriteInt32((int)2, writer); break;
                    case OperationResult.Warning: ProtoWriter.WriteInt32((int)3, writer); break;
                    default:
                        ProtoWriter.ThrowEnumException(writer, field7);
                        break;
                }
            }
        }
        /// <summary>
        /// EventListContainer's Read calls this with a null instance for each list entry, so every
        /// item is decoded into a new object.
        /// </summary>
        private static SollaRix.Services.Containers.Events.EventItemContainer Read(SollaRix.Services.Containers.Events.EventItemContainer instance, ProtoBuf.ProtoReader reader)
        {
            global::System.Int32 num;
            // Both enum locals live across loop iterations and hold meaningful values only after
            // their own field has been read.
            EventTypes eventType = default(EventTypes);
            OperationResult field7 = default(OperationResult);
            while ((num = reader.ReadFieldHeader()) > 0)
                switch (num)
                {
                    case 1:
                        if (instance == null) { EventItemContainer __newItem1 = new EventItemContainer(); ProtoReader.NoteObject(__newItem1, reader); instance = __newItem1; }
                        int field = reader.ReadInt32();
                        instance.Id = field;
                        break;
                    case 2:
                        if (instance == null) { EventItemContainer __newItem2 = new EventItemContainer(); ProtoReader.NoteObject(__newItem2, reader); instance = __newItem2; }
                        int eventTypeValue = reader.ReadInt32();
                        // Wire 1 is the only accepted EventTypes value. A wire 0 or any other
                        // number goes to ThrowEnumException; the writer never emits 0 because it
                        // omits zero.
                        switch (eventTypeValue)
                        {
                            case 1: eventType = EventTypes.Raid; break;
                            default:
                                reader.ThrowEnumException(typeof(SollaRix.Services.Enums.Events.EventTypes), eventTypeValue);
                                break;
                        }

                        EventTypes field2 = eventType;
                        instance.EventType = field2;
                        break;
                    case 3:
                        if (instance == null) { EventItemContainer __newItem3 = new EventItemContainer(); ProtoReader.NoteObject(__newItem3, reader); instance = __newItem3; }
                        bool field3 = reader.ReadBoolean();
                        instance.Viewed = field3;
                        break;
                    case 4:
                        if (instance == null) { EventItemContainer __newItem4 = new EventItemContainer(); ProtoReader.NoteObject(__newItem4, reader); instance = __newItem4; }
                        // Decodes the nested message written by BclHelpers.WriteDateTime, so both
                        // sides must keep using the same helper.
                        System.DateTime field4 = global::ProtoBuf.BclHelpers.ReadDateTime(reader);
                        instance.EventDate = field4;
                        break;
                    case 5:
                        if (instance == null) { EventItemContainer __newItem5 = new EventItemContainer(); ProtoReader.NoteObject(__newItem5, reader); instance = __newItem5; }
                        // The options must match those used in Write, otherwise the type identity
                        // and reference markers written there would be misread. The result is cast
                        // to IContainer.
                        IContainer field5 = (SollaRix.Services.Interfaces.IContainer)global::ProtoBuf.BclHelpers.ReadNetObject(instance.Content, reader, -1, null, BclHelpers.NetObjectOptions.DynamicType | BclHelpers.NetObjectOptions.AsReference);
                        // A null result leaves any existing Content in place instead of clearing
                        // it.
                        if (field5 != null)
                        {
                            instance.Content = field5;
                        }
                        break;
                    case 6:
                        if (instance == null) { EventItemContainer __newItem6 = new EventItemContainer(); ProtoReader.NoteObject(__newItem6, reader); instance = __newItem6; }
                        string field6 = reader.ReadString();
                        if (field6 != null)
                        {
                            instance.DebugMessage = field6;
                        }
                        break;
                    case 7:
                        if (instance == null) { EventItemContainer __newItem7 = new EventItemContainer(); ProtoReader.NoteObject(__newItem7, reader); instance = __newItem7; }
                        // Uses the same OperationResult table as EnvironmentContainer's Read, but
                        // here the enum arrives as field 7.
                        int opResultValue = reader.ReadInt32();
                        switch (opResultValue)
                        {
                            case 0: field7 = OperationResult.Nop; break;
                            case 1: field7 = OperationResult.Ok; break;
                            case 2: field7 = OperationResult.Error; break;
                            case 3: field7 = OperationResult.Warning; break;
                            default:
                                reader.ThrowEnumException(typeof(SollaRix.Services.Enums.Network.OperationResult), opResultValue);
                                break;
                        }

                        OperationResult field8 = field7;
                        instance.OpResult = field8;
                        break;
                    default:
                        if (instance == null) { EventItemContainer __newItem8 = new EventItemContainer(); ProtoReader.NoteObject(__newItem8, reader); instance = __newItem8; }
                        reader.SkipField();
                        break;
                }
            // As in the other Read methods, an empty message still produces a new
            // EventItemContainer instead of null.
            if (instance == null) { EventItemContainer __newItem9 = new EventItemContainer(); ProtoReader.NoteObject(__newItem9, reader); instance = __newItem9; }
            return instance;
        }
        /// <summary>
        /// Writes DebugMessage, each entry of EventItemContainers, and OpResult as fields 1, 2 and
        /// 3.
        /// </summary>
        private static void Write(SollaRix.Services.Containers.Events.EventListContainer instance, ProtoBuf.ProtoWriter writer)
        {
            // Rejects subclasses for the same reason as the other Write methods. The element
            // overload called below repeats the check for each item.
            if (((object)(instance.GetType())) != ((object)(typeof(SollaRix.Services.Containers.Events.EventListContainer)))) TypeModel.ThrowUnexpectedSubtype(typeof(SollaRix.Services.Containers.Events.EventListContainer), instance.GetType());
            string field = instance.DebugMessage;
            if (field != null)
            {
                ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
                ProtoWriter.WriteString(field, writer);
            }
            List<SollaRix.Services.Containers.Events.EventItemContainer> field2 = instance.EventItemContainers;
            // A null list writes nothing, and so does an empty one, so the two cannot be told
            // apart after a round trip.
            if (field2 != null)
            {
                List<SollaRix.Services.Containers.Events.EventItemContainer> __old1 = field2;
                // Elements are not packed: each gets its own field-2 header and a length-delimited
                // sub-message. Three items therefore produce three consecutive field-2 entries.
                foreach (SollaRix.Services.Containers.Events.EventItemContainer __v1 in __old1)
                {
                    ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
                    // StartSubItem and EndSubItem must bracket the nested Write so the writer can
                    // fill in the item's length prefix. The returned token must be the one passed
                    // to EndSubItem.
                    SubItemToken token = ProtoWriter.StartSubItem(__v1, writer);
                    Write(__v1, writer);
                    ProtoWriter.EndSubItem(token, writer);
                }
            }
            SollaRix.Services.Enums.Network.OperationResult field3 = instance.OpResult;
            if (field3 != (SollaRix.Services.Enums.Network.OperationResult)0)
            {
                ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
                switch (field3)
                {
                    case OperationResult.Nop: ProtoWriter.WriteInt32((int)0, writer); break;
                    case OperationResult.Ok: ProtoWriter.WriteInt32((int)1, writer); break;
                    case OperationResult.Error: ProtoWriter.WriteInt32((int)2, writer); break;
                    case OperationResult.Warning: ProtoWriter.WriteInt32((int)3, writer); break;
                    default:
                        ProtoWriter.ThrowEnumException(writer, field3);
                        break;
                }
            }
        }
        /// <summary>
        /// Reads a list container. When the instance already holds a list, decoded items are
        /// appended to that list.
        /// </summary>
        private static SollaRix.Services.Containers.Events.EventListContainer Read(SollaRix.Services.Containers.Events.EventListContainer instance, ProtoBuf.ProtoReader reader)
        {
            global::System.Int32 num;
            OperationResult field3 = default(OperationResult);
            while ((num = reader.ReadFieldHeader()) > 0)
                switch (num)
                {
                    case 1:
                        if (instance == null) { EventListContainer __newItem1 = new EventListContainer(); ProtoReader.NoteObject(__newItem1, reader); instance = __newItem1; }
                        string field = reader.ReadString();
                        if (field != null)
                        {
                            instance.DebugMessage = field;
                        }
                        break;
                    case 2:
                        if (instance == null) { EventListContainer __newItem2 = new EventListContainer(); ProtoReader.NoteObject(__newItem2, reader); instance = __newItem2; }
                        List<SollaRix.Services.Containers.Events.EventItemContainer> __localItems1;
                        // __localItems1 keeps the instance's original list reference so that,
                        // after reading, the code can tell whether a new list had to be created.
                        List<SollaRix.Services.Containers.Events.EventItemContainer> __localItems2 = __localItems1 = instance.EventItemContainers;
                        // With no existing list, a new one is built. With one, items are added to
                        // it in place.
                        if (__localItems2 == null) __localItems2 = new List<SollaRix.Services.Containers.Events.EventItemContainer>();
                        // Saves the current field number (2) so the loop below can consume
                        // repeated entries of that field without going back through the outer
                        // switch.
                        global::System.Int32 __readFieldNumber1 = reader.FieldNumber;
                        // The outer loop has already read the first item's header, so the body
                        // runs at least once. For example, three consecutive field-2 entries run
                        // it three times, and the fourth TryReadFieldHeader returns false when it
                        // meets another field or the end.
                        do
                        {
                            SubItemToken token = ProtoReader.StartSubItem(reader);
                            // Passing null makes Read create a new item each time, so entries
                            // never overwrite one another.
                            SollaRix.Services.Containers.Events.EventItemContainer item = Read((SollaRix.Services.Containers.Events.EventItemContainer)null, reader);
                            ProtoReader.EndSubItem(token, reader);
                            __localItems2.Add(item);
                        } while (reader.TryReadFieldHeader(__readFieldNumber1));
                        // If the existing list was filled in place, __localItems1 becomes null and
                        // the property is not reassigned. Only a newly created list is stored. If
                        // field-2 entries are separated by other fields, this case runs again and
                        // appends to the stored list.
                        __localItems1 = (((object)__localItems1 == (object)__localItems2) ? null : __localItems2);
                        if (__localItems1 != null)
                        {
                            instance.EventItemContainers = __localItems1;
                        }
                        break;
                    case 3:
                        if (instance == null) { EventListContainer __newItem3 = new EventListContainer(); ProtoReader.NoteObject(__newItem3, reader); instance = __newItem3; }
                        int opResultValue = reader.ReadInt32();
                        switch (opResultValue)
                        {
                            case 0: field3 = OperationResult.Nop; break;
                            case 1: field3 = OperationResult.Ok; break;
                            case 2: field3 = OperationResult.Error; break;
                            case 3: field3 = OperationResult.Warning; break;
                            default:
                                reader.ThrowEnumException(typeof(SollaRix.Services.Enums.Network.OperationResult), opResultValue);
                                break;
                        }

                        // Copies the mapped value into OpResult. Field 3 uses the same wire table
                        // as the other containers.
                        OperationResult field4 = field3;
                        instance.OpResult = field4;
                        break;
                    default:
                        if (instance == null) { EventListContainer __newItem4 = new EventListContainer(); ProtoReader.NoteObject(__newItem4, reader); instance = __newItem4; }
                        reader.SkipField();
                        break;
                }
            // A message with no fields still returns a new EventListContainer, not null.
            if (instance == null) { EventListContainer __newItem5 = new EventListContainer(); ProtoReader.NoteObject(__newItem5, reader); instance = __newItem5; }
            return instance;
        }
        /// <summary>
        /// Writes fields 1 to 26 in the same default-skipping style as the other Write methods.
        /// </summary>
        private static void Write(SollaRix.Services.Containers.Events.Raid.EventRaidInfoContainer instance, ProtoBuf.ProtoWriter writer)
        {
            if (((object)(instance.GetType())) != ((object)(typeof(SollaRix.Services.Containers.Events.Raid.EventRaidInfoContainer)))) TypeModel.ThrowUnexpectedSubtype(typeof(SollaRix.Services.Containers.Events.Raid.EventRaidInfoContainer), instance.GetType());
            string field = instance.AttackerClanName;
            if (field != null)
            {
                ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
                ProtoWriter.WriteString(field, writer);
            }
            float field2 = instance.AttackerEnergy;
            // Floats use the fixed 32-bit wire type, four bytes each, and are omitted only when
            // they equal 0. NaN compares unequal to 0 and is therefore written.
            if (field2 != default(float))
            {
                ProtoWriter.WriteFieldHeader(2, WireType.Fixed32, writer);
                ProtoWriter.WriteSingle(field2, writer);
            }
            int field3 = instance.AttackerId;
            if (field3 != 0)
            {
                ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
                ProtoWriter.WriteInt32(field3, writer);
            }
            int field4 = instance.AttackerLevel;
            if (field4 != 0)
            {
                ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer);
                ProtoWriter.WriteInt32(field4, writer);
            }
            float field5 = instance.AttackerMaxEnergy;
            if (field5 != default(float))
            {
                ProtoWriter.WriteFieldHeader(5, WireType.Fixed32, writer);
                ProtoWriter.WriteSingle(field5, writer);
            }
            string field6 = instance.AttackerNickname;
            if (field6 != null)
            {
                ProtoWriter.WriteFieldHeader(6, WireType.String, writer);
                ProtoWriter.WriteString(field6, writer);
            }
            int field7 = instance.AttackerRating;
            if (field7 != 0)
            {
                ProtoWriter.WriteFieldHeader(7, WireType.Variant, writer);
                ProtoWriter.WriteInt32(field7, writer);
            }
            int field8 = instance.AttackerRatingDiff;
            // WriteInt32 encodes a negative value as a ten-byte varint. For example, -5 here takes
            // ten bytes on the wire, while 5 takes one.
            if (field8 != 0)
            {
                ProtoWriter.WriteFieldHeader(8, WireType.Variant, writer);
                ProtoWriter.WriteInt32(field8, writer);
            }
            int field9 = instance.AttackerStars;
            if (field9 != 0)
            {
                ProtoWriter.WriteFieldHeader(9, WireType.Variant, writer);
                ProtoWriter.WriteInt32(field9, writer);
            }
            int field10 = instance.AttackerTownHallLevel;
            if (field10 != 0)
            {
                ProtoWriter.WriteFieldHeader(10, WireType.Variant, writer);
                ProtoWriter.WriteInt32(field10, writer);
            }
            List<int> field11 = instance.DamagedBuildingsClientIds;
            // Each id becomes its own unpacked field-11 entry, so a list of 4 and 9 writes two
            // headers and two varints. A null or empty list writes nothing.
            if (field11 != null)
            {
                List<int> __old1 = field11;
                foreach (int __x1 in __old1)
                {
                    ProtoWriter.WriteFieldHeader(11, WireType.Variant, writer);
                    ProtoWriter.WriteInt32(__x1, writer);
                }
            }
            string field12 = instance.DebugMessage;
            if (field12 != null)
            {
                ProtoWriter.WriteFieldHeader(12, WireType.String, writer);
                ProtoWriter.WriteString(field12, writer);
            }
            string field13 = instance.DefenderClanName;
            if (field13 != null)
            {
                ProtoWriter.WriteFieldHeader(13, WireType.String, writer);
                ProtoWriter.WriteString(field13, writer);
            }
            int field14 = instance.DefenderId;
            if (field14 != 0)
            {
                ProtoWriter.WriteFieldHeader(14, WireType.Variant, writer);
                ProtoWriter.WriteInt32(field14, writer);
            }
            int field15 = instance.DefenderLevel;
            if (field15 != 0)
            {
                ProtoWriter.WriteFieldHeader(15, WireType.Variant, writer);
                ProtoWriter.WriteInt32(field15, writer);
            }
            string field16 = instance.DefenderNickname;
            if (field16 != null)
            {
                ProtoWriter.WriteFieldHeader(16, WireType.String, writer);
                ProtoWriter.WriteString(field16, writer);
            }
            int field17 = instance.DefenderRating;
            if (field17 != 0)
            {
                ProtoWriter.WriteFieldHeader(17, WireType.Variant, writer);
                ProtoWriter.WriteInt32(field17, writer);
            }
            int field18 = instance.DefenderRatingDiff;
            if (field18 != 0)
            {
                ProtoWriter.WriteFieldHeader(18, WireType.Variant, writer);
                ProtoWriter.WriteInt32(field18, writer);
            }
            int field19 = instance.MinedGold;
            if (field19 != 0)
            {
                ProtoWriter.WriteFieldHeader(19, WireType.Variant, writer);
                ProtoWriter.WriteInt32(field19, writer);
            }
            int field20 = instance.MinedMana;
            if (field20 != 0)
            {
                ProtoWriter.WriteFieldHeader(20, WireType.Variant, writer);
                ProtoWriter.WriteInt32(field20, writer);
            }
            SollaRix.Services.Enums.Network.OperationResult field21 = instance.OpResult;
            // Field 21 uses the same OperationResult table as every other Write here, so any
            // change to that mapping must be made in every Write and Read together.
            if (field21 != (SollaRix.Services.Enums.Network.OperationResult)0)
            {
                ProtoWriter.WriteFieldHeader(21, WireType.Variant, writer);
                switch (field21)
                {
                    case OperationResult.Nop: ProtoWriter.WriteInt32((int)0, writer); break;
                    case OperationResult.Ok: ProtoWriter.WriteInt32((int)1, writer); break;
                    case OperationResult.Error: ProtoWriter.WriteInt32((int)2, writer); break;
                    case OperationResult.Warning: ProtoWriter.WriteInt32((int)3, writer); break;
                    default:
                        ProtoWriter.ThrowEnumException(writer, field21);
                        break;
                }
            }
            // RaidDateTime, like the DateTime fields of the other containers, is written even when
            // it holds the default value.
            System.DateTime field22 = instance.RaidDateTime;
            ProtoWriter.WriteFieldHeader(22, WireType.String, writer);
            global::ProtoBuf.BclHelpers.WriteDateTime(field22, writer);
            System.TimeSpan field23 = instance.RaidEndElapsedDateTime;
            // A zero TimeSpan is omitted. Any other span, including a negative one, goes through
            // BclHelpers as a nested length-delimited value.
            if (field23 != System.TimeSpan.Zero)
            {
                ProtoWriter.WriteFieldHeader(23, WireType.String, writer);
                global::ProtoBuf.BclHelpers.WriteTimeSpan(field23, writer);
            }
            int field24 = instance.RaidId;
            if (field24 != 0)
            {
                ProtoWriter.WriteFieldHeader(24, WireType.Variant, writer);
                ProtoWriter.WriteInt32(field24, writer);
            }
            double field25 = instance.SpentTime;
            // Doubles use the fixed 64-bit wire type, eight bytes each. Both 0.0 and -0.0 compare
            // equal to the default and are skipped.
            if (field25 != default(double))
            {
                ProtoWriter.WriteFieldHeader(25, WireType.Fixed64, writer);
                ProtoWriter.WriteDouble(field25, writer);
            }
            int[] field26 = instance.UsedChampions;
            // The array is written unpacked like field 11, one field-26 header per element, and a
            // null or empty array writes nothing.
            if (field26 != null)
            {
                int[] __old2 = field26;
                foreach (int __x1 in __old2)
                {
                    ProtoWriter.WriteFieldHeader(26, WireType.Variant, writer);
                    ProtoWriter.WriteInt32(__x1, writer);
                }
            }
        }
    }
