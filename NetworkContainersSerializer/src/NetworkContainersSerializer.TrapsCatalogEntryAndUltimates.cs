/*
 * Converts a trap catalog entry and several trap and ultimate ability settings containers to and
 * from the protobuf wire format, using the protobuf-net ProtoWriter and ProtoReader primitives.
 * Each Write emits a container's properties as numbered fields in ascending order, leaving out any
 * that hold zero, null or OperationResult.Nop, so the reader keeps whatever value the target
 * instance already has. Each Read loops over field headers in any order, creates the target
 * instance on the first header, registers it with the reader and skips unknown field numbers. The
 * catalog entry nests its trap container as a dynamically typed net object, so its Write and Read
 * pass the same options. Field numbers and the OperationResult wire numbers 0 to 3 are hard-coded
 * in each Write and Read pair, so any change must be made on both sides.
 */
using System;

using SollaRix.Services.Containers;
using SollaRix.Services.Containers.Traps;
using SollaRix.Services.Containers.Ultimates;
using SollaRix.Services.Enums.Network;

using ProtoBuf;
using ProtoBuf.Meta;

/// <summary>
/// Provides all needed containers protobuf serializer methodes for network application
/// </summary>
public sealed partial class NetworkContainersSerializer : TypeModel {

	/// <summary>
	/// Writes the catalog entry as fields 1 to 6. The three integer ids are written as varints only
	/// when they are non-zero, so an Id of 5 becomes tag byte 8, which is (1 &lt;&lt; 3) | Variant,
	/// followed by 5.
	/// </summary>
	private static void Write(TrapsDataCatalogEntryContainer value, ProtoWriter dest) {
		var a0 = value.Id;
		if (a0 != 0) {
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
            ProtoWriter.WriteInt32(a0, dest);
        }
		var a1 = value.Level;
		if (a1 != 0) {
            ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
            ProtoWriter.WriteInt32(a1, dest);
        }
		var a2 = value.TowerBuildingId;
		if (a2 != 0) {
            ProtoWriter.WriteFieldHeader(3, WireType.Variant, dest);
            ProtoWriter.WriteInt32(a2, dest);
        }
		// The trap container goes out as length-delimited field 4 through WriteNetObject.
		// DynamicType stores the concrete type in the stream so that Read can rebuild the right
		// ITrapDataContainer implementation, and UseConstructor has the reader create it through
		// its constructor.
		var a3 = value.TrapContainer;
		if(a3 != null) {
            ProtoWriter.WriteFieldHeader(4, WireType.String, dest);
            BclHelpers.WriteNetObject(a3, dest, -1, BclHelpers.NetObjectOptions.DynamicType | BclHelpers.NetObjectOptions.UseConstructor);
        }
		// Only null is omitted. An empty string is still written, as field 5 with a zero length
		// prefix.
		var a4 = value.DebugMessage;
		if(a4 != null) {
            ProtoWriter.WriteFieldHeader(5, WireType.String, dest);
            ProtoWriter.WriteString(a4, dest);
        }
		// Nop is the default and is not sent. Every other value maps explicitly to a wire number,
		// so Error goes out as tag 48 followed by 2.
		var a5 = value.OpResult;
		if (a5 != OperationResult.Nop) {
            ProtoWriter.WriteFieldHeader(6, WireType.Variant, dest);
            switch (a5) {
                case OperationResult.Nop: ProtoWriter.WriteInt32(0, dest); break;
                case OperationResult.Ok: ProtoWriter.WriteInt32(1, dest); break;
                case OperationResult.Error: ProtoWriter.WriteInt32(2, dest); break;
                case OperationResult.Warning: ProtoWriter.WriteInt32(3, dest); break;
                // An OperationResult value outside the four listed cases throws instead of writing
                // an undefined number.
                default: ProtoWriter.ThrowEnumException(dest, a5); break;
            }
        }
    }
	
	/// <summary>
	/// Fills the passed instance, or creates one if value is null, from the fields of the current
	/// message, and returns it. Properties whose fields are absent keep their previous values.
	/// </summary>
	private static TrapsDataCatalogEntryContainer Read(TrapsDataCatalogEntryContainer value, ProtoReader source) {
		OperationResult af5 = default(OperationResult);
        int num;
        // ReadFieldHeader returns 0 at the end of the current message, which ends the loop. Each
        // known field branch ends with continue, so only unmatched numbers reach SkipField.
        while ((num = source.ReadFieldHeader()) > 0) {
            if (num == 1) {
                // Creates the instance only when the first field arrives. NoteObject records it
                // with the reader, which protobuf-net uses to track objects for net-object fields.
                if (value == null) {
                    var nvalue = new TrapsDataCatalogEntryContainer();
                    ProtoReader.NoteObject(nvalue, source); value = nvalue;
                }
                // If field 1 appears more than once, each occurrence overwrites Id, so the last
                // one wins.
                var af0 = source.ReadInt32();
                value.Id = af0; continue;
            }
            if (num == 2) {
                if (value == null) {
                    var nvalue = new TrapsDataCatalogEntryContainer();
                    ProtoReader.NoteObject(nvalue, source); value = nvalue;
                }
                var af1 = source.ReadInt32();
                value.Level = af1; continue;
            }
            if (num == 3) {
                if (value == null) {
                    var nvalue = new TrapsDataCatalogEntryContainer();
                    ProtoReader.NoteObject(nvalue, source); value = nvalue;
                }
                var af2 = source.ReadInt32();
                value.TowerBuildingId = af2; continue;
            }
            if (num == 4) {
                if (value == null) {
                    var nvalue = new TrapsDataCatalogEntryContainer();
                    ProtoReader.NoteObject(nvalue, source); value = nvalue;
                }
                // Passes the current TrapContainer and the same key and options used by Write. A
                // null result leaves the property unchanged.
                var af3 = (ITrapDataContainer) BclHelpers.ReadNetObject(value.TrapContainer, source, -1, null, BclHelpers.NetObjectOptions.DynamicType | BclHelpers.NetObjectOptions.UseConstructor);
                if(af3 != null) value.TrapContainer = af3; continue;
            }
            if (num == 5) {
                if (value == null) {
                    var nvalue = new TrapsDataCatalogEntryContainer();
                    ProtoReader.NoteObject(nvalue, source); value = nvalue;
                }
                var af4 = source.ReadString();
                // A null string leaves any existing DebugMessage in place. An empty string
                // replaces it.
                if(af4 != null) value.DebugMessage = af4; continue;
            }
            if (num == 6) {
                if (value == null) {
                    var nvalue = new TrapsDataCatalogEntryContainer();
                    ProtoReader.NoteObject(nvalue, source); value = nvalue;
                }
                // Reverses the Write mapping, so wire value 3 becomes Warning. A value such as 7
                // reaches ThrowEnumException, and one unknown result code fails the whole read.
                var af6 = source.ReadInt32();
                switch (af6) {
                    case 0: af5 = OperationResult.Nop; break;
                    case 1: af5 = OperationResult.Ok; break;
                    case 2: af5 = OperationResult.Error; break;
                    case 3: af5 = OperationResult.Warning; break;
                    default: source.ThrowEnumException(typeof(OperationResult), af6); break;
                }
                af5 = af5;
                value.OpResult = af5; continue;
            }
            // An unknown field number still causes an instance to be created before SkipField
            // skips the field according to its wire type.
            if (value == null) {
                var nvalue = new TrapsDataCatalogEntryContainer();
                ProtoReader.NoteObject(nvalue, source); value = nvalue;
            }
            source.SkipField();
        }
        // A message with no fields still yields a new instance, so this method never returns null.
        if (value == null) {
                var nvalue = new TrapsDataCatalogEntryContainer();
                ProtoReader.NoteObject(nvalue, source); value = nvalue;
            }
        return value;
    }

	/// <summary>
	/// Writes the wall-mine trap settings as fields 1 to 4. The instance must be exactly
	/// WallminesTrapContainer; a derived type is passed to ThrowUnexpectedSubtype before anything
	/// is written.
	/// </summary>
	private static void Write(WallminesTrapContainer value, ProtoWriter dest) {
		if (value.GetType() != typeof(WallminesTrapContainer)) {
            ThrowUnexpectedSubtype(typeof(WallminesTrapContainer), value.GetType());
        }
		var a0 = value.Damage;
		if (a0 != 0) {
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
            ProtoWriter.WriteInt32(a0, dest);
        }
		var a1 = value.DebugMessage;
		if(a1 != null) {
            ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
            ProtoWriter.WriteString(a1, dest);
        }
		// The float goes out as Fixed32, which is four bytes after tag 29, (3 << 3) | 5. Negative
		// zero compares equal to 0f and is omitted, while NaN is not equal to 0f and is written.
		var a2 = value.DefenceRatingFactor;
		if (a2 != 0f) {
            ProtoWriter.WriteFieldHeader(3, WireType.Fixed32, dest);
            ProtoWriter.WriteSingle(a2, dest);
        }
		// OperationResult is field 4 in this type and field 6 in the catalog entry, because field
		// numbers are set per type.
		var a3 = value.OpResult;
		if (a3 != OperationResult.Nop) {
            ProtoWriter.WriteFieldHeader(4, WireType.Variant, dest);
            switch (a3) {
                case OperationResult.Nop: ProtoWriter.WriteInt32(0, dest); break;
                case OperationResult.Ok: ProtoWriter.WriteInt32(1, dest); break;
                case OperationResult.Error: ProtoWriter.WriteInt32(2, dest); break;
                case OperationResult.Warning: ProtoWriter.WriteInt32(3, dest); break;
                default: ProtoWriter.ThrowEnumException(dest, a3); break;
            }
        }
    }
	
	/// <summary>
	/// Mirrors the wall-mine Write. Field 3 is read with ReadSingle to match the Fixed32 encoding
	/// used there.
	/// </summary>
	private static WallminesTrapContainer Read(WallminesTrapContainer value, ProtoReader source) {
		OperationResult af3 = default(OperationResult);
        int num;
        while ((num = source.ReadFieldHeader()) > 0) {
            if (num == 1) {
                if (value == null) {
                    var nvalue = new WallminesTrapContainer();
                    ProtoReader.NoteObject(nvalue, source); value = nvalue;
                }
                var af0 = source.ReadInt32();
                value.Damage = af0; continue;
            }
            if (num == 2) {
                if (value == null) {
                    var nvalue = new WallminesTrapContainer();
                    ProtoReader.NoteObject(nvalue, source); value = nvalue;
                }
                var af1 = source.ReadString();
                // A null string keeps the existing DebugMessage.
                if(af1 != null) value.DebugMessage = af1; continue;
            }
            if (num == 3) {
                if (value == null) {
                    var nvalue = new WallminesTrapContainer();
                    ProtoReader.NoteObject(nvalue, source); value = nvalue;
                }
                var af2 = source.ReadSingle();
                value.DefenceRatingFactor = af2; continue;
            }
            if (num == 4) {
                if (value == null) {
                    var nvalue = new WallminesTrapContainer();
                    ProtoReader.NoteObject(nvalue, source); value = nvalue;
                }
                // Uses the same 0 to 3 mapping as the catalog entry. Any other number throws.
                var af4 = source.ReadInt32();
                switch (af4) {
                    case 0: af3 = OperationResult.Nop; break;
                    case 1: af3 = OperationResult.Ok; break;
                    case 2: af3 = OperationResult.Error; break;
                    case 3: af3 = OperationResult.Warning; break;
                    default: source.ThrowEnumException(typeof(OperationResult), af4); break;
                }
                af3 = af3;
                value.OpResult = af3; continue;
            }
            // Unknown fields are skipped, but they still cause an instance to be created.
            if (value == null) {
                var nvalue = new WallminesTrapContainer();
                ProtoReader.NoteObject(nvalue, source); value = nvalue;
            }
            source.SkipField();
        }
        // An empty message yields a default WallminesTrapContainer.
        if (value == null) {
                var nvalue = new WallminesTrapContainer();
                ProtoReader.NoteObject(nvalue, source); value = nvalue;
            }
        return value;
    }

	/// <summary>
	/// Writes the bomb settings as fields 1 to 6, with four floats as Fixed32, the debug text as a
	/// string and OperationResult as field 4 between ExplosionRadius and StartAngle. There is no
	/// exact-type check here, so a derived instance is written with only these properties.
	/// </summary>
	private static void Write(BombContainer value, ProtoWriter dest) {
		var a0 = value.CoolDownTime;
		if (a0 != 0f) {
            ProtoWriter.WriteFieldHeader(1, WireType.Fixed32, dest);
            ProtoWriter.WriteSingle(a0, dest);
        }
		var a1 = value.DebugMessage;
		if(a1 != null) {
            ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
            ProtoWriter.WriteString(a1, dest);
        }
		// As with every float field here, 0f is omitted, so the reader keeps its current
		// ExplosionRadius instead of receiving an explicit zero.
		var a2 = value.ExplosionRadius;
		if (a2 != 0f) {
            ProtoWriter.WriteFieldHeader(3, WireType.Fixed32, dest);
            ProtoWriter.WriteSingle(a2, dest);
        }
		var a3 = value.OpResult;
		if (a3 != OperationResult.Nop) {
            ProtoWriter.WriteFieldHeader(4, WireType.Variant, dest);
            switch (a3) {
                case OperationResult.Nop: ProtoWriter.WriteInt32(0, dest); break;
                case OperationResult.Ok: ProtoWriter.WriteInt32(1, dest); break;
                case OperationResult.Error: ProtoWriter.WriteInt32(2, dest); break;
                case OperationResult.Warning: ProtoWriter.WriteInt32(3, dest); break;
                // Any OperationResult value other than the four listed throws during the write.
                default: ProtoWriter.ThrowEnumException(dest, a3); break;
            }
        }
		// The numbers are fixed in this code, so renaming or reordering properties does not
		// renumber them. A new property needs a new, unused number in both Write and Read.
		var a4 = value.StartAngle;
		if (a4 != 0f) {
            ProtoWriter.WriteFieldHeader(5, WireType.Fixed32, dest);
            ProtoWriter.WriteSingle(a4, dest);
        }
		var a5 = value.StartSpeed;
		if (a5 != 0f) {
            ProtoWriter.WriteFieldHeader(6, WireType.Fixed32, dest);
            ProtoWriter.WriteSingle(a5, dest);
        }
    }
	
	/// <summary>
	/// Fills or creates a BombContainer. If an existing instance with StartSpeed 2 is read from a
	/// stream without field 6, it still has StartSpeed 2 afterwards, not 0.
	/// </summary>
	private static BombContainer Read(BombContainer value, ProtoReader source) {
		// This holds the decoded enum between the switch and the assignment. It is declared
		// outside the loop, and every path through the switch either sets it or throws.
		OperationResult af3 = default(OperationResult);
        int num;
        while ((num = source.ReadFieldHeader()) > 0) {
            if (num == 1) {
                if (value == null) {
                    var nvalue = new BombContainer();
                    ProtoReader.NoteObject(nvalue, source); value = nvalue;
                }
                var af0 = source.ReadSingle();
                value.CoolDownTime = af0; continue;
            }
            if (num == 2) {
                if (value == null) {
                    var nvalue = new BombContainer();
                    ProtoReader.NoteObject(nvalue, source); value = nvalue;
                }
                var af1 = source.ReadString();
                if(af1 != null) value.DebugMessage = af1; continue;
            }
            if (num == 3) {
                if (value == null) {
                    var nvalue = new BombContainer();
                    ProtoReader.NoteObject(nvalue, source); value = nvalue;
                }
                var af2 = source.ReadSingle();
                value.ExplosionRadius = af2; continue;
            }
            if (num == 4) {
                if (value == null) {
                    var nvalue = new BombContainer();
                    ProtoReader.NoteObject(nvalue, source); value = nvalue;
                }
                // Wire values 0 to 3 map to Nop, Ok, Error and Warning. Anything else aborts the
                // read.
                var af4 = source.ReadInt32();
                switch (af4) {
                    case 0: af3 = OperationResult.Nop; break;
                    case 1: af3 = OperationResult.Ok; break;
                    case 2: af3 = OperationResult.Error; break;
                    case 3: af3 = OperationResult.Warning; break;
                    default: source.ThrowEnumException(typeof(OperationResult), af4); break;
                }
                af3 = af3;
                value.OpResult = af3; continue;
            }
            if (num == 5) {
                if (value == null) {
                    var nvalue = new BombContainer();
                    ProtoReader.NoteObject(nvalue, source); value = nvalue;
                }
                var af5 = source.ReadSingle();
                value.StartAngle = af5; continue;
            }
            if (num == 6) {
                if (value == null) {
                    var nvalue = new BombContainer();
                    ProtoReader.NoteObject(nvalue, source); value = nvalue;
                }
                var af6 = source.ReadSingle();
                value.StartSpeed = af6; continue;
            }
            // Skips unknown field numbers, so a stream with extra fields still reads.
            if (value == null) {
                var nvalue = new BombContainer();
                ProtoReader.NoteObject(nvalue, source); value = nvalue;
            }
            source.SkipField();
        }
        // A bomb message with no fields yields a default instance.
        if (value == null) {
                var nvalue = new BombContainer();
                ProtoReader.NoteObject(nvalue, source); value = nvalue;
            }
        return value;
    }

	/// <summary>
	/// Writes the dash settings as fields 1 to 6. BrakingAcceleration, CoolDownTime, MaxDistance
	/// and StartSpeed are Fixed32 floats, DebugMessage is a string and OperationResult is a varint
	/// at field 5.
	/// </summary>
	private static void Write(DashContainer value, ProtoWriter dest) {
		var a0 = value.BrakingAcceleration;
		if (a0 != 0f) {
            ProtoWriter.WriteFieldHeader(1, WireType.Fixed32, dest);
            ProtoWriter.WriteSingle(a0, dest);
        }
		var a1 = value.CoolDownTime;
		if (a1 != 0f) {
            ProtoWriter.WriteFieldHeader(2, WireType.Fixed32, dest);
            ProtoWriter.WriteSingle(a1, dest);
        }
		var a2 = value.DebugMessage;
		if(a2 != null) {
            ProtoWriter.WriteFieldHeader(3, WireType.String, dest);
            ProtoWriter.WriteString(a2, dest);
        }
		var a3 = value.MaxDistance;
		if (a3 != 0f) {
            ProtoWriter.WriteFieldHeader(4, WireType.Fixed32, dest);
            ProtoWriter.WriteSingle(a3, dest);
        }
		// Nop is omitted. Ok is written as tag 40, (5 << 3) | Variant, followed by 1.
		var a4 = value.OpResult;
		if (a4 != OperationResult.Nop) {
            ProtoWriter.WriteFieldHeader(5, WireType.Variant, dest);
            switch (a4) {
                case OperationResult.Nop: ProtoWriter.WriteInt32(0, dest); break;
                case OperationResult.Ok: ProtoWriter.WriteInt32(1, dest); break;
                case OperationResult.Error: ProtoWriter.WriteInt32(2, dest); break;
                case OperationResult.Warning: ProtoWriter.WriteInt32(3, dest); break;
                default: ProtoWriter.ThrowEnumException(dest, a4); break;
            }
        }
		var a5 = value.StartSpeed;
		if (a5 != 0f) {
            ProtoWriter.WriteFieldHeader(6, WireType.Fixed32, dest);
            ProtoWriter.WriteSingle(a5, dest);
        }
    }
	
	/// <summary>
	/// Mirrors the dash Write. The number of each ReadSingle field must match the Fixed32 field
	/// written for the same property, or values land in the wrong properties.
	/// </summary>
	private static DashContainer Read(DashContainer value, ProtoReader source) {
		OperationResult af4 = default(OperationResult);
        int num;
        while ((num = source.ReadFieldHeader()) > 0) {
            if (num == 1) {
                if (value == null) {
                    var nvalue = new DashContainer();
                    ProtoReader.NoteObject(nvalue, source); value = nvalue;
                }
                var af0 = source.ReadSingle();
                value.BrakingAcceleration = af0; continue;
            }
            if (num == 2) {
                if (value == null) {
                    var nvalue = new DashContainer();
                    ProtoReader.NoteObject(nvalue, source); value = nvalue;
                }
                var af1 = source.ReadSingle();
                value.CoolDownTime = af1; continue;
            }
            if (num == 3) {
                if (value == null) {
                    var nvalue = new DashContainer();
                    ProtoReader.NoteObject(nvalue, source); value = nvalue;
                }
                // A null string leaves DebugMessage as it was.
                var af2 = source.ReadString();
                if(af2 != null) value.DebugMessage = af2; continue;
            }
            if (num == 4) {
                if (value == null) {
                    var nvalue = new DashContainer();
                    ProtoReader.NoteObject(nvalue, source); value = nvalue;
                }
                var af3 = source.ReadSingle();
                value.MaxDistance = af3; continue;
            }
            if (num == 5) {
                if (value == null) {
                    var nvalue = new DashContainer();
                    ProtoReader.NoteObject(nvalue, source); value = nvalue;
                }
                // Decodes field 5 with the shared 0 to 3 mapping and rejects other numbers through
                // ThrowEnumException.
                var af5 = source.ReadInt32();
                switch (af5) {
                    case 0: af4 = OperationResult.Nop; break;
                    case 1: af4 = OperationResult.Ok; break;
                    case 2: af4 = OperationResult.Error; break;
                    case 3: af4 = OperationResult.Warning; break;
                    default: source.ThrowEnumException(typeof(OperationResult), af5); break;
                }
                af4 = af4;
                value.OpResult = af4; continue;
            }
            if (num == 6) {
                if (value == null) {
                    var nvalue = new DashContainer();
                    ProtoReader.NoteObject(nvalue, source); value = nvalue;
                }
                var af6 = source.ReadSingle();
                value.StartSpeed = af6; continue;
            }
            // Unknown fields are skipped after making sure an instance exists.
            if (value == null) {
                var nvalue = new DashContainer();
                ProtoReader.NoteObject(nvalue, source); value = nvalue;
            }
            source.SkipField();
        }
        // An empty dash message yields a new default DashContainer.
        if (value == null) {
                var nvalue = new DashContainer();
                ProtoReader.NoteObject(nvalue, source); value = nvalue;
            }
        return value;
    }

	/// <summary>
	/// Writes the destructive leap settings as fields 1 to 12. Eleven of them are Fixed32 floats
	/// sent only when non-zero, plus DebugMessage as field 2 and OperationResult as varint field 5.
	/// </summary>
	private static void Write(DestructiveLeapContainer value, ProtoWriter dest) {
		var a0 = value.CoolDownTime;
		if (a0 != 0f) {
            ProtoWriter.WriteFieldHeader(1, WireType.Fixed32, dest);
            ProtoWriter.WriteSingle(a0, dest);
        }
		var a1 = value.DebugMessage;
		if(a1 != null) {
            ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
            ProtoWriter.WriteString(a1, dest);
        }
		var a2 = value.Distance;
		if (a2 != 0f) {
            ProtoWriter.WriteFieldHeader(3, WireType.Fixed32, dest);
            ProtoWriter.WriteSingle(a2, dest);
        }
		var a3 = value.Height;
		if (a3 != 0f) {
            ProtoWriter.WriteFieldHeader(4, WireType.Fixed32, dest);
            ProtoWriter.WriteSingle(a3, dest);
        }
		// Uses the same OperationResult mapping as the other containers, with Nop omitted and
		// unlisted values throwing.
		var a4 = value.OpResult;
		if (a4 != OperationResult.Nop) {
            ProtoWriter.WriteFieldHeader(5, WireType.Variant, dest);
            switch (a4) {
                case OperationResult.Nop: ProtoWriter.WriteInt32(0, dest); break;
                case OperationResult.Ok: ProtoWriter.WriteInt32(1, dest); break;
                case OperationResult.Error: ProtoWriter.WriteInt32(2, dest); break;
                case OperationResult.Warning: ProtoWriter.WriteInt32(3, dest); break;
                default: ProtoWriter.ThrowEnumException(dest, a4); break;
            }
        }
		var a5 = value.Steepness;
		if (a5 != 0f) {
            ProtoWriter.WriteFieldHeader(6, WireType.Fixed32, dest);
            ProtoWriter.WriteSingle(a5, dest);
        }
		// The tangent multipliers take fields 7 to 11 in a fixed order. A reader must use the same
		// numbers, because each arrives only as a tag and four bytes.
		var a6 = value.TangentInLengthMult;
		if (a6 != 0f) {
            ProtoWriter.WriteFieldHeader(7, WireType.Fixed32, dest);
            ProtoWriter.WriteSingle(a6, dest);
        }
		var a7 = value.TangentInPeekMult;
		if (a7 != 0f) {
            ProtoWriter.WriteFieldHeader(8, WireType.Fixed32, dest);
            ProtoWriter.WriteSingle(a7, dest);
        }
		var a8 = value.TangentInSlopeMult;
		if (a8 != 0f) {
            ProtoWriter.WriteFieldHeader(9, WireType.Fixed32, dest);
            ProtoWriter.WriteSingle(a8, dest);
        }
		var a9 = value.TangentOutLengthMult;
		if (a9 != 0f) {
            ProtoWriter.WriteFieldHeader(10, WireType.Fixed32, dest);
            ProtoWriter.WriteSingle(a9, dest);
        }
		var a10 = value.TangentOutSlopeMult;
		if (a10 != 0f) {
            ProtoWriter.WriteFieldHeader(11, WireType.Fixed32, dest);
            ProtoWriter.WriteSingle(a10, dest);
        }
		// Field 12 still fits in a one-byte tag, 101, which is (12 << 3) | Fixed32. Tags for field
		// numbers up to 15 take one byte.
		var a11 = value.WaveRadius;
		if (a11 != 0f) {
            ProtoWriter.WriteFieldHeader(12, WireType.Fixed32, dest);
            ProtoWriter.WriteSingle(a11, dest);
        }
    }
}
