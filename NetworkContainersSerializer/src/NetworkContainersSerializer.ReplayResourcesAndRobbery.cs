/*
 * Encodes and decodes four replay and raid containers with protobuf-net: a player info reader, a
 * resource item writer and reader, a resource list writer and reader, and a RobberryContainer
 * writer and reader. Each Write emits fields in ascending field-number order and leaves out null
 * strings and numbers or enums at their zero or default value, so the matching Read leaves those
 * properties untouched. Each Read loops over field headers until the reader reports the end of the
 * current message, creates the target object only once a first field arrives, and skips unknown
 * field numbers. The list nests its items as length-delimited sub-messages, and each item nests
 * its position through the IntVector2 Read and Write overloads.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;
using SollaRix.Services;
using SollaRix.Services.Containers.Raid;
using SollaRix.Services.Containers.Raid.Replay;
using SollaRix.Services.Enums;
using SollaRix.Services.Enums.Network;

public sealed partial class NetworkContainersSerializer : TypeModel
{
    /// <summary>
    /// Decodes a ReplayPlayerInfoContainer, merging into value when one is passed and building a
    /// new one otherwise. Fields 1, 3, 4 and 7 are plain Int32 values, 2 and 5 are strings, and 6
    /// is the OperationResult. It never returns null: an empty message still yields a fresh
    /// instance.
    /// </summary>
    private static ReplayPlayerInfoContainer Read(ReplayPlayerInfoContainer value, ProtoReader reader)
    {
        // Holds the last decoded OperationResult; it starts at the enum default and changes only
        // when field 6 carries a valid wire value.
        OperationResult opResult = default(OperationResult);
        int fieldNumber;
        // ReadFieldHeader returns 0 at the end of the message or sub-item, which ends the loop;
        // any positive number is the next field's number.
        while ((fieldNumber = reader.ReadFieldHeader()) > 0)
        {
            // The instance is created only on the first field, so a caller-supplied object is
            // reused; NoteObject registers the new instance with the reader before any field is
            // stored into it.
            if ((object)value == null)
            {
                value = new ReplayPlayerInfoContainer();
                ProtoReader.NoteObject(value, reader);
            }
            int num;
            string text;
            switch (fieldNumber)
            {
                case 1:
                    num = reader.ReadInt32();
                    value.ClanId = num;
                    break;
                case 2:
                    text = reader.ReadString();
                    // A null string leaves the existing DebugMessage unchanged rather than
                    // clearing it.
                    if (text != null)
                    {
                        value.DebugMessage = text;
                    }
                    break;
                case 3:
                    num = reader.ReadInt32();
                    value.Id = num;
                    break;
                case 4:
                    num = reader.ReadInt32();
                    value.Level = num;
                    break;
                case 5:
                    text = reader.ReadString();
                    if (text != null)
                    {
                        value.Login = text;
                    }
                    break;
                case 6:
                    num = reader.ReadInt32();
                    // Wire values 0 to 3 map to Nop, Ok, Error and Warning in that order; any
                    // other number, for example 7, goes to ThrowEnumException.
                    switch (num)
                    {
                        case 0:
                            opResult = OperationResult.Nop;
                            break;
                        case 1:
                            opResult = OperationResult.Ok;
                            break;
                        case 2:
                            opResult = OperationResult.Error;
                            break;
                        case 3:
                            opResult = OperationResult.Warning;
                            break;
                        default:
                            reader.ThrowEnumException(typeof(OperationResult), num);
                            break;
                    }
                    value.OpResult = opResult;
                    break;
                case 7:
                    num = reader.ReadInt32();
                    value.Rating = num;
                    break;
                // Unknown field numbers are skipped, so messages that carry extra fields still
                // decode.
                default:
                    reader.SkipField();
                    break;
            }
        }
        // Reached when the message had no fields and no instance was passed in; returning an empty
        // container keeps the result non-null.
        if ((object)value == null)
        {
            value = new ReplayPlayerInfoContainer();
            ProtoReader.NoteObject(value, reader);
        }
        return value;
    }

    /// <summary>
    /// Encodes a ReplayResourcesItemContainer as fields 1 to 9 in ascending order. Null strings and
    /// zero or default numeric and enum values are omitted; only Position is written
    /// unconditionally.
    /// </summary>
    private static void Write(ReplayResourcesItemContainer value, ProtoWriter writer)
    {
        string debugMessage = value.DebugMessage;
        if (debugMessage != null)
        {
            ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
            ProtoWriter.WriteString(debugMessage, writer);
        }
        string layoutType = value.LayoutType;
        if (layoutType != null)
        {
            ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
            ProtoWriter.WriteString(layoutType, writer);
        }
        OperationResult opResult = value.OpResult;
        // Nop is the default and is not written, so when field 3 is absent the matching Read
        // leaves OpResult as the instance already has it.
        if (opResult != OperationResult.Nop)
        {
            ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
            switch (opResult)
            {
                case OperationResult.Nop:
                    ProtoWriter.WriteInt32(0, writer);
                    break;
                case OperationResult.Ok:
                    ProtoWriter.WriteInt32(1, writer);
                    break;
                case OperationResult.Error:
                    ProtoWriter.WriteInt32(2, writer);
                    break;
                case OperationResult.Warning:
                    ProtoWriter.WriteInt32(3, writer);
                    break;
                default:
                    ProtoWriter.ThrowEnumException(writer, opResult);
                    break;
            }
        }
        // Integers are omitted when zero, following protobuf's default rule; a reader cannot tell
        // a 0 from a missing field, and a merged instance keeps its existing value.
        int ownerCatalogId = value.OwnerCatalogId;
        if (ownerCatalogId != 0)
        {
            ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer);
            ProtoWriter.WriteInt32(ownerCatalogId, writer);
        }
        int ownerClientId = value.OwnerClientId;
        if (ownerClientId != 0)
        {
            ProtoWriter.WriteFieldHeader(5, WireType.Variant, writer);
            ProtoWriter.WriteInt32(ownerClientId, writer);
        }
        // Position is always emitted as a length-delimited sub-message, even when its components
        // are zero; its contents come from the IntVector2 Write overload called between
        // StartSubItem and EndSubItem.
        IntVector2 position = value.Position;
        ProtoWriter.WriteFieldHeader(6, WireType.String, writer);
        // Null is passed as the instance here, whereas the list writer passes each item object;
        // EndSubItem must get this same token to finish the nested block.
        SubItemToken token = ProtoWriter.StartSubItem(null, writer);
        Write(position, writer);
        ProtoWriter.EndSubItem(token, writer);
        int resourceAmount = value.ResourceAmount;
        if (resourceAmount != 0)
        {
            ProtoWriter.WriteFieldHeader(7, WireType.Variant, writer);
            ProtoWriter.WriteInt32(resourceAmount, writer);
        }
        ResourceTypes resourceType = value.ResourceType;
        // Comparing with 0 skips the enum's zero value; the four named members are written as wire
        // values 1 to 4, so Gold becomes 1 and Unknown becomes 4.
        if (resourceType != 0)
        {
            ProtoWriter.WriteFieldHeader(8, WireType.Variant, writer);
            switch (resourceType)
            {
                case ResourceTypes.Gold:
                    ProtoWriter.WriteInt32(1, writer);
                    break;
                case ResourceTypes.Mana:
                    ProtoWriter.WriteInt32(2, writer);
                    break;
                case ResourceTypes.Gems:
                    ProtoWriter.WriteInt32(3, writer);
                    break;
                case ResourceTypes.Unknown:
                    ProtoWriter.WriteInt32(4, writer);
                    break;
                default:
                    ProtoWriter.ThrowEnumException(writer, resourceType);
                    break;
            }
        }
        // Rotation is a byte, written as a varint only when non-zero and read back with ReadByte
        // in field 9.
        byte rotation = value.Rotation;
        if (rotation != 0)
        {
            ProtoWriter.WriteFieldHeader(9, WireType.Variant, writer);
            ProtoWriter.WriteByte(rotation, writer);
        }
    }

    /// <summary>
    /// Decodes a ReplayResourcesItemContainer with the field numbers used by the Write overload
    /// above, merging into value when it is non-null. Unknown fields are skipped, and an empty
    /// message returns a new empty instance.
    /// </summary>
    private static ReplayResourcesItemContainer Read(ReplayResourcesItemContainer value, ProtoReader reader)
    {
        OperationResult opResult = default(OperationResult);
        // Like opResult, resourceType keeps the last valid decoded value; field 8 has no mapping
        // for 0, so a wire value of 0 goes to ThrowEnumException.
        ResourceTypes resourceType = default(ResourceTypes);
        int fieldNumber;
        while ((fieldNumber = reader.ReadFieldHeader()) > 0)
        {
            if ((object)value == null)
            {
                value = new ReplayResourcesItemContainer();
                ProtoReader.NoteObject(value, reader);
            }
            string text;
            int num;
            // Field layout: 1 DebugMessage, 2 LayoutType, 3 OpResult, 4 OwnerCatalogId, 5
            // OwnerClientId, 6 Position, 7 ResourceAmount, 8 ResourceType, 9 Rotation.
            switch (fieldNumber)
            {
                case 1:
                    text = reader.ReadString();
                    if (text != null)
                    {
                        value.DebugMessage = text;
                    }
                    break;
                case 2:
                    text = reader.ReadString();
                    if (text != null)
                    {
                        value.LayoutType = text;
                    }
                    break;
                case 3:
                    num = reader.ReadInt32();
                    switch (num)
                    {
                        case 0:
                            opResult = OperationResult.Nop;
                            break;
                        case 1:
                            opResult = OperationResult.Ok;
                            break;
                        case 2:
                            opResult = OperationResult.Error;
                            break;
                        case 3:
                            opResult = OperationResult.Warning;
                            break;
                        default:
                            reader.ThrowEnumException(typeof(OperationResult), num);
                            break;
                    }
                    value.OpResult = opResult;
                    break;
                case 4:
                    num = reader.ReadInt32();
                    value.OwnerCatalogId = num;
                    break;
                case 5:
                    num = reader.ReadInt32();
                    value.OwnerClientId = num;
                    break;
                case 6:
                    // The current Position is passed in so it can be merged with the sub-message,
                    // and the returned value is stored back into the property after EndSubItem.
                    IntVector2 position = value.Position;
                    // StartSubItem reads the length prefix and limits the nested Read to that
                    // block; the token must be handed to EndSubItem to return to the outer
                    // message.
                    SubItemToken token = ProtoReader.StartSubItem(reader);
                    position = Read(position, reader);
                    ProtoReader.EndSubItem(token, reader);
                    value.Position = position;
                    break;
                case 7:
                    num = reader.ReadInt32();
                    value.ResourceAmount = num;
                    break;
                case 8:
                    num = reader.ReadInt32();
                    switch (num)
                    {
                        case 1:
                            resourceType = ResourceTypes.Gold;
                            break;
                        case 2:
                            resourceType = ResourceTypes.Mana;
                            break;
                        case 3:
                            resourceType = ResourceTypes.Gems;
                            break;
                        case 4:
                            resourceType = ResourceTypes.Unknown;
                            break;
                        default:
                            reader.ThrowEnumException(typeof(ResourceTypes), num);
                            break;
                    }
                    value.ResourceType = resourceType;
                    break;
                case 9:
                    byte rotation = reader.ReadByte();
                    value.Rotation = rotation;
                    break;
                default:
                    reader.SkipField();
                    break;
            }
        }
        if ((object)value == null)
        {
            value = new ReplayResourcesItemContainer();
            ProtoReader.NoteObject(value, reader);
        }
        return value;
    }

    /// <summary>
    /// Encodes a ReplayResourcesListContainer: DebugMessage as field 1, each item as a repeated
    /// field-2 sub-message, and OpResult as field 3 unless it is Nop.
    /// </summary>
    private static void Write(ReplayResourcesListContainer value, ProtoWriter writer)
    {
        string debugMessage = value.DebugMessage;
        if (debugMessage != null)
        {
            ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
            ProtoWriter.WriteString(debugMessage, writer);
        }
        ReplayResourcesItemContainer[] items = value.Items;
        if (items != null)
        {
            // Each element gets its own field header instead of a packed block. Null entries are
            // skipped, so an array of three with one null produces two field-2 sub-messages and
            // reads back as a two-element array.
            foreach (ReplayResourcesItemContainer item in items)
            {
                if ((object)item != null)
                {
                    ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
                    SubItemToken token = ProtoWriter.StartSubItem(item, writer);
                    Write(item, writer);
                    ProtoWriter.EndSubItem(token, writer);
                }
            }
        }
        // OpResult is written after all item sub-messages because fields go out in field-number
        // order.
        OperationResult opResult = value.OpResult;
        if (opResult != OperationResult.Nop)
        {
            ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
            switch (opResult)
            {
                case OperationResult.Nop:
                    ProtoWriter.WriteInt32(0, writer);
                    break;
                case OperationResult.Ok:
                    ProtoWriter.WriteInt32(1, writer);
                    break;
                case OperationResult.Error:
                    ProtoWriter.WriteInt32(2, writer);
                    break;
                case OperationResult.Warning:
                    ProtoWriter.WriteInt32(3, writer);
                    break;
                default:
                    ProtoWriter.ThrowEnumException(writer, opResult);
                    break;
            }
        }
    }

    /// <summary>
    /// Decodes a ReplayResourcesListContainer and appends any decoded items to value.Items rather
    /// than replacing them.
    /// </summary>
    private static ReplayResourcesListContainer Read(ReplayResourcesListContainer value, ProtoReader reader)
    {
        OperationResult opResult = default(OperationResult);
        int fieldNumber;
        while ((fieldNumber = reader.ReadFieldHeader()) > 0)
        {
            if ((object)value == null)
            {
                value = new ReplayResourcesListContainer();
                ProtoReader.NoteObject(value, reader);
            }
            int num;
            switch (fieldNumber)
            {
                case 1:
                    string text = reader.ReadString();
                    if (text != null)
                    {
                        value.DebugMessage = text;
                    }
                    break;
                case 2:
                    // array is the Items array taken before decoding, so items already on a
                    // passed-in instance stay ahead of the new ones.
                    ReplayResourcesItemContainer[] array = value.Items;
                    List<ReplayResourcesItemContainer> list = new List<ReplayResourcesItemContainer>();
                    // The current field number (2) is kept so TryReadFieldHeader goes on consuming
                    // consecutive field-2 entries, and stops without consuming the first header
                    // that has a different number.
                    num = reader.FieldNumber;
                    do
                    {
                        SubItemToken token = ProtoReader.StartSubItem(reader);
                        // Each element is decoded from a null starting value, so every element is
                        // a fresh instance even when the list is being merged.
                        ReplayResourcesItemContainer item = Read(default(ReplayResourcesItemContainer), reader);
                        ProtoReader.EndSubItem(token, reader);
                        list.Add(item);
                    }
                    while (reader.TryReadFieldHeader(num));
                    // Example: an existing array of 2 plus 3 newly read items gives a merged
                    // length of 5, with the old items at indexes 0 and 1 and the new ones at 2 to
                    // 4. A null existing array counts as 0 and is not copied.
                    int existingCount = array == null ? 0 : array.Length;
                    ReplayResourcesItemContainer[] merged = new ReplayResourcesItemContainer[existingCount + list.Count];
                    if (existingCount != 0)
                    {
                        array.CopyTo(merged, 0);
                    }
                    // If field 2 shows up again after some other field, this case runs again and
                    // appends the second run to the array built by the first.
                    list.CopyTo(merged, existingCount);
                    value.Items = merged;
                    break;
                case 3:
                    num = reader.ReadInt32();
                    switch (num)
                    {
                        case 0:
                            opResult = OperationResult.Nop;
                            break;
                        case 1:
                            opResult = OperationResult.Ok;
                            break;
                        case 2:
                            opResult = OperationResult.Error;
                            break;
                        case 3:
                            opResult = OperationResult.Warning;
                            break;
                        default:
                            reader.ThrowEnumException(typeof(OperationResult), num);
                            break;
                    }
                    value.OpResult = opResult;
                    break;
                default:
                    reader.SkipField();
                    break;
            }
        }
        if ((object)value == null)
        {
            value = new ReplayResourcesListContainer();
            ProtoReader.NoteObject(value, reader);
        }
        return value;
    }

    /// <summary>
    /// Encodes a RobberryContainer as fields 1 to 6, leaving out null strings, zero integers, a Nop
    /// OpResult and the zero ResourceTypes value.
    /// </summary>
    private static void Write(RobberryContainer value, ProtoWriter writer)
    {
        // Only the exact RobberryContainer type is accepted; a derived instance makes
        // ThrowUnexpectedSubtype throw, because this method knows only the base type's fields.
        if (value.GetType() != typeof(RobberryContainer))
        {
            TypeModel.ThrowUnexpectedSubtype(typeof(RobberryContainer), value.GetType());
        }
        string debugMessage = value.DebugMessage;
        if (debugMessage != null)
        {
            ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
            ProtoWriter.WriteString(debugMessage, writer);
        }
        int loot = value.Loot;
        if (loot != 0)
        {
            ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
            ProtoWriter.WriteInt32(loot, writer);
        }
        OperationResult opResult = value.OpResult;
        if (opResult != OperationResult.Nop)
        {
            ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
            switch (opResult)
            {
                case OperationResult.Nop:
                    ProtoWriter.WriteInt32(0, writer);
                    break;
                case OperationResult.Ok:
                    ProtoWriter.WriteInt32(1, writer);
                    break;
                case OperationResult.Error:
                    ProtoWriter.WriteInt32(2, writer);
                    break;
                case OperationResult.Warning:
                    ProtoWriter.WriteInt32(3, writer);
                    break;
                default:
                    ProtoWriter.ThrowEnumException(writer, opResult);
                    break;
            }
        }
        int oppnonentId = value.OppnonentId;
        if (oppnonentId != 0)
        {
            ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer);
            ProtoWriter.WriteInt32(oppnonentId, writer);
        }
        ResourceTypes resourceType = value.ResourceType;
        // Same mapping as the resource item writer: Gold, Mana, Gems and Unknown become wire
        // values 1 to 4.
        if (resourceType != 0)
        {
            ProtoWriter.WriteFieldHeader(5, WireType.Variant, writer);
            switch (resourceType)
            {
                case ResourceTypes.Gold:
                    ProtoWriter.WriteInt32(1, writer);
                    break;
                case ResourceTypes.Mana:
                    ProtoWriter.WriteInt32(2, writer);
                    break;
                case ResourceTypes.Gems:
                    ProtoWriter.WriteInt32(3, writer);
                    break;
                case ResourceTypes.Unknown:
                    ProtoWriter.WriteInt32(4, writer);
                    break;
                default:
                    ProtoWriter.ThrowEnumException(writer, resourceType);
                    break;
            }
        }
        // Written as field 6 only when non-zero; Read restores it in its case 6.
        int robberryTbClientId = value.RobberryTbClientId;
        if (robberryTbClientId != 0)
        {
            ProtoWriter.WriteFieldHeader(6, WireType.Variant, writer);
            ProtoWriter.WriteInt32(robberryTbClientId, writer);
        }
    }

    /// <summary>
    /// Decodes a RobberryContainer into value or a newly created instance, using the same field
    /// layout as the Write overload above. Unknown fields are skipped, and an empty message still
    /// returns an instance.
    /// </summary>
    private static RobberryContainer Read(RobberryContainer value, ProtoReader reader)
    {
        OperationResult opResult = default(OperationResult);
        ResourceTypes resourceType = default(ResourceTypes);
        int fieldNumber;
        while ((fieldNumber = reader.ReadFieldHeader()) > 0)
        {
            if ((object)value == null)
            {
                value = new RobberryContainer();
                ProtoReader.NoteObject(value, reader);
            }
            int num;
            switch (fieldNumber)
            {
                case 1:
                    string text = reader.ReadString();
                    if (text != null)
                    {
                        value.DebugMessage = text;
                    }
                    break;
                case 2:
                    num = reader.ReadInt32();
                    value.Loot = num;
                    break;
                case 3:
                    num = reader.ReadInt32();
                    switch (num)
                    {
                        case 0:
                            opResult = OperationResult.Nop;
                            break;
                        case 1:
                            opResult = OperationResult.Ok;
                            break;
                        case 2:
                            opResult = OperationResult.Error;
                            break;
                        case 3:
                            opResult = OperationResult.Warning;
                            break;
                        default:
                            reader.ThrowEnumException(typeof(OperationResult), num);
                            break;
                    }
                    value.OpResult = opResult;
                    break;
                case 4:
                    num = reader.ReadInt32();
                    value.OppnonentId = num;
                    break;
                case 5:
                    // As in the item reader, ResourceType accepts only wire values 1 to 4; 0 or
                    // any other number goes to ThrowEnumException.
                    num = reader.ReadInt32();
                    switch (num)
                    {
                        case 1:
                            resourceType = ResourceTypes.Gold;
                            break;
                        case 2:
                            resourceType = ResourceTypes.Mana;
                            break;
                        case 3:
                            resourceType = ResourceTypes.Gems;
                            break;
                        case 4:
                            resourceType = ResourceTypes.Unknown;
                            break;
                        default:
                            reader.ThrowEnumException(typeof(ResourceTypes), num);
                            break;
                    }
                    value.ResourceType = resourceType;
                    break;
                case 6:
                    num = reader.ReadInt32();
                    value.RobberryTbClientId = num;
                    break;
                default:
                    reader.SkipField();
                    break;
            }
        }
        // Makes sure the result is non-null when the message contained no fields and no instance
        // was passed in.
        if ((object)value == null)
        {
            value = new RobberryContainer();
            ProtoReader.NoteObject(value, reader);
        }
        return value;
    }
}
