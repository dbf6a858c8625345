public sealed partial class NetworkContainersSerializer : ProtoBuf.Meta.TypeModel {
    /// <summary>
    /// Writes an in-app container in two parts. If the object is one of the three known subtypes,
    /// it first writes that subtype as a nested message under field 21, 22 or 23. It then writes
    /// the base fields 1 to 3 at the same level. The subtype goes first so that a reader meets the
    /// subtype header before any base field. That lets the reader build the concrete object before
    /// base values arrive, since the base type itself cannot be created while reading.
    /// </summary>
    private static void Write(SollaRix.Services.Containers.Inapps.InappDataContainerBase value, ProtoBuf.ProtoWriter writer) {
        // The `as` casts yield null for non-matching types, so at most one of the three branches
        // below runs for any given object.
        SollaRix.Services.Containers.Inapps.DevInappDataContainer devContainer = value as SollaRix.Services.Containers.Inapps.DevInappDataContainer;
        SollaRix.Services.Containers.Inapps.IosInappDataContainer iosContainer = value as SollaRix.Services.Containers.Inapps.IosInappDataContainer;
        SollaRix.Services.Containers.Inapps.AndroidInappDataContainer androidContainer = value as SollaRix.Services.Containers.Inapps.AndroidInappDataContainer;
        ProtoBuf.SubItemToken token;
        if (devContainer != null) {
            // Field 21 is length-delimited even though the Dev subtype writes no members. An empty
            // nested message is still emitted, and its presence alone tells the reader to build a
            // Dev container.
            ProtoBuf.ProtoWriter.WriteFieldHeader(21, ProtoBuf.WireType.String, writer);
            // The token returned here must be handed back to EndSubItem after the nested content
            // is written. That call closes the length-prefixed block; without it, the outer
            // message would stay malformed.
            token = ProtoBuf.ProtoWriter.StartSubItem(null, writer);
            NetworkContainersSerializer.Write(devContainer, writer);
            ProtoBuf.ProtoWriter.EndSubItem(token, writer);
        } else if (iosContainer != null) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(22, ProtoBuf.WireType.String, writer);
            token = ProtoBuf.ProtoWriter.StartSubItem(null, writer);
            NetworkContainersSerializer.Write(iosContainer, writer);
            ProtoBuf.ProtoWriter.EndSubItem(token, writer);
        } else if (androidContainer != null) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(23, ProtoBuf.WireType.String, writer);
            token = ProtoBuf.ProtoWriter.StartSubItem(null, writer);
            NetworkContainersSerializer.Write(androidContainer, writer);
            ProtoBuf.ProtoWriter.EndSubItem(token, writer);
        } else if (value.GetType() != typeof(SollaRix.Services.Containers.Inapps.InappDataContainerBase)) {
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(SollaRix.Services.Containers.Inapps.InappDataContainerBase), value.GetType());
        }
        // Null strings are omitted entirely. On reading, the property then keeps whatever the
        // target object already holds.
        string debugMessage = value.DebugMessage;
        if (debugMessage != null) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteString(debugMessage, writer);
        }
        string item = value.Item;
        if (item != null) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteString(item, writer);
        }
        SollaRix.Services.Enums.Network.OperationResult opResult = value.OpResult;
        // Nop is not written at all, so a reader that sees no field 3 leaves the object's OpResult
        // as it was.
        if (opResult != SollaRix.Services.Enums.Network.OperationResult.Nop) {
            // Each enum member is mapped to a fixed wire number (Nop 0, Ok 1, Error 2, Warning 3),
            // not to its C# underlying value. For example, Warning goes out as the varint 3. Any
            // value outside these four throws instead of writing an arbitrary number.
            ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, writer);
            if (opResult == SollaRix.Services.Enums.Network.OperationResult.Nop) {
                ProtoBuf.ProtoWriter.WriteInt32(0, writer);
            } else if (opResult == SollaRix.Services.Enums.Network.OperationResult.Ok) {
                ProtoBuf.ProtoWriter.WriteInt32(1, writer);
            } else if (opResult == SollaRix.Services.Enums.Network.OperationResult.Error) {
                ProtoBuf.ProtoWriter.WriteInt32(2, writer);
            } else if (opResult == SollaRix.Services.Enums.Network.OperationResult.Warning) {
                ProtoBuf.ProtoWriter.WriteInt32(3, writer);
            } else {
                ProtoBuf.ProtoWriter.ThrowEnumException(writer, opResult);
            }
        }
    }

    /// <summary>
    /// Reads an in-app container from the current message, dispatching on field numbers until
    /// ReadFieldHeader returns 0 at the end of the message. Base fields 1 to 3 need an existing
    /// instance and throw otherwise, because the base type is never constructed here. Fields 21 to
    /// 23 create or switch to the matching subtype, read its nested message, and then carry on
    /// filling base fields on that object. The returned object may be a different instance from the
    /// one passed in.
    /// </summary>
    private static SollaRix.Services.Containers.Inapps.InappDataContainerBase Read(SollaRix.Services.Containers.Inapps.InappDataContainerBase value, ProtoBuf.ProtoReader reader) {
        // Kept outside the loop but only assigned when field 3 is read. It is copied into the
        // object immediately, so the initial default is never applied on its own.
        SollaRix.Services.Enums.Network.OperationResult opResult = default (SollaRix.Services.Enums.Network.OperationResult);
        int fieldNumber;
        while ((fieldNumber = reader.ReadFieldHeader()) > 0) {
            string text;
            if (fieldNumber == 1) {
                // Reaching a base field with no instance means no subtype field came first. That
                // is the case for a message that carries only base fields with a null target, and
                // it throws. The writer above always puts the subtype first, so its output does
                // not hit this.
                if (value == null) {
                    ProtoBuf.Meta.TypeModel.ThrowCannotCreateInstance(typeof(SollaRix.Services.Containers.Inapps.InappDataContainerBase));
                    value = null;
                }
                // A null result leaves the property untouched rather than clearing it.
                text = reader.ReadString();
                if (text != null)
                    value.DebugMessage = text;
            } else if (fieldNumber == 2) {
                if (value == null) {
                    ProtoBuf.Meta.TypeModel.ThrowCannotCreateInstance(typeof(SollaRix.Services.Containers.Inapps.InappDataContainerBase));
                    value = null;
                }
                text = reader.ReadString();
                if (text != null)
                    value.Item = text;
            } else if (fieldNumber == 3) {
                if (value == null) {
                    ProtoBuf.Meta.TypeModel.ThrowCannotCreateInstance(typeof(SollaRix.Services.Containers.Inapps.InappDataContainerBase));
                    value = null;
                }
                int number = reader.ReadInt32();
                // Reverses the writer's mapping: 2 becomes Error, and 7 throws an enum exception
                // before the property is set.
                if (number == 0) {
                    opResult = SollaRix.Services.Enums.Network.OperationResult.Nop;
                } else if (number == 1) {
                    opResult = SollaRix.Services.Enums.Network.OperationResult.Ok;
                } else if (number == 2) {
                    opResult = SollaRix.Services.Enums.Network.OperationResult.Error;
                } else if (number == 3) {
                    opResult = SollaRix.Services.Enums.Network.OperationResult.Warning;
                } else {
                    reader.ThrowEnumException(typeof(SollaRix.Services.Enums.Network.OperationResult), number);
                }
                value.OpResult = opResult;
            } else if (fieldNumber == 21) {
                // If the current object is of some other type, such as a plain base instance or an
                // Ios container when field 21 arrives, a fresh Dev container is created. It is
                // registered with the reader, and Merge carries the existing object's data into
                // it; the merged object then becomes the current value. When value is null this
                // block is skipped, and the nested Read below creates the instance.
                if (value != null && !(value is SollaRix.Services.Containers.Inapps.DevInappDataContainer)) {
                    SollaRix.Services.Containers.Inapps.DevInappDataContainer created = new SollaRix.Services.Containers.Inapps.DevInappDataContainer();
                    ProtoBuf.ProtoReader.NoteObject(created, reader);
                    value = (SollaRix.Services.Containers.Inapps.InappDataContainerBase) ProtoBuf.ProtoReader.Merge(reader, value, created);
                }
                // After the check above, value is either null or a Dev container, so this cast
                // does not fail.
                SollaRix.Services.Containers.Inapps.DevInappDataContainer devContainer = (SollaRix.Services.Containers.Inapps.DevInappDataContainer) value;
                // StartSubItem limits the reader to the nested message, so the inner Read's loop
                // stops at its end. EndSubItem then returns the reader to the outer message, where
                // further base fields may follow.
                ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
                SollaRix.Services.Containers.Inapps.DevInappDataContainer result = NetworkContainersSerializer.Read(devContainer, reader);
                ProtoBuf.ProtoReader.EndSubItem(token, reader);
                // The subtype result replaces value, so base fields read later in the same message
                // are set on the concrete object.
                value = result;
            } else if (fieldNumber == 22) {
                if (value != null && !(value is SollaRix.Services.Containers.Inapps.IosInappDataContainer)) {
                    SollaRix.Services.Containers.Inapps.IosInappDataContainer created = new SollaRix.Services.Containers.Inapps.IosInappDataContainer();
                    ProtoBuf.ProtoReader.NoteObject(created, reader);
                    value = (SollaRix.Services.Containers.Inapps.InappDataContainerBase) ProtoBuf.ProtoReader.Merge(reader, value, created);
                }
                SollaRix.Services.Containers.Inapps.IosInappDataContainer iosContainer = (SollaRix.Services.Containers.Inapps.IosInappDataContainer) value;
                ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
                SollaRix.Services.Containers.Inapps.IosInappDataContainer result = NetworkContainersSerializer.Read(iosContainer, reader);
                ProtoBuf.ProtoReader.EndSubItem(token, reader);
                // Same hand-off as for field 21: the Ios result becomes the object that later base
                // fields are written into.
                value = result;
            } else if (fieldNumber == 23) {
                if (value != null && !(value is SollaRix.Services.Containers.Inapps.AndroidInappDataContainer)) {
                    SollaRix.Services.Containers.Inapps.AndroidInappDataContainer created = new SollaRix.Services.Containers.Inapps.AndroidInappDataContainer();
                    ProtoBuf.ProtoReader.NoteObject(created, reader);
                    value = (SollaRix.Services.Containers.Inapps.InappDataContainerBase) ProtoBuf.ProtoReader.Merge(reader, value, created);
                }
                SollaRix.Services.Containers.Inapps.AndroidInappDataContainer androidContainer = (SollaRix.Services.Containers.Inapps.AndroidInappDataContainer) value;
                ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
                SollaRix.Services.Containers.Inapps.AndroidInappDataContainer result = NetworkContainersSerializer.Read(androidContainer, reader);
                ProtoBuf.ProtoReader.EndSubItem(token, reader);
                // Same hand-off as for fields 21 and 22, for the Android subtype.
                value = result;
            } else {
                // Unknown fields are skipped, but they still demand an existing instance. An
                // unknown field arriving before any subtype field with a null target therefore
                // throws.
                if (value == null) {
                    ProtoBuf.Meta.TypeModel.ThrowCannotCreateInstance(typeof(SollaRix.Services.Containers.Inapps.InappDataContainerBase));
                    value = null;
                }
                reader.SkipField();
            }
        }
        // An empty message with a null target throws here, since nothing could decide the concrete
        // type. For example, a zero-length nested payload read into a null InappData would end up
        // here.
        if (value == null) {
            ProtoBuf.Meta.TypeModel.ThrowCannotCreateInstance(typeof(SollaRix.Services.Containers.Inapps.InappDataContainerBase));
            value = null;
        }
        return value;
    }

    /// <summary>
    /// The Dev subtype has no serialized members, so its nested message is always zero length.
    /// </summary>
    private static void Write(SollaRix.Services.Containers.Inapps.DevInappDataContainer value, ProtoBuf.ProtoWriter writer) {
    }

    /// <summary>
    /// Reads a Dev container by skipping every field, because none are mapped. An instance is still
    /// created on the first field or at the end, so the caller always receives a non-null Dev
    /// object even from an empty nested message.
    /// </summary>
    private static SollaRix.Services.Containers.Inapps.DevInappDataContainer Read(SollaRix.Services.Containers.Inapps.DevInappDataContainer value, ProtoBuf.ProtoReader reader) {
        int fieldNumber;
        while ((fieldNumber = reader.ReadFieldHeader()) > 0) {
            // Lazy creation: an instance passed in by the caller is reused, and only a null target
            // gets a new object, registered with the reader before anything else is read.
            if (value == null) {
                SollaRix.Services.Containers.Inapps.DevInappDataContainer created = new SollaRix.Services.Containers.Inapps.DevInappDataContainer();
                ProtoBuf.ProtoReader.NoteObject(created, reader);
                value = created;
            }
            reader.SkipField();
        }
        // The common path for the empty message written above: the loop never runs, so the object
        // is created here.
        if (value == null) {
            SollaRix.Services.Containers.Inapps.DevInappDataContainer created = new SollaRix.Services.Containers.Inapps.DevInappDataContainer();
            ProtoBuf.ProtoReader.NoteObject(created, reader);
            value = created;
        }
        return value;
    }

    /// <summary>
    /// Writes the Ios subtype's own fields inside its nested message. Field numbers 1 and 2 are
    /// scoped to that nested message, so they do not collide with the base fields 1 and 2 written
    /// afterwards at the outer level. Null strings are omitted.
    /// </summary>
    private static void Write(SollaRix.Services.Containers.Inapps.IosInappDataContainer value, ProtoBuf.ProtoWriter writer) {
        string receipt = value.Receipt;
        if (receipt != null) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteString(receipt, writer);
        }
        string transaction = value.Transaction;
        if (transaction != null) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteString(transaction, writer);
        }
    }

    /// <summary>
    /// Reads the Ios subtype's nested message. Each branch first creates and registers an instance
    /// if none was passed in, then sets its property. An empty message still yields a new instance,
    /// and unknown fields are skipped.
    /// </summary>
    private static SollaRix.Services.Containers.Inapps.IosInappDataContainer Read(SollaRix.Services.Containers.Inapps.IosInappDataContainer value, ProtoBuf.ProtoReader reader) {
        int fieldNumber;
        while ((fieldNumber = reader.ReadFieldHeader()) > 0) {
            string text;
            if (fieldNumber == 1) {
                // Creation happens inside each branch rather than once before the loop, so that no
                // object is made until a field actually arrives. The check after the loop covers
                // the no-field case.
                if (value == null) {
                    SollaRix.Services.Containers.Inapps.IosInappDataContainer created = new SollaRix.Services.Containers.Inapps.IosInappDataContainer();
                    ProtoBuf.ProtoReader.NoteObject(created, reader);
                    value = created;
                }
                text = reader.ReadString();
                // A null string does not overwrite an existing Receipt.
                if (text != null)
                    value.Receipt = text;
            } else if (fieldNumber == 2) {
                if (value == null) {
                    SollaRix.Services.Containers.Inapps.IosInappDataContainer created = new SollaRix.Services.Containers.Inapps.IosInappDataContainer();
                    ProtoBuf.ProtoReader.NoteObject(created, reader);
                    value = created;
                }
                text = reader.ReadString();
                if (text != null)
                    value.Transaction = text;
            } else {
                if (value == null) {
                    SollaRix.Services.Containers.Inapps.IosInappDataContainer created = new SollaRix.Services.Containers.Inapps.IosInappDataContainer();
                    ProtoBuf.ProtoReader.NoteObject(created, reader);
                    value = created;
                }
                // Skipping unknown fields lets the reader accept messages that carry fields this
                // mapping does not know.
                reader.SkipField();
            }
        }
        // Reached for an empty nested message or a null target with no fields, so the caller never
        // gets null back.
        if (value == null) {
            SollaRix.Services.Containers.Inapps.IosInappDataContainer created = new SollaRix.Services.Containers.Inapps.IosInappDataContainer();
            ProtoBuf.ProtoReader.NoteObject(created, reader);
            value = created;
        }
        return value;
    }

    /// <summary>
    /// Writes a verify request or response. Only the exact type is accepted, and any subclass
    /// throws before output. InappData is nested as field 2 through the polymorphic base writer, so
    /// the nested message carries the subtype field followed by the base fields.
    /// </summary>
    private static void Write(SollaRix.Services.Containers.Inapps.VerifyInappContainer value, ProtoBuf.ProtoWriter writer) {
        if (value.GetType() != typeof(SollaRix.Services.Containers.Inapps.VerifyInappContainer)) {
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(SollaRix.Services.Containers.Inapps.VerifyInappContainer), value.GetType());
        }
        string debugMessage = value.DebugMessage;
        if (debugMessage != null) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteString(debugMessage, writer);
        }
        // A null InappData writes no field 2 at all. On reading, the target's existing InappData
        // is then left as it was.
        SollaRix.Services.Containers.Inapps.InappDataContainerBase inappData = value.InappData;
        if (inappData != null) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, writer);
            // Unlike the subtype nesting in the base writer, the actual object is passed to
            // StartSubItem here.
            ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(inappData, writer);
            // Dispatches to the base-type overload, which chooses the subtype field from the
            // runtime type of inappData.
            NetworkContainersSerializer.Write(inappData, writer);
            ProtoBuf.ProtoWriter.EndSubItem(token, writer);
        }
        SollaRix.Services.Enums.Network.OperationResult opResult = value.OpResult;
        // Nop is omitted, so only Ok, Error and Warning reach the wire as 1, 2 and 3.
        if (opResult != SollaRix.Services.Enums.Network.OperationResult.Nop) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, writer);
            if (opResult == SollaRix.Services.Enums.Network.OperationResult.Nop) {
                ProtoBuf.ProtoWriter.WriteInt32(0, writer);
            } else if (opResult == SollaRix.Services.Enums.Network.OperationResult.Ok) {
                ProtoBuf.ProtoWriter.WriteInt32(1, writer);
            } else if (opResult == SollaRix.Services.Enums.Network.OperationResult.Error) {
                ProtoBuf.ProtoWriter.WriteInt32(2, writer);
            } else if (opResult == SollaRix.Services.Enums.Network.OperationResult.Warning) {
                ProtoBuf.ProtoWriter.WriteInt32(3, writer);
            } else {
                ProtoBuf.ProtoWriter.ThrowEnumException(writer, opResult);
            }
        }
    }

    /// <summary>
    /// Reads a verify container, creating it on the first field if the caller passed null. Field 2
    /// is read through the polymorphic base reader, and the result replaces InappData. Field 3 goes
    /// through the same fixed number-to-enum mapping as the writers.
    /// </summary>
    private static SollaRix.Services.Containers.Inapps.VerifyInappContainer Read(SollaRix.Services.Containers.Inapps.VerifyInappContainer value, ProtoBuf.ProtoReader reader) {
        SollaRix.Services.Enums.Network.OperationResult opResult = default (SollaRix.Services.Enums.Network.OperationResult);
        int fieldNumber;
        while ((fieldNumber = reader.ReadFieldHeader()) > 0) {
            if (fieldNumber == 1) {
                if (value == null) {
                    SollaRix.Services.Containers.Inapps.VerifyInappContainer created = new SollaRix.Services.Containers.Inapps.VerifyInappContainer();
                    ProtoBuf.ProtoReader.NoteObject(created, reader);
                    value = created;
                }
                string text = reader.ReadString();
                if (text != null)
                    value.DebugMessage = text;
            } else if (fieldNumber == 2) {
                if (value == null) {
                    SollaRix.Services.Containers.Inapps.VerifyInappContainer created = new SollaRix.Services.Containers.Inapps.VerifyInappContainer();
                    ProtoBuf.ProtoReader.NoteObject(created, reader);
                    value = created;
                }
                // The existing InappData is passed in so the nested fields merge into it. If it is
                // null, the nested message must start with a subtype field, or the base reader
                // throws.
                SollaRix.Services.Containers.Inapps.InappDataContainerBase inappData = value.InappData;
                // The nested Read stops at the end of this sub-item. Fields after it are read
                // again at the verify container's level.
                ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
                SollaRix.Services.Containers.Inapps.InappDataContainerBase result = NetworkContainersSerializer.Read(inappData, reader);
                ProtoBuf.ProtoReader.EndSubItem(token, reader);
                if (result != null)
                    value.InappData = result;
            } else if (fieldNumber == 3) {
                if (value == null) {
                    SollaRix.Services.Containers.Inapps.VerifyInappContainer created = new SollaRix.Services.Containers.Inapps.VerifyInappContainer();
                    ProtoBuf.ProtoReader.NoteObject(created, reader);
                    value = created;
                }
                // Example: the varint 1 sets Ok. Any number other than 0 to 3 throws before the
                // property is assigned.
                int number = reader.ReadInt32();
                if (number == 0) {
                    opResult = SollaRix.Services.Enums.Network.OperationResult.Nop;
                } else if (number == 1) {
                    opResult = SollaRix.Services.Enums.Network.OperationResult.Ok;
                } else if (number == 2) {
                    opResult = SollaRix.Services.Enums.Network.OperationResult.Error;
                } else if (number == 3) {
                    opResult = SollaRix.Services.Enums.Network.OperationResult.Warning;
                } else {
                    reader.ThrowEnumException(typeof(SollaRix.Services.Enums.Network.OperationResult), number);
                }
                // Assigned immediately, so if field 3 repeats, the last occurrence wins.
                value.OpResult = opResult;
            } else {
                if (value == null) {
                    SollaRix.Services.Containers.Inapps.VerifyInappContainer created = new SollaRix.Services.Containers.Inapps.VerifyInappContainer();
                    ProtoBuf.ProtoReader.NoteObject(created, reader);
                    value = created;
                }
                // Unknown fields are skipped after making sure an instance exists, so even a
                // message with only unknown fields returns a new container.
                reader.SkipField();
            }
        }
        if (value == null) {
            SollaRix.Services.Containers.Inapps.VerifyInappContainer created = new SollaRix.Services.Containers.Inapps.VerifyInappContainer();
            ProtoBuf.ProtoReader.NoteObject(created, reader);
            value = created;
        }
        return value;
    }

    /// <summary>
    /// Writes one leaderboard entry as nine optional fields. Strings are written only when
    /// non-null, integers only when non-zero, and OpResult only when it is not Nop. A zero Id,
    /// Level, Rank, RankDelta or Rating therefore leaves no trace on the wire, and the reader keeps
    /// its own current value for it.
    /// </summary>
    private static void Write(SollaRix.Services.Containers.LeaderBoards.PlayerItemContainer value, ProtoBuf.ProtoWriter writer) {
        if (value.GetType() != typeof(SollaRix.Services.Containers.LeaderBoards.PlayerItemContainer)) {
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(SollaRix.Services.Containers.LeaderBoards.PlayerItemContainer), value.GetType());
        }
        string clanName = value.ClanName;
        if (clanName != null) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteString(clanName, writer);
        }
        string debugMessage = value.DebugMessage;
        if (debugMessage != null) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteString(debugMessage, writer);
        }
        int id = value.Id;
        // A zero Id is indistinguishable on the wire from an absent one.
        if (id != 0) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(id, writer);
        }
        int level = value.Level;
        if (level != 0) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(level, writer);
        }
        string nickname = value.Nickname;
        if (nickname != null) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteString(nickname, writer);
        }
        SollaRix.Services.Enums.Network.OperationResult opResult = value.OpResult;
        if (opResult != SollaRix.Services.Enums.Network.OperationResult.Nop) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.Variant, writer);
            if (opResult == SollaRix.Services.Enums.Network.OperationResult.Nop) {
                ProtoBuf.ProtoWriter.WriteInt32(0, writer);
            } else if (opResult == SollaRix.Services.Enums.Network.OperationResult.Ok) {
                ProtoBuf.ProtoWriter.WriteInt32(1, writer);
            } else if (opResult == SollaRix.Services.Enums.Network.OperationResult.Error) {
                ProtoBuf.ProtoWriter.WriteInt32(2, writer);
            } else if (opResult == SollaRix.Services.Enums.Network.OperationResult.Warning) {
                ProtoBuf.ProtoWriter.WriteInt32(3, writer);
            } else {
                ProtoBuf.ProtoWriter.ThrowEnumException(writer, opResult);
            }
        }
        int rank = value.Rank;
        if (rank != 0) {
            // Written as a plain varint, not a zig-zag encoded one, so negative values use the
            // full ten-byte form.
            ProtoBuf.ProtoWriter.WriteFieldHeader(7, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(rank, writer);
        }
        int rankDelta = value.RankDelta;
        // RankDelta can be negative. Because it is written as a plain varint, -3 takes ten bytes
        // on the wire, while 3 takes one.
        if (rankDelta != 0) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(8, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(rankDelta, writer);
        }
        int rating = value.Rating;
        if (rating != 0) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(9, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(rating, writer);
        }
    }

    /// <summary>
    /// Reads one leaderboard entry, creating and registering it on the first field if the caller
    /// passed null. Each known field number sets its property directly, and unknown numbers are
    /// skipped. An empty message still returns a new instance with default values.
    /// </summary>
    private static SollaRix.Services.Containers.LeaderBoards.PlayerItemContainer Read(SollaRix.Services.Containers.LeaderBoards.PlayerItemContainer value, ProtoBuf.ProtoReader reader) {
        SollaRix.Services.Enums.Network.OperationResult opResult = default (SollaRix.Services.Enums.Network.OperationResult);
        int fieldNumber;
        while ((fieldNumber = reader.ReadFieldHeader()) > 0) {
            string text;
            int number;
            if (fieldNumber == 1) {
                if (value == null) {
                    SollaRix.Services.Containers.LeaderBoards.PlayerItemContainer created = new SollaRix.Services.Containers.LeaderBoards.PlayerItemContainer();
                    ProtoBuf.ProtoReader.NoteObject(created, reader);
                    value = created;
                }
                text = reader.ReadString();
                if (text != null)
                    value.ClanName = text;
            } else if (fieldNumber == 2) {
                if (value == null) {
                    SollaRix.Services.Containers.LeaderBoards.PlayerItemContainer created = new SollaRix.Services.Containers.LeaderBoards.PlayerItemContainer();
                    ProtoBuf.ProtoReader.NoteObject(created, reader);
                    value = created;
                }
                text = reader.ReadString();
                if (text != null)
                    value.DebugMessage = text;
            } else if (fieldNumber == 3) {
                if (value == null) {
                    SollaRix.Services.Containers.LeaderBoards.PlayerItemContainer created = new SollaRix.Services.Containers.LeaderBoards.PlayerItemContainer();
                    ProtoBuf.ProtoReader.NoteObject(created, reader);
                    value = created;
                }
                // The reader applies no zero check, so an explicit 0 on the wire overwrites the
                // property, even though the writer never sends one.
                number = reader.ReadInt32();
                value.Id = number;
            } else if (fieldNumber == 4) {
                if (value == null) {
                    SollaRix.Services.Containers.LeaderBoards.PlayerItemContainer created = new SollaRix.Services.Containers.LeaderBoards.PlayerItemContainer();
                    ProtoBuf.ProtoReader.NoteObject(created, reader);
                    value = created;
                }
                number = reader.ReadInt32();
                value.Level = number;
            } else if (fieldNumber == 5) {
                if (value == null) {
                    SollaRix.Services.Containers.LeaderBoards.PlayerItemContainer created = new SollaRix.Services.Containers.LeaderBoards.PlayerItemContainer();
                    ProtoBuf.ProtoReader.NoteObject(created, reader);
                    value = created;
                }
                text = reader.ReadString();
                if (text != null)
                    value.Nickname = text;
            } else if (fieldNumber == 6) {
                if (value == null) {
                    SollaRix.Services.Containers.LeaderBoards.PlayerItemContainer created = new SollaRix.Services.Containers.LeaderBoards.PlayerItemContainer();
                    ProtoBuf.ProtoReader.NoteObject(created, reader);
                    value = created;
                }
                // Same mapping as the writer's field 6: 0 to 3 become Nop, Ok, Error and Warning.
                // Anything else throws before OpResult is set.
                number = reader.ReadInt32();
                if (number == 0) {
                    opResult = SollaRix.Services.Enums.Network.OperationResult.Nop;
                } else if (number == 1) {
                    opResult = SollaRix.Services.Enums.Network.OperationResult.Ok;
                } else if (number == 2) {
                    opResult = SollaRix.Services.Enums.Network.OperationResult.Error;
                } else if (number == 3) {
                    opResult = SollaRix.Services.Enums.Network.OperationResult.Warning;
                } else {
                    reader.ThrowEnumException(typeof(SollaRix.Services.Enums.Network.OperationResult), number);
                }
                value.OpResult = opResult;
            } else if (fieldNumber == 7) {
                if (value == null) {
                    SollaRix.Services.Containers.LeaderBoards.PlayerItemContainer created = new SollaRix.Services.Containers.LeaderBoards.PlayerItemContainer();
                    ProtoBuf.ProtoReader.NoteObject(created, reader);
                    value = created;
                }
                number = reader.ReadInt32();
                value.Rank = number;
            } else if (fieldNumber == 8) {
                if (value == null) {
                    SollaRix.Services.Containers.LeaderBoards.PlayerItemContainer created = new SollaRix.Services.Containers.LeaderBoards.PlayerItemContainer();
                    ProtoBuf.ProtoReader.NoteObject(created, reader);
                    value = created;
                }
                number = reader.ReadInt32();
                // The reading side of the plain varint used by the writer, so a ten-byte negative
                // such as -3 comes back as -3.
                value.RankDelta = number;
            } else if (fieldNumber == 9) {
                if (value == null) {
                    SollaRix.Services.Containers.LeaderBoards.PlayerItemContainer created = new SollaRix.Services.Containers.LeaderBoards.PlayerItemContainer();
                    ProtoBuf.ProtoReader.NoteObject(created, reader);
                    value = created;
                }
                number = reader.ReadInt32();
                value.Rating = number;
            } else {
                if (value == null) {
                    SollaRix.Services.Containers.LeaderBoards.PlayerItemContainer created = new SollaRix.Services.Containers.LeaderBoards.PlayerItemContainer();
                    ProtoBuf.ProtoReader.NoteObject(created, reader);
                    value = created;
                }
                // Unknown field numbers, such as 10, are skipped, so extra fields sent by a newer
                // writer do not break this reader.
                reader.SkipField();
            }
        }
        // An empty nested message, for example a list element whose values were all zero or null,
        // still produces a non-null entry here.
        if (value == null) {
            SollaRix.Services.Containers.LeaderBoards.PlayerItemContainer created = new SollaRix.Services.Containers.LeaderBoards.PlayerItemContainer();
            ProtoBuf.ProtoReader.NoteObject(created, reader);
            value = created;
        }
        return value;
    }

    /// <summary>
    /// Writes a leaderboard page with DebugMessage as field 1, OpResult as field 2, and each player
    /// as a repeated field 3. Only the exact type is accepted; a subclass throws before anything is
    /// written.
    /// </summary>
    private static void Write(SollaRix.Services.Containers.LeaderBoards.PlayersListContainer value, ProtoBuf.ProtoWriter writer) {
        if (value.GetType() != typeof(SollaRix.Services.Containers.LeaderBoards.PlayersListContainer)) {
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(SollaRix.Services.Containers.LeaderBoards.PlayersListContainer), value.GetType());
        }
        string debugMessage = value.DebugMessage;
        if (debugMessage != null) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteString(debugMessage, writer);
        }
        SollaRix.Services.Enums.Network.OperationResult opResult = value.OpResult;
        // As in the other containers, Nop is not written, so a page with a Nop result carries no
        // field 2.
        if (opResult != SollaRix.Services.Enums.Network.OperationResult.Nop) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, writer);
            if (opResult == SollaRix.Services.Enums.Network.OperationResult.Nop) {
                ProtoBuf.ProtoWriter.WriteInt32(0, writer);
            } else if (opResult == SollaRix.Services.Enums.Network.OperationResult.Ok) {
                ProtoBuf.ProtoWriter.WriteInt32(1, writer);
            } else if (opResult == SollaRix.Services.Enums.Network.OperationResult.Error) {
                ProtoBuf.ProtoWriter.WriteInt32(2, writer);
            } else if (opResult == SollaRix.Services.Enums.Network.OperationResult.Warning) {
                ProtoBuf.ProtoWriter.WriteInt32(3, writer);
            } else {
                ProtoBuf.ProtoWriter.ThrowEnumException(writer, opResult);
            }
        }
        // Both a null list and an empty list write nothing, so a reader cannot tell them apart.
        System.Collections.Generic.List<SollaRix.Services.Containers.LeaderBoards.PlayerItemContainer> playerItemContainers = value.PlayerItemContainers;
        if (playerItemContainers != null) {
            // Elements are written in list order, and each gets its own field-3 header and length
            // prefix. A reader collecting them into a list therefore sees the same order.
            foreach (SollaRix.Services.Containers.LeaderBoards.PlayerItemContainer playerItemContainer in playerItemContainers) {
                ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, writer);
                // Each element is its own sub-item. Its token must be closed before the next
                // element's header is written, or the length prefixes would nest wrongly.
                ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(playerItemContainer, writer);
                NetworkContainersSerializer.Write(playerItemContainer, writer);
                ProtoBuf.ProtoWriter.EndSubItem(token, writer);
            }
        }
    }
}
