/*
 * Converts three container types to and from the protobuf wire format through protobuf-net's
 * ProtoWriter and ProtoReader, as static Write and Read overloads on the partial TypeModel class.
 * TbStatesInfo nests TbStateEntry. Its Write calls the entry Write inside a length-delimited
 * sub-item frame for each array element. Its Read calls the entry Read between StartSubItem and
 * EndSubItem and appends the results to the array. Each Write emits only non-default scalars,
 * non-null strings and named enum members, all under fixed field numbers, and each Read walks
 * field headers until its message ends. Enum members are mapped to wire integers one pair at a
 * time, so a Write switch and the matching Read switch must list the same pairs.
 */
using System;
using System.Collections.Generic;
using SollaRix.Services.Containers.Traps;
using SollaRix.Services.Enums;
using SollaRix.Services.Enums.Network;

    public sealed partial class NetworkContainersSerializer : global::ProtoBuf.Meta.TypeModel
    {
        #region custom

        #endregion

        #region Generated code

        /// <summary>
        /// Writes one TbStateEntry as fields 1 to 9 of the current message, without framing of its
        /// own; TbStatesInfo's Write supplies the frame by wrapping each call in StartSubItem and
        /// EndSubItem. A field equal to its type default is left out entirely, so a reader never
        /// sees it and keeps whatever its target already holds. obj must not be null, because the
        /// first statement dereferences it.
        /// </summary>
        private static void Write(SollaRix.Services.Containers.TowerBuildings.States.TbStateEntry obj, ProtoBuf.ProtoWriter dest)
        {
            // Only the exact type is accepted, and a derived instance makes protobuf-net throw
            // before any bytes are written. The method writes only the fields listed below, so a
            // subtype's extra members would have no field number to go into.
            if(obj.GetType() != typeof(SollaRix.Services.Containers.TowerBuildings.States.TbStateEntry)) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(SollaRix.Services.Containers.TowerBuildings.States.TbStateEntry), obj.GetType());
            {
                // Each field sits in its own block so every one can reuse the name val. Each block
                // reads the property, skips it if it equals the default, and otherwise writes the
                // header and then the payload. The header must come first, because it tells the
                // reader the field number and how to parse the bytes that follow.
                int val = obj.Amount;
                if (val != default(int))
                {
                    // For example, Amount 5 goes out as the header varint (1 << 3) | 0 = 8
                    // followed by the single byte 5. A negative Amount still goes out as a 10-byte
                    // varint, because protobuf encodes int32 varints sign-extended to 64 bits.
                    ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
                    ProtoBuf.ProtoWriter.WriteInt32(val, dest);
                }
            }
            {
                int val = obj.Capacity;
                if (val != default(int))
                {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
                    ProtoBuf.ProtoWriter.WriteInt32(val, dest);
                }
            }
            {
                // A string goes out length-delimited as UTF-8 under wire type String. A null
                // DebugMessage writes nothing, so Read leaves the target's DebugMessage as it was.
                string val = obj.DebugMessage;
                if (val != null)
                {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, dest);
                    ProtoBuf.ProtoWriter.WriteString(val, dest);
                }
            }
            {
                // The check compares against default(OperationResult), the enum's zero value, so
                // only a value other than that reaches the header and the switch.
                SollaRix.Services.Enums.Network.OperationResult val = obj.OpResult;
                if (val != default(SollaRix.Services.Enums.Network.OperationResult))
                {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, dest);
                    // Each member maps to a fixed wire integer: Nop 0, Ok 1, Error 2, Warning 3.
                    // The field 4 switch in the TbStateEntry Read holds the inverse table, and the
                    // two must stay in step or a round trip changes the value.
                    switch (val)
                    {
                        case SollaRix.Services.Enums.Network.OperationResult.Nop:
                            ProtoBuf.ProtoWriter.WriteInt32((int)(0), dest);
                            break;
                        case SollaRix.Services.Enums.Network.OperationResult.Ok:
                            ProtoBuf.ProtoWriter.WriteInt32((int)(1), dest);
                            break;
                        case SollaRix.Services.Enums.Network.OperationResult.Error:
                            ProtoBuf.ProtoWriter.WriteInt32((int)(2), dest);
                            break;
                        case SollaRix.Services.Enums.Network.OperationResult.Warning:
                            ProtoBuf.ProtoWriter.WriteInt32((int)(3), dest);
                            break;
                        // A value that matches none of the four named members, such as an int cast
                        // to the enum, is rejected by protobuf-net with an exception instead of
                        // being written as its raw number.
                        default:
                            ProtoBuf.ProtoWriter.ThrowEnumException(dest, val);
                            break;
                    }
                }
            }
            {
                SollaRix.Services.Enums.ResourceTypes val = obj.ResourceType;
                if (val != default(SollaRix.Services.Enums.ResourceTypes))
                {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Variant, dest);
                    // Wire integers for ResourceTypes start at 1, from Gold 1 to Unknown 4. No
                    // member maps to wire 0, and Read's field 5 switch also throws on 0.
                    switch (val)
                    {
                        case SollaRix.Services.Enums.ResourceTypes.Gold:
                            ProtoBuf.ProtoWriter.WriteInt32((int)(1), dest);
                            break;
                        case SollaRix.Services.Enums.ResourceTypes.Mana:
                            ProtoBuf.ProtoWriter.WriteInt32((int)(2), dest);
                            break;
                        case SollaRix.Services.Enums.ResourceTypes.Gems:
                            ProtoBuf.ProtoWriter.WriteInt32((int)(3), dest);
                            break;
                        case SollaRix.Services.Enums.ResourceTypes.Unknown:
                            ProtoBuf.ProtoWriter.WriteInt32((int)(4), dest);
                            break;
                        default:
                            ProtoBuf.ProtoWriter.ThrowEnumException(dest, val);
                            break;
                    }
                }
            }
            {
                // TbCatalogId and TbClientId are plain int varints in fields 6 and 7, and a zero
                // value is omitted as it is for Amount.
                int val = obj.TbCatalogId;
                if (val != default(int))
                {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.Variant, dest);
                    ProtoBuf.ProtoWriter.WriteInt32(val, dest);
                }
            }
            {
                int val = obj.TbClientId;
                if (val != default(int))
                {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.Variant, dest);
                    ProtoBuf.ProtoWriter.WriteInt32(val, dest);
                }
            }
            {
                SollaRix.Services.Enums.TowerBuildings.TbOperations val = obj.TbOperation;
                if (val != default(SollaRix.Services.Enums.TowerBuildings.TbOperations))
                {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(8, global::ProtoBuf.WireType.Variant, dest);
                    // TbOperations map Construction to 1, Upgrade to 2 and Nop to 3.
                    switch (val)
                    {
                        case SollaRix.Services.Enums.TowerBuildings.TbOperations.Construction:
                            ProtoBuf.ProtoWriter.WriteInt32((int)(1), dest);
                            break;
                        case SollaRix.Services.Enums.TowerBuildings.TbOperations.Upgrade:
                            ProtoBuf.ProtoWriter.WriteInt32((int)(2), dest);
                            break;
                        case SollaRix.Services.Enums.TowerBuildings.TbOperations.Nop:
                            ProtoBuf.ProtoWriter.WriteInt32((int)(3), dest);
                            break;
                        default:
                            ProtoBuf.ProtoWriter.ThrowEnumException(dest, val);
                            break;
                    }
                }
            }
            {
                SollaRix.Services.Enums.TowerBuildings.TbTypes val = obj.TbType;
                if (val != default(SollaRix.Services.Enums.TowerBuildings.TbTypes))
                {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(9, global::ProtoBuf.WireType.Variant, dest);
                    // Fourteen members map to wire 1 through 14 in the order listed. A new TbTypes
                    // member needs a case here and a matching case in Read's field 9 switch;
                    // without the case here, Write falls into default and throws.
                    switch (val)
                    {
                        case SollaRix.Services.Enums.TowerBuildings.TbTypes.GoldMine:
                            ProtoBuf.ProtoWriter.WriteInt32((int)(1), dest);
                            break;
                        case SollaRix.Services.Enums.TowerBuildings.TbTypes.ManaMine:
                            ProtoBuf.ProtoWriter.WriteInt32((int)(2), dest);
                            break;
                        case SollaRix.Services.Enums.TowerBuildings.TbTypes.StraightTile:
                            ProtoBuf.ProtoWriter.WriteInt32((int)(3), dest);
                            break;
                        case SollaRix.Services.Enums.TowerBuildings.TbTypes.GoldStorage:
                            ProtoBuf.ProtoWriter.WriteInt32((int)(4), dest);
                            break;
                        case SollaRix.Services.Enums.TowerBuildings.TbTypes.ManaStorage:
                            ProtoBuf.ProtoWriter.WriteInt32((int)(5), dest);
                            break;
                        case SollaRix.Services.Enums.TowerBuildings.TbTypes.Trap:
                            ProtoBuf.ProtoWriter.WriteInt32((int)(6), dest);
                            break;
                        case SollaRix.Services.Enums.TowerBuildings.TbTypes.Building:
                            ProtoBuf.ProtoWriter.WriteInt32((int)(7), dest);
                            break;
                        case SollaRix.Services.Enums.TowerBuildings.TbTypes.TownHall:
                            ProtoBuf.ProtoWriter.WriteInt32((int)(8), dest);
                            break;
                        case SollaRix.Services.Enums.TowerBuildings.TbTypes.Forge:
                            ProtoBuf.ProtoWriter.WriteInt32((int)(9), dest);
                            break;
                        case SollaRix.Services.Enums.TowerBuildings.TbTypes.Tavern:
                            ProtoBuf.ProtoWriter.WriteInt32((int)(10), dest);
                            break;
                        case SollaRix.Services.Enums.TowerBuildings.TbTypes.HutBuilder:
                            ProtoBuf.ProtoWriter.WriteInt32((int)(11), dest);
                            break;
                        case SollaRix.Services.Enums.TowerBuildings.TbTypes.Portal:
                            ProtoBuf.ProtoWriter.WriteInt32((int)(12), dest);
                            break;
                        case SollaRix.Services.Enums.TowerBuildings.TbTypes.LTurnTile:
                            ProtoBuf.ProtoWriter.WriteInt32((int)(13), dest);
                            break;
                        case SollaRix.Services.Enums.TowerBuildings.TbTypes.TTurnTile:
                            ProtoBuf.ProtoWriter.WriteInt32((int)(14), dest);
                            break;
                        default:
                            ProtoBuf.ProtoWriter.ThrowEnumException(dest, val);
                            break;
                    }
                }
            }

        }

        /// <summary>
        /// Fills a TbStateEntry from the current message or sub-item. obj may be null, which is how
        /// TbStatesInfo's Read calls it, or an existing instance to merge into. Fields present
        /// overwrite properties and absent fields leave them unchanged. The result is the passed
        /// instance or a new one, and it is never null.
        /// </summary>
        private static SollaRix.Services.Containers.TowerBuildings.States.TbStateEntry Read(SollaRix.Services.Containers.TowerBuildings.States.TbStateEntry obj, ProtoBuf.ProtoReader source)
        {
            int fieldNumber;
            // ReadFieldHeader returns 0 at the end of the current message, or at the end of the
            // sub-item the caller opened, so this loop consumes exactly one entry. Fields may
            // arrive in any order or more than once, and a repeated scalar field overwrites the
            // earlier value.
            while ((fieldNumber = source.ReadFieldHeader()) > 0)
            {
                switch (fieldNumber)
                {
                    case 1:
                        // The object is created on the first field that arrives, and every case
                        // repeats this guard because any field can come first. NoteObject
                        // registers the new instance with the reader for protobuf-net's object
                        // tracking.
                        if(obj == null) { obj = new SollaRix.Services.Containers.TowerBuildings.States.TbStateEntry(); ProtoBuf.ProtoReader.NoteObject(obj, source); }
                        obj.Amount = source.ReadInt32();
                        break;
                    case 2:
                        if(obj == null) { obj = new SollaRix.Services.Containers.TowerBuildings.States.TbStateEntry(); ProtoBuf.ProtoReader.NoteObject(obj, source); }
                        obj.Capacity = source.ReadInt32();
                        break;
                    case 3:
                        // A null result from ReadString keeps the existing DebugMessage instead of
                        // clearing it.
                        if(obj == null) { obj = new SollaRix.Services.Containers.TowerBuildings.States.TbStateEntry(); ProtoBuf.ProtoReader.NoteObject(obj, source); }
                        { string val = source.ReadString(); if (val != null) obj.DebugMessage = val; }
                        break;
                    case 4:
                        if(obj == null) { obj = new SollaRix.Services.Containers.TowerBuildings.States.TbStateEntry(); ProtoBuf.ProtoReader.NoteObject(obj, source); }
                        {
                            // The wire integer is mapped back through the inverse of Write's field
                            // 4 table, so wire 2 gives Error.
                            int rawValue = source.ReadInt32();
                            switch (rawValue)
                            {
                                case (int)(0): { obj.OpResult = SollaRix.Services.Enums.Network.OperationResult.Nop; break; }
                                case (int)(1): { obj.OpResult = SollaRix.Services.Enums.Network.OperationResult.Ok; break; }
                                case (int)(2): { obj.OpResult = SollaRix.Services.Enums.Network.OperationResult.Error; break; }
                                case (int)(3): { obj.OpResult = SollaRix.Services.Enums.Network.OperationResult.Warning; break; }
                                // A number outside 0 to 3, for example 7, throws instead of being
                                // stored, and that makes the whole Read fail.
                                default: source.ThrowEnumException(typeof(SollaRix.Services.Enums.Network.OperationResult), rawValue); break;
                            }
                        }
                        break;
                    case 5:
                        if(obj == null) { obj = new SollaRix.Services.Containers.TowerBuildings.States.TbStateEntry(); ProtoBuf.ProtoReader.NoteObject(obj, source); }
                        {
                            int rawValue = source.ReadInt32();
                            switch (rawValue)
                            {
                                case (int)(1): { obj.ResourceType = SollaRix.Services.Enums.ResourceTypes.Gold; break; }
                                case (int)(2): { obj.ResourceType = SollaRix.Services.Enums.ResourceTypes.Mana; break; }
                                case (int)(3): { obj.ResourceType = SollaRix.Services.Enums.ResourceTypes.Gems; break; }
                                case (int)(4): { obj.ResourceType = SollaRix.Services.Enums.ResourceTypes.Unknown; break; }
                                // Wire 0 has no case for ResourceTypes, so a message carrying 0 in
                                // field 5 throws here.
                                default: source.ThrowEnumException(typeof(SollaRix.Services.Enums.ResourceTypes), rawValue); break;
                            }
                        }
                        break;
                    case 6:
                        if(obj == null) { obj = new SollaRix.Services.Containers.TowerBuildings.States.TbStateEntry(); ProtoBuf.ProtoReader.NoteObject(obj, source); }
                        obj.TbCatalogId = source.ReadInt32();
                        break;
                    case 7:
                        if(obj == null) { obj = new SollaRix.Services.Containers.TowerBuildings.States.TbStateEntry(); ProtoBuf.ProtoReader.NoteObject(obj, source); }
                        obj.TbClientId = source.ReadInt32();
                        break;
                    case 8:
                        if(obj == null) { obj = new SollaRix.Services.Containers.TowerBuildings.States.TbStateEntry(); ProtoBuf.ProtoReader.NoteObject(obj, source); }
                        {
                            // Inverse of Write's field 8 table: 1 gives Construction, 2 gives
                            // Upgrade and 3 gives Nop.
                            int rawValue = source.ReadInt32();
                            switch (rawValue)
                            {
                                case (int)(1): { obj.TbOperation = SollaRix.Services.Enums.TowerBuildings.TbOperations.Construction; break; }
                                case (int)(2): { obj.TbOperation = SollaRix.Services.Enums.TowerBuildings.TbOperations.Upgrade; break; }
                                case (int)(3): { obj.TbOperation = SollaRix.Services.Enums.TowerBuildings.TbOperations.Nop; break; }
                                default: source.ThrowEnumException(typeof(SollaRix.Services.Enums.TowerBuildings.TbOperations), rawValue); break;
                            }
                        }
                        break;
                    case 9:
                        if(obj == null) { obj = new SollaRix.Services.Containers.TowerBuildings.States.TbStateEntry(); ProtoBuf.ProtoReader.NoteObject(obj, source); }
                        {
                            // Inverse of Write's field 9 table, covering wire 1 through 14; any
                            // other number throws.
                            int rawValue = source.ReadInt32();
                            switch (rawValue)
                            {
                                case (int)(1): { obj.TbType = SollaRix.Services.Enums.TowerBuildings.TbTypes.GoldMine; break; }
                                case (int)(2): { obj.TbType = SollaRix.Services.Enums.TowerBuildings.TbTypes.ManaMine; break; }
                                case (int)(3): { obj.TbType = SollaRix.Services.Enums.TowerBuildings.TbTypes.StraightTile; break; }
                                case (int)(4): { obj.TbType = SollaRix.Services.Enums.TowerBuildings.TbTypes.GoldStorage; break; }
                                case (int)(5): { obj.TbType = SollaRix.Services.Enums.TowerBuildings.TbTypes.ManaStorage; break; }
                                case (int)(6): { obj.TbType = SollaRix.Services.Enums.TowerBuildings.TbTypes.Trap; break; }
                                case (int)(7): { obj.TbType = SollaRix.Services.Enums.TowerBuildings.TbTypes.Building; break; }
                                case (int)(8): { obj.TbType = SollaRix.Services.Enums.TowerBuildings.TbTypes.TownHall; break; }
                                case (int)(9): { obj.TbType = SollaRix.Services.Enums.TowerBuildings.TbTypes.Forge; break; }
                                case (int)(10): { obj.TbType = SollaRix.Services.Enums.TowerBuildings.TbTypes.Tavern; break; }
                                case (int)(11): { obj.TbType = SollaRix.Services.Enums.TowerBuildings.TbTypes.HutBuilder; break; }
                                case (int)(12): { obj.TbType = SollaRix.Services.Enums.TowerBuildings.TbTypes.Portal; break; }
                                case (int)(13): { obj.TbType = SollaRix.Services.Enums.TowerBuildings.TbTypes.LTurnTile; break; }
                                case (int)(14): { obj.TbType = SollaRix.Services.Enums.TowerBuildings.TbTypes.TTurnTile; break; }
                                default: source.ThrowEnumException(typeof(SollaRix.Services.Enums.TowerBuildings.TbTypes), rawValue); break;
                            }
                        }
                        break;
                    // An unknown field number such as 10 is skipped by SkipField, which uses the
                    // wire type from its header to find where the field ends, so a message with
                    // extra fields still reads. The object is created here too, so a message that
                    // holds only unknown fields still yields an instance.
                    default:
                        if(obj == null) { obj = new SollaRix.Services.Containers.TowerBuildings.States.TbStateEntry(); ProtoBuf.ProtoReader.NoteObject(obj, source); }
                        source.SkipField();
                        break;
                }
            }
            // A message with no fields, which is what Write produces when every property is
            // default, still yields a fresh instance here, so callers never receive null.
            if(obj == null) { obj = new SollaRix.Services.Containers.TowerBuildings.States.TbStateEntry(); ProtoBuf.ProtoReader.NoteObject(obj, source); }
            return obj;
        }

        /// <summary>
        /// Writes TbStatesInfo. Fields 1, 2, 6 and 7 are 64-bit varints, DebugMessage is field 3,
        /// OpResult is field 4, and the entry array is a repeated message in field 5.
        /// </summary>
        private static void Write(SollaRix.Services.Containers.TowerBuildings.States.TbStatesInfo obj, ProtoBuf.ProtoWriter dest)
        {
            // Same exact-type guard as the entry Write, checked before any bytes are written.
            if(obj.GetType() != typeof(SollaRix.Services.Containers.TowerBuildings.States.TbStatesInfo)) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(SollaRix.Services.Containers.TowerBuildings.States.TbStatesInfo), obj.GetType());
            {
                // The long values go through WriteInt64, so amounts beyond int range such as
                // 3000000000 keep all their bits.
                long val = obj.CurrentGoldCapacity;
                if (val != default(long))
                {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
                    ProtoBuf.ProtoWriter.WriteInt64(val, dest);
                }
            }
            {
                long val = obj.CurrentManaCapacity;
                if (val != default(long))
                {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
                    ProtoBuf.ProtoWriter.WriteInt64(val, dest);
                }
            }
            {
                string val = obj.DebugMessage;
                if (val != null)
                {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, dest);
                    ProtoBuf.ProtoWriter.WriteString(val, dest);
                }
            }
            {
                SollaRix.Services.Enums.Network.OperationResult val = obj.OpResult;
                if (val != default(SollaRix.Services.Enums.Network.OperationResult))
                {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, dest);
                    switch (val)
                    {
                        case SollaRix.Services.Enums.Network.OperationResult.Nop:
                            ProtoBuf.ProtoWriter.WriteInt32((int)(0), dest);
                            break;
                        case SollaRix.Services.Enums.Network.OperationResult.Ok:
                            ProtoBuf.ProtoWriter.WriteInt32((int)(1), dest);
                            break;
                        case SollaRix.Services.Enums.Network.OperationResult.Error:
                            ProtoBuf.ProtoWriter.WriteInt32((int)(2), dest);
                            break;
                        case SollaRix.Services.Enums.Network.OperationResult.Warning:
                            ProtoBuf.ProtoWriter.WriteInt32((int)(3), dest);
                            break;
                        default:
                            ProtoBuf.ProtoWriter.ThrowEnumException(dest, val);
                            break;
                    }
                }
            }
            {
                // Each non-null entry becomes its own occurrence of field 5. A null array or a
                // null element writes nothing, so [a, null, b] arrives as the two entries [a, b]
                // and the later indexes shift.
                SollaRix.Services.Containers.TowerBuildings.States.TbStateEntry[] arr = obj.TbStateEntries;
                if (arr != null)
                {
                    for (int i = 0; i < arr.Length; i++)
                        {
                        SollaRix.Services.Containers.TowerBuildings.States.TbStateEntry val = arr[i];
                        if (val != null)
                        {
                            // Wire type String marks the field as length-delimited. StartSubItem
                            // opens the frame, the recursive Write produces the body, and
                            // EndSubItem settles the length prefix. These three calls must stay
                            // paired in this order, and the token ties each EndSubItem to its
                            // StartSubItem.
                            ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.String, dest);
                            ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(val, dest);
                            Write(val, dest);
                            ProtoBuf.ProtoWriter.EndSubItem(token, dest);
                        }
                    }
                }
            }
            {
                // TotalGoldAmount and TotalManaAmount follow as fields 6 and 7, so the fields go
                // out in ascending number order.
                long val = obj.TotalGoldAmount;
                if (val != default(long))
                {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.Variant, dest);
                    ProtoBuf.ProtoWriter.WriteInt64(val, dest);
                }
            }
            {
                long val = obj.TotalManaAmount;
                if (val != default(long))
                {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.Variant, dest);
                    ProtoBuf.ProtoWriter.WriteInt64(val, dest);
                }
            }

        }

        /// <summary>
        /// Fills a TbStatesInfo with the same lazy creation and merge rules as the entry Read.
        /// Field 5 appends entries to any array already on obj instead of replacing it.
        /// </summary>
        private static SollaRix.Services.Containers.TowerBuildings.States.TbStatesInfo Read(SollaRix.Services.Containers.TowerBuildings.States.TbStatesInfo obj, ProtoBuf.ProtoReader source)
        {
            int fieldNumber;
            while ((fieldNumber = source.ReadFieldHeader()) > 0)
            {
                switch (fieldNumber)
                {
                    case 1:
                        if(obj == null) { obj = new SollaRix.Services.Containers.TowerBuildings.States.TbStatesInfo(); ProtoBuf.ProtoReader.NoteObject(obj, source); }
                        obj.CurrentGoldCapacity = source.ReadInt64();
                        break;
                    case 2:
                        if(obj == null) { obj = new SollaRix.Services.Containers.TowerBuildings.States.TbStatesInfo(); ProtoBuf.ProtoReader.NoteObject(obj, source); }
                        obj.CurrentManaCapacity = source.ReadInt64();
                        break;
                    case 3:
                        if(obj == null) { obj = new SollaRix.Services.Containers.TowerBuildings.States.TbStatesInfo(); ProtoBuf.ProtoReader.NoteObject(obj, source); }
                        { string val = source.ReadString(); if (val != null) obj.DebugMessage = val; }
                        break;
                    case 4:
                        if(obj == null) { obj = new SollaRix.Services.Containers.TowerBuildings.States.TbStatesInfo(); ProtoBuf.ProtoReader.NoteObject(obj, source); }
                        {
                            int rawValue = source.ReadInt32();
                            switch (rawValue)
                            {
                                case (int)(0): { obj.OpResult = SollaRix.Services.Enums.Network.OperationResult.Nop; break; }
                                case (int)(1): { obj.OpResult = SollaRix.Services.Enums.Network.OperationResult.Ok; break; }
                                case (int)(2): { obj.OpResult = SollaRix.Services.Enums.Network.OperationResult.Error; break; }
                                case (int)(3): { obj.OpResult = SollaRix.Services.Enums.Network.OperationResult.Warning; break; }
                                default: source.ThrowEnumException(typeof(SollaRix.Services.Enums.Network.OperationResult), rawValue); break;
                            }
                        }
                        break;
                    case 5:
                        if(obj == null) { obj = new SollaRix.Services.Containers.TowerBuildings.States.TbStatesInfo(); ProtoBuf.ProtoReader.NoteObject(obj, source); }
                        {
                            // The current array is kept so this run's entries can go after it,
                            // which matches protobuf's merge rule that repeated fields
                            // concatenate.
                            SollaRix.Services.Containers.TowerBuildings.States.TbStateEntry[] existing = obj.TbStateEntries;
                            SollaRix.Services.Containers.TowerBuildings.States.TbStateEntry[] combined;
                            List<SollaRix.Services.Containers.TowerBuildings.States.TbStateEntry> readList = new List<SollaRix.Services.Containers.TowerBuildings.States.TbStateEntry>();
                            // source.FieldNumber still holds 5 here, and it is saved so the loop
                            // can recognise further adjacent field-5 headers.
                            int fieldNumber2 = source.FieldNumber;
                            // TryReadFieldHeader consumes the next header only if it is field 5
                            // again, so a run of adjacent entries is collected in one pass. If
                            // another field comes between them, the later field-5 header lands
                            // back in this case and appends again.
                            do {
                                List<SollaRix.Services.Containers.TowerBuildings.States.TbStateEntry> targetList = readList;
                                // StartSubItem reads the length prefix and limits the reader to
                                // that span, so the nested Read's header loop stops at the end of
                                // the entry. EndSubItem then restores the outer limit.
                                ProtoBuf.SubItemToken token2 = ProtoBuf.ProtoReader.StartSubItem(source);
                                // Passing null makes the nested Read create a fresh entry each
                                // time instead of merging into an earlier one.
                                SollaRix.Services.Containers.TowerBuildings.States.TbStateEntry newQ = Read((SollaRix.Services.Containers.TowerBuildings.States.TbStateEntry)null, source);
                                ProtoBuf.ProtoReader.EndSubItem(token2, source);
                                targetList.Add(newQ);
                            } while (source.TryReadFieldHeader(fieldNumber2));
                            SollaRix.Services.Containers.TowerBuildings.States.TbStateEntry[] existingCopy = existing;
                            int existingLength;
                            // obj.TbStateEntries is null on a freshly created object, and that
                            // case is treated as length 0.
                            if (existing == null) { existingLength = 0; } else { existingLength = existingCopy.Length; }
                            int offset = existingLength;
                            // For example, if the array already holds 2 entries and this run read
                            // 3, combined has 5 slots: the old entries fill 0 to 1 and the new
                            // ones fill 2 to 4.
                            combined = new SollaRix.Services.Containers.TowerBuildings.States.TbStateEntry[offset + readList.Count];
                            // The copy is skipped when offset is 0, which also covers the case
                            // where existing is null.
                            if(offset != 0) existing.CopyTo(combined, 0);
                            readList.CopyTo(combined, offset);
                            // The property gets a new array, and the previous array object is not
                            // written to.
                            if(combined != null) obj.TbStateEntries = combined;
                        }
                        break;
                    case 6:
                        if(obj == null) { obj = new SollaRix.Services.Containers.TowerBuildings.States.TbStatesInfo(); ProtoBuf.ProtoReader.NoteObject(obj, source); }
                        obj.TotalGoldAmount = source.ReadInt64();
                        break;
                    case 7:
                        if(obj == null) { obj = new SollaRix.Services.Containers.TowerBuildings.States.TbStatesInfo(); ProtoBuf.ProtoReader.NoteObject(obj, source); }
                        obj.TotalManaAmount = source.ReadInt64();
                        break;
                    // Unknown fields are skipped here as in the entry Read, and the object is
                    // still created.
                    default:
                        if(obj == null) { obj = new SollaRix.Services.Containers.TowerBuildings.States.TbStatesInfo(); ProtoBuf.ProtoReader.NoteObject(obj, source); }
                        source.SkipField();
                        break;
                }
            }
            // An empty message still yields a new TbStatesInfo, with TbStateEntries left as the
            // constructor sets it.
            if(obj == null) { obj = new SollaRix.Services.Containers.TowerBuildings.States.TbStatesInfo(); ProtoBuf.ProtoReader.NoteObject(obj, source); }
            return obj;
        }

        /// <summary>
        /// Writes BallistaMissileContainer as six fields. Its field numbers follow its own order
        /// (DebugMessage 2, OpResult 5), because numbers are scoped to each message type.
        /// </summary>
        private static void Write(SollaRix.Services.Containers.Traps.BallistaMissileContainer obj, ProtoBuf.ProtoWriter dest)
        {
            if(obj.GetType() != typeof(SollaRix.Services.Containers.Traps.BallistaMissileContainer)) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(SollaRix.Services.Containers.Traps.BallistaMissileContainer), obj.GetType());
            {
                int val = obj.Damage;
                if (val != default(int))
                {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
                    ProtoBuf.ProtoWriter.WriteInt32(val, dest);
                }
            }
            {
                string val = obj.DebugMessage;
                if (val != null)
                {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
                    ProtoBuf.ProtoWriter.WriteString(val, dest);
                }
            }
            {
                // A float goes out as Fixed32, always four bytes whatever its value. The default
                // check compares with 0f, so -0f, which equals 0f, is omitted, while NaN, which
                // never equals 0f, is written.
                float val = obj.DefenceRatingFactor;
                if (val != default(float))
                {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Fixed32, dest);
                    ProtoBuf.ProtoWriter.WriteSingle(val, dest);
                }
            }
            {
                float val = obj.MaxDistance;
                if (val != default(float))
                {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Fixed32, dest);
                    ProtoBuf.ProtoWriter.WriteSingle(val, dest);
                }
            }
            {
                // OpResult uses the same wire table as the two Tb types, but it sits in field 5 of
                // this message.
                SollaRix.Services.Enums.Network.OperationResult val = obj.OpResult;
                if (val != default(SollaRix.Services.Enums.Network.OperationResult))
                {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Variant, dest);
                    switch (val)
                    {
                        case SollaRix.Services.Enums.Network.OperationResult.Nop:
                            ProtoBuf.ProtoWriter.WriteInt32((int)(0), dest);
                            break;
                        case SollaRix.Services.Enums.Network.OperationResult.Ok:
                            ProtoBuf.ProtoWriter.WriteInt32((int)(1), dest);
                            break;
                        case SollaRix.Services.Enums.Network.OperationResult.Error:
                            ProtoBuf.ProtoWriter.WriteInt32((int)(2), dest);
                            break;
                        case SollaRix.Services.Enums.Network.OperationResult.Warning:
                            ProtoBuf.ProtoWriter.WriteInt32((int)(3), dest);
                            break;
                        default:
                            ProtoBuf.ProtoWriter.ThrowEnumException(dest, val);
                            break;
                    }
                }
            }
            {
                // Speed is the last field, number 6. Nothing marks the end of the message here;
                // the caller's frame or the end of the stream does.
                float val = obj.Speed;
                if (val != default(float))
                {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.Fixed32, dest);
                    ProtoBuf.ProtoWriter.WriteSingle(val, dest);
                }
            }

        }
        #endregion
}
