/*
 * Converts trap setting containers to and from protobuf wire format, as hand-unrolled members of a
 * protobuf-net TypeModel. Each Write first checks that the object is exactly the expected class.
 * It then emits each property under a fixed field number, but only when the value differs from its
 * default, so zero, 0f and null take no bytes. Each Read loops over field headers until the reader
 * reports 0. On the first field it creates and registers the target object if none was passed in,
 * then assigns known fields, skips unknown ones, and returns a fresh instance for an empty
 * message. OpResult travels as an int32 mapped through the same four-entry switch in both
 * directions, so field numbers and codes in a Write and its matching Read must agree.
 */
#pragma warning disable CS1591, CS0612, CS3021, IDE1006
using Enums = SollaRix.Services.Enums;

    public sealed partial class NetworkContainersSerializer : global::ProtoBuf.Meta.TypeModel
    {
        /// <summary>
        /// Merges a DiscthrowerTrapContainer message into obj, or into a new instance when obj is
        /// null, and never returns null. In this layout DebugMessage is field 1 and OpResult is
        /// field 8. Any writer for this type must use the same numbers, or a value lands in the
        /// wrong property.
        /// </summary>
        private static global::SollaRix.Services.Containers.Traps.DiscthrowerTrapContainer Read(global::SollaRix.Services.Containers.Traps.DiscthrowerTrapContainer obj, global::ProtoBuf.ProtoReader reader)
        {
            // Holds the mapped OpResult between the enum switch and the assignment after it. It
            // lives across loop iterations, but every path that reads it has just set it or has
            // thrown.
            Enums.Network.OperationResult __val__ = default;
            int num;
            // ReadFieldHeader returns the next field number, and 0 once the message ends, which
            // stops the loop. A field that arrives twice is simply assigned twice, so the last
            // occurrence wins.
            while ((num = reader.ReadFieldHeader()) > 0)
                switch (num)
                {
                    case 1:
                        string debugMessage;
                        // Creating the object lazily lets a caller pass in an existing instance to
                        // merge into. NoteObject registers a newly made instance with the reader
                        // before any of its fields are filled, and every case repeats this check
                        // because any field may be the first to arrive.
                        if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::SollaRix.Services.Containers.Traps.DiscthrowerTrapContainer(), reader);
                        debugMessage = reader.ReadString();
                        // A null result leaves any existing DebugMessage untouched instead of
                        // clearing it. An empty string is not null, so it is still assigned.
                        if (debugMessage != null) obj.DebugMessage = debugMessage;
                        break;
                    case 2:
                        float defenceRatingFactor;
                        if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::SollaRix.Services.Containers.Traps.DiscthrowerTrapContainer(), reader);
                        // The value is read as Fixed32: four little-endian bytes holding an IEEE
                        // single, so the float comes back bit for bit as it was written.
                        defenceRatingFactor = reader.ReadSingle();
                        obj.DefenceRatingFactor = defenceRatingFactor;
                        break;
                    case 3:
                        int launcherDamage;
                        if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::SollaRix.Services.Containers.Traps.DiscthrowerTrapContainer(), reader);
                        // Int32 fields are varint encoded. For example, 150 arrives as header byte
                        // 0x18 for field 3 followed by 0x96 0x01. A negative value is
                        // sign-extended to 64 bits and takes ten bytes.
                        launcherDamage = reader.ReadInt32();
                        obj.LauncherDamage = launcherDamage;
                        break;
                    case 4:
                        float launcherShootingPeriod;
                        if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::SollaRix.Services.Containers.Traps.DiscthrowerTrapContainer(), reader);
                        launcherShootingPeriod = reader.ReadSingle();
                        obj.LauncherShootingPeriod = launcherShootingPeriod;
                        break;
                    case 5:
                        int missileDamage;
                        if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::SollaRix.Services.Containers.Traps.DiscthrowerTrapContainer(), reader);
                        // Same varint handling as field 3; each int field in this type is
                        // independent, so a missing one keeps the value the object already holds.
                        missileDamage = reader.ReadInt32();
                        obj.MissileDamage = missileDamage;
                        break;
                    case 6:
                        int missileMaxDistance;
                        if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::SollaRix.Services.Containers.Traps.DiscthrowerTrapContainer(), reader);
                        missileMaxDistance = reader.ReadInt32();
                        obj.MissileMaxDistance = missileMaxDistance;
                        break;
                    case 7:
                        int missileSpeed;
                        if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::SollaRix.Services.Containers.Traps.DiscthrowerTrapContainer(), reader);
                        // MissileSpeed at field 7 is the last plain field before the enum at 8.
                        missileSpeed = reader.ReadInt32();
                        obj.MissileSpeed = missileSpeed;
                        break;
                    case 8:
                        int opResultValue;
                        if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::SollaRix.Services.Containers.Traps.DiscthrowerTrapContainer(), reader);
                        // The wire carries fixed codes 0 to 3, and the switch below translates
                        // them explicitly. The C# numeric values of the OperationResult members
                        // play no part in this mapping.
                        opResultValue = reader.ReadInt32();
                        switch (opResultValue)
                        {
                            case 0:
                                __val__ = Enums.Network.OperationResult.Nop;
                                break;
                            case 1:
                                __val__ = Enums.Network.OperationResult.Ok;
                                break;
                            case 2:
                                __val__ = Enums.Network.OperationResult.Error;
                                break;
                            case 3:
                                __val__ = Enums.Network.OperationResult.Warning;
                                break;
                            default:
                                // Any code outside 0 to 3, for example 7, throws here. The
                                // assignment below is then never reached, so the whole read fails
                                // instead of storing an unmapped value.
                                reader.ThrowEnumException(typeof(Enums.Network.OperationResult), opResultValue); break;
                        }
                        // Reached only after one of the four mapped codes, so an OpResult read
                        // from the wire is always one of the named members.
                        obj.OpResult = __val__;
                        break;
                    default:
                        if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::SollaRix.Services.Containers.Traps.DiscthrowerTrapContainer(), reader);
                        // Unknown field numbers are consumed according to their wire type and
                        // ignored, so a message with extra fields still reads. The object is
                        // created first, so even a message made only of unknown fields yields an
                        // instance.
                        reader.SkipField();
                        break;
                }
            // Covers an empty message, where the loop never ran, so the method returns a new
            // default instance instead of null. When the caller supplied obj, this line does
            // nothing.
            if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::SollaRix.Services.Containers.Traps.DiscthrowerTrapContainer(), reader);
            return obj;
        }

        /// <summary>
        /// Serializes an ElectroshockersTrapContainer in ascending field order, 1 to 8, matching
        /// the Read that follows. The numbers here run in alphabetical order of the property names,
        /// Damage at 1 through ShokingDuration at 8. Renumbering any field breaks exchange with
        /// peers still using the old numbers.
        /// </summary>
        private static void Write(global::SollaRix.Services.Containers.Traps.ElectroshockersTrapContainer obj, global::ProtoBuf.ProtoWriter writer)
        {
            // The exact-type check rejects subclasses. A derived instance would otherwise be
            // written with only these eight fields and read back as the base class, so the method
            // throws instead. The (object) cast makes this a plain reference comparison of Type
            // objects.
            if ((object)obj.GetType() != typeof(global::SollaRix.Services.Containers.Traps.ElectroshockersTrapContainer)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::SollaRix.Services.Containers.Traps.ElectroshockersTrapContainer), obj.GetType());
            int damage;
            damage = obj.Damage;
            // Zero is omitted, so the reader cannot tell 0 from absent. It keeps whatever its
            // target object already holds, which is the constructor's value for a fresh instance.
            if (damage != 0)
            {
                // For field 1 as a varint, the header is the single byte (1 << 3) | 0 = 0x08.
                // Damage 150 then follows as 0x96 0x01, three bytes in all.
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(damage, writer);
            }
            string debugMessage;
            debugMessage = obj.DebugMessage;
            // Only null is skipped. An empty string is still written, as header 0x12 and length
            // byte 0, so the reader sees the field and assigns the empty string.
            if (debugMessage != null)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, writer);
                global::ProtoBuf.ProtoWriter.WriteString(debugMessage, writer);
            }
            float defenceRatingFactor;
            defenceRatingFactor = obj.DefenceRatingFactor;
            // The comparison is against 0f. Negative zero equals 0f and is skipped, while NaN
            // differs from everything and is written.
            if (defenceRatingFactor != default)
            {
                // The header for field 3 as Fixed32 is (3 << 3) | 5 = 0x1D, followed by exactly
                // four bytes, so five bytes for the field in total.
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Fixed32, writer);
                global::ProtoBuf.ProtoWriter.WriteSingle(defenceRatingFactor, writer);
            }
            // The three electrode durations at fields 4, 5 and 6 follow the same rule: each
            // nonzero value costs a one-byte header plus four bytes, and each zero costs nothing.
            float electrodeEdgeHaltingDuration;
            electrodeEdgeHaltingDuration = obj.ElectrodeEdgeHaltingDuration;
            if (electrodeEdgeHaltingDuration != default)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Fixed32, writer);
                global::ProtoBuf.ProtoWriter.WriteSingle(electrodeEdgeHaltingDuration, writer);
            }
            float electrodeMoveInDuration;
            electrodeMoveInDuration = obj.ElectrodeMoveInDuration;
            if (electrodeMoveInDuration != default)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Fixed32, writer);
                global::ProtoBuf.ProtoWriter.WriteSingle(electrodeMoveInDuration, writer);
            }
            float electrodeMoveOutDuration;
            electrodeMoveOutDuration = obj.ElectrodeMoveOutDuration;
            if (electrodeMoveOutDuration != default)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.Fixed32, writer);
                global::ProtoBuf.ProtoWriter.WriteSingle(electrodeMoveOutDuration, writer);
            }
            var __typ__opResult = obj.OpResult;
            // A value equal to the enum's default, its underlying zero, is not written at all. It
            // reaches a reader only as absence, and the reader's object keeps whatever OpResult it
            // already had.
            if(__typ__opResult != default)
            {
                // The header is written before the switch, so an unmapped value throws only after
                // its header has already gone to the writer.
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.Variant, writer);
                var __typ__obj__opResult = __typ__opResult;
                switch (__typ__obj__opResult)
                {
                    case Enums.Network.OperationResult.Nop:
                        // Nop is written as 0, Ok 1, Error 2, Warning 3; these numbers
                        // must stay in step with the Read switch and with every peer, independent
                        // of the C# declaration order.
                        global::ProtoBuf.ProtoWriter.WriteInt32((int)0, writer);
                        break;
                    case Enums.Network.OperationResult.Ok:
                        global::ProtoBuf.ProtoWriter.WriteInt32((int)1, writer);
                        break;
                    case Enums.Network.OperationResult.Error:
                        global::ProtoBuf.ProtoWriter.WriteInt32((int)2, writer);
                        break;
                    case Enums.Network.OperationResult.Warning:
                        global::ProtoBuf.ProtoWriter.WriteInt32((int)3, writer);
                        break;
                    default:
                        // Any OperationResult outside the four named members, such as an arbitrary
                        // integer cast to the enum, ends up here and throws.
                        global::ProtoBuf.ProtoWriter.ThrowEnumException(writer, __typ__obj__opResult); break;
                }
            }
            float shokingDuration;
            shokingDuration = obj.ShokingDuration;
            // Field 8 comes after OpResult at 7, which keeps the output in ascending field order.
            if (shokingDuration != default)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(8, global::ProtoBuf.WireType.Fixed32, writer);
                global::ProtoBuf.ProtoWriter.WriteSingle(shokingDuration, writer);
            }
        }
        /// <summary>
        /// Reads the same eight field numbers that the Write above produces. A value written by one
        /// and read by the other round-trips, except that omitted defaults leave the target's
        /// existing values in place.
        /// </summary>
        private static global::SollaRix.Services.Containers.Traps.ElectroshockersTrapContainer Read(global::SollaRix.Services.Containers.Traps.ElectroshockersTrapContainer obj, global::ProtoBuf.ProtoReader reader)
        {
            Enums.Network.OperationResult __val__ = default;
            int num;
            // Fields may arrive in any order. Each case looks only at the field number, so input
            // from a writer that orders fields differently still reads.
            while ((num = reader.ReadFieldHeader()) > 0)
                switch (num)
                {
                    case 1:
                        int damage;
                        // Same lazy creation as in the other cases: the object is made and
                        // registered on whichever field arrives first.
                        if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::SollaRix.Services.Containers.Traps.ElectroshockersTrapContainer(), reader);
                        damage = reader.ReadInt32();
                        obj.Damage = damage;
                        break;
                    case 2:
                        string debugMessage;
                        if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::SollaRix.Services.Containers.Traps.ElectroshockersTrapContainer(), reader);
                        debugMessage = reader.ReadString();
                        // As in the other readers, a null string leaves DebugMessage as it was.
                        if (debugMessage != null) obj.DebugMessage = debugMessage;
                        break;
                    case 3:
                        float defenceRatingFactor;
                        if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::SollaRix.Services.Containers.Traps.ElectroshockersTrapContainer(), reader);
                        defenceRatingFactor = reader.ReadSingle();
                        obj.DefenceRatingFactor = defenceRatingFactor;
                        break;
                    case 4:
                        float electrodeEdgeHaltingDuration;
                        if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::SollaRix.Services.Containers.Traps.ElectroshockersTrapContainer(), reader);
                        electrodeEdgeHaltingDuration = reader.ReadSingle();
                        obj.ElectrodeEdgeHaltingDuration = electrodeEdgeHaltingDuration;
                        break;
                    case 5:
                        float electrodeMoveInDuration;
                        if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::SollaRix.Services.Containers.Traps.ElectroshockersTrapContainer(), reader);
                        electrodeMoveInDuration = reader.ReadSingle();
                        obj.ElectrodeMoveInDuration = electrodeMoveInDuration;
                        break;
                    case 6:
                        float electrodeMoveOutDuration;
                        if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::SollaRix.Services.Containers.Traps.ElectroshockersTrapContainer(), reader);
                        electrodeMoveOutDuration = reader.ReadSingle();
                        obj.ElectrodeMoveOutDuration = electrodeMoveOutDuration;
                        break;
                    case 7:
                        int opResultValue;
                        if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::SollaRix.Services.Containers.Traps.ElectroshockersTrapContainer(), reader);
                        // Mirrors the mapping in Write. Changing one side without the other would
                        // turn round-tripped values into the wrong member or into an exception.
                        opResultValue = reader.ReadInt32();
                        switch (opResultValue)
                        {
                            case 0:
                                __val__ = Enums.Network.OperationResult.Nop;
                                break;
                            case 1:
                                __val__ = Enums.Network.OperationResult.Ok;
                                break;
                            case 2:
                                __val__ = Enums.Network.OperationResult.Error;
                                break;
                            case 3:
                                __val__ = Enums.Network.OperationResult.Warning;
                                break;
                            default:
                                // Unmapped codes abort the read here, so OpResult is never left
                                // holding a value outside the four members.
                                reader.ThrowEnumException(typeof(Enums.Network.OperationResult), opResultValue); break;
                        }
                        obj.OpResult = __val__;
                        break;
                    case 8:
                        float shokingDuration;
                        if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::SollaRix.Services.Containers.Traps.ElectroshockersTrapContainer(), reader);
                        shokingDuration = reader.ReadSingle();
                        // Only the number 8 is on the wire and the property name never appears in
                        // the data, so renaming the property alone keeps compatibility.
                        obj.ShokingDuration = shokingDuration;
                        break;
                    default:
                        if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::SollaRix.Services.Containers.Traps.ElectroshockersTrapContainer(), reader);
                        // Skipping unknown fields lets this reader accept messages carrying field
                        // numbers above 8.
                        reader.SkipField();
                        break;
                }
            // An empty message still yields a non-null, default-constructed container.
            if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::SollaRix.Services.Containers.Traps.ElectroshockersTrapContainer(), reader);
            return obj;
        }

        /// <summary>
        /// Writes a FlametowerTrapContainer with OpResult as its last field, at 8. Its defence
        /// rating is split into a base factor and a per-tick factor at fields 3 and 4.
        /// </summary>
        private static void Write(global::SollaRix.Services.Containers.Traps.FlametowerTrapContainer obj, global::ProtoBuf.ProtoWriter writer)
        {
            // The same exact-type guard as the other writers: a subclass instance throws instead
            // of being written as this class.
            if ((object)obj.GetType() != typeof(global::SollaRix.Services.Containers.Traps.FlametowerTrapContainer)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::SollaRix.Services.Containers.Traps.FlametowerTrapContainer), obj.GetType());
            int damage;
            damage = obj.Damage;
            // Damage 0 produces no bytes. The reader then keeps its object's existing Damage.
            if (damage != 0)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(damage, writer);
            }
            string debugMessage;
            debugMessage = obj.DebugMessage;
            if (debugMessage != null)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, writer);
                global::ProtoBuf.ProtoWriter.WriteString(debugMessage, writer);
            }
            float defenceRatingFactorBase;
            defenceRatingFactorBase = obj.DefenceRatingFactorBase;
            // Fields 3 and 4 are independent, so a zero base factor with a nonzero per-tick factor
            // writes only field 4.
            if (defenceRatingFactorBase != default)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Fixed32, writer);
                global::ProtoBuf.ProtoWriter.WriteSingle(defenceRatingFactorBase, writer);
            }
            float defenceRatingFactorByTick;
            defenceRatingFactorByTick = obj.DefenceRatingFactorByTick;
            if (defenceRatingFactorByTick != default)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Fixed32, writer);
                global::ProtoBuf.ProtoWriter.WriteSingle(defenceRatingFactorByTick, writer);
            }
            int influenceStepDamage;
            influenceStepDamage = obj.InfluenceStepDamage;
            // InfluenceStepDamage is written as a varint only when nonzero. A negative value is
            // still written and takes ten bytes.
            if (influenceStepDamage != 0)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(influenceStepDamage, writer);
            }
            float influenceStepDuration;
            influenceStepDuration = obj.InfluenceStepDuration;
            // The step duration is a float at field 6, written only when it is not 0f.
            if (influenceStepDuration != default)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.Fixed32, writer);
                global::ProtoBuf.ProtoWriter.WriteSingle(influenceStepDuration, writer);
            }
            int influenceStepsTotal;
            influenceStepsTotal = obj.InfluenceStepsTotal;
            // The step count is a varint at field 7. For example, 5 steps are written as 0x38
            // 0x05.
            if (influenceStepsTotal != 0)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(influenceStepsTotal, writer);
            }
            var __typ__opResult = obj.OpResult;
            // The default OpResult is omitted, just as in the electroshocker writer.
            if(__typ__opResult != default)
            {
                // Field 8 here carries OpResult, whereas the electroshocker layout uses 8 for a
                // float. Field numbers are per type and cannot be shared between them.
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(8, global::ProtoBuf.WireType.Variant, writer);
                var __typ__obj__opResult = __typ__opResult;
                switch (__typ__obj__opResult)
                {
                    case Enums.Network.OperationResult.Nop:
                        global::ProtoBuf.ProtoWriter.WriteInt32((int)0, writer);
                        break;
                    case Enums.Network.OperationResult.Ok:
                        global::ProtoBuf.ProtoWriter.WriteInt32((int)1, writer);
                        break;
                    case Enums.Network.OperationResult.Error:
                        global::ProtoBuf.ProtoWriter.WriteInt32((int)2, writer);
                        break;
                    case Enums.Network.OperationResult.Warning:
                        global::ProtoBuf.ProtoWriter.WriteInt32((int)3, writer);
                        break;
                    default:
                        // An unnamed enum value throws after the field 8 header has been written.
                        global::ProtoBuf.ProtoWriter.ThrowEnumException(writer, __typ__obj__opResult); break;
                }
            }
        }
        /// <summary>
        /// Counterpart of the Write above, with the same numbering 1 to 8. A field of the object is
        /// touched only when its number appears in the input.
        /// </summary>
        private static global::SollaRix.Services.Containers.Traps.FlametowerTrapContainer Read(global::SollaRix.Services.Containers.Traps.FlametowerTrapContainer obj, global::ProtoBuf.ProtoReader reader)
        {
            Enums.Network.OperationResult __val__ = default;
            int num;
            // The loop ends when ReadFieldHeader returns 0; no field is required, so every
            // property may stay unset.
            while ((num = reader.ReadFieldHeader()) > 0)
                switch (num)
                {
                    case 1:
                        int damage;
                        if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::SollaRix.Services.Containers.Traps.FlametowerTrapContainer(), reader);
                        damage = reader.ReadInt32();
                        obj.Damage = damage;
                        break;
                    case 2:
                        string debugMessage;
                        if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::SollaRix.Services.Containers.Traps.FlametowerTrapContainer(), reader);
                        debugMessage = reader.ReadString();
                        // A null string is ignored, so an existing DebugMessage survives.
                        if (debugMessage != null) obj.DebugMessage = debugMessage;
                        break;
                    case 3:
                        float defenceRatingFactorBase;
                        if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::SollaRix.Services.Containers.Traps.FlametowerTrapContainer(), reader);
                        defenceRatingFactorBase = reader.ReadSingle();
                        obj.DefenceRatingFactorBase = defenceRatingFactorBase;
                        break;
                    case 4:
                        float defenceRatingFactorByTick;
                        if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::SollaRix.Services.Containers.Traps.FlametowerTrapContainer(), reader);
                        defenceRatingFactorByTick = reader.ReadSingle();
                        // The per-tick factor is read as a four-byte float, matching the Fixed32
                        // header the writer uses for field 4.
                        obj.DefenceRatingFactorByTick = defenceRatingFactorByTick;
                        break;
                    case 5:
                        int influenceStepDamage;
                        if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::SollaRix.Services.Containers.Traps.FlametowerTrapContainer(), reader);
                        influenceStepDamage = reader.ReadInt32();
                        obj.InfluenceStepDamage = influenceStepDamage;
                        break;
                    case 6:
                        float influenceStepDuration;
                        if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::SollaRix.Services.Containers.Traps.FlametowerTrapContainer(), reader);
                        influenceStepDuration = reader.ReadSingle();
                        obj.InfluenceStepDuration = influenceStepDuration;
                        break;
                    case 7:
                        int influenceStepsTotal;
                        if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::SollaRix.Services.Containers.Traps.FlametowerTrapContainer(), reader);
                        influenceStepsTotal = reader.ReadInt32();
                        // The step count is read back as an int32 varint; a negative value sent as
                        // ten bytes decodes back to the same negative number.
                        obj.InfluenceStepsTotal = influenceStepsTotal;
                        break;
                    case 8:
                        int opResultValue;
                        if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::SollaRix.Services.Containers.Traps.FlametowerTrapContainer(), reader);
                        // The raw code is read as int32 and translated by the switch below, never
                        // cast directly to the enum.
                        opResultValue = reader.ReadInt32();
                        switch (opResultValue)
                        {
                            case 0:
                                __val__ = Enums.Network.OperationResult.Nop;
                                break;
                            case 1:
                                __val__ = Enums.Network.OperationResult.Ok;
                                break;
                            case 2:
                                __val__ = Enums.Network.OperationResult.Error;
                                break;
                            case 3:
                                __val__ = Enums.Network.OperationResult.Warning;
                                break;
                            default:
                                // Codes outside 0 to 3 abort the read, so no unmapped value
                                // reaches OpResult.
                                reader.ThrowEnumException(typeof(Enums.Network.OperationResult), opResultValue); break;
                        }
                        obj.OpResult = __val__;
                        break;
                    default:
                        if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::SollaRix.Services.Containers.Traps.FlametowerTrapContainer(), reader);
                        // Unknown fields are consumed and dropped instead of failing the read.
                        reader.SkipField();
                        break;
                }
            // Guarantees a non-null result for an empty message.
            if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::SollaRix.Services.Containers.Traps.FlametowerTrapContainer(), reader);
            return obj;
        }

        /// <summary>
        /// The smallest layout in this file: four fields, with OpResult at 4. Code handling these
        /// messages must use each type's own number for OpResult instead of assuming 7 or 8.
        /// </summary>
        private static void Write(global::SollaRix.Services.Containers.Traps.FloorminesTrapContainer obj, global::ProtoBuf.ProtoWriter writer)
        {
            // Rejects subclasses of FloorminesTrapContainer so that no extra state is silently
            // dropped.
            if ((object)obj.GetType() != typeof(global::SollaRix.Services.Containers.Traps.FloorminesTrapContainer)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::SollaRix.Services.Containers.Traps.FloorminesTrapContainer), obj.GetType());
            int damage;
            damage = obj.Damage;
            // Zero damage is omitted from the output.
            if (damage != 0)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(damage, writer);
            }
            string debugMessage;
            debugMessage = obj.DebugMessage;
            if (debugMessage != null)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, writer);
                global::ProtoBuf.ProtoWriter.WriteString(debugMessage, writer);
            }
            float defenceRatingFactor;
            defenceRatingFactor = obj.DefenceRatingFactor;
            // Same float rule as elsewhere: negative zero is skipped and NaN is written.
            if (defenceRatingFactor != default)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Fixed32, writer);
                global::ProtoBuf.ProtoWriter.WriteSingle(defenceRatingFactor, writer);
            }
            var __typ__opResult = obj.OpResult;
            // The default OpResult produces no field 4 at all.
            if(__typ__opResult != default)
            {
                // The header for field 4 as a varint is (4 << 3) | 0 = 0x20, followed by a
                // one-byte code such as 0x02 for Error.
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, writer);
                var __typ__obj__opResult = __typ__opResult;
                switch (__typ__obj__opResult)
                {
                    case Enums.Network.OperationResult.Nop:
                        global::ProtoBuf.ProtoWriter.WriteInt32((int)0, writer);
                        break;
                    case Enums.Network.OperationResult.Ok:
                        global::ProtoBuf.ProtoWriter.WriteInt32((int)1, writer);
                        break;
                    case Enums.Network.OperationResult.Error:
                        global::ProtoBuf.ProtoWriter.WriteInt32((int)2, writer);
                        break;
                    case Enums.Network.OperationResult.Warning:
                        global::ProtoBuf.ProtoWriter.WriteInt32((int)3, writer);
                        break;
                    default:
                        global::ProtoBuf.ProtoWriter.ThrowEnumException(writer, __typ__obj__opResult); break;
                }
            }
        }
        /// <summary>
        /// Reads the four-field mine layout. Field numbers must match the writer above one for one.
        /// </summary>
        private static global::SollaRix.Services.Containers.Traps.FloorminesTrapContainer Read(global::SollaRix.Services.Containers.Traps.FloorminesTrapContainer obj, global::ProtoBuf.ProtoReader reader)
        {
            Enums.Network.OperationResult __val__ = default;
            int num;
            // Header numbers other than 1 to 4 fall through to the default case.
            while ((num = reader.ReadFieldHeader()) > 0)
                switch (num)
                {
                    case 1:
                        int damage;
                        if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::SollaRix.Services.Containers.Traps.FloorminesTrapContainer(), reader);
                        damage = reader.ReadInt32();
                        obj.Damage = damage;
                        break;
                    case 2:
                        string debugMessage;
                        if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::SollaRix.Services.Containers.Traps.FloorminesTrapContainer(), reader);
                        debugMessage = reader.ReadString();
                        if (debugMessage != null) obj.DebugMessage = debugMessage;
                        break;
                    case 3:
                        float defenceRatingFactor;
                        if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::SollaRix.Services.Containers.Traps.FloorminesTrapContainer(), reader);
                        defenceRatingFactor = reader.ReadSingle();
                        obj.DefenceRatingFactor = defenceRatingFactor;
                        break;
                    case 4:
                        int opResultValue;
                        if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::SollaRix.Services.Containers.Traps.FloorminesTrapContainer(), reader);
                        opResultValue = reader.ReadInt32();
                        // Uses the same 0 to 3 code table as every other OpResult field in this
                        // file.
                        switch (opResultValue)
                        {
                            case 0:
                                __val__ = Enums.Network.OperationResult.Nop;
                                break;
                            case 1:
                                __val__ = Enums.Network.OperationResult.Ok;
                                break;
                            case 2:
                                __val__ = Enums.Network.OperationResult.Error;
                                break;
                            case 3:
                                __val__ = Enums.Network.OperationResult.Warning;
                                break;
                            default:
                                // Throws for any other code, so the read of this container fails
                                // as a whole.
                                reader.ThrowEnumException(typeof(Enums.Network.OperationResult), opResultValue); break;
                        }
                        // Assigned only after a successful mapping.
                        obj.OpResult = __val__;
                        break;
                    default:
                        if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::SollaRix.Services.Containers.Traps.FloorminesTrapContainer(), reader);
                        // Unknown fields are skipped, so a mine message with extra fields still
                        // reads.
                        reader.SkipField();
                        break;
                }
            // Without this line, an empty message would return null when no obj was passed in.
            if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::SollaRix.Services.Containers.Traps.FloorminesTrapContainer(), reader);
            return obj;
        }

        /// <summary>
        /// Serializes a HiddenarrowsTrapContainer. Here OpResult sits at 4 and four float fields
        /// follow at 5 to 8, so the written order is still ascending by number.
        /// </summary>
        private static void Write(global::SollaRix.Services.Containers.Traps.HiddenarrowsTrapContainer obj, global::ProtoBuf.ProtoWriter writer)
        {
            // The exact-type guard, as in the other writers.
            if ((object)obj.GetType() != typeof(global::SollaRix.Services.Containers.Traps.HiddenarrowsTrapContainer)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::SollaRix.Services.Containers.Traps.HiddenarrowsTrapContainer), obj.GetType());
            int damage;
            damage = obj.Damage;
            // Damage goes to field 1 as a varint only when nonzero.
            if (damage != 0)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(damage, writer);
            }
            string debugMessage;
            debugMessage = obj.DebugMessage;
            // A null DebugMessage is left out; an empty one is still written with length 0.
            if (debugMessage != null)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, writer);
                global::ProtoBuf.ProtoWriter.WriteString(debugMessage, writer);
            }
            float defenceRatingFactor;
            defenceRatingFactor = obj.DefenceRatingFactor;
            if (defenceRatingFactor != default)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Fixed32, writer);
                global::ProtoBuf.ProtoWriter.WriteSingle(defenceRatingFactor, writer);
            }
            var __typ__opResult = obj.OpResult;
            // A default OpResult is left off the wire, and the four float fields after it are
            // still written.
            if(__typ__opResult != default)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, writer);
                var __typ__obj__opResult = __typ__opResult;
                switch (__typ__obj__opResult)
                {
                    case Enums.Network.OperationResult.Nop:
                        global::ProtoBuf.ProtoWriter.WriteInt32((int)0, writer);
                        break;
                    case Enums.Network.OperationResult.Ok:
                        global::ProtoBuf.ProtoWriter.WriteInt32((int)1, writer);
                        break;
                    case Enums.Network.OperationResult.Error:
                        global::ProtoBuf.ProtoWriter.WriteInt32((int)2, writer);
                        break;
                    case Enums.Network.OperationResult.Warning:
                        global::ProtoBuf.ProtoWriter.WriteInt32((int)3, writer);
                        break;
                    default:
                        // Throws for an unnamed enum value after the field 4 header is already
                        // out.
                        global::ProtoBuf.ProtoWriter.ThrowEnumException(writer, __typ__obj__opResult); break;
                }
            }
            float shockDuration;
            shockDuration = obj.ShockDuration;
            // ShockDuration goes to field 5 as Fixed32. For example, 1.5f is written as header
            // 0x2D followed by the bytes 00 00 C0 3F.
            if (shockDuration != default)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Fixed32, writer);
                global::ProtoBuf.ProtoWriter.WriteSingle(shockDuration, writer);
            }
            float spikesActivationDistance;
            spikesActivationDistance = obj.SpikesActivationDistance;
            // The activation distance at field 6 is written only when it is not 0f; 0f cannot be
            // told apart from absent.
            if (spikesActivationDistance != default)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.Fixed32, writer);
                global::ProtoBuf.ProtoWriter.WriteSingle(spikesActivationDistance, writer);
            }
            float spikesArmedDuration;
            spikesArmedDuration = obj.SpikesArmedDuration;
            // The armed duration at field 7 follows the same Fixed32 rule, five bytes when
            // present.
            if (spikesArmedDuration != default)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.Fixed32, writer);
                global::ProtoBuf.ProtoWriter.WriteSingle(spikesArmedDuration, writer);
            }
            float spikesPopupDelay;
            spikesPopupDelay = obj.SpikesPopupDelay;
            // The popup delay at field 8 is the last field, keeping the output in ascending order.
            if (spikesPopupDelay != default)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(8, global::ProtoBuf.WireType.Fixed32, writer);
                global::ProtoBuf.ProtoWriter.WriteSingle(spikesPopupDelay, writer);
            }
        }
    }


#pragma warning restore CS1591, CS0612, CS3021, IDE1006
