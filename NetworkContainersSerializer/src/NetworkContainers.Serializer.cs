/*
 * Encodes and decodes raid network containers in protobuf format through protobuf-net's
 * ProtoWriter and ProtoReader. Each Write overload walks one container's properties in
 * field-number order and emits a field only when the value differs from its default. Each Read
 * overload loops over incoming field headers, assigns the fields it recognizes and skips the rest.
 * Nested containers go through further Write overloads of this partial TypeModel, each wrapped in
 * a StartSubItem/EndSubItem token pair on the shared writer. Enum values travel as their int32
 * numbers, and only the four named OperationResult members are accepted in either direction.
 */
using global::System;

public sealed partial class NetworkContainersSerializer : global::ProtoBuf.Meta.TypeModel
{
    #region Raid_SpentEnergyContainer
    /// <summary>
    /// Serializes a SpentEnergyContainer as fields 1 to 3. A property left at its default produces
    /// no bytes, so an object with every property at its default writes an empty message.
    /// </summary>
    private static void Write(SollaRix.Services.Containers.Raid.SpentEnergyContainer obj, ProtoBuf.ProtoWriter writer)
    {
        // Rejects any subclass instance. A derived object passed here throws instead of being
        // written with only the base fields, because this overload writes only the members it
        // names.
        if (((object)obj).GetType() != typeof(global::SollaRix.Services.Containers.Raid.SpentEnergyContainer)) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::SollaRix.Services.Containers.Raid.SpentEnergyContainer), ((object)obj).GetType());
        { string tmp = ((global::SollaRix.Services.Containers.Raid.SpentEnergyContainer)obj).DebugMessage;
            // Null is the only skip condition, so an empty string is still sent as a header plus a
            // zero length.
            if (tmp != null)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writer);
                // The string goes out length-prefixed in UTF-8, the protobuf string encoding.
                global::ProtoBuf.ProtoWriter.WriteString(tmp, writer);
            }
        }
        { float tmp = ((global::SollaRix.Services.Containers.Raid.SpentEnergyContainer)obj).Energy;
            // Skips 0.0f. Because -0.0f compares equal to zero it is skipped too, while NaN
            // compares unequal and is written as four Fixed32 bytes.
            if (tmp != default(float))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Fixed32, writer);
                global::ProtoBuf.ProtoWriter.WriteSingle(tmp, writer);
            }
        }
        { global::SollaRix.Services.Enums.Network.OperationResult tmp = ((global::SollaRix.Services.Containers.Raid.SpentEnergyContainer)obj).OpResult;
            // The enum member whose numeric value is zero is never sent. A reader that sees no
            // field 3 leaves OpResult as the constructor set it.
            if (tmp != default(global::SollaRix.Services.Enums.Network.OperationResult))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, writer);
                // Writes the enum's numeric value as a varint int32. Each case writes the same
                // number it matched, so the switch works as a check that the value is one of the
                // four named members.
                switch (tmp)
                {
                    case global::SollaRix.Services.Enums.Network.OperationResult.Nop: global::ProtoBuf.ProtoWriter.WriteInt32((int)global::SollaRix.Services.Enums.Network.OperationResult.Nop, writer); break;
                    case global::SollaRix.Services.Enums.Network.OperationResult.Ok: global::ProtoBuf.ProtoWriter.WriteInt32((int)global::SollaRix.Services.Enums.Network.OperationResult.Ok, writer); break;
                    case global::SollaRix.Services.Enums.Network.OperationResult.Error: global::ProtoBuf.ProtoWriter.WriteInt32((int)global::SollaRix.Services.Enums.Network.OperationResult.Error, writer); break;
                    case global::SollaRix.Services.Enums.Network.OperationResult.Warning: global::ProtoBuf.ProtoWriter.WriteInt32((int)global::SollaRix.Services.Enums.Network.OperationResult.Warning, writer); break;
                    // Any other value, for example an integer cast into OperationResult, throws
                    // here instead of being written.
                    default: global::ProtoBuf.ProtoWriter.ThrowEnumException(writer, tmp); break;
                }
            }
        }
    }
    /// <summary>
    /// Deserializes into obj when one is supplied, merging incoming fields over its current values,
    /// or creates a fresh instance otherwise. It returns the populated object in both cases.
    /// </summary>
    private static global::SollaRix.Services.Containers.Raid.SpentEnergyContainer Read(global::SollaRix.Services.Containers.Raid.SpentEnergyContainer obj, ProtoBuf.ProtoReader reader)
    {
        int field;
        // ReadFieldHeader returns zero at the end of the current message or sub-item, which ends
        // the loop. Fields may arrive in any order, and a repeated field number overwrites the
        // earlier value.
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1:
                    // The object is created lazily on the first field and registered with
                    // NoteObject so the reader can track it. Every case repeats this step, so
                    // whichever field arrives first performs the creation.
                    if(obj==null)ProtoBuf.ProtoReader.NoteObject(obj = new global::SollaRix.Services.Containers.Raid.SpentEnergyContainer(), reader);
                    { string tmp = reader.ReadString();
                        // A null result leaves any existing DebugMessage of a supplied object
                        // untouched.
                        if (tmp != null ) obj.DebugMessage = tmp;
                    }
                    break;
                case 2:
                    if(obj==null)ProtoBuf.ProtoReader.NoteObject(obj = new global::SollaRix.Services.Containers.Raid.SpentEnergyContainer(), reader);
                    { float tmp = reader.ReadSingle();
                        // Assigned unconditionally, so a zero on the wire overwrites a non-zero
                        // value in a supplied object. An absent field, by contrast, leaves that
                        // value alone.
                        obj.Energy = tmp;
                    }
                    break;
                case 3:
                    if(obj==null)ProtoBuf.ProtoReader.NoteObject(obj = new global::SollaRix.Services.Containers.Raid.SpentEnergyContainer(), reader);
                    { global::SollaRix.Services.Enums.Network.OperationResult tmp = default(global::SollaRix.Services.Enums.Network.OperationResult);
                        // The raw integer is read first and mapped back through the same four
                        // named members the writer accepts. For example, the number of Ok maps
                        // back to Ok.
                        int value = reader.ReadInt32();
                        switch (value)
                        {
                            case (int)global::SollaRix.Services.Enums.Network.OperationResult.Nop: tmp = global::SollaRix.Services.Enums.Network.OperationResult.Nop; break;
                            case (int)global::SollaRix.Services.Enums.Network.OperationResult.Ok: tmp = global::SollaRix.Services.Enums.Network.OperationResult.Ok; break;
                            case (int)global::SollaRix.Services.Enums.Network.OperationResult.Error: tmp = global::SollaRix.Services.Enums.Network.OperationResult.Error; break;
                            case (int)global::SollaRix.Services.Enums.Network.OperationResult.Warning: tmp = global::SollaRix.Services.Enums.Network.OperationResult.Warning; break;
                            // Any number outside the four OperationResult members throws rather
                            // than storing an undefined enum value.
                            default: reader.ThrowEnumException(typeof(global::SollaRix.Services.Enums.Network.OperationResult), value); break;
                        }
                        {
                            obj.OpResult = tmp;
                        }
                    }
                    break;
                // Unknown field numbers are consumed with SkipField so the loop can continue past
                // fields this reader does not map. An instance is still created before the skip.
                default:
                    if(obj==null)ProtoBuf.ProtoReader.NoteObject(obj = new global::SollaRix.Services.Containers.Raid.SpentEnergyContainer(), reader);
                    reader.SkipField(); break;
            }
        }
        // Handles an empty message. With no fields the loop never runs, so a new default instance
        // is created and registered here, and the method never returns null.
        if(obj==null)ProtoBuf.ProtoReader.NoteObject(obj = new global::SollaRix.Services.Containers.Raid.SpentEnergyContainer(), reader);
        return obj;
    }

    #endregion


    #region Raid_StructureDamageContainer
    /// <summary>
    /// Serializes a StructureDamageContainer as fields 1 to 4. Unlike the SpentEnergyContainer
    /// writer, it makes no exact-type check. DebugMessage uses field 2 here rather than 1, since
    /// numbering is separate for each container.
    /// </summary>
    private static void Write(SollaRix.Services.Containers.Raid.StructureDamageContainer obj, ProtoBuf.ProtoWriter writer)
    {
        { int tmp = ((global::SollaRix.Services.Containers.Raid.StructureDamageContainer)obj).ClientId;
            if (tmp != default(int))
            {
                // ClientId is written as a varint. Under the protobuf int32 encoding, a negative
                // id such as -1 takes ten bytes while small positive ids take one.
                ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(tmp, writer);
            }
        }
        { string tmp = ((global::SollaRix.Services.Containers.Raid.StructureDamageContainer)obj).DebugMessage;
            if (tmp != null)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, writer);
                global::ProtoBuf.ProtoWriter.WriteString(tmp, writer);
            }
        }
        { bool tmp = ((global::SollaRix.Services.Containers.Raid.StructureDamageContainer)obj).IsDamaged;
            // Only true is written. False is the default and produces no bytes, so a reader that
            // sees no field 3 keeps the object's existing IsDamaged.
            if (tmp)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteBoolean(tmp, writer);
            }
        }
        { global::SollaRix.Services.Enums.Network.OperationResult tmp = ((global::SollaRix.Services.Containers.Raid.StructureDamageContainer)obj).OpResult;
            // Same enum rule as SpentEnergyContainer, at field 4 here: zero is omitted and any
            // unnamed value throws.
            if (tmp != default(global::SollaRix.Services.Enums.Network.OperationResult))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, writer);
                switch (tmp)
                {
                    case global::SollaRix.Services.Enums.Network.OperationResult.Nop: global::ProtoBuf.ProtoWriter.WriteInt32((int)global::SollaRix.Services.Enums.Network.OperationResult.Nop, writer); break;
                    case global::SollaRix.Services.Enums.Network.OperationResult.Ok: global::ProtoBuf.ProtoWriter.WriteInt32((int)global::SollaRix.Services.Enums.Network.OperationResult.Ok, writer); break;
                    case global::SollaRix.Services.Enums.Network.OperationResult.Error: global::ProtoBuf.ProtoWriter.WriteInt32((int)global::SollaRix.Services.Enums.Network.OperationResult.Error, writer); break;
                    case global::SollaRix.Services.Enums.Network.OperationResult.Warning: global::ProtoBuf.ProtoWriter.WriteInt32((int)global::SollaRix.Services.Enums.Network.OperationResult.Warning, writer); break;
                    default: global::ProtoBuf.ProtoWriter.ThrowEnumException(writer, tmp); break;
                }
            }
        }
    }
    /// <summary>
    /// Mirrors the writer field for field. It uses the same lazy creation, merge into a supplied
    /// object and skip-unknown behavior as the SpentEnergyContainer reader.
    /// </summary>
    private static global::SollaRix.Services.Containers.Raid.StructureDamageContainer Read(global::SollaRix.Services.Containers.Raid.StructureDamageContainer obj, ProtoBuf.ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1:
                    if(obj==null)ProtoBuf.ProtoReader.NoteObject(obj = new global::SollaRix.Services.Containers.Raid.StructureDamageContainer(), reader);
                    { int tmp = reader.ReadInt32();
                        ((global::SollaRix.Services.Containers.Raid.StructureDamageContainer)obj).ClientId = tmp;
                    }
                    break;
                case 2:
                    if(obj==null)ProtoBuf.ProtoReader.NoteObject(obj = new global::SollaRix.Services.Containers.Raid.StructureDamageContainer(), reader);
                    { string tmp = reader.ReadString();
                        if (tmp != null ) ((global::SollaRix.Services.Containers.Raid.StructureDamageContainer)obj).DebugMessage = tmp;
                    }
                    break;
                // The boolean takes whatever the wire carries. An explicit false does clear a
                // supplied object's IsDamaged, while an absent field does not.
                case 3:
                    if(obj==null)ProtoBuf.ProtoReader.NoteObject(obj = new global::SollaRix.Services.Containers.Raid.StructureDamageContainer(), reader);
                    { bool tmp = reader.ReadBoolean();
                        ((global::SollaRix.Services.Containers.Raid.StructureDamageContainer)obj).IsDamaged = tmp;
                    }
                    break;
                case 4:
                    if(obj==null)ProtoBuf.ProtoReader.NoteObject(obj = new global::SollaRix.Services.Containers.Raid.StructureDamageContainer(), reader);
                    { global::SollaRix.Services.Enums.Network.OperationResult tmp = default(global::SollaRix.Services.Enums.Network.OperationResult);
                        int value = reader.ReadInt32();
                        switch (value)
                        {
                            case (int)global::SollaRix.Services.Enums.Network.OperationResult.Nop: tmp = global::SollaRix.Services.Enums.Network.OperationResult.Nop; break;
                            case (int)global::SollaRix.Services.Enums.Network.OperationResult.Ok: tmp = global::SollaRix.Services.Enums.Network.OperationResult.Ok; break;
                            case (int)global::SollaRix.Services.Enums.Network.OperationResult.Error: tmp = global::SollaRix.Services.Enums.Network.OperationResult.Error; break;
                            case (int)global::SollaRix.Services.Enums.Network.OperationResult.Warning: tmp = global::SollaRix.Services.Enums.Network.OperationResult.Warning; break;
                            // Field 4 uses the same strict mapping: any number outside the four
                            // OperationResult members throws.
                            default: reader.ThrowEnumException(typeof(global::SollaRix.Services.Enums.Network.OperationResult), value); break;
                        }
                        {
                            ((global::SollaRix.Services.Containers.Raid.StructureDamageContainer)obj).OpResult = tmp;
                        }
                    }
                    break;
                default:
                    if(obj==null)ProtoBuf.ProtoReader.NoteObject(obj = new global::SollaRix.Services.Containers.Raid.StructureDamageContainer(), reader);
                    reader.SkipField(); break;
            }
        }
        // An empty sub-item still yields a non-null default instance.
        if(obj==null)ProtoBuf.ProtoReader.NoteObject(obj = new global::SollaRix.Services.Containers.Raid.StructureDamageContainer(), reader);
        return obj;
    }

    #endregion


    #region Raid_TotalRaidContainer
    /// <summary>
    /// Serializes the full raid summary as fields 1 to 26, numbered in alphabetical order of the
    /// property names. Scalars, repeated values and nested containers all go through the same
    /// writer in that numeric order. Renumbering any field would break readers that expect the
    /// current numbers.
    /// </summary>
    private static void Write(SollaRix.Services.Containers.Raid.TotalRaidContainer obj, ProtoBuf.ProtoWriter writer)
    {
        { float tmp = ((global::SollaRix.Services.Containers.Raid.TotalRaidContainer)obj).AttackerEnergy;
            // Floats use Fixed32, four bytes each regardless of magnitude. 0.0f is omitted, as in
            // the other containers.
            if (tmp != default(float))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Fixed32, writer);
                global::ProtoBuf.ProtoWriter.WriteSingle(tmp, writer);
            }
        }
        { float tmp = ((global::SollaRix.Services.Containers.Raid.TotalRaidContainer)obj).AttackerMaxEnergy;
            if (tmp != default(float))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Fixed32, writer);
                global::ProtoBuf.ProtoWriter.WriteSingle(tmp, writer);
            }
        }
        { int tmp = ((global::SollaRix.Services.Containers.Raid.TotalRaidContainer)obj).AttackerTownHallCatalogId;
            // Every int field below follows this pattern: zero is omitted, so a reader cannot tell
            // an explicit zero from an absent value.
            if (tmp != default(int))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(tmp, writer);
            }
        }
        { int tmp = ((global::SollaRix.Services.Containers.Raid.TotalRaidContainer)obj).AttackerTownHallLevel;
            if (tmp != default(int))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(tmp, writer);
            }
        }
        { int[] tmp = ((global::SollaRix.Services.Containers.Raid.TotalRaidContainer)obj).AvailableChampions;
            // A null array writes nothing, and so does an empty one, so both arrive identically on
            // the wire.
            if (tmp != null)
            {
                for (int i=0; i<tmp.Length; i++)
                {
                    // Elements are written unpacked, each with its own field 5 header, so [3, 7]
                    // becomes header, 3, header, 7. Zero elements are kept, because no default
                    // check applies inside the loop.
                    ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Variant, writer);
                    global::ProtoBuf.ProtoWriter.WriteInt32(tmp[i], writer);
                }
            }
        }
        { int tmp = ((global::SollaRix.Services.Containers.Raid.TotalRaidContainer)obj).AvailableGold;
            if (tmp != default(int))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(tmp, writer);
            }
        }
        { int tmp = ((global::SollaRix.Services.Containers.Raid.TotalRaidContainer)obj).AvailableMana;
            if (tmp != default(int))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(tmp, writer);
            }
        }
        { global::System.Collections.Generic.List<global::SollaRix.Services.Containers.Raid.ChampionGraveContainer> tmp = ((global::SollaRix.Services.Containers.Raid.TotalRaidContainer)obj).ChampionGraves;
            // Each list element becomes its own length-delimited field 8 entry, in list order.
            if (tmp != null)
            {
                // The list's enumerator is used directly. Adding or removing elements while this
                // loop runs makes MoveNext throw InvalidOperationException. The finally block
                // disposes the enumerator even when a nested write throws.
                global::System.Collections.Generic.List<global::SollaRix.Services.Containers.Raid.ChampionGraveContainer>.Enumerator enumerator1 = tmp.GetEnumerator();
                try
                {
                    while (enumerator1.MoveNext())
                    {
                        global::SollaRix.Services.Containers.Raid.ChampionGraveContainer tmp2 = enumerator1.Current;
                        ProtoBuf.ProtoWriter.WriteFieldHeader(8, global::ProtoBuf.WireType.String, writer);
                        // StartSubItem opens a length-prefixed frame for the nested message and
                        // returns a token. EndSubItem must receive that same token once the nested
                        // Write finishes, so frames close in the reverse order they opened.
                        global::ProtoBuf.SubItemToken sub2 = global::ProtoBuf.ProtoWriter.StartSubItem(tmp2, writer);
                        // Resolves to the Write overload for ChampionGraveContainer's declared
                        // type and recurses into the same writer.
                        Write(tmp2, writer);
                        global::ProtoBuf.ProtoWriter.EndSubItem(sub2, writer);
                    }
                }
                finally
                {
                    ((global::System.IDisposable)enumerator1).Dispose();
                }
            }
        }
        { SollaRix.Services.Containers.Raid.Replay.ReplayCommandFramesListContainer tmp = ((global::SollaRix.Services.Containers.Raid.TotalRaidContainer)obj).Commands;
            // A single nested container. It is omitted entirely when null; otherwise it is written
            // once as field 9 in its own sub-item frame.
            if (tmp != null)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(9, global::ProtoBuf.WireType.String, writer);
                global::ProtoBuf.SubItemToken sub1 = global::ProtoBuf.ProtoWriter.StartSubItem(tmp, writer);
                Write(tmp, writer);
                global::ProtoBuf.ProtoWriter.EndSubItem(sub1, writer);
            }
        }
        { SollaRix.Services.Containers.Maps.CommonMapContainer tmp = ((global::SollaRix.Services.Containers.Raid.TotalRaidContainer)obj).CommonMap;
            // Same single sub-message pattern as field 9, used for the map container at field 10.
            if (tmp != null)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(10, global::ProtoBuf.WireType.String, writer);
                global::ProtoBuf.SubItemToken sub1 = global::ProtoBuf.ProtoWriter.StartSubItem(tmp, writer);
                Write(tmp, writer);
                global::ProtoBuf.ProtoWriter.EndSubItem(sub1, writer);
            }
        }
        { global::System.Collections.Generic.List<int> tmp = ((global::SollaRix.Services.Containers.Raid.TotalRaidContainer)obj).DamagedBuildingsClientIds;
            if (tmp != null)
            {
                // Each id gets its own field 11 header as an unpacked varint. A zero id is still
                // written, because only the whole list is checked for null.
                global::System.Collections.Generic.List<int>.Enumerator enumerator1 = tmp.GetEnumerator();
                try
                {
                    while (enumerator1.MoveNext())
                    {
                        int tmp2 = enumerator1.Current;
                        ProtoBuf.ProtoWriter.WriteFieldHeader(11, global::ProtoBuf.WireType.Variant, writer);
                        global::ProtoBuf.ProtoWriter.WriteInt32(tmp2, writer);
                    }
                }
                finally
                {
                    ((global::System.IDisposable)enumerator1).Dispose();
                }
            }
        }
        { string tmp = ((global::SollaRix.Services.Containers.Raid.TotalRaidContainer)obj).DebugMessage;
            // DebugMessage sits at field 12 in this container, and a non-null empty string is
            // still sent.
            if (tmp != null)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(12, global::ProtoBuf.WireType.String, writer);
                global::ProtoBuf.ProtoWriter.WriteString(tmp, writer);
            }
        }
        { float tmp = ((global::SollaRix.Services.Containers.Raid.TotalRaidContainer)obj).DistanceTraveled;
            if (tmp != default(float))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(13, global::ProtoBuf.WireType.Fixed32, writer);
                global::ProtoBuf.ProtoWriter.WriteSingle(tmp, writer);
            }
        }
        { global::System.Collections.Generic.List<global::SollaRix.Services.Containers.Raid.RobberryContainer> tmp = ((global::SollaRix.Services.Containers.Raid.TotalRaidContainer)obj).LootedBuildings;
            if (tmp != null)
            {
                // Same per-element framing as ChampionGraves, at field 14.
                global::System.Collections.Generic.List<global::SollaRix.Services.Containers.Raid.RobberryContainer>.Enumerator enumerator1 = tmp.GetEnumerator();
                try
                {
                    while (enumerator1.MoveNext())
                    {
                        global::SollaRix.Services.Containers.Raid.RobberryContainer tmp2 = enumerator1.Current;
                        ProtoBuf.ProtoWriter.WriteFieldHeader(14, global::ProtoBuf.WireType.String, writer);
                        global::ProtoBuf.SubItemToken sub2 = global::ProtoBuf.ProtoWriter.StartSubItem(tmp2, writer);
                        Write(tmp2, writer);
                        global::ProtoBuf.ProtoWriter.EndSubItem(sub2, writer);
                    }
                }
                finally
                {
                    ((global::System.IDisposable)enumerator1).Dispose();
                }
            }
        }
        { int tmp = ((global::SollaRix.Services.Containers.Raid.TotalRaidContainer)obj).ObtainedExpirience;
            if (tmp != default(int))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(15, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(tmp, writer);
            }
        }
        { int tmp = ((global::SollaRix.Services.Containers.Raid.TotalRaidContainer)obj).ObtainedRating;
            if (tmp != default(int))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(16, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(tmp, writer);
            }
        }
        { global::SollaRix.Services.Enums.Network.OperationResult tmp = ((global::SollaRix.Services.Containers.Raid.TotalRaidContainer)obj).OpResult;
            // Field 17 carries OpResult with the same four-member check: a zero value is omitted
            // and any unnamed value throws.
            if (tmp != default(global::SollaRix.Services.Enums.Network.OperationResult))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(17, global::ProtoBuf.WireType.Variant, writer);
                switch (tmp)
                {
                    case global::SollaRix.Services.Enums.Network.OperationResult.Nop: global::ProtoBuf.ProtoWriter.WriteInt32((int)global::SollaRix.Services.Enums.Network.OperationResult.Nop, writer); break;
                    case global::SollaRix.Services.Enums.Network.OperationResult.Ok: global::ProtoBuf.ProtoWriter.WriteInt32((int)global::SollaRix.Services.Enums.Network.OperationResult.Ok, writer); break;
                    case global::SollaRix.Services.Enums.Network.OperationResult.Error: global::ProtoBuf.ProtoWriter.WriteInt32((int)global::SollaRix.Services.Enums.Network.OperationResult.Error, writer); break;
                    case global::SollaRix.Services.Enums.Network.OperationResult.Warning: global::ProtoBuf.ProtoWriter.WriteInt32((int)global::SollaRix.Services.Enums.Network.OperationResult.Warning, writer); break;
                    default: global::ProtoBuf.ProtoWriter.ThrowEnumException(writer, tmp); break;
                }
            }
        }
        { int tmp = ((global::SollaRix.Services.Containers.Raid.TotalRaidContainer)obj).PlayerId;
            // PlayerId and RaidId, at fields 18 and 19, are plain varint ints omitted when zero.
            if (tmp != default(int))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(18, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(tmp, writer);
            }
        }
        { int tmp = ((global::SollaRix.Services.Containers.Raid.TotalRaidContainer)obj).RaidId;
            if (tmp != default(int))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(19, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(tmp, writer);
            }
        }
        { SollaRix.Services.Containers.Raid.Replay.ReplayResourcesListContainer tmp = ((global::SollaRix.Services.Containers.Raid.TotalRaidContainer)obj).Resources;
            // Resources is written like Commands, as one framed sub-message at field 20 when
            // non-null.
            if (tmp != null)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(20, global::ProtoBuf.WireType.String, writer);
                global::ProtoBuf.SubItemToken sub1 = global::ProtoBuf.ProtoWriter.StartSubItem(tmp, writer);
                Write(tmp, writer);
                global::ProtoBuf.ProtoWriter.EndSubItem(sub1, writer);
            }
        }
        { SollaRix.Services.Tile[] tmp = ((global::SollaRix.Services.Containers.Raid.TotalRaidContainer)obj).RoadblockTiles;
            if (tmp != null)
            {
                for (int i=0; i<tmp.Length; i++)
                {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(21, global::ProtoBuf.WireType.String, writer);
                    // Each tile is framed as its own field 21 sub-message. Unlike the other nested
                    // writes, StartSubItem receives null rather than the element.
                    global::ProtoBuf.SubItemToken sub = global::ProtoBuf.ProtoWriter.StartSubItem(null, writer);
                    Write(tmp[i], writer);
                    global::ProtoBuf.ProtoWriter.EndSubItem(sub, writer);
                }
            }
        }
        { float tmp = ((global::SollaRix.Services.Containers.Raid.TotalRaidContainer)obj).SpentTime;
            // SpentTime follows the float rule: 0.0f and -0.0f are omitted, and any other value
            // takes four bytes.
            if (tmp != default(float))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(22, global::ProtoBuf.WireType.Fixed32, writer);
                global::ProtoBuf.ProtoWriter.WriteSingle(tmp, writer);
            }
        }
        { int tmp = ((global::SollaRix.Services.Containers.Raid.TotalRaidContainer)obj).StarsAmount;
            if (tmp != default(int))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(23, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(tmp, writer);
            }
        }
        { int tmp = ((global::SollaRix.Services.Containers.Raid.TotalRaidContainer)obj).TownHallGold;
            if (tmp != default(int))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(24, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(tmp, writer);
            }
        }
        { int tmp = ((global::SollaRix.Services.Containers.Raid.TotalRaidContainer)obj).TownHallMana;
            if (tmp != default(int))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(25, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(tmp, writer);
            }
        }
        { int[] tmp = ((global::SollaRix.Services.Containers.Raid.TotalRaidContainer)obj).UsedChampions;
            if (tmp != null)
            {
                for (int i=0; i<tmp.Length; i++)
                {
                    // UsedChampions mirrors AvailableChampions, with one unpacked field 26 entry
                    // per element and nothing for a null or empty array.
                    ProtoBuf.ProtoWriter.WriteFieldHeader(26, global::ProtoBuf.WireType.Variant, writer);
                    global::ProtoBuf.ProtoWriter.WriteInt32(tmp[i], writer);
                }
            }
        }
    }
    #endregion
}
