    /*
     * Encodes and decodes replay data in the protobuf wire format, using hand-coded field numbers
     * instead of reflection. The data nests four levels deep: a frames list holds frames, each
     * frame holds commands, and each command is one of three subtypes of a common command base; a
     * player-info record is written separately. Writers send each property under a fixed field
     * number and skip null strings, zero ints and default enums. Readers loop over field headers,
     * create the target object when its first field arrives, register it with NoteObject and skip
     * unknown fields. A command's subtype travels as a nested message under field 11, 12 or 13 of
     * the base, and the base reader swaps in the matching subtype object when it meets that field.
     */
    using ProtoBuf;
    using ProtoBuf.Serializers;
    using System;

    public sealed partial class NetworkContainersSerializer : ProtoBuf.Meta.TypeModel {
        
        #region Writers
        /// <summary>
        /// Writes a command: first the subtype wrapper field, then the base's own DebugMessage (1)
        /// and OpResult (2). For example, an exit command whose OpResult is Ok comes out as field
        /// 11 holding an empty nested message, followed by field 2 holding 1, because the exit
        /// writer adds nothing inside the wrapper.
        /// </summary>
        private static void Write(SollaRix.Services.Containers.Raid.Replay.Commands.ReplayRaidCommandContainerBase value, ProtoWriter writer) {
            // expecting instance of type SollaRix.Services.Containers.Raid.Replay.Commands.ReplayRaidExitCommandContainer which is subtype of SollaRix.Services.Containers.Raid.Replay.Commands.ReplayRaidCommandContainerBase
            SollaRix.Services.Containers.Raid.Replay.Commands.ReplayRaidExitCommandContainer c0 = value as SollaRix.Services.Containers.Raid.Replay.Commands.ReplayRaidExitCommandContainer;
            // expecting instance of type SollaRix.Services.Containers.Raid.Replay.Commands.ReplayRaidInputCommandContainer which is subtype of SollaRix.Services.Containers.Raid.Replay.Commands.ReplayRaidCommandContainerBase
            SollaRix.Services.Containers.Raid.Replay.Commands.ReplayRaidInputCommandContainer c1 = value as SollaRix.Services.Containers.Raid.Replay.Commands.ReplayRaidInputCommandContainer;
            // expecting instance of type SollaRix.Services.Containers.Raid.Replay.Commands.ReplayRaidChangeChampionCommandContainer which is subtype of SollaRix.Services.Containers.Raid.Replay.Commands.ReplayRaidCommandContainerBase
            SollaRix.Services.Containers.Raid.Replay.Commands.ReplayRaidChangeChampionCommandContainer c2 = value as SollaRix.Services.Containers.Raid.Replay.Commands.ReplayRaidChangeChampionCommandContainer;
            if (c0 != null) { // known sub-type
                ProtoWriter.WriteFieldHeader(11, WireType.String, writer);
                // The instance argument is null because value is already the open sub-item started
                // by the caller; only that outer call passes the object itself.
                SubItemToken st = ProtoWriter.StartSubItem(null, writer);
                Write(c0, writer); // sub-type
                ProtoWriter.EndSubItem(st, writer);
            } else if (c1 != null) { // known sub-type
                ProtoWriter.WriteFieldHeader(12, WireType.String, writer);
                SubItemToken st = ProtoWriter.StartSubItem(null, writer);
                Write(c1, writer); // sub-type
                ProtoWriter.EndSubItem(st, writer);
            } else if (c2 != null) { // known sub-type
                ProtoWriter.WriteFieldHeader(13, WireType.String, writer);
                SubItemToken st = ProtoWriter.StartSubItem(null, writer);
                Write(c2, writer); // sub-type
                ProtoWriter.EndSubItem(st, writer);
            } else if (value.GetType() != typeof(SollaRix.Services.Containers.Raid.Replay.Commands.ReplayRaidCommandContainerBase)) {
                ThrowUnexpectedSubtype(typeof(SollaRix.Services.Containers.Raid.Replay.Commands.ReplayRaidCommandContainerBase), value.GetType());
            }
            // The base fields come after the subtype wrapper on the wire. The reader accepts
            // either order, because it merges base fields read earlier into the subtype object.
            string f0 = value.DebugMessage;
            if(f0 != null) {
                ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
                ProtoWriter.WriteString(f0, writer);
            }
            SollaRix.Services.Enums.Network.OperationResult f1 = value.OpResult;
            // A default OperationResult is not written at all. On reading, a missing field 2
            // leaves OpResult untouched rather than setting it explicitly.
            if (f1 != default(SollaRix.Services.Enums.Network.OperationResult))
            {
                ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
                // Each known member maps to a fixed wire number from 0 to 3, whatever its
                // underlying value in the enum. Any other value, for example an out-of-range cast,
                // reaches the default branch and throws, so nothing undefined is written.
                switch (f1)
                {
                    case SollaRix.Services.Enums.Network.OperationResult.Nop:
                        ProtoWriter.WriteInt32(0, writer);
                        break;
                    case SollaRix.Services.Enums.Network.OperationResult.Ok:
                        ProtoWriter.WriteInt32(1, writer);
                        break;
                    case SollaRix.Services.Enums.Network.OperationResult.Error:
                        ProtoWriter.WriteInt32(2, writer);
                        break;
                    case SollaRix.Services.Enums.Network.OperationResult.Warning:
                        ProtoWriter.WriteInt32(3, writer);
                        break;
                    default:
                        ProtoWriter.ThrowEnumException(writer, f1);
                        break;
                }
            }
        }
        /// <summary>
        /// The exit command has no fields of its own, so its nested message is zero bytes long; the
        /// base writer still emits the field-11 header and length.
        /// </summary>
        private static void Write(SollaRix.Services.Containers.Raid.Replay.Commands.ReplayRaidExitCommandContainer value, ProtoWriter writer) {
        }
        private static void Write(SollaRix.Services.Containers.Raid.Replay.Commands.ReplayRaidInputCommandContainer value, ProtoWriter writer) {
            // A CommandType of 0 is omitted. A reader given a new object therefore sees 0 again,
            // because the field is absent.
            int f0 = value.CommandType;
            if(f0 != (int)0) {
                ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
                ProtoWriter.WriteInt32(f0, writer);
            }
        }
        /// <summary>
        /// Writes the frames list as DebugMessage (1), Items (2, repeated) and OpResult (3). In
        /// this writer and the others, field numbers follow the alphabetical order of the property
        /// names, and changing them breaks reading of data that was already written.
        /// </summary>
        private static void Write(SollaRix.Services.Containers.Raid.Replay.ReplayCommandFramesListContainer value, ProtoWriter writer) {
            string f0 = value.DebugMessage;
            if(f0 != null) {
                ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
                ProtoWriter.WriteString(f0, writer);
            }
            SollaRix.Services.Containers.Raid.Replay.ReplayCommandsFrameContainer[] f1 = value.Items;
            if(f1 != null) {
                // Items are written unpacked: each element gets its own field-2 header and a
                // length-prefixed message. Null entries are skipped completely, so an array [a,
                // null, b] reads back as two frames.
                for (int i = 0, c1 = f1.Length; i < c1; ++i) { // inline repeated
                    SollaRix.Services.Containers.Raid.Replay.ReplayCommandsFrameContainer item = f1[i];
                    if(item != null) {
                        ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
                        // The item is passed to StartSubItem, unlike the null passed in the
                        // command subtype wrappers, so the writer tracks this object while its
                        // nested message is open.
                        SubItemToken st = ProtoWriter.StartSubItem(item, writer);
                        Write(item, writer);
                        ProtoWriter.EndSubItem(st, writer);
                    }
                }
            }
            SollaRix.Services.Enums.Network.OperationResult f2 = value.OpResult;
            if (f2 != default(SollaRix.Services.Enums.Network.OperationResult))
            {
                ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
                switch (f2)
                {
                    case SollaRix.Services.Enums.Network.OperationResult.Nop:
                        ProtoWriter.WriteInt32(0, writer);
                        break;
                    case SollaRix.Services.Enums.Network.OperationResult.Ok:
                        ProtoWriter.WriteInt32(1, writer);
                        break;
                    case SollaRix.Services.Enums.Network.OperationResult.Error:
                        ProtoWriter.WriteInt32(2, writer);
                        break;
                    case SollaRix.Services.Enums.Network.OperationResult.Warning:
                        ProtoWriter.WriteInt32(3, writer);
                        break;
                    default:
                        ProtoWriter.ThrowEnumException(writer, f2);
                        break;
                }
            }
        }
        /// <summary>
        /// Writes one frame as Commands (1, repeated), DebugMessage (2), Frame (3) and OpResult
        /// (4). Each command goes through the base writer, so a single input command with
        /// CommandType 5 nests three deep: frame field 1, then wrapper field 12, then field 1 with
        /// value 5.
        /// </summary>
        private static void Write(SollaRix.Services.Containers.Raid.Replay.ReplayCommandsFrameContainer value, ProtoWriter writer) {
            SollaRix.Services.Containers.Raid.Replay.Commands.ReplayRaidCommandContainerBase[] f0 = value.Commands;
            if(f0 != null) {
                for (int i = 0, c0 = f0.Length; i < c0; ++i) { // inline repeated
                    SollaRix.Services.Containers.Raid.Replay.Commands.ReplayRaidCommandContainerBase item = f0[i];
                    // Null commands are dropped rather than written, so the array that is read
                    // back can be shorter than the one that was written.
                    if(item != null) {
                        ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
                        SubItemToken st = ProtoWriter.StartSubItem(item, writer);
                        Write(item, writer);
                        ProtoWriter.EndSubItem(st, writer);
                    }
                }
            }
            string f1 = value.DebugMessage;
            if(f1 != null) {
                ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
                ProtoWriter.WriteString(f1, writer);
            }
            int f2 = value.Frame;
            // Frame number 0 is not written. The reader only sets Frame when the field is present,
            // so a new frame object keeps its default.
            if(f2 != (int)0) {
                ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
                ProtoWriter.WriteInt32(f2, writer);
            }
            SollaRix.Services.Enums.Network.OperationResult f3 = value.OpResult;
            if (f3 != default(SollaRix.Services.Enums.Network.OperationResult))
            {
                ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer);
                switch (f3)
                {
                    case SollaRix.Services.Enums.Network.OperationResult.Nop:
                        ProtoWriter.WriteInt32(0, writer);
                        break;
                    case SollaRix.Services.Enums.Network.OperationResult.Ok:
                        ProtoWriter.WriteInt32(1, writer);
                        break;
                    case SollaRix.Services.Enums.Network.OperationResult.Error:
                        ProtoWriter.WriteInt32(2, writer);
                        break;
                    case SollaRix.Services.Enums.Network.OperationResult.Warning:
                        ProtoWriter.WriteInt32(3, writer);
                        break;
                    default:
                        ProtoWriter.ThrowEnumException(writer, f3);
                        break;
                }
            }
        }
        /// <summary>
        /// Writes the player record with seven scalar fields: ClanId, DebugMessage, Id, Level,
        /// Login, OpResult and Rating, numbered 1 to 7. Zero ints, null strings and the default
        /// OperationResult are omitted.
        /// </summary>
        private static void Write(SollaRix.Services.Containers.Raid.Replay.ReplayPlayerInfoContainer value, ProtoWriter writer) {
            int f0 = value.ClanId;
            if(f0 != (int)0) {
                ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
                ProtoWriter.WriteInt32(f0, writer);
            }
            string f1 = value.DebugMessage;
            if(f1 != null) {
                ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
                ProtoWriter.WriteString(f1, writer);
            }
            int f2 = value.Id;
            if(f2 != (int)0) {
                ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
                ProtoWriter.WriteInt32(f2, writer);
            }
            int f3 = value.Level;
            if(f3 != (int)0) {
                ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer);
                ProtoWriter.WriteInt32(f3, writer);
            }
            string f4 = value.Login;
            if(f4 != null) {
                ProtoWriter.WriteFieldHeader(5, WireType.String, writer);
                ProtoWriter.WriteString(f4, writer);
            }
            SollaRix.Services.Enums.Network.OperationResult f5 = value.OpResult;
            // This is the same OperationResult mapping as in the other writers, here under field
            // 6.
            if (f5 != default(SollaRix.Services.Enums.Network.OperationResult))
            {
                ProtoWriter.WriteFieldHeader(6, WireType.Variant, writer);
                switch (f5)
                {
                    case SollaRix.Services.Enums.Network.OperationResult.Nop:
                        ProtoWriter.WriteInt32(0, writer);
                        break;
                    case SollaRix.Services.Enums.Network.OperationResult.Ok:
                        ProtoWriter.WriteInt32(1, writer);
                        break;
                    case SollaRix.Services.Enums.Network.OperationResult.Error:
                        ProtoWriter.WriteInt32(2, writer);
                        break;
                    case SollaRix.Services.Enums.Network.OperationResult.Warning:
                        ProtoWriter.WriteInt32(3, writer);
                        break;
                    default:
                        ProtoWriter.ThrowEnumException(writer, f5);
                        break;
                }
            }
            int f6 = value.Rating;
            // Rating 0 is omitted, like the other int fields.
            if(f6 != (int)0) {
                ProtoWriter.WriteFieldHeader(7, WireType.Variant, writer);
                ProtoWriter.WriteInt32(f6, writer);
            }
        }
        #endregion
        
        #region Readers
        /// <summary>
        /// Reads a command, given either null (as the frame reader passes) or an existing object to
        /// merge into. f1f holds the decoded enum before it is assigned to OpResult. The loop ends
        /// when ReadFieldHeader returns 0 or less, at the end of the enclosing sub-item or the
        /// stream, and the result may be a subtype instance rather than the base.
        /// </summary>
        private static SollaRix.Services.Containers.Raid.Replay.Commands.ReplayRaidCommandContainerBase Read(SollaRix.Services.Containers.Raid.Replay.Commands.ReplayRaidCommandContainerBase value, ProtoReader reader) {
            SollaRix.Services.Enums.Network.OperationResult f1f = default(SollaRix.Services.Enums.Network.OperationResult);
            int fieldNumber;
            while ((fieldNumber = reader.ReadFieldHeader()) > 0) {
                switch (fieldNumber) {
                    case 1: {
                        // The base object is created only when a base field is seen and value is
                        // still null, so a subtype field that arrives first can set value before
                        // then.
                        if(value == null) { value = new SollaRix.Services.Containers.Raid.Replay.Commands.ReplayRaidCommandContainerBase(); ProtoReader.NoteObject(value, reader); }
                        string x0 = reader.ReadString();
                        // A null string does not overwrite a DebugMessage that is already there.
                        if(x0 != null) value.DebugMessage = x0;
                    } break;
                    case 2: {
                        if(value == null) { value = new SollaRix.Services.Containers.Raid.Replay.Commands.ReplayRaidCommandContainerBase(); ProtoReader.NoteObject(value, reader); }
                        int enumVal = reader.ReadInt32();
                        // Maps wire numbers 0 to 3 back to enum members, mirroring the writer. Any
                        // other number throws instead of storing an undefined enum value.
                        switch (enumVal)
                        {
                            case 0: f1f = SollaRix.Services.Enums.Network.OperationResult.Nop; break;
                            case 1: f1f = SollaRix.Services.Enums.Network.OperationResult.Ok; break;
                            case 2: f1f = SollaRix.Services.Enums.Network.OperationResult.Error; break;
                            case 3: f1f = SollaRix.Services.Enums.Network.OperationResult.Warning; break;
                            default: reader.ThrowEnumException(typeof(SollaRix.Services.Enums.Network.OperationResult), enumVal); break;
                        }
                        var x1 = f1f;
                        value.OpResult = x1;
                    } break;
                    // Field 11 selects the exit subtype. If value is null, which is the usual case
                    // since the writer emits this field first, val stays null and the exit reader
                    // creates the object.
                    case 11: {
                        SollaRix.Services.Containers.Raid.Replay.Commands.ReplayRaidExitCommandContainer val = value as SollaRix.Services.Containers.Raid.Replay.Commands.ReplayRaidExitCommandContainer;
                        // Base fields read earlier produced a plain base object (or another
                        // subtype). A new exit object is created and Merge copies that earlier
                        // state into it. For example, DebugMessage "x" read from field 1 before
                        // field 11 still ends up on the exit command.
                        if(value != null && val == null) {
                            val = new SollaRix.Services.Containers.Raid.Replay.Commands.ReplayRaidExitCommandContainer();
                            ProtoReader.NoteObject(val, reader);
                            val = (SollaRix.Services.Containers.Raid.Replay.Commands.ReplayRaidExitCommandContainer)ProtoReader.Merge(reader, value, val);
                        }
                        // StartSubItem consumes the length prefix and limits reading to the nested
                        // message; EndSubItem then moves the reader to the outer message again.
                        SubItemToken token = ProtoReader.StartSubItem(reader);
                        var x0 = Read(val, reader);
                        ProtoReader.EndSubItem(token, reader);
                        // From here on, value is the subtype object, so later fields 1 and 2 are
                        // set on it and not on a separate base instance.
                        value = x0;
                    } break;
                    case 12: {
                        // This is the same swap-or-merge logic for the input subtype, under field
                        // 12.
                        SollaRix.Services.Containers.Raid.Replay.Commands.ReplayRaidInputCommandContainer val = value as SollaRix.Services.Containers.Raid.Replay.Commands.ReplayRaidInputCommandContainer;
                        if(value != null && val == null) {
                            val = new SollaRix.Services.Containers.Raid.Replay.Commands.ReplayRaidInputCommandContainer();
                            ProtoReader.NoteObject(val, reader);
                            val = (SollaRix.Services.Containers.Raid.Replay.Commands.ReplayRaidInputCommandContainer)ProtoReader.Merge(reader, value, val);
                        }
                        SubItemToken token = ProtoReader.StartSubItem(reader);
                        var x0 = Read(val, reader);
                        ProtoReader.EndSubItem(token, reader);
                        value = x0;
                    } break;
                    case 13: {
                        // This is the same swap-or-merge logic for the change-champion subtype,
                        // under field 13.
                        SollaRix.Services.Containers.Raid.Replay.Commands.ReplayRaidChangeChampionCommandContainer val = value as SollaRix.Services.Containers.Raid.Replay.Commands.ReplayRaidChangeChampionCommandContainer;
                        if(value != null && val == null) {
                            val = new SollaRix.Services.Containers.Raid.Replay.Commands.ReplayRaidChangeChampionCommandContainer();
                            ProtoReader.NoteObject(val, reader);
                            val = (SollaRix.Services.Containers.Raid.Replay.Commands.ReplayRaidChangeChampionCommandContainer)ProtoReader.Merge(reader, value, val);
                        }
                        SubItemToken token = ProtoReader.StartSubItem(reader);
                        var x0 = Read(val, reader);
                        ProtoReader.EndSubItem(token, reader);
                        value = x0;
                    } break;
                    default: {
                        // An unknown field still creates a base object before it is skipped, so a
                        // message made only of unknown fields returns an object rather than null.
                        if(value == null) { value = new SollaRix.Services.Containers.Raid.Replay.Commands.ReplayRaidCommandContainerBase(); ProtoReader.NoteObject(value, reader); }
                        reader.SkipField();
                    } break;
                }
            }
            // For an empty message with no fields at all, a new base object is created here.
            if (value == null) { value = new SollaRix.Services.Containers.Raid.Replay.Commands.ReplayRaidCommandContainerBase(); ProtoReader.NoteObject(value, reader); }
            return value;
        }
        /// <summary>
        /// The exit subtype has no fields of its own, so every field inside its nested message is
        /// skipped. The result is the merged object passed in, or a new exit object.
        /// </summary>
        private static SollaRix.Services.Containers.Raid.Replay.Commands.ReplayRaidExitCommandContainer Read(SollaRix.Services.Containers.Raid.Replay.Commands.ReplayRaidExitCommandContainer value, ProtoReader reader) {
            int fieldNumber;
            while ((fieldNumber = reader.ReadFieldHeader()) > 0) {
                switch (fieldNumber) {
                    default: {
                        if(value == null) { value = new SollaRix.Services.Containers.Raid.Replay.Commands.ReplayRaidExitCommandContainer(); ProtoReader.NoteObject(value, reader); }
                        reader.SkipField();
                    } break;
                }
            }
            if (value == null) { value = new SollaRix.Services.Containers.Raid.Replay.Commands.ReplayRaidExitCommandContainer(); ProtoReader.NoteObject(value, reader); }
            return value;
        }
        /// <summary>
        /// Reads the input subtype's single field, CommandType, as field 1. An explicit 0 on the
        /// wire is stored like any other value.
        /// </summary>
        private static SollaRix.Services.Containers.Raid.Replay.Commands.ReplayRaidInputCommandContainer Read(SollaRix.Services.Containers.Raid.Replay.Commands.ReplayRaidInputCommandContainer value, ProtoReader reader) {
            int fieldNumber;
            while ((fieldNumber = reader.ReadFieldHeader()) > 0) {
                switch (fieldNumber) {
                    case 1: {
                        if(value == null) { value = new SollaRix.Services.Containers.Raid.Replay.Commands.ReplayRaidInputCommandContainer(); ProtoReader.NoteObject(value, reader); }
                        int x0 = reader.ReadInt32();
                        value.CommandType = x0;
                    } break;
                    default: {
                        if(value == null) { value = new SollaRix.Services.Containers.Raid.Replay.Commands.ReplayRaidInputCommandContainer(); ProtoReader.NoteObject(value, reader); }
                        reader.SkipField();
                    } break;
                }
            }
            if (value == null) { value = new SollaRix.Services.Containers.Raid.Replay.Commands.ReplayRaidInputCommandContainer(); ProtoReader.NoteObject(value, reader); }
            return value;
        }
        /// <summary>
        /// Reads the frames list. f2f holds the decoded OperationResult for field 3.
        /// </summary>
        private static SollaRix.Services.Containers.Raid.Replay.ReplayCommandFramesListContainer Read(SollaRix.Services.Containers.Raid.Replay.ReplayCommandFramesListContainer value, ProtoReader reader) {
            SollaRix.Services.Enums.Network.OperationResult f2f = default(SollaRix.Services.Enums.Network.OperationResult);
            int fieldNumber;
            while ((fieldNumber = reader.ReadFieldHeader()) > 0) {
                switch (fieldNumber) {
                    case 1: {
                        if(value == null) { value = new SollaRix.Services.Containers.Raid.Replay.ReplayCommandFramesListContainer(); ProtoReader.NoteObject(value, reader); }
                        string x0 = reader.ReadString();
                        if(x0 != null) value.DebugMessage = x0;
                    } break;
                    case 2: {
                        if(value == null) { value = new SollaRix.Services.Containers.Raid.Replay.ReplayCommandFramesListContainer(); ProtoReader.NoteObject(value, reader); }
                        // Repeated frames are appended to any Items array that is already there,
                        // not replacing it. For example, an existing 2-item array plus 3 frames on
                        // the wire gives a new 5-item array with the old two first.
                        var oldVal = value.Items;
                        var list = new System.Collections.Generic.List<SollaRix.Services.Containers.Raid.Replay.ReplayCommandsFrameContainer>();
                        // tag is 2 here. TryReadFieldHeader consumes the next header only if it
                        // has this number, so a run of consecutive field-2 entries is read as one
                        // batch. A later, separate run of field 2 is appended again through this
                        // same case.
                        int tag = reader.FieldNumber;
                        do {
                            SubItemToken token = ProtoReader.StartSubItem(reader);
                            // Each element is read with a null target, so every entry becomes a
                            // new frame object.
                            list.Add(Read((SollaRix.Services.Containers.Raid.Replay.ReplayCommandsFrameContainer)null, reader));
                            ProtoReader.EndSubItem(token, reader);
                        } while(reader.TryReadFieldHeader(tag));
                        int oldLen = oldVal == null ? 0 : oldVal.Length, newLen = list.Count;
                        // A new array of length oldLen + newLen is allocated because arrays cannot
                        // grow. The old items are copied to the front, then the list contents are
                        // copied starting at index oldLen.
                        var newVal = new SollaRix.Services.Containers.Raid.Replay.ReplayCommandsFrameContainer[oldLen + newLen];
                        if (oldLen != 0) oldVal.CopyTo(newVal, 0);
                        list.CopyTo(newVal, oldLen);
                        var x1 = newVal;
                        if(x1 != null) value.Items = x1;
                    } break;
                    case 3: {
                        if(value == null) { value = new SollaRix.Services.Containers.Raid.Replay.ReplayCommandFramesListContainer(); ProtoReader.NoteObject(value, reader); }
                        // Any number outside 0 to 3 throws here; otherwise OpResult is set even
                        // when the decoded value equals the default.
                        int enumVal = reader.ReadInt32();
                        switch (enumVal)
                        {
                            case 0: f2f = SollaRix.Services.Enums.Network.OperationResult.Nop; break;
                            case 1: f2f = SollaRix.Services.Enums.Network.OperationResult.Ok; break;
                            case 2: f2f = SollaRix.Services.Enums.Network.OperationResult.Error; break;
                            case 3: f2f = SollaRix.Services.Enums.Network.OperationResult.Warning; break;
                            default: reader.ThrowEnumException(typeof(SollaRix.Services.Enums.Network.OperationResult), enumVal); break;
                        }
                        var x1 = f2f;
                        value.OpResult = x1;
                    } break;
                    default: {
                        // Unknown fields are skipped, but they still cause the list object to be
                        // created.
                        if(value == null) { value = new SollaRix.Services.Containers.Raid.Replay.ReplayCommandFramesListContainer(); ProtoReader.NoteObject(value, reader); }
                        reader.SkipField();
                    } break;
                }
            }
            // An empty message gives an empty list object whose Items stays at its default.
            if (value == null) { value = new SollaRix.Services.Containers.Raid.Replay.ReplayCommandFramesListContainer(); ProtoReader.NoteObject(value, reader); }
            return value;
        }
        /// <summary>
        /// Reads one frame. f4f holds the decoded OperationResult for field 4.
        /// </summary>
        private static SollaRix.Services.Containers.Raid.Replay.ReplayCommandsFrameContainer Read(SollaRix.Services.Containers.Raid.Replay.ReplayCommandsFrameContainer value, ProtoReader reader) {
            SollaRix.Services.Enums.Network.OperationResult f4f = default(SollaRix.Services.Enums.Network.OperationResult);
            int fieldNumber;
            while ((fieldNumber = reader.ReadFieldHeader()) > 0) {
                switch (fieldNumber) {
                    case 1: {
                        if(value == null) { value = new SollaRix.Services.Containers.Raid.Replay.ReplayCommandsFrameContainer(); ProtoReader.NoteObject(value, reader); }
                        // Commands are appended to an existing array in the same way as frames,
                        // using a batch of consecutive field-1 entries.
                        var oldVal = value.Commands;
                        var list = new System.Collections.Generic.List<SollaRix.Services.Containers.Raid.Replay.Commands.ReplayRaidCommandContainerBase>();
                        int tag = reader.FieldNumber;
                        do {
                            SubItemToken token = ProtoReader.StartSubItem(reader);
                            // Each command is read through the base reader with a null target, so
                            // the stored element is whatever object that reader returns: the
                            // subtype selected by field 11, 12 or 13, or a plain base object if
                            // none of those fields appears.
                            list.Add(Read((SollaRix.Services.Containers.Raid.Replay.Commands.ReplayRaidCommandContainerBase)null, reader));
                            ProtoReader.EndSubItem(token, reader);
                        } while(reader.TryReadFieldHeader(tag));
                        int oldLen = oldVal == null ? 0 : oldVal.Length, newLen = list.Count;
                        var newVal = new SollaRix.Services.Containers.Raid.Replay.Commands.ReplayRaidCommandContainerBase[oldLen + newLen];
                        if (oldLen != 0) oldVal.CopyTo(newVal, 0);
                        list.CopyTo(newVal, oldLen);
                        var x0 = newVal;
                        if(x0 != null) value.Commands = x0;
                    } break;
                    case 2: {
                        if(value == null) { value = new SollaRix.Services.Containers.Raid.Replay.ReplayCommandsFrameContainer(); ProtoReader.NoteObject(value, reader); }
                        string x1 = reader.ReadString();
                        // As in the other readers, a null string leaves DebugMessage as it was.
                        if(x1 != null) value.DebugMessage = x1;
                    } break;
                    case 3: {
                        if(value == null) { value = new SollaRix.Services.Containers.Raid.Replay.ReplayCommandsFrameContainer(); ProtoReader.NoteObject(value, reader); }
                        int x2 = reader.ReadInt32();
                        // Frame is stored as read. When the field is absent, which is how the
                        // writer encodes 0, Frame is not touched.
                        value.Frame = x2;
                    } break;
                    case 4: {
                        if(value == null) { value = new SollaRix.Services.Containers.Raid.Replay.ReplayCommandsFrameContainer(); ProtoReader.NoteObject(value, reader); }
                        int enumVal = reader.ReadInt32();
                        // Decodes field 4 with the same 0 to 3 mapping; out-of-range numbers
                        // throw.
                        switch (enumVal)
                        {
                            case 0: f4f = SollaRix.Services.Enums.Network.OperationResult.Nop; break;
                            case 1: f4f = SollaRix.Services.Enums.Network.OperationResult.Ok; break;
                            case 2: f4f = SollaRix.Services.Enums.Network.OperationResult.Error; break;
                            case 3: f4f = SollaRix.Services.Enums.Network.OperationResult.Warning; break;
                            default: reader.ThrowEnumException(typeof(SollaRix.Services.Enums.Network.OperationResult), enumVal); break;
                        }
                        var x3 = f4f;
                        value.OpResult = x3;
                    } break;
                    default: {
                        if(value == null) { value = new SollaRix.Services.Containers.Raid.Replay.ReplayCommandsFrameContainer(); ProtoReader.NoteObject(value, reader); }
                        // Fields this reader does not know are skipped, so data written with extra
                        // fields still loads.
                        reader.SkipField();
                    } break;
                }
            }
            // A frame message with no fields gives a new frame object with Commands left at its
            // default.
            if (value == null) { value = new SollaRix.Services.Containers.Raid.Replay.ReplayCommandsFrameContainer(); ProtoReader.NoteObject(value, reader); }
            return value;
        }
        #endregion
    } // class NetworkContainersSerializer
