/*
 * Converts three reference containers to and from the protobuf wire format by hand, using
 * protobuf-net's low-level ProtoWriter and ProtoReader. Each Write emits its fields in ascending
 * field-number order and leaves out zero numbers, zero-valued enums and null strings. Each Read
 * loops over field headers, creates the target object on first use and fills only the fields it
 * meets. Enums travel as fixed wire integers chosen per member through explicit switches, so
 * values with no named member throw on both sides. The list container nests entry containers as
 * length-delimited sub-messages by calling the entry container's Write and Read for each element.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;

public sealed partial class NetworkContainersSerializer : TypeModel
{
    /// <summary>
    /// Writes only the field bodies, tags 1 to 6, with no length prefix of its own; any enclosing
    /// message or sub-item must already be open on dest.
    /// </summary>
    private static void Write(SollaRix.Services.Containers.References.Chars.TowerBuildingCharItemContainer obj, ProtoBuf.ProtoWriter dest)
    {
        // Only the exact type is accepted, so a derived instance is rejected rather than written
        // as if it were the base type.
        if(obj.GetType() != typeof(SollaRix.Services.Containers.References.Chars.TowerBuildingCharItemContainer)) TypeModel.ThrowUnexpectedSubtype(typeof(SollaRix.Services.Containers.References.Chars.TowerBuildingCharItemContainer), obj.GetType());
        int tmp1 = obj.CharId;
        // Zero is the default and is not written, so a reader sees no field 1 and keeps whatever
        // CharId the constructed object already holds. Example: CharId 5 gives header byte 0x08
        // (field 1 shifted left 3, wire type 0) followed by the varint 0x05.
        if(tmp1 != (int)0)
        {
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
            ProtoWriter.WriteInt32(tmp1, dest);
        }
        string tmp2 = obj.DebugMessage;
        // Null is omitted, but an empty string is still written as header 0x12 with length 0, so
        // on a round trip it arrives as an empty string and is assigned.
        if(tmp2 != null)
        {
            ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
            ProtoWriter.WriteString(tmp2, dest);
        }
        SollaRix.Services.Enums.Network.OperationResult tmp3 = obj.OpResult;
        // The test uses the enum's underlying value, but the number actually sent comes from the
        // switch below, so the wire value is bound to the member name rather than to its numeric
        // value in the enum declaration.
        if(tmp3 != 0)
        {
            ProtoWriter.WriteFieldHeader(3, WireType.Variant, dest);
            switch (tmp3)
            {
            case SollaRix.Services.Enums.Network.OperationResult.Nop:
                ProtoWriter.WriteInt32(0, dest);
                break;
            case SollaRix.Services.Enums.Network.OperationResult.Ok:
                ProtoWriter.WriteInt32(1, dest);
                break;
            case SollaRix.Services.Enums.Network.OperationResult.Error:
                ProtoWriter.WriteInt32(2, dest);
                break;
            case SollaRix.Services.Enums.Network.OperationResult.Warning:
                ProtoWriter.WriteInt32(3, dest);
                break;
            // A value with no named member throws through ThrowEnumException; by then the field-3
            // header has already been written to dest.
            default:
                ProtoWriter.ThrowEnumException(dest, tmp3);
                break;
            }
        }
        // TbLevel follows the same zero-skipping rule as CharId, so level 0 and an absent level
        // look identical on the wire.
        int tmp4 = obj.TbLevel;
        if(tmp4 != (int)0)
        {
            ProtoWriter.WriteFieldHeader(4, WireType.Variant, dest);
            ProtoWriter.WriteInt32(tmp4, dest);
        }
        SollaRix.Services.Enums.TowerBuildings.TbTypes tmp5 = obj.TbType;
        if(tmp5 != 0)
        {
            ProtoWriter.WriteFieldHeader(5, WireType.Variant, dest);
            // Building types use wire numbers 1 to 14 with no wire 0; the matching Read rejects 0
            // in the same way.
            switch (tmp5)
            {
            case SollaRix.Services.Enums.TowerBuildings.TbTypes.GoldMine:
                ProtoWriter.WriteInt32(1, dest);
                break;
            case SollaRix.Services.Enums.TowerBuildings.TbTypes.ManaMine:
                ProtoWriter.WriteInt32(2, dest);
                break;
            case SollaRix.Services.Enums.TowerBuildings.TbTypes.StraightTile:
                ProtoWriter.WriteInt32(3, dest);
                break;
            case SollaRix.Services.Enums.TowerBuildings.TbTypes.GoldStorage:
                ProtoWriter.WriteInt32(4, dest);
                break;
            case SollaRix.Services.Enums.TowerBuildings.TbTypes.ManaStorage:
                ProtoWriter.WriteInt32(5, dest);
                break;
            case SollaRix.Services.Enums.TowerBuildings.TbTypes.Trap:
                ProtoWriter.WriteInt32(6, dest);
                break;
            case SollaRix.Services.Enums.TowerBuildings.TbTypes.Building:
                ProtoWriter.WriteInt32(7, dest);
                break;
            case SollaRix.Services.Enums.TowerBuildings.TbTypes.TownHall:
                ProtoWriter.WriteInt32(8, dest);
                break;
            case SollaRix.Services.Enums.TowerBuildings.TbTypes.Forge:
                ProtoWriter.WriteInt32(9, dest);
                break;
            case SollaRix.Services.Enums.TowerBuildings.TbTypes.Tavern:
                ProtoWriter.WriteInt32(10, dest);
                break;
            case SollaRix.Services.Enums.TowerBuildings.TbTypes.HutBuilder:
                ProtoWriter.WriteInt32(11, dest);
                break;
            case SollaRix.Services.Enums.TowerBuildings.TbTypes.Portal:
                ProtoWriter.WriteInt32(12, dest);
                break;
            case SollaRix.Services.Enums.TowerBuildings.TbTypes.LTurnTile:
                ProtoWriter.WriteInt32(13, dest);
                break;
            case SollaRix.Services.Enums.TowerBuildings.TbTypes.TTurnTile:
                ProtoWriter.WriteInt32(14, dest);
                break;
            default:
                ProtoWriter.ThrowEnumException(dest, tmp5);
                break;
            }
        }
        // TowerBuilingId is written last as field 6, keeping the ascending tag order used
        // throughout this writer.
        int tmp6 = obj.TowerBuilingId;
        if(tmp6 != (int)0)
        {
            ProtoWriter.WriteFieldHeader(6, WireType.Variant, dest);
            ProtoWriter.WriteInt32(tmp6, dest);
        }
    }
    /// <summary>
    /// Fills obj, or a new instance when obj is null, from the fields of one message until
    /// ReadFieldHeader returns 0 at the end of the current message or sub-item. Fields may arrive
    /// in any order and may repeat; a repeated scalar overwrites the earlier value.
    /// </summary>
    private static SollaRix.Services.Containers.References.Chars.TowerBuildingCharItemContainer Read(SollaRix.Services.Containers.References.Chars.TowerBuildingCharItemContainer obj, ProtoReader source)
        {
            int num;
            while ((num = source.ReadFieldHeader()) > 0) { switch (num)
            {
            default:
                // Every branch creates the object on first use and registers it with NoteObject,
                // so the instance exists and is known to the reader even when the first field met
                // is one that gets skipped.
                if(obj == null)
                    ProtoReader.NoteObject(obj = new SollaRix.Services.Containers.References.Chars.TowerBuildingCharItemContainer(), source);
                // Unknown field numbers are skipped whole, whatever their wire type, so a sender
                // with extra fields does not break this reader.
                source.SkipField();
                continue;
            case (int)1:
                if(obj == null)
                    ProtoReader.NoteObject(obj = new SollaRix.Services.Containers.References.Chars.TowerBuildingCharItemContainer(), source);
                int num2 = source.ReadInt32();
                obj.CharId = num2;
                continue;
            case (int)2:
                if(obj == null)
                    ProtoReader.NoteObject(obj = new SollaRix.Services.Containers.References.Chars.TowerBuildingCharItemContainer(), source);
                string tmp1 = source.ReadString();
                // Only a non-null result is assigned, so the property otherwise keeps the value it
                // already had.
                if(tmp1 != null) obj.DebugMessage = tmp1;
                continue;
            case (int)3:
                if(obj == null)
                    ProtoReader.NoteObject(obj = new SollaRix.Services.Containers.References.Chars.TowerBuildingCharItemContainer(), source);
                int tmp3 = (int)source.ReadInt32();
                SollaRix.Services.Enums.Network.OperationResult tmp2 = default(SollaRix.Services.Enums.Network.OperationResult);
                // Wire numbers 0 to 3 map back to members; any other number throws, so an
                // unrecognized result code fails here instead of being stored as an unnamed enum
                // value.
                switch (tmp3)
                {
                case (int)0:
                    tmp2 = SollaRix.Services.Enums.Network.OperationResult.Nop;
                    break;
                case (int)1:
                    tmp2 = SollaRix.Services.Enums.Network.OperationResult.Ok;
                    break;
                case (int)2:
                    tmp2 = SollaRix.Services.Enums.Network.OperationResult.Error;
                    break;
                case (int)3:
                    tmp2 = SollaRix.Services.Enums.Network.OperationResult.Warning;
                    break;
                default:
                    source.ThrowEnumException(typeof(SollaRix.Services.Enums.Network.OperationResult), tmp3);
                    break;
                }
                SollaRix.Services.Enums.Network.OperationResult tmp4 = tmp2;
                obj.OpResult = tmp4;
                continue;
            case (int)4:
                if(obj == null)
                    ProtoReader.NoteObject(obj = new SollaRix.Services.Containers.References.Chars.TowerBuildingCharItemContainer(), source);
                // TbLevel is taken as sent; no range check is made, so negative or very large
                // levels are stored unchanged.
                int num3 = source.ReadInt32();
                obj.TbLevel = num3;
                continue;
            case (int)5:
                if(obj == null)
                    ProtoReader.NoteObject(obj = new SollaRix.Services.Containers.References.Chars.TowerBuildingCharItemContainer(), source);
                int tmp6 = (int)source.ReadInt32();
                SollaRix.Services.Enums.TowerBuildings.TbTypes tmp5 = default(SollaRix.Services.Enums.TowerBuildings.TbTypes);
                // Wire 0 is absent from this switch and throws, which matches the writer never
                // sending 0 for this field.
                switch (tmp6)
                {
                case (int)1:
                    tmp5 = SollaRix.Services.Enums.TowerBuildings.TbTypes.GoldMine;
                    break;
                case (int)2:
                    tmp5 = SollaRix.Services.Enums.TowerBuildings.TbTypes.ManaMine;
                    break;
                case (int)3:
                    tmp5 = SollaRix.Services.Enums.TowerBuildings.TbTypes.StraightTile;
                    break;
                case (int)4:
                    tmp5 = SollaRix.Services.Enums.TowerBuildings.TbTypes.GoldStorage;
                    break;
                case (int)5:
                    tmp5 = SollaRix.Services.Enums.TowerBuildings.TbTypes.ManaStorage;
                    break;
                case (int)6:
                    tmp5 = SollaRix.Services.Enums.TowerBuildings.TbTypes.Trap;
                    break;
                case (int)7:
                    tmp5 = SollaRix.Services.Enums.TowerBuildings.TbTypes.Building;
                    break;
                case (int)8:
                    tmp5 = SollaRix.Services.Enums.TowerBuildings.TbTypes.TownHall;
                    break;
                case (int)9:
                    tmp5 = SollaRix.Services.Enums.TowerBuildings.TbTypes.Forge;
                    break;
                case (int)10:
                    tmp5 = SollaRix.Services.Enums.TowerBuildings.TbTypes.Tavern;
                    break;
                case (int)11:
                    tmp5 = SollaRix.Services.Enums.TowerBuildings.TbTypes.HutBuilder;
                    break;
                case (int)12:
                    tmp5 = SollaRix.Services.Enums.TowerBuildings.TbTypes.Portal;
                    break;
                case (int)13:
                    tmp5 = SollaRix.Services.Enums.TowerBuildings.TbTypes.LTurnTile;
                    break;
                case (int)14:
                    tmp5 = SollaRix.Services.Enums.TowerBuildings.TbTypes.TTurnTile;
                    break;
                default:
                    source.ThrowEnumException(typeof(SollaRix.Services.Enums.TowerBuildings.TbTypes), tmp6);
                    break;
                }
                SollaRix.Services.Enums.TowerBuildings.TbTypes tmp7 = tmp5;
                obj.TbType = tmp7;
                continue;
            case (int)6:
                if(obj == null)
                    ProtoReader.NoteObject(obj = new SollaRix.Services.Containers.References.Chars.TowerBuildingCharItemContainer(), source);
                int num4 = source.ReadInt32();
                obj.TowerBuilingId = num4;
                continue;
            }}
            // A message with no fields still yields a fresh instance when none was passed in, so
            // this method does not return null.
            if(obj == null)
                ProtoReader.NoteObject(obj = new SollaRix.Services.Containers.References.Chars.TowerBuildingCharItemContainer(), source);
            return obj;
        }
    /// <summary>
    /// Writes a property entry as tags 1 to 6; DebugMessage is tag 1 here but tag 2 in the other
    /// two containers, so field numbers must be checked per container and not copied between them.
    /// </summary>
    private static void Write(SollaRix.Services.Containers.References.CommonProperties.CommonPropertEntryContainer obj, ProtoBuf.ProtoWriter dest)
    {
        // Same exact-type rule as the other writers: a derived instance throws before anything is
        // written.
        if(obj.GetType() != typeof(SollaRix.Services.Containers.References.CommonProperties.CommonPropertEntryContainer)) TypeModel.ThrowUnexpectedSubtype(typeof(SollaRix.Services.Containers.References.CommonProperties.CommonPropertEntryContainer), obj.GetType());
        string tmp1 = obj.DebugMessage;
        if(tmp1 != null)
        {
            ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
            ProtoWriter.WriteString(tmp1, dest);
        }
        // Id is a string, sent as field 2 with wire type 2 (header byte 0x12), not as a varint
        // like the integer ids elsewhere.
        string tmp2 = obj.Id;
        if(tmp2 != null)
        {
            ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
            ProtoWriter.WriteString(tmp2, dest);
        }
        SollaRix.Services.Enums.Network.OperationResult tmp3 = obj.OpResult;
        if(tmp3 != 0)
        {
            ProtoWriter.WriteFieldHeader(3, WireType.Variant, dest);
            switch (tmp3)
            {
            case SollaRix.Services.Enums.Network.OperationResult.Nop:
                ProtoWriter.WriteInt32(0, dest);
                break;
            case SollaRix.Services.Enums.Network.OperationResult.Ok:
                ProtoWriter.WriteInt32(1, dest);
                break;
            case SollaRix.Services.Enums.Network.OperationResult.Error:
                ProtoWriter.WriteInt32(2, dest);
                break;
            case SollaRix.Services.Enums.Network.OperationResult.Warning:
                ProtoWriter.WriteInt32(3, dest);
                break;
            default:
                ProtoWriter.ThrowEnumException(dest, tmp3);
                break;
            }
        }
        // PropDesc, PropType and PropValue are sent as independent plain strings; nothing here
        // checks that PropValue matches PropType.
        string tmp4 = obj.PropDesc;
        if(tmp4 != null)
        {
            ProtoWriter.WriteFieldHeader(4, WireType.String, dest);
            ProtoWriter.WriteString(tmp4, dest);
        }
        string tmp5 = obj.PropType;
        if(tmp5 != null)
        {
            ProtoWriter.WriteFieldHeader(5, WireType.String, dest);
            ProtoWriter.WriteString(tmp5, dest);
        }
        string tmp6 = obj.PropValue;
        if(tmp6 != null)
        {
            ProtoWriter.WriteFieldHeader(6, WireType.String, dest);
            ProtoWriter.WriteString(tmp6, dest);
        }
    }
    /// <summary>
    /// Reads one property entry, whether it is a whole message or a sub-item opened by the list
    /// reader, with the same lazy creation and null-string rules as the reader above.
    /// </summary>
    private static SollaRix.Services.Containers.References.CommonProperties.CommonPropertEntryContainer Read(SollaRix.Services.Containers.References.CommonProperties.CommonPropertEntryContainer obj, ProtoReader source)
        {
            int num;
            while ((num = source.ReadFieldHeader()) > 0) { switch (num)
            {
            default:
                if(obj == null)
                    ProtoReader.NoteObject(obj = new SollaRix.Services.Containers.References.CommonProperties.CommonPropertEntryContainer(), source);
                // Unknown tags are consumed with SkipField so that the following header is read
                // from the right position.
                source.SkipField();
                continue;
            case (int)1:
                if(obj == null)
                    ProtoReader.NoteObject(obj = new SollaRix.Services.Containers.References.CommonProperties.CommonPropertEntryContainer(), source);
                string tmp1 = source.ReadString();
                if(tmp1 != null) obj.DebugMessage = tmp1;
                continue;
            case (int)2:
                if(obj == null)
                    ProtoReader.NoteObject(obj = new SollaRix.Services.Containers.References.CommonProperties.CommonPropertEntryContainer(), source);
                // A string Id is assigned only when non-null, so a reused obj keeps its Id if
                // ReadString yields null.
                string tmp2 = source.ReadString();
                if(tmp2 != null) obj.Id = tmp2;
                continue;
            case (int)3:
                if(obj == null)
                    ProtoReader.NoteObject(obj = new SollaRix.Services.Containers.References.CommonProperties.CommonPropertEntryContainer(), source);
                // The OperationResult mapping is the same 0 to 3 table used by the other readers;
                // any other number throws.
                int tmp4 = (int)source.ReadInt32();
                SollaRix.Services.Enums.Network.OperationResult tmp3 = default(SollaRix.Services.Enums.Network.OperationResult);
                switch (tmp4)
                {
                case (int)0:
                    tmp3 = SollaRix.Services.Enums.Network.OperationResult.Nop;
                    break;
                case (int)1:
                    tmp3 = SollaRix.Services.Enums.Network.OperationResult.Ok;
                    break;
                case (int)2:
                    tmp3 = SollaRix.Services.Enums.Network.OperationResult.Error;
                    break;
                case (int)3:
                    tmp3 = SollaRix.Services.Enums.Network.OperationResult.Warning;
                    break;
                default:
                    source.ThrowEnumException(typeof(SollaRix.Services.Enums.Network.OperationResult), tmp4);
                    break;
                }
                SollaRix.Services.Enums.Network.OperationResult tmp5 = tmp3;
                obj.OpResult = tmp5;
                continue;
            case (int)4:
                if(obj == null)
                    ProtoReader.NoteObject(obj = new SollaRix.Services.Containers.References.CommonProperties.CommonPropertEntryContainer(), source);
                string tmp6 = source.ReadString();
                if(tmp6 != null) obj.PropDesc = tmp6;
                continue;
            case (int)5:
                if(obj == null)
                    ProtoReader.NoteObject(obj = new SollaRix.Services.Containers.References.CommonProperties.CommonPropertEntryContainer(), source);
                string tmp7 = source.ReadString();
                if(tmp7 != null) obj.PropType = tmp7;
                continue;
            case (int)6:
                if(obj == null)
                    ProtoReader.NoteObject(obj = new SollaRix.Services.Containers.References.CommonProperties.CommonPropertEntryContainer(), source);
                string tmp8 = source.ReadString();
                if(tmp8 != null) obj.PropValue = tmp8;
                continue;
            }}
            if(obj == null)
                ProtoReader.NoteObject(obj = new SollaRix.Services.Containers.References.CommonProperties.CommonPropertEntryContainer(), source);
            return obj;
        }
    /// <summary>
    /// Writes the entries as repeated field-1 records, then DebugMessage as tag 2 and OpResult as
    /// tag 3.
    /// </summary>
    private static void Write(SollaRix.Services.Containers.References.CommonProperties.CommonPropertyListContainer obj, ProtoBuf.ProtoWriter dest)
    {
        if(obj.GetType() != typeof(SollaRix.Services.Containers.References.CommonProperties.CommonPropertyListContainer)) TypeModel.ThrowUnexpectedSubtype(typeof(SollaRix.Services.Containers.References.CommonProperties.CommonPropertyListContainer), obj.GetType());
        System.Collections.Generic.List<SollaRix.Services.Containers.References.CommonProperties.CommonPropertEntryContainer> tmp1 = obj.CommonPropertEntryContainersList;
        // A null list and an empty list both write nothing, so after a round trip a reader cannot
        // tell them apart.
        if(tmp1 != null)
        { System.Collections.Generic.List<SollaRix.Services.Containers.References.CommonProperties.CommonPropertEntryContainer>.Enumerator tmp2 = tmp1.GetEnumerator(); while(tmp2.MoveNext()) {
            // Each element gets its own header, byte 0x0A (field 1, wire type 2). Example: three
            // entries produce three separate field-1 records, not one packed block.
            ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
            // StartSubItem opens a length-delimited region that EndSubItem closes once the nested
            // Write has finished, so these three calls must stay paired in this order.
            SubItemToken tmp3 = ProtoWriter.StartSubItem(tmp2.Current, dest);
            Write(tmp2.Current, dest);
            ProtoWriter.EndSubItem(tmp3, dest);
        }}
        string tmp4 = obj.DebugMessage;
        if(tmp4 != null)
        {
            ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
            ProtoWriter.WriteString(tmp4, dest);
        }
        SollaRix.Services.Enums.Network.OperationResult tmp5 = obj.OpResult;
        if(tmp5 != 0)
        {
            ProtoWriter.WriteFieldHeader(3, WireType.Variant, dest);
            switch (tmp5)
            {
            case SollaRix.Services.Enums.Network.OperationResult.Nop:
                ProtoWriter.WriteInt32(0, dest);
                break;
            case SollaRix.Services.Enums.Network.OperationResult.Ok:
                ProtoWriter.WriteInt32(1, dest);
                break;
            case SollaRix.Services.Enums.Network.OperationResult.Error:
                ProtoWriter.WriteInt32(2, dest);
                break;
            case SollaRix.Services.Enums.Network.OperationResult.Warning:
                ProtoWriter.WriteInt32(3, dest);
                break;
            default:
                ProtoWriter.ThrowEnumException(dest, tmp5);
                break;
            }
        }
    }
    /// <summary>
    /// Reads the list container; list entries are read as nested sub-messages through the entry
    /// container's Read, and all other fields follow the same rules as the readers above.
    /// </summary>
    private static SollaRix.Services.Containers.References.CommonProperties.CommonPropertyListContainer Read(SollaRix.Services.Containers.References.CommonProperties.CommonPropertyListContainer obj, ProtoReader source)
        {
            int num;
            while ((num = source.ReadFieldHeader()) > 0) { switch (num)
            {
            default:
                if(obj == null)
                    ProtoReader.NoteObject(obj = new SollaRix.Services.Containers.References.CommonProperties.CommonPropertyListContainer(), source);
                source.SkipField();
                continue;
            case (int)1:
                if(obj == null)
                    ProtoReader.NoteObject(obj = new SollaRix.Services.Containers.References.CommonProperties.CommonPropertyListContainer(), source);
                {
                    // An existing list on obj is reused and appended to, so reading into a
                    // populated obj merges rather than replaces. Example: obj holding 2 entries
                    // plus 3 incoming entries leaves the same list with 5.
                    List<SollaRix.Services.Containers.References.CommonProperties.CommonPropertEntryContainer> tmp1 = obj.CommonPropertEntryContainersList;
                    List<SollaRix.Services.Containers.References.CommonProperties.CommonPropertEntryContainer> tmp2 = tmp1;
                    if(tmp1 == null)
                    {
                        tmp1 = new List<SollaRix.Services.Containers.References.CommonProperties.CommonPropertEntryContainer>();
                    }
                    // Keeping the field number lets the do-while consume a run of consecutive
                    // field-1 records in one pass; TryReadFieldHeader advances only when the next
                    // header carries that same number.
                    int tmp3 = source.FieldNumber;
                    do
                    {
                    // Each entry is length-delimited, so StartSubItem limits the nested Read to
                    // that entry's bytes and EndSubItem returns to the outer message.
                    SubItemToken tmp8 = ProtoReader.StartSubItem(source);
                    // Passing null makes the entry Read build a new entry for every element
                    // instead of merging into an earlier one.
                    SollaRix.Services.Containers.References.CommonProperties.CommonPropertEntryContainer tmp9 = Read((SollaRix.Services.Containers.References.CommonProperties.CommonPropertEntryContainer)null, source);
                    ProtoReader.EndSubItem(tmp8, source);
                    tmp1.Add(tmp9);
                    } while (source.TryReadFieldHeader(tmp3));
                    // tmp2 ends null when the original list was reused, so the setter runs only
                    // when a new list had to be created. Entries separated by other fields come
                    // through later passes of the outer loop and append to this same list, since
                    // by then it is set on obj.
                    tmp2 = ((object) tmp2 == (object) tmp1) ? null : tmp1;
                    if(tmp2 != null)
                    obj.CommonPropertEntryContainersList = tmp2;
                }
                continue;
            case (int)2:
                if(obj == null)
                    ProtoReader.NoteObject(obj = new SollaRix.Services.Containers.References.CommonProperties.CommonPropertyListContainer(), source);
                string tmp4 = source.ReadString();
                if(tmp4 != null) obj.DebugMessage = tmp4;
                continue;
            case (int)3:
                if(obj == null)
                    ProtoReader.NoteObject(obj = new SollaRix.Services.Containers.References.CommonProperties.CommonPropertyListContainer(), source);
                // The OperationResult wire number is mapped through the same fixed 0 to 3 table as
                // in the writer.
                int tmp6 = (int)source.ReadInt32();
                SollaRix.Services.Enums.Network.OperationResult tmp5 = default(SollaRix.Services.Enums.Network.OperationResult);
                switch (tmp6)
                {
                case (int)0:
                    tmp5 = SollaRix.Services.Enums.Network.OperationResult.Nop;
                    break;
                case (int)1:
                    tmp5 = SollaRix.Services.Enums.Network.OperationResult.Ok;
                    break;
                case (int)2:
                    tmp5 = SollaRix.Services.Enums.Network.OperationResult.Error;
                    break;
                case (int)3:
                    tmp5 = SollaRix.Services.Enums.Network.OperationResult.Warning;
                    break;
                default:
                    source.ThrowEnumException(typeof(SollaRix.Services.Enums.Network.OperationResult), tmp6);
                    break;
                }
                SollaRix.Services.Enums.Network.OperationResult tmp7 = tmp5;
                obj.OpResult = tmp7;
                continue;
            }}
            // An empty message still returns a new list container, whose
            // CommonPropertEntryContainersList is left as the constructor set it.
            if(obj == null)
                ProtoReader.NoteObject(obj = new SollaRix.Services.Containers.References.CommonProperties.CommonPropertyListContainer(), source);
            return obj;
        }
}
