    /*
     * Encodes three raid map containers into the protobuf wire format and decodes two of them
     * back, as hand-written overloads on a TypeModel subclass. Each Write emits fields in fixed
     * ascending tag order and skips nulls and zero numbers. It nests child containers by calling
     * the matching Write overload between StartSubItem and EndSubItem. Each Read loops over field
     * headers until none remain, creates its target on the first header when given null, and
     * merges nested children into existing ones through the matching Read overload. Only numbers
     * travel on the wire, so tags and the enum's number mapping must agree between the writer and
     * the reader of a type.
     */
    using global::System;
    using global::System.Collections;
    using global::System.Collections.Generic;
    using global::System.Collections.Specialized;
    using global::System.ComponentModel;
    using global::System.Reflection;
    using global::System.Text;
    using global::ProtoBuf;
    using global::ProtoBuf.Meta;

    public sealed partial class NetworkContainersSerializer : TypeModel
    {
        /// <summary>
        /// Writes a PlayerRaidMapContainer as tags 1 to 10. A field left null or at zero produces
        /// no bytes, so a reader treats it as absent and keeps whatever its target already holds
        /// for that field.
        /// </summary>
        private static void Write(SollaRix.Services.Containers.Raid.Maps.PlayerRaidMapContainer obj, ProtoWriter writer)
        {
            SollaRix.Services.Containers.Maps.CommonMapContainer tmp1 = obj.CommonMap;
            if (tmp1 != null)
            {
                // Tag 1 with the length-delimited String wire type is keyed as (1 << 3) | 2 = 10.
                // The CommonMapContainer overload writes the child's bytes, and the token framing
                // them must be handed back to EndSubItem before any later field is written.
                ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writer);
                global::ProtoBuf.SubItemToken token1 = ProtoWriter.StartSubItem(tmp1, writer);
                Write(tmp1, writer);
                ProtoWriter.EndSubItem(token1, writer);
            }
            string tmp2 = obj.DebugMessage;
            if (tmp2 != null)
            {
                ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, writer);
                ProtoWriter.WriteString(tmp2, writer);
            }
            // Zero means "not set" here. MapGold 0 is omitted, so a reader decoding into a fresh
            // object also ends with 0, but one merging into an existing object keeps that object's
            // old MapGold.
            int tmp3 = obj.MapGold;
            if (tmp3 != default(int))
            {
                // A Variant key for tag 3 is (3 << 3) | 0 = 24, followed by the value as a varint.
                ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, writer);
                ProtoWriter.WriteInt32(tmp3, writer);
            }
            int tmp4 = obj.MapMana;
            if (tmp4 != default(int))
            {
                ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, writer);
                ProtoWriter.WriteInt32(tmp4, writer);
            }
            SollaRix.Services.Enums.Network.OperationResult tmp5 = obj.OpResult;
            // A result is written only when it differs from the enum's default. Each named member
            // maps to a fixed wire number from 0 to 3, and any other value stops the write with an
            // exception rather than emitting an unnamed number.
            if (tmp5 != default(SollaRix.Services.Enums.Network.OperationResult))
            {
                ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Variant, writer);
                switch (tmp5)
                {
                    case SollaRix.Services.Enums.Network.OperationResult.Nop: ProtoWriter.WriteInt32((int)0, writer); break;
                    case SollaRix.Services.Enums.Network.OperationResult.Ok:  ProtoWriter.WriteInt32((int)1, writer); break;
                    case SollaRix.Services.Enums.Network.OperationResult.Error:  ProtoWriter.WriteInt32((int)2, writer); break;
                    case SollaRix.Services.Enums.Network.OperationResult.Warning:   ProtoWriter.WriteInt32((int)3, writer); break;
                    default: ProtoWriter.ThrowEnumException(writer, tmp5); break;
                }
            }
            // Unlike the plain ints, this field is nullable, so presence decides instead of zero.
            // A clan id holding 0 is still written as key 48 followed by 0, while null writes
            // nothing, so a reader can tell the two apart.
            System.Nullable<int> tmp6 = obj.PlayerClanId;
            if (tmp6.HasValue)
            {
                int tmp7 = tmp6.GetValueOrDefault();
                ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.Variant, writer);
                ProtoWriter.WriteInt32(tmp7, writer);
            }
            // PlayerId, PlayerLevel and PlayerRating follow the zero-means-absent rule at tags 7,
            // 8 and 10.
            int tmp8 = obj.PlayerId;
            if (tmp8 != default(int))
            {
                ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.Variant, writer);
                ProtoWriter.WriteInt32(tmp8, writer);
            }
            int tmp9 = obj.PlayerLevel;
            if (tmp9 != default(int))
            {
                ProtoWriter.WriteFieldHeader(8, global::ProtoBuf.WireType.Variant, writer);
                ProtoWriter.WriteInt32(tmp9, writer);
            }
            // PlayerLogin is skipped only when null. An empty string is still written, as key 74
            // with a zero length.
            string tmp10 = obj.PlayerLogin;
            if (tmp10 != null)
            {
                ProtoWriter.WriteFieldHeader(9, global::ProtoBuf.WireType.String, writer);
                ProtoWriter.WriteString(tmp10, writer);
            }
            int tmp11 = obj.PlayerRating;
            if (tmp11 != default(int))
            {
                ProtoWriter.WriteFieldHeader(10, global::ProtoBuf.WireType.Variant, writer);
                ProtoWriter.WriteInt32(tmp11, writer);
            }
        }

        /// <summary>
        /// Decodes a PlayerRaidMapContainer, merging into obj when one is supplied. Fields may
        /// arrive in any order, and a repeated tag overwrites the earlier value, so for each scalar
        /// the last one read wins.
        /// </summary>
        private static SollaRix.Services.Containers.Raid.Maps.PlayerRaidMapContainer Read(SollaRix.Services.Containers.Raid.Maps.PlayerRaidMapContainer obj, ProtoReader reader)
        {
            int tmp1;
            // ReadFieldHeader yields the next tag number. A value of 0 or less ends the loop at
            // the end of this message or sub-item.
            while ((tmp1 = reader.ReadFieldHeader()) > 0)
            {
                switch (tmp1)
                {
                    case 1:
                    {
                        // The target is created lazily by whichever field arrives first.
                        // NoteObject registers it with the reader right after construction, before
                        // any nested child is read.
                        if (obj == null)
                        {
                            SollaRix.Services.Containers.Raid.Maps.PlayerRaidMapContainer tmp2 = new SollaRix.Services.Containers.Raid.Maps.PlayerRaidMapContainer();
                            ProtoReader.NoteObject(tmp2, reader);
                            obj = tmp2;
                        }
                        SollaRix.Services.Containers.Maps.CommonMapContainer tmp3 = obj.CommonMap;
                        // The current CommonMap, possibly null, is passed in so the nested Read
                        // can fill it in place or create a new one. Only a non-null result
                        // replaces the property.
                        global::ProtoBuf.SubItemToken token1 = ProtoReader.StartSubItem(reader);
                        SollaRix.Services.Containers.Maps.CommonMapContainer tmp4 = Read(tmp3, reader);
                        ProtoReader.EndSubItem(token1, reader);
                        SollaRix.Services.Containers.Maps.CommonMapContainer tmp5 = tmp4;
                        if (tmp5 != null)
                        {
                            obj.CommonMap = tmp5;
                        }
                        break;
                    }
                    case 2:
                    {
                        if (obj == null)
                        {
                            SollaRix.Services.Containers.Raid.Maps.PlayerRaidMapContainer tmp6 = new SollaRix.Services.Containers.Raid.Maps.PlayerRaidMapContainer();
                            ProtoReader.NoteObject(tmp6, reader);
                            obj = tmp6;
                        }
                        string tmp7 = reader.ReadString();
                        // A null from ReadString leaves the previous DebugMessage untouched rather
                        // than clearing it.
                        if (tmp7 != null)
                        {
                            obj.DebugMessage = tmp7;
                        }
                        break;
                    }
                    case 3:
                    {
                        if (obj == null)
                        {
                            SollaRix.Services.Containers.Raid.Maps.PlayerRaidMapContainer tmp8 = new SollaRix.Services.Containers.Raid.Maps.PlayerRaidMapContainer();
                            ProtoReader.NoteObject(tmp8, reader);
                            obj = tmp8;
                        }
                        // The value replaces MapGold unconditionally, including 0. This can only
                        // happen when a writer emitted the field explicitly, because the Write
                        // above never sends zero.
                        int tmp9 = reader.ReadInt32();
                        obj.MapGold = tmp9;
                        break;
                    }
                    case 4:
                    {
                        if (obj == null)
                        {
                            SollaRix.Services.Containers.Raid.Maps.PlayerRaidMapContainer tmp10 = new SollaRix.Services.Containers.Raid.Maps.PlayerRaidMapContainer();
                            ProtoReader.NoteObject(tmp10, reader);
                            obj = tmp10;
                        }
                        int tmp11 = reader.ReadInt32();
                        obj.MapMana = tmp11;
                        break;
                    }
                    case 5:
                    {
                        if (obj == null)
                        {
                            SollaRix.Services.Containers.Raid.Maps.PlayerRaidMapContainer tmp12 = new SollaRix.Services.Containers.Raid.Maps.PlayerRaidMapContainer();
                            ProtoReader.NoteObject(tmp12, reader);
                            obj = tmp12;
                        }
                        // This reverses the write mapping, so raw 2 becomes Error and raw 3
                        // becomes Warning. A number outside 0 to 3 goes to ThrowEnumException
                        // instead of being stored as an unnamed value.
                        SollaRix.Services.Enums.Network.OperationResult tmp13 = default(SollaRix.Services.Enums.Network.OperationResult);
                        int rawResult1 = reader.ReadInt32();
                        switch (rawResult1)
                        {
                            case 0: tmp13 = SollaRix.Services.Enums.Network.OperationResult.Nop; break;
                            case 1: tmp13 = SollaRix.Services.Enums.Network.OperationResult.Ok; break;
                            case 2: tmp13 = SollaRix.Services.Enums.Network.OperationResult.Error; break;
                            case 3: tmp13 = SollaRix.Services.Enums.Network.OperationResult.Warning; break;
                            default: reader.ThrowEnumException(typeof(SollaRix.Services.Enums.Network.OperationResult), rawResult1); break;
                        }
                        obj.OpResult = tmp13;
                        break;
                    }
                    case 6:
                    {
                        if (obj == null)
                        {
                            SollaRix.Services.Containers.Raid.Maps.PlayerRaidMapContainer tmp14 = new SollaRix.Services.Containers.Raid.Maps.PlayerRaidMapContainer();
                            ProtoReader.NoteObject(tmp14, reader);
                            obj = tmp14;
                        }
                        // Any tag-6 field, including one carrying 0, gives the clan id a value.
                        // When the tag is absent, PlayerClanId stays as it was, which is null on a
                        // fresh object.
                        System.Nullable<int> tmp15 = new System.Nullable<int>(reader.ReadInt32());
                        obj.PlayerClanId = tmp15;
                        break;
                    }
                    case 7:
                    {
                        if (obj == null)
                        {
                            SollaRix.Services.Containers.Raid.Maps.PlayerRaidMapContainer tmp16 = new SollaRix.Services.Containers.Raid.Maps.PlayerRaidMapContainer();
                            ProtoReader.NoteObject(tmp16, reader);
                            obj = tmp16;
                        }
                        int tmp17 = reader.ReadInt32();
                        obj.PlayerId = tmp17;
                        break;
                    }
                    case 8:
                    {
                        if (obj == null)
                        {
                            SollaRix.Services.Containers.Raid.Maps.PlayerRaidMapContainer tmp18 = new SollaRix.Services.Containers.Raid.Maps.PlayerRaidMapContainer();
                            ProtoReader.NoteObject(tmp18, reader);
                            obj = tmp18;
                        }
                        int tmp19 = reader.ReadInt32();
                        obj.PlayerLevel = tmp19;
                        break;
                    }
                    case 9:
                    {
                        if (obj == null)
                        {
                            SollaRix.Services.Containers.Raid.Maps.PlayerRaidMapContainer tmp20 = new SollaRix.Services.Containers.Raid.Maps.PlayerRaidMapContainer();
                            ProtoReader.NoteObject(tmp20, reader);
                            obj = tmp20;
                        }
                        string tmp21 = reader.ReadString();
                        // As with DebugMessage, a null login never overwrites an existing one.
                        if (tmp21 != null)
                        {
                            obj.PlayerLogin = tmp21;
                        }
                        break;
                    }
                    case 10:
                    {
                        if (obj == null)
                        {
                            SollaRix.Services.Containers.Raid.Maps.PlayerRaidMapContainer tmp22 = new SollaRix.Services.Containers.Raid.Maps.PlayerRaidMapContainer();
                            ProtoReader.NoteObject(tmp22, reader);
                            obj = tmp22;
                        }
                        int tmp23 = reader.ReadInt32();
                        obj.PlayerRating = tmp23;
                        break;
                    }
                    // Unknown tags still cause the target to be created. SkipField then consumes
                    // the field's payload according to its wire type so the loop can move on to
                    // the next header, which lets messages carrying extra fields still decode.
                    default:
                    {
                        if (obj == null)
                        {
                            SollaRix.Services.Containers.Raid.Maps.PlayerRaidMapContainer tmp24 = new SollaRix.Services.Containers.Raid.Maps.PlayerRaidMapContainer();
                            ProtoReader.NoteObject(tmp24, reader);
                            obj = tmp24;
                        }
                        reader.SkipField();
                        break;
                    }
                }
            }
            // A message with no fields still yields a new default instance, never null. A nested
            // call therefore hands its parent an object even for an empty sub-item.
            if (obj == null)
            {
                SollaRix.Services.Containers.Raid.Maps.PlayerRaidMapContainer tmp25 = new SollaRix.Services.Containers.Raid.Maps.PlayerRaidMapContainer();
                ProtoReader.NoteObject(tmp25, reader);
                obj = tmp25;
            }
            return obj;
        }

        /// <summary>
        /// Writes a PveRaidMapContainer as tags 1 to 9. BuiltList, DevList and Map are nested
        /// containers, each written through its own Write overload as a length-delimited sub-item.
        /// </summary>
        private static void Write(SollaRix.Services.Containers.Raid.Maps.PveRaidMapContainer obj, ProtoWriter writer)
        {
            SollaRix.Services.Containers.TowerBuildings.Completed.TBBuiltListContainer tmp1 = obj.BuiltList;
            if (tmp1 != null)
            {
                // BuiltList takes key 10, the same as CommonMap in the player container. Tag
                // numbers are local to each message type.
                ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writer);
                global::ProtoBuf.SubItemToken token1 = ProtoWriter.StartSubItem(tmp1, writer);
                Write(tmp1, writer);
                ProtoWriter.EndSubItem(token1, writer);
            }
            string tmp2 = obj.DebugMessage;
            if (tmp2 != null)
            {
                ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, writer);
                ProtoWriter.WriteString(tmp2, writer);
            }
            SollaRix.Services.Containers.TowerBuildings.Develop.TBDevListContainer tmp3 = obj.DevList;
            if (tmp3 != null)
            {
                // DevList gets its own token. Each open sub-item is closed by its own EndSubItem
                // before the next begins.
                ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, writer);
                global::ProtoBuf.SubItemToken token2 = ProtoWriter.StartSubItem(tmp3, writer);
                Write(tmp3, writer);
                ProtoWriter.EndSubItem(token2, writer);
            }
            SollaRix.Services.MapFormats.v4.Map tmp4 = obj.Map;
            if (tmp4 != null)
            {
                // The map is nested at tag 4, keyed as (4 << 3) | 2 = 34.
                ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.String, writer);
                global::ProtoBuf.SubItemToken token3 = ProtoWriter.StartSubItem(tmp4, writer);
                Write(tmp4, writer);
                ProtoWriter.EndSubItem(token3, writer);
            }
            int tmp5 = obj.MapGold;
            if (tmp5 != default(int))
            {
                ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Variant, writer);
                ProtoWriter.WriteInt32(tmp5, writer);
            }
            int tmp6 = obj.MapId;
            // A MapId of 0 is omitted like the other ints. A reader cannot distinguish an id of 0
            // from a missing id.
            if (tmp6 != default(int))
            {
                ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.Variant, writer);
                ProtoWriter.WriteInt32(tmp6, writer);
            }
            int tmp7 = obj.MapMana;
            if (tmp7 != default(int))
            {
                ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.Variant, writer);
                ProtoWriter.WriteInt32(tmp7, writer);
            }
            string tmp8 = obj.MapName;
            // MapName is skipped only when null, so an empty name still reaches the reader as a
            // zero-length string.
            if (tmp8 != null)
            {
                ProtoWriter.WriteFieldHeader(8, global::ProtoBuf.WireType.String, writer);
                ProtoWriter.WriteString(tmp8, writer);
            }
            SollaRix.Services.Enums.Network.OperationResult tmp9 = obj.OpResult;
            // The result sits at tag 9 here rather than tag 5, but it uses the same 0 to 3 mapping
            // and throws on unnamed values.
            if (tmp9 != default(SollaRix.Services.Enums.Network.OperationResult))
            {
                ProtoWriter.WriteFieldHeader(9, global::ProtoBuf.WireType.Variant, writer);
                switch (tmp9)
                {
                    case SollaRix.Services.Enums.Network.OperationResult.Nop: ProtoWriter.WriteInt32((int)0, writer); break;
                    case SollaRix.Services.Enums.Network.OperationResult.Ok:  ProtoWriter.WriteInt32((int)1, writer); break;
                    case SollaRix.Services.Enums.Network.OperationResult.Error:  ProtoWriter.WriteInt32((int)2, writer); break;
                    case SollaRix.Services.Enums.Network.OperationResult.Warning:   ProtoWriter.WriteInt32((int)3, writer); break;
                    default: ProtoWriter.ThrowEnumException(writer, tmp9); break;
                }
            }
        }

        /// <summary>
        /// Decodes a PveRaidMapContainer with the same lazy creation, merge and last-wins rules as
        /// the player reader. Tags 1, 3 and 4 recurse into the nested container readers.
        /// </summary>
        private static SollaRix.Services.Containers.Raid.Maps.PveRaidMapContainer Read(SollaRix.Services.Containers.Raid.Maps.PveRaidMapContainer obj, ProtoReader reader)
        {
            int tmp1;
            while ((tmp1 = reader.ReadFieldHeader()) > 0)
            {
                switch (tmp1)
                {
                    case 1:
                    {
                        if (obj == null)
                        {
                            SollaRix.Services.Containers.Raid.Maps.PveRaidMapContainer tmp2 = new SollaRix.Services.Containers.Raid.Maps.PveRaidMapContainer();
                            ProtoReader.NoteObject(tmp2, reader);
                            obj = tmp2;
                        }
                        // The existing BuiltList is handed to the nested reader, so two tag-1
                        // fields in one message merge into a single list container rather than the
                        // second replacing the first.
                        SollaRix.Services.Containers.TowerBuildings.Completed.TBBuiltListContainer tmp3 = obj.BuiltList;
                        global::ProtoBuf.SubItemToken token1 = ProtoReader.StartSubItem(reader);
                        SollaRix.Services.Containers.TowerBuildings.Completed.TBBuiltListContainer tmp4 = Read(tmp3, reader);
                        ProtoReader.EndSubItem(token1, reader);
                        SollaRix.Services.Containers.TowerBuildings.Completed.TBBuiltListContainer tmp5 = tmp4;
                        if (tmp5 != null)
                        {
                            obj.BuiltList = tmp5;
                        }
                        break;
                    }
                    case 2:
                    {
                        if (obj == null)
                        {
                            SollaRix.Services.Containers.Raid.Maps.PveRaidMapContainer tmp6 = new SollaRix.Services.Containers.Raid.Maps.PveRaidMapContainer();
                            ProtoReader.NoteObject(tmp6, reader);
                            obj = tmp6;
                        }
                        string tmp7 = reader.ReadString();
                        if (tmp7 != null)
                        {
                            obj.DebugMessage = tmp7;
                        }
                        break;
                    }
                    case 3:
                    {
                        if (obj == null)
                        {
                            SollaRix.Services.Containers.Raid.Maps.PveRaidMapContainer tmp8 = new SollaRix.Services.Containers.Raid.Maps.PveRaidMapContainer();
                            ProtoReader.NoteObject(tmp8, reader);
                            obj = tmp8;
                        }
                        // DevList merges the same way. The property is replaced only when the
                        // nested Read returns an object.
                        SollaRix.Services.Containers.TowerBuildings.Develop.TBDevListContainer tmp9 = obj.DevList;
                        global::ProtoBuf.SubItemToken token2 = ProtoReader.StartSubItem(reader);
                        SollaRix.Services.Containers.TowerBuildings.Develop.TBDevListContainer tmp10 = Read(tmp9, reader);
                        ProtoReader.EndSubItem(token2, reader);
                        SollaRix.Services.Containers.TowerBuildings.Develop.TBDevListContainer tmp11 = tmp10;
                        if (tmp11 != null)
                        {
                            obj.DevList = tmp11;
                        }
                        break;
                    }
                    case 4:
                    {
                        if (obj == null)
                        {
                            SollaRix.Services.Containers.Raid.Maps.PveRaidMapContainer tmp12 = new SollaRix.Services.Containers.Raid.Maps.PveRaidMapContainer();
                            ProtoReader.NoteObject(tmp12, reader);
                            obj = tmp12;
                        }
                        // The v4 Map is read between its own Start and EndSubItem, so the nested
                        // reader stops at the sub-item's end and cannot consume the fields that
                        // follow.
                        SollaRix.Services.MapFormats.v4.Map tmp13 = obj.Map;
                        global::ProtoBuf.SubItemToken token3 = ProtoReader.StartSubItem(reader);
                        SollaRix.Services.MapFormats.v4.Map tmp14 = Read(tmp13, reader);
                        ProtoReader.EndSubItem(token3, reader);
                        SollaRix.Services.MapFormats.v4.Map tmp15 = tmp14;
                        if (tmp15 != null)
                        {
                            obj.Map = tmp15;
                        }
                        break;
                    }
                    case 5:
                    {
                        if (obj == null)
                        {
                            SollaRix.Services.Containers.Raid.Maps.PveRaidMapContainer tmp16 = new SollaRix.Services.Containers.Raid.Maps.PveRaidMapContainer();
                            ProtoReader.NoteObject(tmp16, reader);
                            obj = tmp16;
                        }
                        // MapGold, MapId and MapMana take whatever int arrives, replacing earlier
                        // values.
                        int tmp17 = reader.ReadInt32();
                        obj.MapGold = tmp17;
                        break;
                    }
                    case 6:
                    {
                        if (obj == null)
                        {
                            SollaRix.Services.Containers.Raid.Maps.PveRaidMapContainer tmp18 = new SollaRix.Services.Containers.Raid.Maps.PveRaidMapContainer();
                            ProtoReader.NoteObject(tmp18, reader);
                            obj = tmp18;
                        }
                        int tmp19 = reader.ReadInt32();
                        obj.MapId = tmp19;
                        break;
                    }
                    case 7:
                    {
                        if (obj == null)
                        {
                            SollaRix.Services.Containers.Raid.Maps.PveRaidMapContainer tmp20 = new SollaRix.Services.Containers.Raid.Maps.PveRaidMapContainer();
                            ProtoReader.NoteObject(tmp20, reader);
                            obj = tmp20;
                        }
                        int tmp21 = reader.ReadInt32();
                        obj.MapMana = tmp21;
                        break;
                    }
                    case 8:
                    {
                        if (obj == null)
                        {
                            SollaRix.Services.Containers.Raid.Maps.PveRaidMapContainer tmp22 = new SollaRix.Services.Containers.Raid.Maps.PveRaidMapContainer();
                            ProtoReader.NoteObject(tmp22, reader);
                            obj = tmp22;
                        }
                        // A null from ReadString keeps the existing MapName.
                        string tmp23 = reader.ReadString();
                        if (tmp23 != null)
                        {
                            obj.MapName = tmp23;
                        }
                        break;
                    }
                    case 9:
                    {
                        if (obj == null)
                        {
                            SollaRix.Services.Containers.Raid.Maps.PveRaidMapContainer tmp24 = new SollaRix.Services.Containers.Raid.Maps.PveRaidMapContainer();
                            ProtoReader.NoteObject(tmp24, reader);
                            obj = tmp24;
                        }
                        // Raw 1 maps to Ok and raw 0 to Nop. The local starts at the enum default,
                        // but every path either assigns a named member or throws before the
                        // assignment below.
                        SollaRix.Services.Enums.Network.OperationResult tmp25 = default(SollaRix.Services.Enums.Network.OperationResult);
                        int rawResult2 = reader.ReadInt32();
                        switch (rawResult2)
                        {
                            case 0: tmp25 = SollaRix.Services.Enums.Network.OperationResult.Nop; break;
                            case 1: tmp25 = SollaRix.Services.Enums.Network.OperationResult.Ok; break;
                            case 2: tmp25 = SollaRix.Services.Enums.Network.OperationResult.Error; break;
                            case 3: tmp25 = SollaRix.Services.Enums.Network.OperationResult.Warning; break;
                            default: reader.ThrowEnumException(typeof(SollaRix.Services.Enums.Network.OperationResult), rawResult2); break;
                        }
                        obj.OpResult = tmp25;
                        break;
                    }
                    // Unknown tags are skipped after the target exists, exactly as in the player
                    // reader.
                    default:
                    {
                        if (obj == null)
                        {
                            SollaRix.Services.Containers.Raid.Maps.PveRaidMapContainer tmp26 = new SollaRix.Services.Containers.Raid.Maps.PveRaidMapContainer();
                            ProtoReader.NoteObject(tmp26, reader);
                            obj = tmp26;
                        }
                        reader.SkipField();
                        break;
                    }
                }
            }
            // An empty PVE message also yields a fresh instance rather than null.
            if (obj == null)
            {
                SollaRix.Services.Containers.Raid.Maps.PveRaidMapContainer tmp27 = new SollaRix.Services.Containers.Raid.Maps.PveRaidMapContainer();
                ProtoReader.NoteObject(tmp27, reader);
                obj = tmp27;
            }
            return obj;
        }

        /// <summary>
        /// Writes a ReplayRaidMapContainer as tags 1 to 16. It nests the attacker and defender
        /// info, command frames, common map and resources as sub-items, and writes three repeated
        /// fields element by element.
        /// </summary>
        private static void Write(SollaRix.Services.Containers.Raid.Maps.ReplayRaidMapContainer obj, ProtoWriter writer)
        {
            SollaRix.Services.Containers.Raid.Replay.ReplayPlayerInfoContainer tmp1 = obj.Attacker;
            if (tmp1 != null)
            {
                // Attacker and Defender share one container type but are kept apart by their tags,
                // 1 and 8.
                ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writer);
                global::ProtoBuf.SubItemToken token1 = ProtoWriter.StartSubItem(tmp1, writer);
                Write(tmp1, writer);
                ProtoWriter.EndSubItem(token1, writer);
            }
            // Champion ids are written unpacked, with a separate tag-2 header per element. An
            // array {5, 0, 7} yields the pairs (16, 5), (16, 0) and (16, 7); unlike single ints,
            // zeros inside the array are kept. A null array and an empty array both write nothing,
            // so the wire cannot tell them apart.
            int[] tmp2 = obj.AvailableChampions;
            if (tmp2 != null)
            {
                int[] tmp3 = tmp2;
                for (int tmp4 = default(int); tmp4 < tmp3.Length; tmp4++)
                {
                    int tmp5 = tmp3[tmp4];
                    ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, writer);
                    ProtoWriter.WriteInt32(tmp5, writer);
                }
            }
            // AvailableGold and AvailableMana use the zero-means-absent rule at tags 3 and 4.
            int tmp6 = obj.AvailableGold;
            if (tmp6 != default(int))
            {
                ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, writer);
                ProtoWriter.WriteInt32(tmp6, writer);
            }
            int tmp7 = obj.AvailableMana;
            if (tmp7 != default(int))
            {
                ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, writer);
                ProtoWriter.WriteInt32(tmp7, writer);
            }
            SollaRix.Services.Containers.Raid.Replay.ReplayCommandFramesListContainer tmp8 = obj.Commands;
            if (tmp8 != null)
            {
                // The command frames list is a single nested container at tag 5, not a repeated
                // field, so it appears at most once per message.
                ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.String, writer);
                global::ProtoBuf.SubItemToken token2 = ProtoWriter.StartSubItem(tmp8, writer);
                Write(tmp8, writer);
                ProtoWriter.EndSubItem(token2, writer);
            }
            SollaRix.Services.Containers.Maps.CommonMapContainer tmp9 = obj.CommonMap;
            if (tmp9 != null)
            {
                ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.String, writer);
                global::ProtoBuf.SubItemToken token3 = ProtoWriter.StartSubItem(tmp9, writer);
                Write(tmp9, writer);
                ProtoWriter.EndSubItem(token3, writer);
            }
            string tmp10 = obj.DebugMessage;
            if (tmp10 != null)
            {
                ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.String, writer);
                ProtoWriter.WriteString(tmp10, writer);
            }
            SollaRix.Services.Containers.Raid.Replay.ReplayPlayerInfoContainer tmp11 = obj.Defender;
            if (tmp11 != null)
            {
                ProtoWriter.WriteFieldHeader(8, global::ProtoBuf.WireType.String, writer);
                global::ProtoBuf.SubItemToken token4 = ProtoWriter.StartSubItem(tmp11, writer);
                Write(tmp11, writer);
                ProtoWriter.EndSubItem(token4, writer);
            }
            // Each looted building becomes its own tag-9 sub-item, written in list order. The
            // foreach over a List throws if the list is changed while the write runs.
            System.Collections.Generic.List<SollaRix.Services.Containers.Raid.RobberryContainer> tmp12 = obj.LootedBuildings;
            if (tmp12 != null)
            {
                System.Collections.Generic.List<SollaRix.Services.Containers.Raid.RobberryContainer> tmp13 = tmp12;
                foreach (SollaRix.Services.Containers.Raid.RobberryContainer tmp14 in tmp13)
                {
                    ProtoWriter.WriteFieldHeader(9, global::ProtoBuf.WireType.String, writer);
                    global::ProtoBuf.SubItemToken token5 = ProtoWriter.StartSubItem(tmp14, writer);
                    Write(tmp14, writer);
                    ProtoWriter.EndSubItem(token5, writer);
                }
            }
            SollaRix.Services.Enums.Network.OperationResult tmp15 = obj.OpResult;
            if (tmp15 != default(SollaRix.Services.Enums.Network.OperationResult))
            {
                // The result is at tag 10 in this type, with the same 0 to 3 mapping and exception
                // on unnamed values.
                ProtoWriter.WriteFieldHeader(10, global::ProtoBuf.WireType.Variant, writer);
                switch (tmp15)
                {
                    case SollaRix.Services.Enums.Network.OperationResult.Nop: ProtoWriter.WriteInt32((int)0, writer); break;
                    case SollaRix.Services.Enums.Network.OperationResult.Ok:  ProtoWriter.WriteInt32((int)1, writer); break;
                    case SollaRix.Services.Enums.Network.OperationResult.Error:  ProtoWriter.WriteInt32((int)2, writer); break;
                    case SollaRix.Services.Enums.Network.OperationResult.Warning:   ProtoWriter.WriteInt32((int)3, writer); break;
                    default: ProtoWriter.ThrowEnumException(writer, tmp15); break;
                }
            }
            // A raid id of 0 is omitted, like the other ints.
            int tmp16 = obj.RaidId;
            if (tmp16 != default(int))
            {
                ProtoWriter.WriteFieldHeader(11, global::ProtoBuf.WireType.Variant, writer);
                ProtoWriter.WriteInt32(tmp16, writer);
            }
            SollaRix.Services.Containers.Raid.Replay.ReplayResourcesListContainer tmp17 = obj.Resources;
            if (tmp17 != null)
            {
                // Resources is one nested container at tag 12, framed by its own token.
                ProtoWriter.WriteFieldHeader(12, global::ProtoBuf.WireType.String, writer);
                global::ProtoBuf.SubItemToken token6 = ProtoWriter.StartSubItem(tmp17, writer);
                Write(tmp17, writer);
                ProtoWriter.EndSubItem(token6, writer);
            }
            // Each tile gets its own tag-13 sub-item in array order. StartSubItem is given null
            // here rather than the element, so no instance is passed to the writer for these
            // sub-items.
            SollaRix.Services.Tile[] tmp18 = obj.RoadblockTiles;
            if (tmp18 != null)
            {
                SollaRix.Services.Tile[] tmp19 = tmp18;
                for (int tmp20 = default(int); tmp20 < tmp19.Length; tmp20++)
                {
                    SollaRix.Services.Tile tmp21 = tmp19[tmp20];
                    ProtoWriter.WriteFieldHeader(13, global::ProtoBuf.WireType.String, writer);
                    global::ProtoBuf.SubItemToken token7 = ProtoWriter.StartSubItem(null, writer);
                    Write(tmp21, writer);
                    ProtoWriter.EndSubItem(token7, writer);
                }
            }
            // The town hall amounts follow the zero-means-absent rule at tags 14 and 15. Key 14 is
            // (14 << 3) = 112, which still fits in one byte.
            int tmp22 = obj.TownHallGold;
            if (tmp22 != default(int))
            {
                ProtoWriter.WriteFieldHeader(14, global::ProtoBuf.WireType.Variant, writer);
                ProtoWriter.WriteInt32(tmp22, writer);
            }
            int tmp23 = obj.TownHallMana;
            if (tmp23 != default(int))
            {
                ProtoWriter.WriteFieldHeader(15, global::ProtoBuf.WireType.Variant, writer);
                ProtoWriter.WriteInt32(tmp23, writer);
            }
            // UsedChampions at tag 16 has key 16 << 3 = 128, which no longer fits in one varint
            // byte. Each element therefore costs a two-byte key, 0x80 0x01, before its value.
            int[] tmp24 = obj.UsedChampions;
            if (tmp24 != null)
            {
                int[] tmp25 = tmp24;
                // As with AvailableChampions, each element is written even when it is zero, and a
                // null or empty array writes nothing.
                for (int tmp26 = default(int); tmp26 < tmp25.Length; tmp26++)
                {
                    int tmp27 = tmp25[tmp26];
                    ProtoWriter.WriteFieldHeader(16, global::ProtoBuf.WireType.Variant, writer);
                    ProtoWriter.WriteInt32(tmp27, writer);
                }
            }
        }
    }
