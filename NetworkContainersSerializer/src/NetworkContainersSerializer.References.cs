public sealed partial class NetworkContainersSerializer : ProtoBuf.Meta.TypeModel
{
    /// <summary>
    /// Serializes a GemResSigmentsInfoContainer as protobuf fields: 1 is the debug message, 2 is
    /// each segment item as a nested message, and 3 is the operation result. A field is written
    /// only when its value differs from its default (null, or Nop), so a container that holds only
    /// defaults produces an empty body. Read reverses this field layout, so the field numbers here
    /// and there must stay in step.
    /// </summary>
    private static void Write(SollaRix.Services.Containers.References.Gems.GemResSigmentsInfoContainer container,
      ProtoBuf.ProtoWriter writer)
    {
        // Only the exact type is accepted. A derived instance reaches ThrowUnexpectedSubtype
        // instead of being written with this layout, which would lose any extra members. A null
        // container fails here with a NullReferenceException, because GetType is called on it.
        if (container.GetType() != typeof(SollaRix.Services.Containers.References.Gems.GemResSigmentsInfoContainer))
        {
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(
                typeof(SollaRix.Services.Containers.References.Gems.GemResSigmentsInfoContainer),
                container.GetType());
        }
        // A null message writes nothing. An empty string is still written: header 0x0A (field 1,
        // length-delimited) followed by a zero length byte.
        global::System.String debugMessage;
        if ((debugMessage = container.DebugMessage) != null)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writer);
            global::ProtoBuf.ProtoWriter.WriteString(debugMessage, writer);
        }
        // A null list and an empty list both produce no bytes. On reading, the two cannot be told
        // apart, and the property keeps whatever the newly built instance holds.
        global::System.Collections.Generic.List<SollaRix.Services.Containers.References.Gems.GemResSigmentItemContainer> items;
        if ((items = container.GemResSigmentItemContainers) != null)
        {
            var list = items;
            foreach (var item in list)
            {
                // Every element gets its own field-2 header, so the list goes out as repeated
                // length-delimited entries in list order. For example, three items produce three
                // 0x12 headers, each followed by its own length and body.
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, writer);
                ProtoBuf.SubItemToken token;
                // StartSubItem and EndSubItem bracket the nested body so the writer can give it a
                // length prefix. The token from StartSubItem must be passed to the matching
                // EndSubItem after the nested Write returns.
                token = global::ProtoBuf.ProtoWriter.StartSubItem(item, writer);
                // Overload resolution on the item type picks the Write for
                // GemResSigmentItemContainer, which emits that item's own fields inside the
                // bracket.
                Write(item, writer);
                global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
            }
        }
        // Nop is treated as the default and is not written. The reader then finds no field 3 and
        // leaves OpResult as the instance already holds it.
        SollaRix.Services.Enums.Network.OperationResult opResult = container.OpResult;
        if (opResult != SollaRix.Services.Enums.Network.OperationResult.Nop)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, writer);
            // The wire numbers are spelled out per member rather than cast from the enum. This
            // keeps Nop=0, Ok=1, Error=2 and Warning=3 on the wire even if the enum's underlying
            // values were reordered. Read uses the same table.
            switch (opResult)
            {
                case SollaRix.Services.Enums.Network.OperationResult.Nop:
                    global::ProtoBuf.ProtoWriter.WriteInt32(0, writer);
                    break;
                case SollaRix.Services.Enums.Network.OperationResult.Ok:
                    global::ProtoBuf.ProtoWriter.WriteInt32(1, writer);
                    break;
                case SollaRix.Services.Enums.Network.OperationResult.Error:
                    global::ProtoBuf.ProtoWriter.WriteInt32(2, writer);
                    break;
                case SollaRix.Services.Enums.Network.OperationResult.Warning:
                    global::ProtoBuf.ProtoWriter.WriteInt32(3, writer);
                    break;
                default:
                    // Any value outside the four named members, such as an enum cast from an
                    // arbitrary integer, goes to ThrowEnumException instead of being written as a
                    // raw number.
                    ProtoBuf.ProtoWriter.ThrowEnumException(writer, opResult);
                    break;
            }
        }
    }

    /// <summary>
    /// Deserializes a GemResSigmentsInfoContainer from the reader's current message. It either
    /// fills the instance passed in or, when that is null, creates one on the first field it meets.
    /// The method loops over field headers until the reader reports 0, dispatching fields 1–3 and
    /// skipping any others. Nested items are read through the GemResSigmentItemContainer overload
    /// of Read. The result is never null: an empty message still yields a fresh instance.
    /// </summary>
    private static SollaRix.Services.Containers.References.Gems.GemResSigmentsInfoContainer Read(SollaRix.Services.Containers.References.Gems.GemResSigmentsInfoContainer container,
      ProtoBuf.ProtoReader reader)
    {
        // Holds the decoded enum between the switch and the property assignment. It is declared
        // outside the loop, but each field-3 occurrence overwrites it before it is stored.
        global::SollaRix.Services.Enums.Network.OperationResult opResult = default;
        int field;
        // ReadFieldHeader returns 0 at the end of the current message or sub-item, which ends the
        // loop. A positive value is the field number of the next field.
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                // Unknown field numbers are skipped, so data written with extra fields can still
                // be read. The container is created first, so even a message holding only unknown
                // fields returns an instance registered with the reader.
                default:
                    if (container == null)
                    {
                        // Each branch creates the instance lazily, only when the caller passed
                        // null. NoteObject registers it with the reader right after construction,
                        // before any property is assigned.
                        global::SollaRix.Services.Containers.References.Gems.GemResSigmentsInfoContainer ex = new SollaRix.Services.Containers.References.Gems.GemResSigmentsInfoContainer();
                        global::ProtoBuf.ProtoReader.NoteObject(ex, reader);
                        container = ex;
                    }
                    reader.SkipField();
                    break;
                case 1:
                    if (container == null)
                    {
                        global::SollaRix.Services.Containers.References.Gems.GemResSigmentsInfoContainer ex = new SollaRix.Services.Containers.References.Gems.GemResSigmentsInfoContainer();
                        global::ProtoBuf.ProtoReader.NoteObject(ex, reader);
                        container = ex;
                    }
                    // If field 1 appears more than once, each occurrence overwrites DebugMessage,
                    // so the last one wins.
                    global::System.String debugMessage = reader.ReadString();
                    if (debugMessage != null)
                    {
                        container.DebugMessage = debugMessage;
                    }
                    break;
                case 2:
                    if (container == null)
                    {
                        global::SollaRix.Services.Containers.References.Gems.GemResSigmentsInfoContainer ex = new SollaRix.Services.Containers.References.Gems.GemResSigmentsInfoContainer();
                        global::ProtoBuf.ProtoReader.NoteObject(ex, reader);
                        container = ex;
                    }
                    System.Collections.Generic.List<SollaRix.Services.Containers.References.Gems.GemResSigmentItemContainer> list;
                    // Reuses the container's existing list when there is one, so new items are
                    // appended to it rather than replacing it. Otherwise a new list is built and
                    // attached afterwards.
                    if ((list = container.GemResSigmentItemContainers) == null)
                    {
                        list = new System.Collections.Generic.List<SollaRix.Services.Containers.References.Gems.GemResSigmentItemContainer>();
                    }
                    // Remembers the field number that started this run, so the loop below only
                    // consumes following headers with the same number.
                    int fieldNumber = reader.FieldNumber;
                    do
                    {
                        var target = list;
                        ProtoBuf.SubItemToken token;
                        // Enters the item's length-delimited body. Read then sees that body as its
                        // own message, so its inner loop stops at the item's end rather than at
                        // the end of the outer stream.
                        token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                        // Passing null makes the item reader build a fresh
                        // GemResSigmentItemContainer for every element. An empty nested body still
                        // yields a non-null item, because that Read creates one when nothing else
                        // did.
                        var item = Read((SollaRix.Services.Containers.References.Gems.GemResSigmentItemContainer)null, reader);
                        global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
                        target.Add(item);
                    } while (reader.TryReadFieldHeader(fieldNumber));
                    // The new list is assigned only when it is not the object already on the
                    // container. Worked trace: the property starts null and two field-2 entries
                    // arrive, so a new list gets both and is assigned. If a third field-2 entry
                    // comes later, the property now returns that same list, the item is appended
                    // in place and result is null, so there is no reassignment.
                    global::System.Collections.Generic.List<SollaRix.Services.Containers.References.Gems.GemResSigmentItemContainer> result = ((((object)container.GemResSigmentItemContainers) == ((object)list)) ? null : list);
                    if (result != null)
                    {
                        container.GemResSigmentItemContainers = result;
                    }
                    break;
                case 3:
                    if (container == null)
                    {
                        global::SollaRix.Services.Containers.References.Gems.GemResSigmentsInfoContainer ex = new SollaRix.Services.Containers.References.Gems.GemResSigmentsInfoContainer();
                        global::ProtoBuf.ProtoReader.NoteObject(ex, reader);
                        container = ex;
                    }
                    // The switch maps wire numbers back to members and mirrors the table in Write,
                    // so 2 becomes Error.
                    int value = reader.ReadInt32();
                    switch (value)
                    {
                        case 0:
                            opResult = global::SollaRix.Services.Enums.Network.OperationResult.Nop;
                            break;
                        case 1:
                            opResult = global::SollaRix.Services.Enums.Network.OperationResult.Ok;
                            break;
                        case 2:
                            opResult = global::SollaRix.Services.Enums.Network.OperationResult.Error;
                            break;
                        case 3:
                            opResult = global::SollaRix.Services.Enums.Network.OperationResult.Warning;
                            break;
                        default:
                            // A number outside 0–3 goes to ThrowEnumException with the enum type
                            // and the raw value. OpResult is not assigned for it.
                            reader.ThrowEnumException(typeof(global::SollaRix.Services.Enums.Network.OperationResult), value); break;
                    }
                    // A field 3 carrying 0 sets OpResult to Nop explicitly, which matches what an
                    // absent field 3 leaves on a default instance.
                    container.OpResult = opResult;
                    break;
            }
        }
        // This covers a message with no fields at all, where the loop body never ran. The caller
        // still gets a registered instance rather than null.
        if (container == null)
        {
            global::SollaRix.Services.Containers.References.Gems.GemResSigmentsInfoContainer ex = new SollaRix.Services.Containers.References.Gems.GemResSigmentsInfoContainer();
            global::ProtoBuf.ProtoReader.NoteObject(ex, reader);
            container = ex;
        }
        return container;
    }

    /// <summary>
    /// Serializes one GemTimeSigmentItemContainer into five optional fields: debug message (1),
    /// Gems (2), Id (3), operation result (4) and TimeSpan (5). Each is skipped at its default of
    /// null, 0, Nop or TimeSpan.Zero. The Read overload for this type decodes the same numbers, and
    /// the info container's Write calls this method for each list entry.
    /// </summary>
    private static void Write(SollaRix.Services.Containers.References.Gems.GemTimeSigmentItemContainer container,
      ProtoBuf.ProtoWriter writer)
    {
        // An exact type match is required, as in the other Write methods, so a subclass is
        // rejected rather than written as this type.
        if (container.GetType() != typeof(SollaRix.Services.Containers.References.Gems.GemTimeSigmentItemContainer))
        {
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(
                typeof(SollaRix.Services.Containers.References.Gems.GemTimeSigmentItemContainer),
                container.GetType());
        }
        global::System.String debugMessage;
        if ((debugMessage = container.DebugMessage) != null)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writer);
            global::ProtoBuf.ProtoWriter.WriteString(debugMessage, writer);
        }

        int Gems;
        // Zero is not written. A non-zero value is a varint: Gems = 300 gives header 0x10 (field
        // 2, varint) followed by 0xAC 0x02. A negative value is written through WriteInt32 as a
        // ten-byte varint, as int32 is in protobuf.
        if ((Gems = container.Gems) != 0)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, writer);
            global::ProtoBuf.ProtoWriter.WriteInt32(Gems, writer);
        }

        int Id;
        // Same rule as Gems, under field 3 (header 0x18). An Id of 0 is indistinguishable on the
        // wire from an absent Id.
        if ((Id = container.Id) != 0)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, writer);
            global::ProtoBuf.ProtoWriter.WriteInt32(Id, writer);
        }

        SollaRix.Services.Enums.Network.OperationResult opResult = container.OpResult;
        // For this type the operation result is field 4, not field 3 as in the two info
        // containers. The numbers are fixed per type, not shared.
        if (opResult != SollaRix.Services.Enums.Network.OperationResult.Nop)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, writer);
            switch (opResult)
            {
                case SollaRix.Services.Enums.Network.OperationResult.Nop:
                    global::ProtoBuf.ProtoWriter.WriteInt32(0, writer);
                    break;
                case SollaRix.Services.Enums.Network.OperationResult.Ok:
                    global::ProtoBuf.ProtoWriter.WriteInt32(1, writer);
                    break;
                case SollaRix.Services.Enums.Network.OperationResult.Error:
                    global::ProtoBuf.ProtoWriter.WriteInt32(2, writer);
                    break;
                case SollaRix.Services.Enums.Network.OperationResult.Warning:
                    global::ProtoBuf.ProtoWriter.WriteInt32(3, writer);
                    break;
                default:
                    ProtoBuf.ProtoWriter.ThrowEnumException(writer, opResult);
                    break;
            }
        }
        System.TimeSpan timeSpan;
        // TimeSpan.Zero is the default and is skipped. Any other value, negative durations
        // included, is written.
        if ((timeSpan = container.TimeSpan) != System.TimeSpan.Zero)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.String, writer);
            // BclHelpers encodes the TimeSpan as a nested message, which is why the header uses
            // the length-delimited wire type. ReadTimeSpan in Read is its counterpart.
            ProtoBuf.BclHelpers.WriteTimeSpan(timeSpan, writer);
        }
    }

    /// <summary>
    /// Deserializes a GemTimeSigmentItemContainer field by field into the given or newly created
    /// instance, skipping unknown numbers and returning a non-null result. The info container's
    /// Read calls it with null for each nested entry, so in that path every item is a new object.
    /// </summary>
    private static SollaRix.Services.Containers.References.Gems.GemTimeSigmentItemContainer Read(SollaRix.Services.Containers.References.Gems.GemTimeSigmentItemContainer container,
      ProtoBuf.ProtoReader reader)
    {
        global::SollaRix.Services.Enums.Network.OperationResult opResult = default;
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                default:
                    if (container == null)
                    {
                        global::SollaRix.Services.Containers.References.Gems.GemTimeSigmentItemContainer ex = new SollaRix.Services.Containers.References.Gems.GemTimeSigmentItemContainer();
                        global::ProtoBuf.ProtoReader.NoteObject(ex, reader);
                        container = ex;
                    }
                    reader.SkipField();
                    break;
                case 1:
                    if (container == null)
                    {
                        global::SollaRix.Services.Containers.References.Gems.GemTimeSigmentItemContainer ex = new SollaRix.Services.Containers.References.Gems.GemTimeSigmentItemContainer();
                        global::ProtoBuf.ProtoReader.NoteObject(ex, reader);
                        container = ex;
                    }
                    global::System.String debugMessage = reader.ReadString();
                    if (debugMessage != null)
                    {
                        container.DebugMessage = debugMessage;
                    }
                    break;
                case 2:
                    if (container == null)
                    {
                        global::SollaRix.Services.Containers.References.Gems.GemTimeSigmentItemContainer ex = new SollaRix.Services.Containers.References.Gems.GemTimeSigmentItemContainer();
                        global::ProtoBuf.ProtoReader.NoteObject(ex, reader);
                        container = ex;
                    }
                    // ReadInt32 decodes the varint. If field 2 repeats, the later value replaces
                    // the earlier one.
                    int gems = reader.ReadInt32();
                    container.Gems = gems;
                    break;
                case 3:
                    if (container == null)
                    {
                        global::SollaRix.Services.Containers.References.Gems.GemTimeSigmentItemContainer ex = new SollaRix.Services.Containers.References.Gems.GemTimeSigmentItemContainer();
                        global::ProtoBuf.ProtoReader.NoteObject(ex, reader);
                        container = ex;
                    }
                    // Same decoding as Gems. An Id that Write skipped because it was 0 never
                    // reaches here, so the property keeps the instance's own value.
                    int id = reader.ReadInt32();
                    container.Id = id;
                    break;
                case 4:
                    if (container == null)
                    {
                        global::SollaRix.Services.Containers.References.Gems.GemTimeSigmentItemContainer ex = new SollaRix.Services.Containers.References.Gems.GemTimeSigmentItemContainer();
                        global::ProtoBuf.ProtoReader.NoteObject(ex, reader);
                        container = ex;
                    }
                    // Field 4 uses the same 0–3 table as the writer's switch, and anything else is
                    // rejected before OpResult is set.
                    int value = reader.ReadInt32();
                    switch (value)
                    {
                        case 0:
                            opResult = global::SollaRix.Services.Enums.Network.OperationResult.Nop;
                            break;
                        case 1:
                            opResult = global::SollaRix.Services.Enums.Network.OperationResult.Ok;
                            break;
                        case 2:
                            opResult = global::SollaRix.Services.Enums.Network.OperationResult.Error;
                            break;
                        case 3:
                            opResult = global::SollaRix.Services.Enums.Network.OperationResult.Warning;
                            break;
                        default:
                            reader.ThrowEnumException(typeof(global::SollaRix.Services.Enums.Network.OperationResult), value);
                            break;
                    }
                    container.OpResult = opResult;
                    break;
                case 5:
                    if (container == null)
                    {
                        global::SollaRix.Services.Containers.References.Gems.GemTimeSigmentItemContainer ex = new SollaRix.Services.Containers.References.Gems.GemTimeSigmentItemContainer();
                        global::ProtoBuf.ProtoReader.NoteObject(ex, reader);
                        container = ex;
                    }
                    // Consumes the nested TimeSpan message written by BclHelpers.WriteTimeSpan and
                    // stores the decoded duration.
                    System.TimeSpan timeSpan = ProtoBuf.BclHelpers.ReadTimeSpan(reader);
                    container.TimeSpan = timeSpan;
                    break;
            }
        }
        // A nested item with an empty body ends up here and still becomes a fresh, registered
        // instance.
        if (container == null)
        {
            global::SollaRix.Services.Containers.References.Gems.GemTimeSigmentItemContainer ex = new SollaRix.Services.Containers.References.Gems.GemTimeSigmentItemContainer();
            global::ProtoBuf.ProtoReader.NoteObject(ex, reader);
            container = ex;
        }
        return container;
    }

    /// <summary>
    /// Serializes a GemTimeSigmentsInfoContainer. Field 1 is the debug message, field 2 is each
    /// time-segment item as a length-delimited nested message produced by the item Write, and field
    /// 3 is the operation result. Null, Nop and an empty list are all omitted.
    /// </summary>
    private static void Write(SollaRix.Services.Containers.References.Gems.GemTimeSigmentsInfoContainer container,
      ProtoBuf.ProtoWriter writer)
    {
        if (container.GetType() != typeof(SollaRix.Services.Containers.References.Gems.GemTimeSigmentsInfoContainer))
        {
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(
                typeof(SollaRix.Services.Containers.References.Gems.GemTimeSigmentsInfoContainer),
                container.GetType());
        }
        global::System.String debugMessage;
        if ((debugMessage = container.DebugMessage) != null)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writer);
            global::ProtoBuf.ProtoWriter.WriteString(debugMessage, writer);
        }
        global::System.Collections.Generic.List<SollaRix.Services.Containers.References.Gems.GemTimeSigmentItemContainer> items;
        // Both an empty and a null list leave field 2 out entirely. The elements are written in
        // list order, which Read preserves by appending.
        if ((items = container.GemTimeSigmentItemContainers) != null)
        {
            var list = items;
            foreach (var item in list)
            {
                // Header 0x12 (field 2, length-delimited) precedes every element. The
                // StartSubItem/EndSubItem pair around the nested Write supplies that element's
                // length.
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, writer);
                ProtoBuf.SubItemToken token;
                token = global::ProtoBuf.ProtoWriter.StartSubItem(item, writer);
                Write(item, writer);
                global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
            }
        }
        SollaRix.Services.Enums.Network.OperationResult opResult = container.OpResult;
        if (opResult != SollaRix.Services.Enums.Network.OperationResult.Nop)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, writer);
            switch (opResult)
            {
                case SollaRix.Services.Enums.Network.OperationResult.Nop:
                    global::ProtoBuf.ProtoWriter.WriteInt32(0, writer);
                    break;
                case SollaRix.Services.Enums.Network.OperationResult.Ok:
                    global::ProtoBuf.ProtoWriter.WriteInt32(1, writer);
                    break;
                case SollaRix.Services.Enums.Network.OperationResult.Error:
                    global::ProtoBuf.ProtoWriter.WriteInt32(2, writer);
                    break;
                case SollaRix.Services.Enums.Network.OperationResult.Warning:
                    global::ProtoBuf.ProtoWriter.WriteInt32(3, writer);
                    break;
                default:
                    ProtoBuf.ProtoWriter.ThrowEnumException(writer, opResult);
                    break;
            }
        }
    }

    /// <summary>
    /// Deserializes a GemTimeSigmentsInfoContainer. The flow matches the resource-segment info
    /// reader: the instance is created lazily, field 1 sets the debug message, runs of field 2 are
    /// appended to the container's list, field 3 sets the operation result, and unknown fields are
    /// skipped. Nested items are read with the GemTimeSigmentItemContainer overload of Read.
    /// </summary>
    private static SollaRix.Services.Containers.References.Gems.GemTimeSigmentsInfoContainer Read(SollaRix.Services.Containers.References.Gems.GemTimeSigmentsInfoContainer container,
      ProtoBuf.ProtoReader reader)
    {
        global::SollaRix.Services.Enums.Network.OperationResult opResult = default;
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                default:
                    if (container == null)
                    {
                        global::SollaRix.Services.Containers.References.Gems.GemTimeSigmentsInfoContainer ex = new SollaRix.Services.Containers.References.Gems.GemTimeSigmentsInfoContainer();
                        global::ProtoBuf.ProtoReader.NoteObject(ex, reader);
                        container = ex;
                    }
                    reader.SkipField();
                    break;
                case 1:
                    if (container == null)
                    {
                        global::SollaRix.Services.Containers.References.Gems.GemTimeSigmentsInfoContainer ex = new SollaRix.Services.Containers.References.Gems.GemTimeSigmentsInfoContainer();
                        global::ProtoBuf.ProtoReader.NoteObject(ex, reader);
                        container = ex;
                    }
                    global::System.String debugMessage = reader.ReadString();
                    if (debugMessage != null)
                    {
                        container.DebugMessage = debugMessage;
                    }
                    break;
                case 2:
                    if (container == null)
                    {
                        global::SollaRix.Services.Containers.References.Gems.GemTimeSigmentsInfoContainer ex = new SollaRix.Services.Containers.References.Gems.GemTimeSigmentsInfoContainer();
                        global::ProtoBuf.ProtoReader.NoteObject(ex, reader);
                        container = ex;
                    }
                    System.Collections.Generic.List<SollaRix.Services.Containers.References.Gems.GemTimeSigmentItemContainer> list;
                    // If the container already has a list, decoded items are appended to it rather
                    // than replacing its contents. This matters when the caller passes in a
                    // pre-filled instance.
                    if ((list = container.GemTimeSigmentItemContainers) == null)
                    {
                        list = new System.Collections.Generic.List<SollaRix.Services.Containers.References.Gems.GemTimeSigmentItemContainer>();
                    }
                    int fieldNumber = reader.FieldNumber;
                    do
                    {
                        var target = list;
                        ProtoBuf.SubItemToken token;
                        token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                        // Read is called with a null container so each element is built fresh
                        // inside its own sub-item bounds.
                        var item = Read((SollaRix.Services.Containers.References.Gems.GemTimeSigmentItemContainer)null, reader);
                        global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
                        target.Add(item);
                    } while (reader.TryReadFieldHeader(fieldNumber));
                    // Reassignment happens only when a new list was built, because the property
                    // was null. When the existing list was extended in place, there is nothing to
                    // set.
                    global::System.Collections.Generic.List<SollaRix.Services.Containers.References.Gems.GemTimeSigmentItemContainer> result = ((((object)container.GemTimeSigmentItemContainers) == ((object)list)) ? null : list);
                    if (result != null)
                    {
                        container.GemTimeSigmentItemContainers = result;
                    }
                    break;
                case 3:
                    if (container == null)
                    {
                        global::SollaRix.Services.Containers.References.Gems.GemTimeSigmentsInfoContainer ex = new SollaRix.Services.Containers.References.Gems.GemTimeSigmentsInfoContainer();
                        global::ProtoBuf.ProtoReader.NoteObject(ex, reader);
                        container = ex;
                    }
                    int value = reader.ReadInt32();
                    switch (value)
                    {
                        case 0:
                            opResult = global::SollaRix.Services.Enums.Network.OperationResult.Nop;
                            break;
                        case 1:
                            opResult = global::SollaRix.Services.Enums.Network.OperationResult.Ok;
                            break;
                        case 2:
                            opResult = global::SollaRix.Services.Enums.Network.OperationResult.Error;
                            break;
                        case 3:
                            opResult = global::SollaRix.Services.Enums.Network.OperationResult.Warning;
                            break;
                        default:
                            reader.ThrowEnumException(typeof(global::SollaRix.Services.Enums.Network.OperationResult), value);
                            break;
                    }
                    container.OpResult = opResult;
                    break;
            }
        }
        if (container == null)
        {
            global::SollaRix.Services.Containers.References.Gems.GemTimeSigmentsInfoContainer ex = new SollaRix.Services.Containers.References.Gems.GemTimeSigmentsInfoContainer();
            global::ProtoBuf.ProtoReader.NoteObject(ex, reader);
            container = ex;
        }
        return container;
    }

    /// <summary>
    /// Serializes one LevelsExperienceEntryContainer into fields 1–4: debug message, Experience as
    /// a 64-bit varint, Level as a 32-bit varint, and the operation result. A zero, null or Nop
    /// value is left out. The list container's Write calls this for each entry inside a
    /// length-delimited sub-item.
    /// </summary>
    private static void Write(SollaRix.Services.Containers.References.LevelsExperience.LevelsExperienceEntryContainer container,
      ProtoBuf.ProtoWriter writer)
    {
        if (container.GetType() != typeof(SollaRix.Services.Containers.References.LevelsExperience.LevelsExperienceEntryContainer))
        {
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(
                typeof(SollaRix.Services.Containers.References.LevelsExperience.LevelsExperienceEntryContainer),
                container.GetType());
        }

        global::System.String debugMessage;
        if ((debugMessage = container.DebugMessage) != null)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writer);
            global::ProtoBuf.ProtoWriter.WriteString(debugMessage, writer);
        }

        long experience;
        // Experience is a long, so it goes through WriteInt64. For example, 5,000,000,000 fits in
        // a five-byte varint after header 0x10.
        if ((experience = container.Experience) != 0L)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, writer);
            global::ProtoBuf.ProtoWriter.WriteInt64(experience, writer);
        }

        int level;
        // Level 0 is omitted. For example, level 12 is written as header 0x18 followed by the
        // single byte 0x0C.
        if ((level = container.Level) != 0)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, writer);
            global::ProtoBuf.ProtoWriter.WriteInt32(level, writer);
        }

        SollaRix.Services.Enums.Network.OperationResult opResult = container.OpResult;
        if (opResult != SollaRix.Services.Enums.Network.OperationResult.Nop)
        {
            // Field 4 carries the operation result here, matching the Read switch below.
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, writer);
            switch (opResult)
            {
                case SollaRix.Services.Enums.Network.OperationResult.Nop:
                    global::ProtoBuf.ProtoWriter.WriteInt32(0, writer);
                    break;
                case SollaRix.Services.Enums.Network.OperationResult.Ok:
                    global::ProtoBuf.ProtoWriter.WriteInt32(1, writer);
                    break;
                case SollaRix.Services.Enums.Network.OperationResult.Error:
                    global::ProtoBuf.ProtoWriter.WriteInt32(2, writer);
                    break;
                case SollaRix.Services.Enums.Network.OperationResult.Warning:
                    global::ProtoBuf.ProtoWriter.WriteInt32(3, writer);
                    break;
                default:
                    ProtoBuf.ProtoWriter.ThrowEnumException(writer, opResult);
                    break;
            }
        }
    }

    /// <summary>
    /// Deserializes a LevelsExperienceEntryContainer from the reader's current message or sub-item.
    /// It creates the instance on the first field when none was given, reads fields 1–4, skips
    /// unknown ones, and still returns an instance when the body is empty.
    /// </summary>
    private static SollaRix.Services.Containers.References.LevelsExperience.LevelsExperienceEntryContainer Read(SollaRix.Services.Containers.References.LevelsExperience.LevelsExperienceEntryContainer container,
      ProtoBuf.ProtoReader reader)
    {
        global::SollaRix.Services.Enums.Network.OperationResult opResult = default;
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                default:
                    if (container == null)
                    {
                        global::SollaRix.Services.Containers.References.LevelsExperience.LevelsExperienceEntryContainer ex = new SollaRix.Services.Containers.References.LevelsExperience.LevelsExperienceEntryContainer();
                        global::ProtoBuf.ProtoReader.NoteObject(ex, reader);
                        container = ex;
                    }
                    reader.SkipField();
                    break;
                case 1:
                    if (container == null)
                    {
                        global::SollaRix.Services.Containers.References.LevelsExperience.LevelsExperienceEntryContainer ex = new SollaRix.Services.Containers.References.LevelsExperience.LevelsExperienceEntryContainer();
                        global::ProtoBuf.ProtoReader.NoteObject(ex, reader);
                        container = ex;
                    }
                    global::System.String debugMessage = reader.ReadString();
                    if (debugMessage != null)
                    {
                        container.DebugMessage = debugMessage;
                    }
                    break;
                case 2:
                    if (container == null)
                    {
                        global::SollaRix.Services.Containers.References.LevelsExperience.LevelsExperienceEntryContainer ex = new SollaRix.Services.Containers.References.LevelsExperience.LevelsExperienceEntryContainer();
                        global::ProtoBuf.ProtoReader.NoteObject(ex, reader);
                        container = ex;
                    }
                    // ReadInt64 matches the WriteInt64 used for field 2, so values above the int
                    // range survive the round trip.
                    long experience = reader.ReadInt64();
                    container.Experience = experience;
                    break;
                case 3:
                    if (container == null)
                    {
                        global::SollaRix.Services.Containers.References.LevelsExperience.LevelsExperienceEntryContainer ex = new SollaRix.Services.Containers.References.LevelsExperience.LevelsExperienceEntryContainer();
                        global::ProtoBuf.ProtoReader.NoteObject(ex, reader);
                        container = ex;
                    }
                    // Level is read as int32, the same width Write used for field 3.
                    int level = reader.ReadInt32();
                    container.Level = level;
                    break;
                case 4:
                    if (container == null)
                    {
                        global::SollaRix.Services.Containers.References.LevelsExperience.LevelsExperienceEntryContainer ex = new SollaRix.Services.Containers.References.LevelsExperience.LevelsExperienceEntryContainer();
                        global::ProtoBuf.ProtoReader.NoteObject(ex, reader);
                        container = ex;
                    }
                    int value = reader.ReadInt32();
                    switch (value)
                    {
                        case 0:
                            opResult = global::SollaRix.Services.Enums.Network.OperationResult.Nop;
                            break;
                        case 1:
                            opResult = global::SollaRix.Services.Enums.Network.OperationResult.Ok;
                            break;
                        case 2:
                            opResult = global::SollaRix.Services.Enums.Network.OperationResult.Error;
                            break;
                        case 3:
                            opResult = global::SollaRix.Services.Enums.Network.OperationResult.Warning;
                            break;
                        default:
                            // An undefined number for field 4 throws through ThrowEnumException
                            // instead of storing an unnamed enum value.
                            reader.ThrowEnumException(typeof(global::SollaRix.Services.Enums.Network.OperationResult), value); break;
                    }
                    container.OpResult = opResult;
                    break;
            }
        }
        if (container == null)
        {
            global::SollaRix.Services.Containers.References.LevelsExperience.LevelsExperienceEntryContainer ex = new SollaRix.Services.Containers.References.LevelsExperience.LevelsExperienceEntryContainer();
            global::ProtoBuf.ProtoReader.NoteObject(ex, reader);
            container = ex;
        }
        return container;
    }

    /// <summary>
    /// Serializes a LevelsExperienceListContainer. Field 1 is the debug message, field 2 holds the
    /// entries, each written by the entry Write inside its own length-delimited sub-item, and field
    /// 3 is the operation result. Entries keep their list order on the wire, and null or default
    /// values are omitted.
    /// </summary>
    private static void Write(SollaRix.Services.Containers.References.LevelsExperience.LevelsExperienceListContainer container,
      ProtoBuf.ProtoWriter writer)
    {
        if (container.GetType() != typeof(SollaRix.Services.Containers.References.LevelsExperience.LevelsExperienceListContainer))
        {
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(
                typeof(SollaRix.Services.Containers.References.LevelsExperience.LevelsExperienceListContainer),
                container.GetType());
        }

        global::System.String debugMessage;
        if ((debugMessage = container.DebugMessage) != null)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writer);
            global::ProtoBuf.ProtoWriter.WriteString(debugMessage, writer);
        }

        global::System.Collections.Generic.List<SollaRix.Services.Containers.References.LevelsExperience.LevelsExperienceEntryContainer> entries;
        // With a null or empty list, no field 2 appears, so a reader cannot tell the two apart.
        if ((entries = container.LevelsExperienceEntryContainers) != null)
        {
            var list = entries;
            foreach (var entry in list)
            {
                // Each entry gets its own field-2 header, so a list of n entries produces n
                // separate length-delimited records rather than one packed block.
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, writer);
                ProtoBuf.SubItemToken token;
                // The token ties this StartSubItem to the EndSubItem after the nested Write. Every
                // start must be closed before the next header is written.
                token = global::ProtoBuf.ProtoWriter.StartSubItem(entry, writer);
                Write(entry, writer);
                global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
            }
        }

        SollaRix.Services.Enums.Network.OperationResult opResult = container.OpResult;
        if (opResult != SollaRix.Services.Enums.Network.OperationResult.Nop)
        {
            // The result table is the same 0–3 mapping used by every other Write. A value outside
            // it reaches ThrowEnumException below.
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, writer);
            switch (opResult)
            {
                case SollaRix.Services.Enums.Network.OperationResult.Nop:
                    global::ProtoBuf.ProtoWriter.WriteInt32(0, writer);
                    break;
                case SollaRix.Services.Enums.Network.OperationResult.Ok:
                    global::ProtoBuf.ProtoWriter.WriteInt32(1, writer);
                    break;
                case SollaRix.Services.Enums.Network.OperationResult.Error:
                    global::ProtoBuf.ProtoWriter.WriteInt32(2, writer);
                    break;
                case SollaRix.Services.Enums.Network.OperationResult.Warning:
                    global::ProtoBuf.ProtoWriter.WriteInt32(3, writer);
                    break;
                default:
                    ProtoBuf.ProtoWriter.ThrowEnumException(writer, opResult);
                    break;
            }
        }
    }
}
