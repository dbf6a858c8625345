/*
 * Converts three tower-building develop messages to and from the Protocol Buffer wire format:
 * TBDevContainer (written and read), TBDevListContainer (written and read, carrying an array of
 * TBDevContainer), and TBDevProccesContainer (written). Each writer emits tagged fields in tag
 * order and leaves out most default values. Each reader loops over field headers, creates the
 * target object lazily on the first field it sees, and registers the object with the reader. The
 * list writer and reader hand every element to the TBDevContainer Write and Read inside a nested
 * sub-item. Positions go through the IntVector2 Write and Read the same way.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;
using SollaRix.Services;
using SollaRix.Services.Containers.TowerBuildings.Develop;
using SollaRix.Services.Enums.Network;
using SollaRix.Services.Enums.TowerBuildings;

/// <summary>Holds the Protocol Buffer serializer infrastructure.</summary>
public sealed partial class NetworkContainersSerializer : TypeModel {
    /// <summary>
    /// Writes a TBDevContainer as tagged fields. Each scalar equal to its default (0,
    /// TimeSpan.Zero, null, Nop, a zero TbOperations) is left out, and the reader restores it from the type's
    /// own initial value. The tag numbers 1 to 11 and the enum numbers must stay identical to the
    /// ones Read expects.
    /// </summary>
    private static void Write(TBDevContainer obj, ProtoWriter writer) {
        // The check is for the exact type, so an instance of a subclass is rejected through
        // ThrowUnexpectedSubtype instead of being written with this field layout.
        if ((object)((object)obj).GetType() != (object)typeof(TBDevContainer)) ThrowUnexpectedSubtype(typeof(TBDevContainer), ((object)obj).GetType());

        int num = obj.Amount;
        if (num != 0) {
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
            ProtoWriter.WriteInt32(num, writer);
        }

        // A TimeSpan is written by BclHelpers as a nested length-delimited value, so its header
        // uses WireType.String even though it is not text. The reader mirrors this with
        // BclHelpers.ReadTimeSpan in cases 2 and 3.
        TimeSpan val = obj.BuildTimeElapsed;
        if (val != TimeSpan.Zero) {
            ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
            BclHelpers.WriteTimeSpan(val, writer);
        }

        TimeSpan val2 = obj.BuildTimeRemains;
        if (val2 != TimeSpan.Zero) {
            ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
            BclHelpers.WriteTimeSpan(val2, writer);
        }

        int num2 = obj.ClientId;
        if (num2 != 0) {
            ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer);
            ProtoWriter.WriteInt32(num2, writer);
        }

        string text = obj.DebugMessage;
        if (text != null) {
            ProtoWriter.WriteFieldHeader(5, WireType.String, writer);
            ProtoWriter.WriteString(text, writer);
        }

        int num3 = obj.Id;
        if (num3 != 0) {
            ProtoWriter.WriteFieldHeader(6, WireType.Variant, writer);
            ProtoWriter.WriteInt32(num3, writer);
        }

        OperationResult val3 = obj.OpResult;
        // Nop is the skipped default. That makes the case for Nop below unreachable, so a
        // reader that gets no field 7 must treat the result as Nop.
        if (val3 != OperationResult.Nop) {
            ProtoWriter.WriteFieldHeader(7, WireType.Variant, writer);
            switch (val3) {
                case OperationResult.Nop: ProtoWriter.WriteInt32(0, writer); break;
                case OperationResult.Ok: ProtoWriter.WriteInt32(1, writer); break;
                case OperationResult.Error: ProtoWriter.WriteInt32(2, writer); break;
                case OperationResult.Warning: ProtoWriter.WriteInt32(3, writer); break;
                default: ProtoWriter.ThrowEnumException(writer, val3); break;
            }
        }

        // Position has no default check, so field 8 appears in every TBDevContainer the writer
        // emits, even when the position is all zeros.
        IntVector2 position = obj.Position;
        ProtoWriter.WriteFieldHeader(8, WireType.String, writer);
        SubItemToken val4 = ProtoWriter.StartSubItem(null, writer);
        Write(position, writer);
        ProtoWriter.EndSubItem(val4, writer);

        byte rotation = obj.Rotation;
        if (rotation != 0) {
            ProtoWriter.WriteFieldHeader(9, WireType.Variant, writer);
            ProtoWriter.WriteByte(rotation, writer);
        }

        // The only value skipped is the enum's zero value. The named members get their own wire
        // numbers 1 to 3, and Nop goes out as 3, not 0 as it does for OperationResult. Any other
        // nonzero value throws.
        TbOperations val5 = obj.TbOperation;
        if (val5 != default(TbOperations)) {
            ProtoWriter.WriteFieldHeader(10, WireType.Variant, writer);
            switch (val5) {
                case TbOperations.Construction: ProtoWriter.WriteInt32(1, writer); break;
                case TbOperations.Upgrade: ProtoWriter.WriteInt32(2, writer); break;
                case TbOperations.Nop: ProtoWriter.WriteInt32(3, writer); break;
                default: ProtoWriter.ThrowEnumException(writer, val5); break;
            }
        }

        int towerBuildingId = obj.TowerBuildingId;
        if (towerBuildingId != 0) {
            ProtoWriter.WriteFieldHeader(11, WireType.Variant, writer);
            ProtoWriter.WriteInt32(towerBuildingId, writer);
        }
    }

    /// <summary>
    /// obj is either null or an existing instance to merge into. Fields that are absent from the
    /// stream keep the value obj already has, or the value a new TBDevContainer starts with. Each
    /// case creates the object before it sets anything, so NoteObject always sees an instance that
    /// has no fields set yet.
    /// </summary>
    private static TBDevContainer Read(TBDevContainer obj, ProtoReader reader) {
        // These start at the enum defaults so the compiler sees them as assigned. Cases 7 and 10
        // overwrite them on every valid input, and the default branches of those switches throw.
        OperationResult val5 = default(OperationResult);
        TbOperations val7 = default(TbOperations);
        int num;
        // ReadFieldHeader returns 0 at the end of the current sub-item or stream, which ends the
        // loop.
        while ((num = reader.ReadFieldHeader()) > 0) {
            int num2;
            switch (num) {
                // An unknown tag is skipped, not rejected, so a message that carries extra fields
                // can still be read. It still creates obj, so even a message that holds only
                // unknown fields yields an instance.
                default:
                    if ((object)obj == null) {
                        TBDevContainer val = new TBDevContainer();
                        ProtoReader.NoteObject(val, reader);
                        obj = val;
                    }
                    reader.SkipField();
                    break;
                case 1:
                    if ((object)obj == null) {
                        TBDevContainer val2 = new TBDevContainer();
                        ProtoReader.NoteObject(val2, reader);
                        obj = val2;
                    }
                    num2 = reader.ReadInt32();
                    obj.Amount = num2;
                    break;
                case 2: {
                        if ((object)obj == null) {
                            TBDevContainer val3 = new TBDevContainer();
                            ProtoReader.NoteObject(val3, reader);
                            obj = val3;
                        }
                        TimeSpan val4 = BclHelpers.ReadTimeSpan(reader);
                        obj.BuildTimeElapsed = val4;
                        break;
                    }
                case 3: {
                        if ((object)obj == null) {
                            TBDevContainer val3 = new TBDevContainer();
                            ProtoReader.NoteObject(val3, reader);
                            obj = val3;
                        }
                        TimeSpan val4 = BclHelpers.ReadTimeSpan(reader);
                        obj.BuildTimeRemains = val4;
                        break;
                    }
                case 4:
                    if ((object)obj == null) {
                        TBDevContainer val6 = new TBDevContainer();
                        ProtoReader.NoteObject(val6, reader);
                        obj = val6;
                    }
                    num2 = reader.ReadInt32();
                    obj.ClientId = num2;
                    break;
                case 5: {
                        if ((object)obj == null) {
                            TBDevContainer val = new TBDevContainer();
                            ProtoReader.NoteObject(val, reader);
                            obj = val;
                        }
                        string text = reader.ReadString();
                        // The null guard means a null read leaves any DebugMessage already present
                        // on a merged object unchanged.
                        if (text != null) obj.DebugMessage = text;
                        break;
                    }
                case 6:
                    if ((object)obj == null) {
                        TBDevContainer val2 = new TBDevContainer();
                        ProtoReader.NoteObject(val2, reader);
                        obj = val2;
                    }
                    num2 = reader.ReadInt32();
                    obj.Id = num2;
                    break;
                case 7:
                    if ((object)obj == null) {
                        TBDevContainer val8 = new TBDevContainer();
                        ProtoReader.NoteObject(val8, reader);
                        obj = val8;
                    }
                    num2 = reader.ReadInt32();
                    switch (num2) {
                        // Wire value 0 is accepted as Nop even though the writer never sends field
                        // 7 for Nop. Values above 3 throw.
                        case 0: val5 = OperationResult.Nop; break;
                        case 1: val5 = OperationResult.Ok; break;
                        case 2: val5 = OperationResult.Error; break;
                        case 3: val5 = OperationResult.Warning; break;
                        default: reader.ThrowEnumException(typeof(OperationResult), num2); break;
                    }
                    obj.OpResult = val5;
                    break;
                case 8: {
                        if ((object)obj == null) {
                            TBDevContainer val8 = new TBDevContainer();
                            ProtoReader.NoteObject(val8, reader);
                            obj = val8;
                        }
                        // The current Position is passed into the IntVector2 Read so the nested
                        // message merges into it, and the result is then stored back. If field 8
                        // appears twice, the second occurrence merges onto the result of the
                        // first.
                        IntVector2 position = obj.Position;
                        SubItemToken val9 = ProtoReader.StartSubItem(reader);
                        IntVector2 intVector = Read(position, reader);
                        ProtoReader.EndSubItem(val9, reader);
                        IntVector2 position2 = intVector;
                        obj.Position = position2;
                        break;
                    }
                case 9:
                    if ((object)obj == null) {
                        TBDevContainer val10 = new TBDevContainer();
                        ProtoReader.NoteObject(val10, reader);
                        obj = val10;
                    }
                    obj.Rotation = reader.ReadByte();
                    break;
                case 10:
                    if ((object)obj == null) {
                        TBDevContainer val8 = new TBDevContainer();
                        ProtoReader.NoteObject(val8, reader);
                        obj = val8;
                    }
                    num2 = reader.ReadInt32();
                    // There is no case for 0, so a field 10 that carries 0 throws. The writer
                    // never produces it, because it skips the zero value entirely.
                    switch (num2) {
                        case 1: val7 = TbOperations.Construction; break;
                        case 2: val7 = TbOperations.Upgrade; break;
                        case 3: val7 = TbOperations.Nop; break;
                        default: reader.ThrowEnumException(typeof(TbOperations), num2); break;
                    }
                    obj.TbOperation = val7;
                    break;
                case 11:
                    if ((object)obj == null) {
                        TBDevContainer val11 = new TBDevContainer();
                        ProtoReader.NoteObject(val11, reader);
                        obj = val11;
                    }
                    num2 = reader.ReadInt32();
                    obj.TowerBuildingId = num2;
                    break;
            }
        }
        // This runs when the sub-item is empty, so Read never returns null. An empty message
        // becomes a new TBDevContainer with its initial values.
        if ((object)obj == null) {
            TBDevContainer val12 = new TBDevContainer();
            ProtoReader.NoteObject(val12, reader);
            obj = val12;
        }
        return obj;
    }

    /// <summary>
    /// TBDevListContainer uses its own tag numbers. DebugMessage is 1, OpResult is 2, and each list
    /// element is 3.
    /// </summary>
    private static void Write(TBDevListContainer obj, ProtoWriter writer) {
        if ((object)((object)obj).GetType() != (object)typeof(TBDevListContainer)) ThrowUnexpectedSubtype(typeof(TBDevListContainer), ((object)obj).GetType());

        string text = obj.DebugMessage;
        if (text != null) {
            ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
            ProtoWriter.WriteString(text, writer);
        }

        // OpResult uses the same mapping as TBDevContainer field 7: Nop is skipped, and Ok, Error
        // and Warning travel as 1, 2 and 3.
        OperationResult val = obj.OpResult;
        if (val != OperationResult.Nop) {
            ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
            switch (val) {
                case OperationResult.Nop: ProtoWriter.WriteInt32(0, writer); break;
                case OperationResult.Ok: ProtoWriter.WriteInt32(1, writer); break;
                case OperationResult.Error: ProtoWriter.WriteInt32(2, writer); break;
                case OperationResult.Warning: ProtoWriter.WriteInt32(3, writer); break;
                default: ProtoWriter.ThrowEnumException(writer, val); break;
            }
        }

        // Each element becomes its own field 3, one after another, rather than a single packed
        // block. Null elements are dropped, so [a, null, b] reads back as [a, b]. A null array and
        // an empty array both produce no field 3 at all.
        TBDevContainer[] tbDevContainers = obj.TbDevContainers;
        if (tbDevContainers != null) {
            for (int i = 0; i < tbDevContainers.Length; i++) {
                TBDevContainer val2 = tbDevContainers[i];
                if ((object)val2 != null) {
                    ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
                    // Unlike Position, the element instance itself is handed to StartSubItem.
                    SubItemToken val3 = ProtoWriter.StartSubItem(val2, writer);
                    Write(val2, writer);
                    ProtoWriter.EndSubItem(val3, writer);
                }
            }
        }
    }

    /// <summary>
    /// This reader follows the same lazy-creation and skip-unknown pattern as the TBDevContainer
    /// Read. Field 3, however, appends to any array obj already holds instead of replacing it.
    /// </summary>
    private static TBDevListContainer Read(TBDevListContainer obj, ProtoReader reader) {
        OperationResult val3 = default(OperationResult);
        int num;
        while ((num = reader.ReadFieldHeader()) > 0) {
            int num2;
            switch (num) {
                default:
                    if ((object)obj == null) {
                        TBDevListContainer val = new TBDevListContainer();
                        ProtoReader.NoteObject(val, reader);
                        obj = val;
                    }
                    reader.SkipField();
                    break;
                case 1: {
                        if ((object)obj == null) {
                            TBDevListContainer val = new TBDevListContainer();
                            ProtoReader.NoteObject(val, reader);
                            obj = val;
                        }
                        string text = reader.ReadString();
                        if (text != null) obj.DebugMessage = text;
                        break;
                    }
                case 2:
                    if ((object)obj == null) {
                        TBDevListContainer val2 = new TBDevListContainer();
                        ProtoReader.NoteObject(val2, reader);
                        obj = val2;
                    }
                    num2 = reader.ReadInt32();
                    switch (num2) {
                        case 0: val3 = OperationResult.Nop; break;
                        case 1: val3 = OperationResult.Ok; break;
                        case 2: val3 = OperationResult.Error; break;
                        case 3: val3 = OperationResult.Warning; break;
                        default: reader.ThrowEnumException(typeof(OperationResult), num2); break;
                    }
                    obj.OpResult = val3;
                    break;
                case 3: {
                        if ((object)obj == null) {
                            TBDevListContainer val2 = new TBDevListContainer();
                            ProtoReader.NoteObject(val2, reader);
                            obj = val2;
                        }
                        // The existing array is kept as the prefix of the result. For example, if
                        // obj already holds 2 elements and the stream carries 3 consecutive
                        // field-3 entries, the new array has 5 elements, and the old 2 come first.
                        TBDevContainer[] array = obj.TbDevContainers;
                        // The current tag is saved so TryReadFieldHeader can consume every
                        // consecutive field-3 entry in one pass. A field 3 that appears after a
                        // different field re-enters this case and appends again.
                        int fieldNumber = reader.FieldNumber;
                        List<TBDevContainer> val4 = new List<TBDevContainer>();
                        do
                        {
                            List<TBDevContainer> val5 = val4;
                            SubItemToken val6 = ProtoReader.StartSubItem(reader);
                            // Each element is read into a new instance, passed in as null, so no
                            // element ever merges into an entry of the existing array.
                            TBDevContainer val = Read((TBDevContainer)null, reader);
                            ProtoReader.EndSubItem(val6, reader);
                            val5.Add(val);
                        }
                        while (reader.TryReadFieldHeader(fieldNumber));
                        TBDevContainer[] src = array;
                        int dstOffset;
                        if (array == null) {
                            dstOffset = 0;
                        } else {
                            TBDevContainer[] array2 = src;
                            dstOffset = array2.Length;
                        }
                        // From here on, fieldNumber holds the old array length (0 when there was
                        // none), which is both the copy count and the offset where the new
                        // elements start.
                        fieldNumber = dstOffset;
                        TBDevContainer[] val7 = new TBDevContainer[dstOffset + val4.Count];
                        if (fieldNumber != 0) Array.Copy(array, 0, val7, 0, fieldNumber);
                        val4.CopyTo(val7, fieldNumber);
                        array = val7;
                        // val7 was just allocated, so this guard always passes, and the combined
                        // array always replaces the property.
                        if (array != null) obj.TbDevContainers = array;
                        break;
                    }
            }
        }
        // This ensures an empty message still yields an instance. Its TbDevContainers is left as
        // the type initialises it.
        if ((object)obj == null) {
            TBDevListContainer val8 = new TBDevListContainer();
            ProtoReader.NoteObject(val8, reader);
            obj = val8;
        }
        return obj;
    }

    /// <summary>
    /// Tags 1 to 10 are emitted in order. As in the other writers, zero numbers, null text, false
    /// flags and the skipped enum defaults are omitted, so a reader has to restore those from the
    /// type's initial values.
    /// </summary>
    private static void Write(TBDevProccesContainer obj, ProtoWriter writer) {
        if ((object)((object)obj).GetType() != (object)typeof(TBDevProccesContainer)) ThrowUnexpectedSubtype(typeof(TBDevProccesContainer), ((object)obj).GetType());

        int num = obj.ClientId;
        if (num != 0) {
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
            ProtoWriter.WriteInt32(num, writer);
        }

        string text = obj.DebugMessage;
        if (text != null) {
            ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
            ProtoWriter.WriteString(text, writer);
        }

        // Only true is written. A false Instant produces no field 3, so a reader has to treat an
        // absent field as false.
        bool instant = obj.Instant;
        if (instant) {
            ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
            ProtoWriter.WriteBoolean(instant, writer);
        }

        int newClientId = obj.NewClientId;
        if (newClientId != 0) {
            ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer);
            ProtoWriter.WriteInt32(newClientId, writer);
        }

        OperationResult val = obj.OpResult;
        if (val != OperationResult.Nop) {
            ProtoWriter.WriteFieldHeader(5, WireType.Variant, writer);
            switch (val) {
                case OperationResult.Nop: ProtoWriter.WriteInt32(0, writer); break;
                case OperationResult.Ok: ProtoWriter.WriteInt32(1, writer); break;
                case OperationResult.Error: ProtoWriter.WriteInt32(2, writer); break;
                case OperationResult.Warning: ProtoWriter.WriteInt32(3, writer); break;
                default: ProtoWriter.ThrowEnumException(writer, val); break;
            }
        }

        // As in TBDevContainer, the position is written unconditionally, here as field 6.
        IntVector2 position = obj.Position;
        ProtoWriter.WriteFieldHeader(6, WireType.String, writer);
        SubItemToken val2 = ProtoWriter.StartSubItem(null, writer);
        Write(position, writer);
        ProtoWriter.EndSubItem(val2, writer);

        // Only true is written, so an absent field 7 means false to a reader.
        bool replenishResources = obj.ReplenishResources;
        if (replenishResources) {
            ProtoWriter.WriteFieldHeader(7, WireType.Variant, writer);
            ProtoWriter.WriteBoolean(replenishResources, writer);
        }

        byte rotation = obj.Rotation;
        if (rotation != 0) {
            ProtoWriter.WriteFieldHeader(8, WireType.Variant, writer);
            ProtoWriter.WriteByte(rotation, writer);
        }

        // Only the enum's zero value is skipped. The six named results travel as 1 to 6, and any
        // other value throws instead of being written as a raw number.
        TbDevelopResultTypes val3 = obj.TbDevelopResultType;
        if (val3 != default(TbDevelopResultTypes)) {
            ProtoWriter.WriteFieldHeader(9, WireType.Variant, writer);
            switch (val3) {
                case TbDevelopResultTypes.Success: ProtoWriter.WriteInt32(1, writer); break;
                case TbDevelopResultTypes.NotEnoughResources: ProtoWriter.WriteInt32(2, writer); break;
                case TbDevelopResultTypes.IdError: ProtoWriter.WriteInt32(3, writer); break;
                case TbDevelopResultTypes.NotEnoughHatBuilder: ProtoWriter.WriteInt32(4, writer); break;
                case TbDevelopResultTypes.ThereAreNoAvailableStructuresInSequences: ProtoWriter.WriteInt32(5, writer); break;
                case TbDevelopResultTypes.Canceled: ProtoWriter.WriteInt32(6, writer); break;
                default: ProtoWriter.ThrowEnumException(writer, val3); break;
            }
        }

        // The catalog id is the last field written. An id of 0 is omitted like the other integers.
        int towerBuildingCatalogId = obj.TowerBuildingCatalogId;
        if (towerBuildingCatalogId != 0) {
            ProtoWriter.WriteFieldHeader(10, WireType.Variant, writer);
            ProtoWriter.WriteInt32(towerBuildingCatalogId, writer);
        }
    }
}
