/*
 * Converts four trap-related container types to and from protocol buffers wire data using
 * protobuf-net's ProtoReader and ProtoWriter, as static overloads inside the
 * NetworkContainersSerializer type model. Each Write emits fields in ascending field-number order
 * and leaves out zero, null and Nop values. Each Read loops over field headers, assigns values by
 * field number, skips numbers it does not know, and creates the instance lazily so that even an
 * empty message yields an object. OperationResult is mapped to wire numbers 0–3 in both
 * directions, and any other value throws. The catalog type nests entries as length-delimited
 * sub-messages and appends repeated entries to any array it already has.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;
using ProtoBuf.Serializers;
using SollaRix.Services.Containers.Traps;
using SollaRix.Services.Enums.Network;

public sealed partial class NetworkContainersSerializer : TypeModel
{
    #region Read and Write methods

    /// <summary>
    /// Fills a HiddenarrowsTrapContainer from the reader, or creates one. A non-null instance that
    /// is passed in has the incoming fields merged onto it, and any field not present keeps its
    /// current value. This layout has eight fields, with ShockDuration at 5, so its numbers from 5
    /// to 8 do not match the spikes layout further down.
    /// </summary>
    private static HiddenarrowsTrapContainer Read(HiddenarrowsTrapContainer instance, ProtoReader source)
    {
        int fieldNumber;
        // ReadFieldHeader returns 0 at the end of the current message or sub-item, and that ends
        // the loop.
        while ((fieldNumber = source.ReadFieldHeader()) > 0)
        {
            // Creation waits until a field actually arrives, so an instance supplied by the caller
            // is never replaced.
            if (instance == null)
            {
                instance = new HiddenarrowsTrapContainer();
                // Registers the new object with the reader right away, before any of its fields
                // are assigned.
                ProtoReader.NoteObject(instance, source);
            }
            switch (fieldNumber)
            {
                case 1:
                    instance.Damage = source.ReadInt32();
                    break;
                case 2:
                {
                    string newValue = source.ReadString();
                    // A null string leaves the current DebugMessage as it is and does not clear
                    // it.
                    if (newValue != null)
                    {
                        instance.DebugMessage = newValue;
                    }
                    break;
                }
                case 3:
                    instance.DefenceRatingFactor = source.ReadSingle();
                    break;
                case 4:
                {
                    // Wire numbers map to enum members by position. For example, a varint of 2
                    // becomes OperationResult.Error and 0 becomes Nop.
                    int num = source.ReadInt32();
                    OperationResult newValue = default(OperationResult);
                    switch (num)
                    {
                        case 0:
                            newValue = OperationResult.Nop;
                            break;
                        case 1:
                            newValue = OperationResult.Ok;
                            break;
                        case 2:
                            newValue = OperationResult.Error;
                            break;
                        case 3:
                            newValue = OperationResult.Warning;
                            break;
                        default:
                            // Any number outside 0–3, such as 9, throws here, so the assignment
                            // below only runs for the four known values.
                            source.ThrowEnumException(typeof(OperationResult), num);
                            break;
                    }
                    instance.OpResult = newValue;
                    break;
                }
                case 5:
                    instance.ShockDuration = source.ReadSingle();
                    break;
                case 6:
                    instance.SpikesActivationDistance = source.ReadSingle();
                    break;
                case 7:
                    instance.SpikesArmedDuration = source.ReadSingle();
                    break;
                case 8:
                    instance.SpikesPopupDelay = source.ReadSingle();
                    break;
                default:
                    // Unknown field numbers are consumed and discarded, which lets a message that
                    // has extra fields still parse.
                    source.SkipField();
                    break;
            }
        }
        // An empty message leaves the loop without ever entering it, so the object is created here
        // and the method never returns null.
        if (instance == null)
        {
            instance = new HiddenarrowsTrapContainer();
            ProtoReader.NoteObject(instance, source);
        }
        return instance;
    }

    /// <summary>
    /// Writes a HiddenspikesTrapContainer as fields 1–7. The exact-type check throws for a derived
    /// type, because this method only knows the fields of the base layout.
    /// </summary>
    private static void Write(HiddenspikesTrapContainer instance, ProtoWriter destination)
    {
        if (instance.GetType() != typeof(HiddenspikesTrapContainer))
        {
            TypeModel.ThrowUnexpectedSubtype(typeof(HiddenspikesTrapContainer), instance.GetType());
        }
        // Zero is the default and is not written. A reader that starts from a fresh instance
        // leaves Damage untouched when the field is absent.
        int num = instance.Damage;
        if (num != 0)
        {
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, destination);
            ProtoWriter.WriteInt32(num, destination);
        }
        string text = instance.DebugMessage;
        if (text != null)
        {
            ProtoWriter.WriteFieldHeader(2, WireType.String, destination);
            ProtoWriter.WriteString(text, destination);
        }
        float num2 = instance.DefenceRatingFactor;
        // Floats are written as 4-byte Fixed32 values. Because -0f == 0f in C#, negative zero is
        // also left out.
        if (num2 != 0f)
        {
            ProtoWriter.WriteFieldHeader(3, WireType.Fixed32, destination);
            ProtoWriter.WriteSingle(num2, destination);
        }
        OperationResult opResult = instance.OpResult;
        // Nop is the zero value and is skipped. Reading back an explicit 0 would also give Nop.
        if (opResult != OperationResult.Nop)
        {
            ProtoWriter.WriteFieldHeader(4, WireType.Variant, destination);
            // Nop cannot reach this switch because of the guard above, so only Ok, Error and
            // Warning are written, as 1, 2 and 3.
            switch (opResult)
            {
                case OperationResult.Ok:
                    ProtoWriter.WriteInt32(1, destination);
                    break;
                case OperationResult.Error:
                    ProtoWriter.WriteInt32(2, destination);
                    break;
                case OperationResult.Warning:
                    ProtoWriter.WriteInt32(3, destination);
                    break;
                default:
                    // Throws for any value that is not a named member, for example a cast such as
                    // (OperationResult)7.
                    ProtoWriter.ThrowEnumException(destination, opResult);
                    break;
            }
        }
        // In this layout field 5 is SpikesActivationDistance, and fields 6 and 7 follow in the
        // same order that the matching Read below expects.
        float num4 = instance.SpikesActivationDistance;
        if (num4 != 0f)
        {
            ProtoWriter.WriteFieldHeader(5, WireType.Fixed32, destination);
            ProtoWriter.WriteSingle(num4, destination);
        }
        float num5 = instance.SpikesArmedDuration;
        if (num5 != 0f)
        {
            ProtoWriter.WriteFieldHeader(6, WireType.Fixed32, destination);
            ProtoWriter.WriteSingle(num5, destination);
        }
        float num6 = instance.SpikesPopupDelay;
        if (num6 != 0f)
        {
            ProtoWriter.WriteFieldHeader(7, WireType.Fixed32, destination);
            ProtoWriter.WriteSingle(num6, destination);
        }
    }

    /// <summary>
    /// Mirror of the spikes Write: fields 1–7 map back to the same properties, with the same lazy
    /// creation and the same handling of unknown fields.
    /// </summary>
    private static HiddenspikesTrapContainer Read(HiddenspikesTrapContainer instance, ProtoReader source)
    {
        int fieldNumber;
        while ((fieldNumber = source.ReadFieldHeader()) > 0)
        {
            if (instance == null)
            {
                instance = new HiddenspikesTrapContainer();
                ProtoReader.NoteObject(instance, source);
            }
            switch (fieldNumber)
            {
                case 1:
                    instance.Damage = source.ReadInt32();
                    break;
                case 2:
                {
                    // A null result keeps whatever DebugMessage the instance already holds.
                    string newValue = source.ReadString();
                    if (newValue != null)
                    {
                        instance.DebugMessage = newValue;
                    }
                    break;
                }
                case 3:
                    instance.DefenceRatingFactor = source.ReadSingle();
                    break;
                case 4:
                {
                    // Same four-value mapping as in the writer: 0 → Nop, 1 → Ok, 2 → Error, 3 →
                    // Warning; anything else throws.
                    int num = source.ReadInt32();
                    OperationResult newValue = default(OperationResult);
                    switch (num)
                    {
                        case 0:
                            newValue = OperationResult.Nop;
                            break;
                        case 1:
                            newValue = OperationResult.Ok;
                            break;
                        case 2:
                            newValue = OperationResult.Error;
                            break;
                        case 3:
                            newValue = OperationResult.Warning;
                            break;
                        default:
                            source.ThrowEnumException(typeof(OperationResult), num);
                            break;
                    }
                    instance.OpResult = newValue;
                    break;
                }
                // Fields 5–7 carry the spike timing and distance floats in the order the writer
                // emits them.
                case 5:
                    instance.SpikesActivationDistance = source.ReadSingle();
                    break;
                case 6:
                    instance.SpikesArmedDuration = source.ReadSingle();
                    break;
                case 7:
                    instance.SpikesPopupDelay = source.ReadSingle();
                    break;
                default:
                    source.SkipField();
                    break;
            }
        }
        if (instance == null)
        {
            instance = new HiddenspikesTrapContainer();
            ProtoReader.NoteObject(instance, source);
        }
        return instance;
    }

    /// <summary>
    /// Writes a ThreadmillTrapContainer as eleven fields. This layout has no Damage field, so
    /// DebugMessage starts at field 1, and the exact-type check rejects derived types.
    /// </summary>
    private static void Write(ThreadmillTrapContainer instance, ProtoWriter destination)
    {
        if (instance.GetType() != typeof(ThreadmillTrapContainer))
        {
            TypeModel.ThrowUnexpectedSubtype(typeof(ThreadmillTrapContainer), instance.GetType());
        }
        string text = instance.DebugMessage;
        if (text != null)
        {
            ProtoWriter.WriteFieldHeader(1, WireType.String, destination);
            ProtoWriter.WriteString(text, destination);
        }
        float num = instance.DefenceRatingFactor;
        if (num != 0f)
        {
            ProtoWriter.WriteFieldHeader(2, WireType.Fixed32, destination);
            ProtoWriter.WriteSingle(num, destination);
        }
        float num2 = instance.HaltDuration;
        if (num2 != 0f)
        {
            ProtoWriter.WriteFieldHeader(3, WireType.Fixed32, destination);
            ProtoWriter.WriteSingle(num2, destination);
        }
        // InfluenceStepDamage is the only integer in this layout and is written as a varint, while
        // every other numeric field is Fixed32.
        int num3 = instance.InfluenceStepDamage;
        if (num3 != 0)
        {
            ProtoWriter.WriteFieldHeader(4, WireType.Variant, destination);
            ProtoWriter.WriteInt32(num3, destination);
        }
        float num4 = instance.InfluenceStepDuration;
        if (num4 != 0f)
        {
            ProtoWriter.WriteFieldHeader(5, WireType.Fixed32, destination);
            ProtoWriter.WriteSingle(num4, destination);
        }
        float num5 = instance.MaxOvercomeSpeed;
        if (num5 != 0f)
        {
            ProtoWriter.WriteFieldHeader(6, WireType.Fixed32, destination);
            ProtoWriter.WriteSingle(num5, destination);
        }
        // OperationResult sits at field 7 in this layout, between MaxOvercomeSpeed and
        // OvercomeAcceleration.
        OperationResult opResult = instance.OpResult;
        if (opResult != OperationResult.Nop)
        {
            ProtoWriter.WriteFieldHeader(7, WireType.Variant, destination);
            switch (opResult)
            {
                case OperationResult.Ok:
                    ProtoWriter.WriteInt32(1, destination);
                    break;
                case OperationResult.Error:
                    ProtoWriter.WriteInt32(2, destination);
                    break;
                case OperationResult.Warning:
                    ProtoWriter.WriteInt32(3, destination);
                    break;
                default:
                    ProtoWriter.ThrowEnumException(destination, opResult);
                    break;
            }
        }
        // The remaining floats take fields 8–11 in alphabetical order of property name, which
        // matches the reader's switch.
        float num7 = instance.OvercomeAcceleration;
        if (num7 != 0f)
        {
            ProtoWriter.WriteFieldHeader(8, WireType.Fixed32, destination);
            ProtoWriter.WriteSingle(num7, destination);
        }
        float num8 = instance.Speed;
        if (num8 != 0f)
        {
            ProtoWriter.WriteFieldHeader(9, WireType.Fixed32, destination);
            ProtoWriter.WriteSingle(num8, destination);
        }
        float num9 = instance.TakeoffDecceleration;
        if (num9 != 0f)
        {
            ProtoWriter.WriteFieldHeader(10, WireType.Fixed32, destination);
            ProtoWriter.WriteSingle(num9, destination);
        }
        float num10 = instance.TotalDuration;
        if (num10 != 0f)
        {
            ProtoWriter.WriteFieldHeader(11, WireType.Fixed32, destination);
            ProtoWriter.WriteSingle(num10, destination);
        }
    }

    /// <summary>
    /// Reads the eleven-field treadmill layout, mirroring its Write field for field. Absent fields
    /// keep whatever value the instance already has.
    /// </summary>
    private static ThreadmillTrapContainer Read(ThreadmillTrapContainer instance, ProtoReader source)
    {
        int fieldNumber;
        while ((fieldNumber = source.ReadFieldHeader()) > 0)
        {
            if (instance == null)
            {
                instance = new ThreadmillTrapContainer();
                ProtoReader.NoteObject(instance, source);
            }
            switch (fieldNumber)
            {
                case 1:
                {
                    string newValue = source.ReadString();
                    if (newValue != null)
                    {
                        instance.DebugMessage = newValue;
                    }
                    break;
                }
                case 2:
                    instance.DefenceRatingFactor = source.ReadSingle();
                    break;
                case 3:
                    instance.HaltDuration = source.ReadSingle();
                    break;
                case 4:
                    instance.InfluenceStepDamage = source.ReadInt32();
                    break;
                case 5:
                    instance.InfluenceStepDuration = source.ReadSingle();
                    break;
                case 6:
                    instance.MaxOvercomeSpeed = source.ReadSingle();
                    break;
                case 7:
                {
                    // Field 7 uses the same four-value enum mapping and throws on any other
                    // number.
                    int num = source.ReadInt32();
                    OperationResult newValue = default(OperationResult);
                    switch (num)
                    {
                        case 0:
                            newValue = OperationResult.Nop;
                            break;
                        case 1:
                            newValue = OperationResult.Ok;
                            break;
                        case 2:
                            newValue = OperationResult.Error;
                            break;
                        case 3:
                            newValue = OperationResult.Warning;
                            break;
                        default:
                            source.ThrowEnumException(typeof(OperationResult), num);
                            break;
                    }
                    instance.OpResult = newValue;
                    break;
                }
                case 8:
                    instance.OvercomeAcceleration = source.ReadSingle();
                    break;
                case 9:
                    instance.Speed = source.ReadSingle();
                    break;
                case 10:
                    instance.TakeoffDecceleration = source.ReadSingle();
                    break;
                case 11:
                    instance.TotalDuration = source.ReadSingle();
                    break;
                default:
                    source.SkipField();
                    break;
            }
        }
        // A message with no fields still yields a registered, non-null instance.
        if (instance == null)
        {
            instance = new ThreadmillTrapContainer();
            ProtoReader.NoteObject(instance, source);
        }
        return instance;
    }

    /// <summary>
    /// Writes the catalog: DebugMessage at field 1, each entry as a nested message at field 2, and
    /// OperationResult at field 3.
    /// </summary>
    private static void Write(TrapsDataCatalogContainer instance, ProtoWriter destination)
    {
        string text = instance.DebugMessage;
        if (text != null)
        {
            ProtoWriter.WriteFieldHeader(1, WireType.String, destination);
            ProtoWriter.WriteString(text, destination);
        }
        // A null array writes nothing for field 2, and null elements inside the array are skipped.
        // An array of [a, null, b] therefore reads back as [a, b].
        TrapsDataCatalogEntryContainer[] entries = instance.Entries;
        if (entries != null)
        {
            foreach (TrapsDataCatalogEntryContainer trapsDataCatalogEntryContainer in entries)
            {
                if (trapsDataCatalogEntryContainer != null)
                {
                    // Every entry gets its own field-2 header, so the array goes on the wire as
                    // repeated, non-packed length-delimited items.
                    ProtoWriter.WriteFieldHeader(2, WireType.String, destination);
                    // StartSubItem and EndSubItem bracket the nested write so that the entry's
                    // bytes are framed with their length. They must be paired for each entry.
                    SubItemToken subItemToken = ProtoWriter.StartSubItem(trapsDataCatalogEntryContainer, destination);
                    Write(trapsDataCatalogEntryContainer, destination);
                    ProtoWriter.EndSubItem(subItemToken, destination);
                }
            }
        }
        // The catalog's OperationResult is field 3, and Nop is again omitted.
        OperationResult opResult = instance.OpResult;
        if (opResult != OperationResult.Nop)
        {
            ProtoWriter.WriteFieldHeader(3, WireType.Variant, destination);
            switch (opResult)
            {
                case OperationResult.Ok:
                    ProtoWriter.WriteInt32(1, destination);
                    break;
                case OperationResult.Error:
                    ProtoWriter.WriteInt32(2, destination);
                    break;
                case OperationResult.Warning:
                    ProtoWriter.WriteInt32(3, destination);
                    break;
                default:
                    ProtoWriter.ThrowEnumException(destination, opResult);
                    break;
            }
        }
    }

    /// <summary>
    /// Reads a catalog. Entries that arrive at field 2 are appended to any existing Entries array
    /// instead of replacing it.
    /// </summary>
    private static TrapsDataCatalogContainer Read(TrapsDataCatalogContainer instance, ProtoReader source)
    {
        int fieldNumber;
        while ((fieldNumber = source.ReadFieldHeader()) > 0)
        {
            if (instance == null)
            {
                instance = new TrapsDataCatalogContainer();
                ProtoReader.NoteObject(instance, source);
            }
            switch (fieldNumber)
            {
                case 1:
                {
                    string newValue = source.ReadString();
                    if (newValue != null)
                    {
                        instance.DebugMessage = newValue;
                    }
                    break;
                }
                case 2:
                {
                    // The current array is kept so that the newly read entries can be added after
                    // it.
                    TrapsDataCatalogEntryContainer[] entries = instance.Entries;
                    List<TrapsDataCatalogEntryContainer> list = new List<TrapsDataCatalogEntryContainer>();
                    // The field number is saved so that TryReadFieldHeader only continues the loop
                    // while the next header is field 2 again. Any other field ends the batch and
                    // is handled by the outer loop.
                    int fieldNumber2 = source.FieldNumber;
                    do
                    {
                        List<TrapsDataCatalogEntryContainer> list2 = list;
                        // Each entry is a length-delimited sub-message. The token limits the
                        // nested Read to that entry's bytes and must be closed with EndSubItem.
                        SubItemToken token = ProtoReader.StartSubItem(source);
                        // Passing null makes the entry Read create a fresh entry object for each
                        // item.
                        TrapsDataCatalogEntryContainer item = Read((TrapsDataCatalogEntryContainer)null, source);
                        ProtoReader.EndSubItem(token, source);
                        list2.Add(item);
                    }
                    while (source.TryReadFieldHeader(fieldNumber2));
                    // The new array size is the old length plus the newly read count. For example,
                    // 2 existing entries and 3 read here give an array of 5, with the old ones at
                    // indexes 0–1 and the new ones at 2–4.
                    int num2 = (entries != null) ? entries.Length : 0;
                    int num3 = num2;
                    TrapsDataCatalogEntryContainer[] array = new TrapsDataCatalogEntryContainer[num2 + list.Count];
                    if (num3 != 0)
                    {
                        entries.CopyTo(array, 0);
                    }
                    // New entries are copied in after the old ones, starting at the old length.
                    list.CopyTo(array, num3);
                    TrapsDataCatalogEntryContainer[] array2 = array;
                    if (array2 != null)
                    {
                        instance.Entries = array2;
                    }
                    break;
                }
                case 3:
                {
                    int num = source.ReadInt32();
                    OperationResult newValue = default(OperationResult);
                    switch (num)
                    {
                        case 0:
                            newValue = OperationResult.Nop;
                            break;
                        case 1:
                            newValue = OperationResult.Ok;
                            break;
                        case 2:
                            newValue = OperationResult.Error;
                            break;
                        case 3:
                            newValue = OperationResult.Warning;
                            break;
                        default:
                            source.ThrowEnumException(typeof(OperationResult), num);
                            break;
                    }
                    instance.OpResult = newValue;
                    break;
                }
                default:
                    // Unknown catalog fields are skipped. If field 2 appears again later, after
                    // some other field, the case above runs again and appends another batch.
                    source.SkipField();
                    break;
            }
        }
        // Ensures an empty catalog message still returns a registered instance, whose Entries are
        // left as they are.
        if (instance == null)
        {
            instance = new TrapsDataCatalogContainer();
            ProtoReader.NoteObject(instance, source);
        }
        return instance;
    }

    #endregion Read and Write methods
}
