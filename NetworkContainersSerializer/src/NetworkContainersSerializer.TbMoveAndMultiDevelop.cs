/*
 * Converts three tower-building container types to and from the protobuf wire format using
 * protobuf-net's ProtoReader and ProtoWriter. Each Read loops over field headers until the message
 * or sub-item ends, creates the target object on first need, maps enum wire integers back to enum
 * members and skips unrecognised fields. Each Write emits only non-default values, except the
 * position, which is always written. The multi-container's Read and Write call the single-item
 * overloads for every list element and wrap each element in its own sub-item. Field numbers in a
 * Write must match those in the Read of the same type.
 */
using ProtoBuf;
using ProtoBuf.Meta;
using SollaRix.Services.Containers.TowerBuildings.Develop;
using SollaRix.Services.Enums.Network;
using SollaRix.Services.Enums.TowerBuildings;
using System;
using System.Collections.Generic;

public sealed partial class NetworkContainersSerializer : TypeModel {
    /// <summary>
    /// Fills a TBDevProccesContainer from the reader using field numbers 1 to 10, or builds a new
    /// one when obj is null, and returns the instance that was filled.
    /// </summary>
    private static global::SollaRix.Services.Containers.TowerBuildings.Develop.TBDevProccesContainer Read(global::SollaRix.Services.Containers.TowerBuildings.Develop.TBDevProccesContainer obj, global::ProtoBuf.ProtoReader source) {
        // These enum locals live outside the loop and are set only by the mapping switches below,
        // so each property receives a member taken from the table rather than a raw cast integer.
        global::SollaRix.Services.Enums.Network.OperationResult OpResult_tmp3 = default;
        global::SollaRix.Services.Enums.TowerBuildings.TbDevelopResultTypes TbDevelopResultType_tmp9 = default;
        int num;
        // ReadFieldHeader returns 0 at the end of the message or the current sub-item, which ends
        // the loop. Every branch consumes its field's value and continues, so the next pass reads
        // the next header.
        while ((num = source.ReadFieldHeader()) > 0) {
            // This one int local is scratch space for every int32 field and for the raw enum wire
            // values below.
            int OpResult_tmp9;
            if (num == 1) {
                // When the caller passed null, the instance is created before the first property
                // is set, and NoteObject registers it with the reader. Every branch repeats this
                // check, so no assignment can run against a null target.
                if (obj is null) {
                    ProtoReader.NoteObject((obj = new global::SollaRix.Services.Containers.TowerBuildings.Develop.TBDevProccesContainer()), source);
                }
                OpResult_tmp9 = source.ReadInt32();
                obj.ClientId = OpResult_tmp9;
                continue;
            }
            string DebugMessage_tmp1;
            if (num == 2) {
                if (obj is null) {
                    ProtoReader.NoteObject((obj = new global::SollaRix.Services.Containers.TowerBuildings.Develop.TBDevProccesContainer()), source);
                }
                DebugMessage_tmp1 = source.ReadString();
                // The property is assigned only when a string was returned. Otherwise any existing
                // DebugMessage is kept.
                if (DebugMessage_tmp1 != null) {
                    obj.DebugMessage = DebugMessage_tmp1;
                }
                continue;
            }
            bool Instant_tmp1;
            if (num == 3) {
                if (obj is null) {
                    ProtoReader.NoteObject((obj = new global::SollaRix.Services.Containers.TowerBuildings.Develop.TBDevProccesContainer()), source);
                }
                // The bool local is reused for field 7 below.
                Instant_tmp1 = source.ReadBoolean();
                obj.Instant = Instant_tmp1;
                continue;
            }
            if (num == 4) {
                if (obj is null) {
                    ProtoReader.NoteObject((obj = new global::SollaRix.Services.Containers.TowerBuildings.Develop.TBDevProccesContainer()), source);
                }
                // Field 4 is a plain int32, read the same way as field 1 but stored in
                // NewClientId.
                OpResult_tmp9 = source.ReadInt32();
                obj.NewClientId = OpResult_tmp9;
                continue;
            }
            if (num == 5) {
                if (obj is null) {
                    ProtoReader.NoteObject((obj = new global::SollaRix.Services.Containers.TowerBuildings.Develop.TBDevProccesContainer()), source);
                }
                OpResult_tmp9 = source.ReadInt32();
                // Maps wire integers 0 to 3 onto OperationResult. For example, 2 becomes Error.
                // Any other number, such as 7, goes to ThrowEnumException.
                switch (OpResult_tmp9) {
                    case 0: OpResult_tmp3 = global::SollaRix.Services.Enums.Network.OperationResult.Nop; break;
                    case 1: OpResult_tmp3 = global::SollaRix.Services.Enums.Network.OperationResult.Ok; break;
                    case 2: OpResult_tmp3 = global::SollaRix.Services.Enums.Network.OperationResult.Error; break;
                    case 3: OpResult_tmp3 = global::SollaRix.Services.Enums.Network.OperationResult.Warning; break;
                    default: source.ThrowEnumException(typeof(global::SollaRix.Services.Enums.Network.OperationResult), OpResult_tmp9); break;
                }
                obj.OpResult = OpResult_tmp3;
                continue;
            }
            if (num == 6) {
                if (obj is null) {
                    ProtoReader.NoteObject((obj = new global::SollaRix.Services.Containers.TowerBuildings.Develop.TBDevProccesContainer()), source);
                }
                // The current Position is passed to the nested IntVector2 Read so that it can fill
                // that value. StartSubItem and EndSubItem bracket the length-delimited bytes, so
                // the nested loop stops at their end and this loop resumes with the next outer
                // field.
                global::SollaRix.Services.IntVector2 Position_tmp1 = obj.Position;
                SubItemToken Position_token1 = global::ProtoBuf.ProtoReader.StartSubItem(source);
                global::SollaRix.Services.IntVector2 Position_tmp2 = Read(Position_tmp1, source);
                global::ProtoBuf.ProtoReader.EndSubItem(Position_token1, source);
                global::SollaRix.Services.IntVector2 Position_tmp3 = (Position_tmp2);
                obj.Position = Position_tmp3;
                continue;
            }
            if (num == 7) {
                if (obj is null) {
                    ProtoReader.NoteObject((obj = new global::SollaRix.Services.Containers.TowerBuildings.Develop.TBDevProccesContainer()), source);
                }
                // Field 7 reuses the bool local declared for field 3 but stores into
                // ReplenishResources.
                Instant_tmp1 = source.ReadBoolean();
                obj.ReplenishResources = Instant_tmp1;
                continue;
            }
            if (num == 8) {
                if (obj is null) {
                    ProtoReader.NoteObject((obj = new global::SollaRix.Services.Containers.TowerBuildings.Develop.TBDevProccesContainer()), source);
                }
                // Rotation is carried as a single byte. The Move writer sends it only when it is
                // non-zero.
                byte Rotation_tmp1 = source.ReadByte();
                obj.Rotation = Rotation_tmp1;
                continue;
            }
            if (num == 9) {
                if (obj is null) {
                    ProtoReader.NoteObject((obj = new global::SollaRix.Services.Containers.TowerBuildings.Develop.TBDevProccesContainer()), source);
                }
                OpResult_tmp9 = source.ReadInt32();
                // Maps wire integers 1 to 6 onto TbDevelopResultTypes. For example, 4 becomes
                // NotEnoughHatBuilder. Zero is not in this table, so a wire value of 0 throws like
                // any other unlisted number.
                switch (OpResult_tmp9) {
                    case 1: TbDevelopResultType_tmp9 = global::SollaRix.Services.Enums.TowerBuildings.TbDevelopResultTypes.Success; break;
                    case 2: TbDevelopResultType_tmp9 = global::SollaRix.Services.Enums.TowerBuildings.TbDevelopResultTypes.NotEnoughResources; break;
                    case 3: TbDevelopResultType_tmp9 = global::SollaRix.Services.Enums.TowerBuildings.TbDevelopResultTypes.IdError; break;
                    case 4: TbDevelopResultType_tmp9 = global::SollaRix.Services.Enums.TowerBuildings.TbDevelopResultTypes.NotEnoughHatBuilder; break;
                    case 5: TbDevelopResultType_tmp9 = global::SollaRix.Services.Enums.TowerBuildings.TbDevelopResultTypes.ThereAreNoAvailableStructuresInSequences; break;
                    case 6: TbDevelopResultType_tmp9 = global::SollaRix.Services.Enums.TowerBuildings.TbDevelopResultTypes.Canceled; break;
                    default: source.ThrowEnumException(typeof(global::SollaRix.Services.Enums.TowerBuildings.TbDevelopResultTypes), OpResult_tmp9); break;
                }
                obj.TbDevelopResultType = TbDevelopResultType_tmp9;
                continue;
            }
            if (num == 10) {
                if (obj is null) {
                    ProtoReader.NoteObject((obj = new global::SollaRix.Services.Containers.TowerBuildings.Develop.TBDevProccesContainer()), source);
                }
                OpResult_tmp9 = source.ReadInt32();
                obj.TowerBuildingCatalogId = OpResult_tmp9;
                continue;
            }
            // An unrecognised field number still forces the object to exist. SkipField then
            // consumes the field's value according to its wire type, so extra fields do not stop
            // the read.
            if (obj is null) {
                ProtoReader.NoteObject((obj = new global::SollaRix.Services.Containers.TowerBuildings.Develop.TBDevProccesContainer()), source);
            }
            source.SkipField();
        }
        // If the message held no fields, the loop never ran and the object is created here, so
        // this Read does not return null.
        if (obj is null) {
            ProtoReader.NoteObject((obj = new global::SollaRix.Services.Containers.TowerBuildings.Develop.TBDevProccesContainer()), source);
        }
        return obj;
    }
    /// <summary>
    /// Serialises a TBMoveContainer as fields 1 to 5, matching the field numbers its Read expects.
    /// It is also used by the multi-container writer for each list element.
    /// </summary>
    static void Write(global::SollaRix.Services.Containers.TowerBuildings.Develop.TBMoveContainer obj, global::ProtoBuf.ProtoWriter dest) {
        // Only the exact type is accepted. A subclass instance is rejected, because only the
        // fields declared here would be written.
        if (!(obj.GetType() == typeof(global::SollaRix.Services.Containers.TowerBuildings.Develop.TBMoveContainer))) { TypeModel.ThrowUnexpectedSubtype(typeof(global::SollaRix.Services.Containers.TowerBuildings.Develop.TBMoveContainer), obj.GetType()); }
        int ClientId_tmp1 = obj.ClientId;
        // Zero is omitted. For example, ClientId 0 writes nothing, and the reader then leaves
        // ClientId at whatever the new instance starts with.
        if (ClientId_tmp1 != default(int)) {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(ClientId_tmp1, dest);
        }
        string DebugMessage_tmp1 = obj.DebugMessage;
        if (DebugMessage_tmp1 != null) {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.ProtoWriter.WriteString(DebugMessage_tmp1, dest);
        }
        global::SollaRix.Services.Enums.Network.OperationResult OpResult_tmp3 = obj.OpResult;
        // A value equal to default(OperationResult) is not written. Other values are translated to
        // the same wire integers that Read maps back. An enum value outside the four named members
        // reaches the default case and throws.
        if (OpResult_tmp3 != default(global::SollaRix.Services.Enums.Network.OperationResult)) {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, dest);
            switch (OpResult_tmp3) {
                case global::SollaRix.Services.Enums.Network.OperationResult.Nop:
                    global::ProtoBuf.ProtoWriter.WriteInt32(0, dest);
                    break;
                case global::SollaRix.Services.Enums.Network.OperationResult.Ok:
                    global::ProtoBuf.ProtoWriter.WriteInt32(1, dest);
                    break;
                case global::SollaRix.Services.Enums.Network.OperationResult.Error:
                    global::ProtoBuf.ProtoWriter.WriteInt32(2, dest);
                    break;
                case global::SollaRix.Services.Enums.Network.OperationResult.Warning:
                    global::ProtoBuf.ProtoWriter.WriteInt32(3, dest);
                    break;
                default: ProtoWriter.ThrowEnumException(dest, OpResult_tmp3); break;
            }
        }
        // Position has no default check, so every message carries field 4, even for a zero vector.
        global::SollaRix.Services.IntVector2 Position_tmp1 = obj.Position;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.String, dest);
        
        // StartSubItem opens a length-delimited frame that EndSubItem closes after the nested
        // IntVector2 Write, which lets the reader find where the position ends.
        SubItemToken Position_token1 = global::ProtoBuf.ProtoWriter.StartSubItem(null, dest);
        Write(Position_tmp1, dest);
        global::ProtoBuf.ProtoWriter.EndSubItem(Position_token1, dest);
        byte Rotation_tmp1 = obj.Rotation;
        // A rotation of 0 is omitted, and Read then leaves Rotation untouched.
        if (Rotation_tmp1 != default(byte)) {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteByte(Rotation_tmp1, dest);
        }
    }
    /// <summary>
    /// Fills a TBMoveContainer using the same field numbers 1 to 5 as its Write, or builds a new
    /// one when obj is null. The multi-container reader calls it with null for each list element.
    /// </summary>
    private static global::SollaRix.Services.Containers.TowerBuildings.Develop.TBMoveContainer Read(global::SollaRix.Services.Containers.TowerBuildings.Develop.TBMoveContainer obj, global::ProtoBuf.ProtoReader source) {
        global::SollaRix.Services.Enums.Network.OperationResult OpResult_tmp3 = default;
        int num;
        // The loop ends when ReadFieldHeader returns 0 at the end of this message or sub-item.
        while ((num = source.ReadFieldHeader()) > 0) {
            int OpResult_tmp9;
            if (num == 1) {
                // The instance is created on the first field and registered with the reader
                // through NoteObject, as in every branch.
                if (obj is null) {
                    ProtoReader.NoteObject((obj = new global::SollaRix.Services.Containers.TowerBuildings.Develop.TBMoveContainer()), source);
                }
                OpResult_tmp9 = source.ReadInt32();
                obj.ClientId = OpResult_tmp9;
                continue;
            }
            if (num == 2) {
                if (obj is null) {
                    ProtoReader.NoteObject((obj = new global::SollaRix.Services.Containers.TowerBuildings.Develop.TBMoveContainer()), source);
                }
                string DebugMessage_tmp1 = source.ReadString();
                // A null string leaves the existing DebugMessage unchanged.
                if (DebugMessage_tmp1 != null) {
                    obj.DebugMessage = DebugMessage_tmp1;
                }
                continue;
            }
            if (num == 3) {
                if (obj is null) {
                    ProtoReader.NoteObject((obj = new global::SollaRix.Services.Containers.TowerBuildings.Develop.TBMoveContainer()), source);
                }
                OpResult_tmp9 = source.ReadInt32();
                // This uses the same 0 to 3 table that Write emits, and any other integer throws.
                switch (OpResult_tmp9) {
                    case 0: OpResult_tmp3 = global::SollaRix.Services.Enums.Network.OperationResult.Nop; break;
                    case 1: OpResult_tmp3 = global::SollaRix.Services.Enums.Network.OperationResult.Ok; break;
                    case 2: OpResult_tmp3 = global::SollaRix.Services.Enums.Network.OperationResult.Error; break;
                    case 3: OpResult_tmp3 = global::SollaRix.Services.Enums.Network.OperationResult.Warning; break;
                    default: source.ThrowEnumException(typeof(global::SollaRix.Services.Enums.Network.OperationResult), OpResult_tmp9); break;
                }

                obj.OpResult = OpResult_tmp3;
                continue;
            }
            if (num == 4) {
                if (obj is null) {
                    ProtoReader.NoteObject((obj = new global::SollaRix.Services.Containers.TowerBuildings.Develop.TBMoveContainer()), source);
                }
                // The current Position is handed to the nested Read, inside sub-item bounds, and
                // the result is stored back.
                global::SollaRix.Services.IntVector2 Position_tmp1 = obj.Position;
                SubItemToken Position_token1 = global::ProtoBuf.ProtoReader.StartSubItem(source);
                global::SollaRix.Services.IntVector2 Position_tmp2 = Read(Position_tmp1, source);
                global::ProtoBuf.ProtoReader.EndSubItem(Position_token1, source);
                global::SollaRix.Services.IntVector2 Position_tmp3 = (Position_tmp2);
                obj.Position = Position_tmp3;
                continue;
            }
            if (num == 5) {
                if (obj is null) {
                    ProtoReader.NoteObject((obj = new global::SollaRix.Services.Containers.TowerBuildings.Develop.TBMoveContainer()), source);
                }
                // Reads field 5 as one byte, the form in which Write emits a non-zero rotation.
                byte Rotation_tmp1 = source.ReadByte();
                obj.Rotation = Rotation_tmp1;
                continue;
            }
            // Unknown fields are skipped after the object is ensured, so the returned instance
            // always exists.
            if (obj is null) {
                ProtoReader.NoteObject((obj = new global::SollaRix.Services.Containers.TowerBuildings.Develop.TBMoveContainer()), source);
            }
            source.SkipField();
        }
        // An empty message still yields a fresh instance rather than null.
        if (obj is null) {
            ProtoReader.NoteObject((obj = new global::SollaRix.Services.Containers.TowerBuildings.Develop.TBMoveContainer()), source);
        }
        return obj;
    }
    /// <summary>
    /// Serialises a TbMultiDevProcessContainer: the debug text, the result, the replenish flag, and
    /// then two repeated lists of nested containers.
    /// </summary>
    static void Write(global::SollaRix.Services.Containers.TowerBuildings.Develop.TbMultiDevProcessContainer obj, global::ProtoBuf.ProtoWriter dest) {
        // Exact-type guard. A subclass instance is rejected.
        if (!(obj.GetType() == typeof(global::SollaRix.Services.Containers.TowerBuildings.Develop.TbMultiDevProcessContainer))) { TypeModel.ThrowUnexpectedSubtype(typeof(global::SollaRix.Services.Containers.TowerBuildings.Develop.TbMultiDevProcessContainer), obj.GetType()); }
        string DebugMessage_tmp1 = obj.DebugMessage;
        // Null text is omitted. An empty string is still written.
        if (DebugMessage_tmp1 != null) {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.ProtoWriter.WriteString(DebugMessage_tmp1, dest);
        }
        global::SollaRix.Services.Enums.Network.OperationResult OpResult_tmp3 = obj.OpResult;
        // A value equal to default(OperationResult) is omitted. Other values use the shared 0 to 3
        // table, and unnamed values throw.
        if (OpResult_tmp3 != default(global::SollaRix.Services.Enums.Network.OperationResult)) {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
            switch (OpResult_tmp3) {
                case global::SollaRix.Services.Enums.Network.OperationResult.Nop:
                    global::ProtoBuf.ProtoWriter.WriteInt32(0, dest);
                    break;
                case global::SollaRix.Services.Enums.Network.OperationResult.Ok:
                    global::ProtoBuf.ProtoWriter.WriteInt32(1, dest);
                    break;
                case global::SollaRix.Services.Enums.Network.OperationResult.Error:
                    global::ProtoBuf.ProtoWriter.WriteInt32(2, dest);
                    break;
                case global::SollaRix.Services.Enums.Network.OperationResult.Warning:
                    global::ProtoBuf.ProtoWriter.WriteInt32(3, dest);
                    break;
                default: ProtoWriter.ThrowEnumException(dest, OpResult_tmp3); break;
            }
        }
        bool ReplenishMissingResources_tmp1 = obj.ReplenishMissingResources;
        // Only true is written. On the reader, an omitted field 3 leaves ReplenishMissingResources
        // unchanged.
        if (ReplenishMissingResources_tmp1) {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteBoolean(ReplenishMissingResources_tmp1, dest);
        }
        List<global::SollaRix.Services.Containers.TowerBuildings.Develop.TBMoveContainer> TBMoveContainers_tmp1 = obj.TBMoveContainers;
        // A null list writes nothing, just as an empty list does, so a receiver cannot tell the
        // two apart.
        if (TBMoveContainers_tmp1 != null) {
            List<global::SollaRix.Services.Containers.TowerBuildings.Develop.TBMoveContainer>.Enumerator enumerator_1 = TBMoveContainers_tmp1.GetEnumerator();
            // Each element gets its own field-4 header and sub-item rather than one packed block.
            // For example, three moves produce three consecutive field-4 entries.
            for (; enumerator_1.MoveNext(); )
            {
                global::SollaRix.Services.Containers.TowerBuildings.Develop.TBMoveContainer item = enumerator_1.Current;
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.String, dest);
                
                // The sub-item frame wraps the nested Move Write, so the reader can tell where
                // each element ends.
                SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(item, dest);
                Write(item, dest);
                global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
            }
        }
        List<global::SollaRix.Services.Containers.TowerBuildings.Develop.TBDevProccesContainer> TbDevProccesContainers_tmp1 = obj.TbDevProccesContainers;
        // The second list follows the same scheme under field 5, using the TBDevProccesContainer
        // overload of Write.
        if (TbDevProccesContainers_tmp1 != null) {
            List<global::SollaRix.Services.Containers.TowerBuildings.Develop.TBDevProccesContainer>.Enumerator enumerator = TbDevProccesContainers_tmp1.GetEnumerator();
            for (; enumerator.MoveNext(); )
            {
                global::SollaRix.Services.Containers.TowerBuildings.Develop.TBDevProccesContainer item = enumerator.Current;
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.String, dest);
                
                SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(item, dest);
                Write(item, dest);
                global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
            }
        }
    }
    /// <summary>
    /// Fills a TbMultiDevProcessContainer, or builds a new one when obj is null, collecting
    /// repeated fields 4 and 5 into lists.
    /// </summary>
    private static global::SollaRix.Services.Containers.TowerBuildings.Develop.TbMultiDevProcessContainer Read(global::SollaRix.Services.Containers.TowerBuildings.Develop.TbMultiDevProcessContainer obj, global::ProtoBuf.ProtoReader source) {
        global::SollaRix.Services.Enums.Network.OperationResult OpResult_tmp3 = default;
        int num;
        while ((num = source.ReadFieldHeader()) > 0) {
            // This local first holds raw enum wire values and later the field number of a repeated
            // run.
            int fieldNumber;
            if (num == 1) {
                if (obj is null) {
                    ProtoReader.NoteObject((obj = new global::SollaRix.Services.Containers.TowerBuildings.Develop.TbMultiDevProcessContainer()), source);
                }
                // The debug text is assigned only when ReadString returns a non-null value.
                string DebugMessage_tmp1 = source.ReadString();
                if (DebugMessage_tmp1 != null) {
                    obj.DebugMessage = DebugMessage_tmp1;
                }
                continue;
            }
            if (num == 2) {
                if (obj is null) {
                    ProtoReader.NoteObject((obj = new global::SollaRix.Services.Containers.TowerBuildings.Develop.TbMultiDevProcessContainer()), source);
                }
                fieldNumber = source.ReadInt32();
                // Maps OperationResult wire integers 0 to 3, and throws on any other value.
                switch (fieldNumber) {
                    case 0: OpResult_tmp3 = global::SollaRix.Services.Enums.Network.OperationResult.Nop; break;
                    case 1: OpResult_tmp3 = global::SollaRix.Services.Enums.Network.OperationResult.Ok; break;
                    case 2: OpResult_tmp3 = global::SollaRix.Services.Enums.Network.OperationResult.Error; break;
                    case 3: OpResult_tmp3 = global::SollaRix.Services.Enums.Network.OperationResult.Warning; break;
                    default: source.ThrowEnumException(typeof(global::SollaRix.Services.Enums.Network.OperationResult), fieldNumber); break;
                }
                obj.OpResult = OpResult_tmp3;
                continue;
            }
            if (num == 3) {
                if (obj is null) {
                    ProtoReader.NoteObject((obj = new global::SollaRix.Services.Containers.TowerBuildings.Develop.TbMultiDevProcessContainer()), source);
                }
                // Field 3 sets ReplenishMissingResources directly from the wire bool.
                bool ReplenishMissingResources_tmp1 = source.ReadBoolean();
                obj.ReplenishMissingResources = ReplenishMissingResources_tmp1;
                continue;
            }
            if (num == 4) {
                if (obj is null) {
                    ProtoReader.NoteObject((obj = new global::SollaRix.Services.Containers.TowerBuildings.Develop.TbMultiDevProcessContainer()), source);
                }
                List<global::SollaRix.Services.Containers.TowerBuildings.Develop.TBMoveContainer> tBMoveContainers_1;
#pragma warning disable CS0612
                // An existing list is reused and appended to rather than replaced. A new list is
                // made only when the property is null. The original reference is kept for the
                // comparison below.
                List<global::SollaRix.Services.Containers.TowerBuildings.Develop.TBMoveContainer> tmp126 = obj.TBMoveContainers;
                tBMoveContainers_1 = tmp126;
                if (tmp126 is null)
                    tmp126 = new List<global::SollaRix.Services.Containers.TowerBuildings.Develop.TBMoveContainer>();
                List<global::SollaRix.Services.Containers.TowerBuildings.Develop.TBMoveContainer> tmp129 = tmp126;
                // Captures the current field number, so the do loop keeps reading only while the
                // next header is also field 4.
                fieldNumber = source.FieldNumber;
                do {
                    SubItemToken token = ProtoReader.StartSubItem(source);
                    // Passing null makes each element a fresh instance, which is created and
                    // filled by the Move Read inside its sub-item bounds.
                    global::SollaRix.Services.Containers.TowerBuildings.Develop.TBMoveContainer tmp131 = Read((global::SollaRix.Services.Containers.TowerBuildings.Develop.TBMoveContainer)null, source);
                    ProtoReader.EndSubItem(token, source);
                    tmp129.Add(tmp131);
                }
                while (source.TryReadFieldHeader(fieldNumber));

                // The property is assigned only when this branch made a new list. For example, if
                // an existing list of 2 items meets 3 wire entries, it becomes 5 items in place.
                // If the property was null, a new 3-item list is assigned. A later, separate run
                // of field 4 appends to that same list.
                List<global::SollaRix.Services.Containers.TowerBuildings.Develop.TBMoveContainer> tmp145 = ((object)tBMoveContainers_1 == (object)tmp129 ? null : tmp129);
                if (tmp145 != null) {
                    obj.TBMoveContainers = tmp145;
                }
#pragma warning restore CS0612
                continue;
            }
            if (num == 5) {
                if (obj is null) {
                    ProtoReader.NoteObject((obj = new global::SollaRix.Services.Containers.TowerBuildings.Develop.TbMultiDevProcessContainer()), source);
                }
                List<global::SollaRix.Services.Containers.TowerBuildings.Develop.TBDevProccesContainer> tbDevProccesContainers_1;
#pragma warning disable CS0612
                // This follows the same append-or-create pattern as field 4, for the
                // TBDevProccesContainer list.
                List<global::SollaRix.Services.Containers.TowerBuildings.Develop.TBDevProccesContainer> tmp234 = obj.TbDevProccesContainers;
                tbDevProccesContainers_1 = tmp234;
                if (tmp234 is null)
                    tmp234 = new List<global::SollaRix.Services.Containers.TowerBuildings.Develop.TBDevProccesContainer>();
                List<global::SollaRix.Services.Containers.TowerBuildings.Develop.TBDevProccesContainer> tmp237 = tmp234;
                // The loop stays on field 5 through TryReadFieldHeader and stops at the first
                // header with any other number.
                fieldNumber = source.FieldNumber;
                do {
                    SubItemToken token = ProtoReader.StartSubItem(source);
                    // Each element is read from null into a new TBDevProccesContainer inside its
                    // own sub-item.
                    global::SollaRix.Services.Containers.TowerBuildings.Develop.TBDevProccesContainer tmp239 = Read((global::SollaRix.Services.Containers.TowerBuildings.Develop.TBDevProccesContainer)null, source);
                    ProtoReader.EndSubItem(token, source);
                    tmp237.Add(tmp239);
                }
                while (source.TryReadFieldHeader(fieldNumber));

                // The list is stored back only when it was newly created here. An existing list
                // was already extended in place.
                List<global::SollaRix.Services.Containers.TowerBuildings.Develop.TBDevProccesContainer> tmp253 = ((object)tbDevProccesContainers_1 == (object)tmp237 ? null : tmp237);
                if (tmp253 != null) {
                    obj.TbDevProccesContainers = tmp253;
                }
#pragma warning restore CS0612
                continue;
            }
            // An unrecognised field is skipped after the object is ensured to exist.
            if (obj is null) {
                ProtoReader.NoteObject((obj = new global::SollaRix.Services.Containers.TowerBuildings.Develop.TbMultiDevProcessContainer()), source);
            }
            source.SkipField();
        }
        // An empty message still yields a fresh instance, with both list properties left as the
        // constructor sets them.
        if (obj is null) {
            ProtoReader.NoteObject((obj = new global::SollaRix.Services.Containers.TowerBuildings.Develop.TbMultiDevProcessContainer()), source);
        }
        return obj;
    }
}
