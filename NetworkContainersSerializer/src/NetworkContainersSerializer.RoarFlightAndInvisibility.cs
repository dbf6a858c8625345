/*
 * Reads four container types from the protocol buffers wire format and writes three of them,
 * through protobuf-net's ProtoReader and ProtoWriter, with one static Read or Write overload per
 * type. Each Write emits fields in ascending field-number order and leaves out any float equal to
 * zero, a null DebugMessage and a zero OperationResult, so a container holding only defaults
 * produces no bytes at all. Each Read loops over field headers until the reader returns zero. It
 * creates the container on the first header it sees and assigns known fields by number. Unknown
 * fields are skipped. Because omitted fields are never assigned, reading into an existing instance
 * keeps that instance's earlier values for them.
 */
using System;
using ProtoBuf;
using ProtoBuf.Meta;
public sealed partial class NetworkContainersSerializer : TypeModel {
	/// <summary>
	/// Builds or fills a DestructiveLeapContainer from the reader's current message. If instance is
	/// non-null, the fields found in the stream overwrite its properties and every other property
	/// is left untouched, so this works as a merge. If instance is null, a new container is created
	/// on the first header, so the caller always gets a non-null result, even for an empty message.
	/// Field numbers 1 to 12 are fixed here. CoolDownTime is field 1 and DebugMessage is field 2,
	/// which differs from the numbering used for DisruptingRoarContainer and FlightContainer.
	/// </summary>
	private static global::SollaRix.Services.Containers.Ultimates.DestructiveLeapContainer Read(global::SollaRix.Services.Containers.Ultimates.DestructiveLeapContainer instance, global::ProtoBuf.ProtoReader source) {
		int num;
		// ReadFieldHeader returns the next field number, or zero when the current message ends. A
		// zero ends the loop, so fields may arrive in any order and any number of times, and a
		// repeated field simply overwrites the earlier value.
		while ((num = source.ReadFieldHeader()) > 0) {
			switch (num) {
			case 1: {
				// Each case repeats this lazy creation so that the container exists before its
				// first property is set, whichever field number happens to come first.
				if ((object)instance == null) {
					global::SollaRix.Services.Containers.Ultimates.DestructiveLeapContainer obj = new global::SollaRix.Services.Containers.Ultimates.DestructiveLeapContainer();
					// The new object is registered with the reader before any of its fields are
					// assigned, so the reader already knows the object it is filling.
					global::ProtoBuf.ProtoReader.NoteObject(obj, source);
					instance = obj;
				}
				// ReadSingle consumes the four-byte Fixed32 float that the matching Write emits
				// for a non-zero value.
				instance.CoolDownTime = source.ReadSingle();
				continue;
			}
			case 2: {
				if ((object)instance == null) {
					global::SollaRix.Services.Containers.Ultimates.DestructiveLeapContainer obj2 = new global::SollaRix.Services.Containers.Ultimates.DestructiveLeapContainer();
					global::ProtoBuf.ProtoReader.NoteObject(obj2, source);
					instance = obj2;
				}
				// Only a non-null string replaces DebugMessage. Otherwise the value already on the
				// instance, such as the value set by the constructor, stays in place.
				string text = source.ReadString();
				if (text != null) {
					instance.DebugMessage = text;
				}
				continue;
			}
			case 3: {
				if ((object)instance == null) {
					global::SollaRix.Services.Containers.Ultimates.DestructiveLeapContainer obj3 = new global::SollaRix.Services.Containers.Ultimates.DestructiveLeapContainer();
					global::ProtoBuf.ProtoReader.NoteObject(obj3, source);
					instance = obj3;
				}
				instance.Distance = source.ReadSingle();
				continue;
			}
			case 4: {
				if ((object)instance == null) {
					global::SollaRix.Services.Containers.Ultimates.DestructiveLeapContainer obj4 = new global::SollaRix.Services.Containers.Ultimates.DestructiveLeapContainer();
					global::ProtoBuf.ProtoReader.NoteObject(obj4, source);
					instance = obj4;
				}
				instance.Height = source.ReadSingle();
				continue;
			}
			case 5: {
				if ((object)instance == null) {
					global::SollaRix.Services.Containers.Ultimates.DestructiveLeapContainer obj5 = new global::SollaRix.Services.Containers.Ultimates.DestructiveLeapContainer();
					global::ProtoBuf.ProtoReader.NoteObject(obj5, source);
					instance = obj5;
				}
				// The enum travels as a varint. The switch maps wire numbers to names rather than
				// casting them, so the wire numbers stay 0 to 3 whatever underlying values the
				// enum declares. For example, a varint 2 becomes OperationResult.Error.
				int num3 = source.ReadInt32();
				global::SollaRix.Services.Enums.Network.OperationResult operationResult = default(global::SollaRix.Services.Enums.Network.OperationResult);
				switch (num3) {
				case 0:
					operationResult = global::SollaRix.Services.Enums.Network.OperationResult.Nop;
					break;
				case 1:
					operationResult = global::SollaRix.Services.Enums.Network.OperationResult.Ok;
					break;
				case 2:
					operationResult = global::SollaRix.Services.Enums.Network.OperationResult.Error;
					break;
				case 3:
					operationResult = global::SollaRix.Services.Enums.Network.OperationResult.Warning;
					break;
				// Any wire number outside 0 to 3 goes to ThrowEnumException, which raises an
				// exception. The default(...) value assigned above is therefore never stored for
				// an unknown number.
				default:
					source.ThrowEnumException(typeof(global::SollaRix.Services.Enums.Network.OperationResult), num3);
					break;
				}
				instance.OpResult = operationResult;
				continue;
			}
			case 6: {
				if ((object)instance == null) {
					global::SollaRix.Services.Containers.Ultimates.DestructiveLeapContainer obj6 = new global::SollaRix.Services.Containers.Ultimates.DestructiveLeapContainer();
					global::ProtoBuf.ProtoReader.NoteObject(obj6, source);
					instance = obj6;
				}
				instance.Steepness = source.ReadSingle();
				continue;
			}
			case 7: {
				if ((object)instance == null) {
					global::SollaRix.Services.Containers.Ultimates.DestructiveLeapContainer obj7 = new global::SollaRix.Services.Containers.Ultimates.DestructiveLeapContainer();
					global::ProtoBuf.ProtoReader.NoteObject(obj7, source);
					instance = obj7;
				}
				instance.TangentInLengthMult = source.ReadSingle();
				continue;
			}
			case 8: {
				if ((object)instance == null) {
					global::SollaRix.Services.Containers.Ultimates.DestructiveLeapContainer obj8 = new global::SollaRix.Services.Containers.Ultimates.DestructiveLeapContainer();
					global::ProtoBuf.ProtoReader.NoteObject(obj8, source);
					instance = obj8;
				}
				instance.TangentInPeekMult = source.ReadSingle();
				continue;
			}
			case 9: {
				if ((object)instance == null) {
					global::SollaRix.Services.Containers.Ultimates.DestructiveLeapContainer obj9 = new global::SollaRix.Services.Containers.Ultimates.DestructiveLeapContainer();
					global::ProtoBuf.ProtoReader.NoteObject(obj9, source);
					instance = obj9;
				}
				instance.TangentInSlopeMult = source.ReadSingle();
				continue;
			}
			case 10: {
				if ((object)instance == null) {
					global::SollaRix.Services.Containers.Ultimates.DestructiveLeapContainer obj10 = new global::SollaRix.Services.Containers.Ultimates.DestructiveLeapContainer();
					global::ProtoBuf.ProtoReader.NoteObject(obj10, source);
					instance = obj10;
				}
				instance.TangentOutLengthMult = source.ReadSingle();
				continue;
			}
			case 11: {
				if ((object)instance == null) {
					global::SollaRix.Services.Containers.Ultimates.DestructiveLeapContainer obj11 = new global::SollaRix.Services.Containers.Ultimates.DestructiveLeapContainer();
					global::ProtoBuf.ProtoReader.NoteObject(obj11, source);
					instance = obj11;
				}
				instance.TangentOutSlopeMult = source.ReadSingle();
				continue;
			}
			case 12: {
				if ((object)instance == null) {
					global::SollaRix.Services.Containers.Ultimates.DestructiveLeapContainer obj12 = new global::SollaRix.Services.Containers.Ultimates.DestructiveLeapContainer();
					global::ProtoBuf.ProtoReader.NoteObject(obj12, source);
					instance = obj12;
				}
				instance.WaveRadius = source.ReadSingle();
				continue;
			}
			}
			// This point is reached only for field numbers that no case handles. The container is
			// still created here, so a message made up entirely of unknown fields still yields an
			// object.
			if ((object)instance == null) {
				global::SollaRix.Services.Containers.Ultimates.DestructiveLeapContainer obj13 = new global::SollaRix.Services.Containers.Ultimates.DestructiveLeapContainer();
				global::ProtoBuf.ProtoReader.NoteObject(obj13, source);
				instance = obj13;
			}
			// SkipField consumes the unknown field's payload according to its wire type. This
			// keeps the reader aligned on the next header, so a sender with extra fields does not
			// break this Read.
			source.SkipField();
		}
		// This covers an empty message: no header was read, so nothing was created inside the
		// loop. The method then returns a fresh default container instead of null.
		if (instance == null) {
			global::SollaRix.Services.Containers.Ultimates.DestructiveLeapContainer obj14 = new global::SollaRix.Services.Containers.Ultimates.DestructiveLeapContainer();
			global::ProtoBuf.ProtoReader.NoteObject(obj14, source);
			instance = obj14;
		}
		return instance;
	}

	/// <summary>
	/// Writes a DisruptingRoarContainer as fields 1 to 7 in ascending order, matching the numbers
	/// its Read expects. The instance must not be null, because its properties are read without a
	/// check. A property equal to its default is omitted, so an all-default container writes
	/// nothing.
	/// </summary>
	private static void Write(global::SollaRix.Services.Containers.Ultimates.DisruptingRoarContainer instance, global::ProtoBuf.ProtoWriter dest) {
		float acceleration = instance.Acceleration;
		// The comparison with 0f also treats -0f as zero, so negative zero is not sent and reads
		// back as whatever the target already held. NaN compares unequal to zero, so it is
		// written.
		if (acceleration != 0f) {
			// The header packs the field number and wire type into one varint. For field 1 with
			// Fixed32 (type 5), (1 << 3) | 5 gives 13, followed by the float's four bytes.
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Fixed32, dest);
			global::ProtoBuf.ProtoWriter.WriteSingle(acceleration, dest);
		}
		float coolDownTime = instance.CoolDownTime;
		if (coolDownTime != 0f) {
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Fixed32, dest);
			global::ProtoBuf.ProtoWriter.WriteSingle(coolDownTime, dest);
		}
		// DebugMessage is length-delimited (wire type 2). Field 3 gives the header (3 << 3) | 2 =
		// 26, followed by the UTF-8 byte count and the bytes. An empty string is non-null, so it
		// is written as a zero-length field.
		string debugMessage = instance.DebugMessage;
		if (debugMessage != null) {
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, dest);
			global::ProtoBuf.ProtoWriter.WriteString(debugMessage, dest);
		}
		float distance = instance.Distance;
		if (distance != 0f) {
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Fixed32, dest);
			global::ProtoBuf.ProtoWriter.WriteSingle(distance, dest);
		}
		global::SollaRix.Services.Enums.Network.OperationResult opResult = instance.OpResult;
		// Comparing the enum with 0 skips whichever member has the underlying value zero. The
		// reader then falls back to the target's existing OpResult rather than receiving an
		// explicit value.
		if (opResult != 0) {
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Variant, dest);
			// The header for field 5 as a varint is (5 << 3) | 0 = 40. The payload written below
			// is the fixed wire number for the member's name, so OpResult Ok produces the bytes 40
			// then 1.
			switch (opResult) {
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
			// A value that is not one of the four named members, such as a cast integer, stops the
			// write with an exception after the header has already gone out.
			default:
				global::ProtoBuf.ProtoWriter.ThrowEnumException(dest, opResult);
				break;
			}
		}
		float startDelay = instance.StartDelay;
		if (startDelay != 0f) {
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.Fixed32, dest);
			global::ProtoBuf.ProtoWriter.WriteSingle(startDelay, dest);
		}
		float startSpeed = instance.StartSpeed;
		if (startSpeed != 0f) {
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.Fixed32, dest);
			global::ProtoBuf.ProtoWriter.WriteSingle(startSpeed, dest);
		}
	}

	/// <summary>
	/// The DisruptingRoarContainer Read mirrors its Write: fields 1 to 7 map to the same properties
	/// in the same order. It shares the merge behaviour, so a zero float that the writer omitted
	/// does not reset a non-zero value already on a passed-in instance.
	/// </summary>
	private static global::SollaRix.Services.Containers.Ultimates.DisruptingRoarContainer Read(global::SollaRix.Services.Containers.Ultimates.DisruptingRoarContainer instance, global::ProtoBuf.ProtoReader source) {
		int num;
		while ((num = source.ReadFieldHeader()) > 0) {
			switch (num) {
			case 1: {
				if ((object)instance == null) {
					global::SollaRix.Services.Containers.Ultimates.DisruptingRoarContainer obj = new global::SollaRix.Services.Containers.Ultimates.DisruptingRoarContainer();
					global::ProtoBuf.ProtoReader.NoteObject(obj, source);
					instance = obj;
				}
				instance.Acceleration = source.ReadSingle();
				continue;
			}
			case 2: {
				if ((object)instance == null) {
					global::SollaRix.Services.Containers.Ultimates.DisruptingRoarContainer obj2 = new global::SollaRix.Services.Containers.Ultimates.DisruptingRoarContainer();
					global::ProtoBuf.ProtoReader.NoteObject(obj2, source);
					instance = obj2;
				}
				instance.CoolDownTime = source.ReadSingle();
				continue;
			}
			case 3: {
				if ((object)instance == null) {
					global::SollaRix.Services.Containers.Ultimates.DisruptingRoarContainer obj3 = new global::SollaRix.Services.Containers.Ultimates.DisruptingRoarContainer();
					global::ProtoBuf.ProtoReader.NoteObject(obj3, source);
					instance = obj3;
				}
				// DebugMessage is field 3 here, and field 2 in the DestructiveLeapContainer and
				// InvisibilityContainer readers. Each type's numbers must stay in step with its
				// own Write.
				string text = source.ReadString();
				if (text != null) {
					instance.DebugMessage = text;
				}
				continue;
			}
			case 4: {
				if ((object)instance == null) {
					global::SollaRix.Services.Containers.Ultimates.DisruptingRoarContainer obj4 = new global::SollaRix.Services.Containers.Ultimates.DisruptingRoarContainer();
					global::ProtoBuf.ProtoReader.NoteObject(obj4, source);
					instance = obj4;
				}
				instance.Distance = source.ReadSingle();
				continue;
			}
			case 5: {
				if ((object)instance == null) {
					global::SollaRix.Services.Containers.Ultimates.DisruptingRoarContainer obj5 = new global::SollaRix.Services.Containers.Ultimates.DisruptingRoarContainer();
					global::ProtoBuf.ProtoReader.NoteObject(obj5, source);
					instance = obj5;
				}
				// The OpResult field is number 5 for this type. The same 0 to 3 mapping is used as
				// in Write, so Nop, Ok, Error and Warning survive a round trip.
				int num3 = source.ReadInt32();
				global::SollaRix.Services.Enums.Network.OperationResult operationResult = default(global::SollaRix.Services.Enums.Network.OperationResult);
				switch (num3) {
				case 0:
					operationResult = global::SollaRix.Services.Enums.Network.OperationResult.Nop;
					break;
				case 1:
					operationResult = global::SollaRix.Services.Enums.Network.OperationResult.Ok;
					break;
				case 2:
					operationResult = global::SollaRix.Services.Enums.Network.OperationResult.Error;
					break;
				case 3:
					operationResult = global::SollaRix.Services.Enums.Network.OperationResult.Warning;
					break;
				default:
					source.ThrowEnumException(typeof(global::SollaRix.Services.Enums.Network.OperationResult), num3);
					break;
				}
				instance.OpResult = operationResult;
				continue;
			}
			case 6: {
				if ((object)instance == null) {
					global::SollaRix.Services.Containers.Ultimates.DisruptingRoarContainer obj6 = new global::SollaRix.Services.Containers.Ultimates.DisruptingRoarContainer();
					global::ProtoBuf.ProtoReader.NoteObject(obj6, source);
					instance = obj6;
				}
				instance.StartDelay = source.ReadSingle();
				continue;
			}
			case 7: {
				if ((object)instance == null) {
					global::SollaRix.Services.Containers.Ultimates.DisruptingRoarContainer obj7 = new global::SollaRix.Services.Containers.Ultimates.DisruptingRoarContainer();
					global::ProtoBuf.ProtoReader.NoteObject(obj7, source);
					instance = obj7;
				}
				instance.StartSpeed = source.ReadSingle();
				continue;
			}
			}
			// Unknown field numbers, for example 8 or higher for this type, land here and are
			// skipped after the container is ensured.
			if ((object)instance == null) {
				global::SollaRix.Services.Containers.Ultimates.DisruptingRoarContainer obj8 = new global::SollaRix.Services.Containers.Ultimates.DisruptingRoarContainer();
				global::ProtoBuf.ProtoReader.NoteObject(obj8, source);
				instance = obj8;
			}
			source.SkipField();
		}
		// After the loop ends, an instance that is still null means that neither a known nor an
		// unknown field was read.
		if (instance == null) {
			global::SollaRix.Services.Containers.Ultimates.DisruptingRoarContainer obj9 = new global::SollaRix.Services.Containers.Ultimates.DisruptingRoarContainer();
			global::ProtoBuf.ProtoReader.NoteObject(obj9, source);
			instance = obj9;
		}
		return instance;
	}

	/// <summary>
	/// Writes a FlightContainer as fields 1 to 13. Twelve of them are floats sent as Fixed32 only
	/// when non-zero, DebugMessage is field 3, and OpResult is field 7 as a varint. A null instance
	/// fails at the first property read.
	/// </summary>
	private static void Write(global::SollaRix.Services.Containers.Ultimates.FlightContainer instance, global::ProtoBuf.ProtoWriter dest) {
		float bankingMult = instance.BankingMult;
		if (bankingMult != 0f) {
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Fixed32, dest);
			global::ProtoBuf.ProtoWriter.WriteSingle(bankingMult, dest);
		}
		float coolDownTime = instance.CoolDownTime;
		if (coolDownTime != 0f) {
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Fixed32, dest);
			global::ProtoBuf.ProtoWriter.WriteSingle(coolDownTime, dest);
		}
		string debugMessage = instance.DebugMessage;
		if (debugMessage != null) {
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, dest);
			global::ProtoBuf.ProtoWriter.WriteString(debugMessage, dest);
		}
		float liftDistance = instance.LiftDistance;
		if (liftDistance != 0f) {
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Fixed32, dest);
			global::ProtoBuf.ProtoWriter.WriteSingle(liftDistance, dest);
		}
		// MaxHight is field 5. The property name is used exactly as declared, and the reader's
		// case 5 assigns the same property.
		float maxHight = instance.MaxHight;
		if (maxHight != 0f) {
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Fixed32, dest);
			global::ProtoBuf.ProtoWriter.WriteSingle(maxHight, dest);
		}
		float maxTimeDuration = instance.MaxTimeDuration;
		if (maxTimeDuration != 0f) {
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.Fixed32, dest);
			global::ProtoBuf.ProtoWriter.WriteSingle(maxTimeDuration, dest);
		}
		global::SollaRix.Services.Enums.Network.OperationResult opResult = instance.OpResult;
		// Here OpResult is field 7, so its header is (7 << 3) | 0 = 56 before the mapped number.
		// For example, Warning produces 56 then 3.
		if (opResult != 0) {
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.Variant, dest);
			switch (opResult) {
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
			default:
				global::ProtoBuf.ProtoWriter.ThrowEnumException(dest, opResult);
				break;
			}
		}
		// The turning and step fields that follow use numbers 8 to 13. Field 10, for example, has
		// the header (10 << 3) | 5 = 85.
		float speedBonus = instance.SpeedBonus;
		if (speedBonus != 0f) {
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(8, global::ProtoBuf.WireType.Fixed32, dest);
			global::ProtoBuf.ProtoWriter.WriteSingle(speedBonus, dest);
		}
		float turnEnd = instance.TurnEnd;
		if (turnEnd != 0f) {
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(9, global::ProtoBuf.WireType.Fixed32, dest);
			global::ProtoBuf.ProtoWriter.WriteSingle(turnEnd, dest);
		}
		float turnStartDistance = instance.TurnStartDistance;
		if (turnStartDistance != 0f) {
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(10, global::ProtoBuf.WireType.Fixed32, dest);
			global::ProtoBuf.ProtoWriter.WriteSingle(turnStartDistance, dest);
		}
		float turnSwipeReceiveDist = instance.TurnSwipeReceiveDist;
		if (turnSwipeReceiveDist != 0f) {
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(11, global::ProtoBuf.WireType.Fixed32, dest);
			global::ProtoBuf.ProtoWriter.WriteSingle(turnSwipeReceiveDist, dest);
		}
		float turnTangentsMult = instance.TurnTangentsMult;
		if (turnTangentsMult != 0f) {
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(12, global::ProtoBuf.WireType.Fixed32, dest);
			global::ProtoBuf.ProtoWriter.WriteSingle(turnTangentsMult, dest);
		}
		// VerticalStep is the highest field, number 13, with the header (13 << 3) | 5 = 109. A
		// value of 0f leaves the message without this field.
		float verticalStep = instance.VerticalStep;
		if (verticalStep != 0f) {
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(13, global::ProtoBuf.WireType.Fixed32, dest);
			global::ProtoBuf.ProtoWriter.WriteSingle(verticalStep, dest);
		}
	}

	/// <summary>
	/// The FlightContainer Read fills fields 1 to 13 under the same rules as the other readers: the
	/// container is created lazily on the first header, only a non-null string is assigned, enum
	/// numbers outside 0 to 3 throw, and unknown numbers are skipped.
	/// </summary>
	private static global::SollaRix.Services.Containers.Ultimates.FlightContainer Read(global::SollaRix.Services.Containers.Ultimates.FlightContainer instance, global::ProtoBuf.ProtoReader source) {
		int num;
		// Because fields are matched by number and not by position, a stream that lists field 13
		// before field 1 still produces the same container.
		while ((num = source.ReadFieldHeader()) > 0) {
			switch (num) {
			case 1: {
				if ((object)instance == null) {
					global::SollaRix.Services.Containers.Ultimates.FlightContainer obj = new global::SollaRix.Services.Containers.Ultimates.FlightContainer();
					global::ProtoBuf.ProtoReader.NoteObject(obj, source);
					instance = obj;
				}
				instance.BankingMult = source.ReadSingle();
				continue;
			}
			case 2: {
				if ((object)instance == null) {
					global::SollaRix.Services.Containers.Ultimates.FlightContainer obj2 = new global::SollaRix.Services.Containers.Ultimates.FlightContainer();
					global::ProtoBuf.ProtoReader.NoteObject(obj2, source);
					instance = obj2;
				}
				instance.CoolDownTime = source.ReadSingle();
				continue;
			}
			case 3: {
				if ((object)instance == null) {
					global::SollaRix.Services.Containers.Ultimates.FlightContainer obj3 = new global::SollaRix.Services.Containers.Ultimates.FlightContainer();
					global::ProtoBuf.ProtoReader.NoteObject(obj3, source);
					instance = obj3;
				}
				string text = source.ReadString();
				if (text != null) {
					instance.DebugMessage = text;
				}
				continue;
			}
			case 4: {
				if ((object)instance == null) {
					global::SollaRix.Services.Containers.Ultimates.FlightContainer obj4 = new global::SollaRix.Services.Containers.Ultimates.FlightContainer();
					global::ProtoBuf.ProtoReader.NoteObject(obj4, source);
					instance = obj4;
				}
				instance.LiftDistance = source.ReadSingle();
				continue;
			}
			case 5: {
				if ((object)instance == null) {
					global::SollaRix.Services.Containers.Ultimates.FlightContainer obj5 = new global::SollaRix.Services.Containers.Ultimates.FlightContainer();
					global::ProtoBuf.ProtoReader.NoteObject(obj5, source);
					instance = obj5;
				}
				instance.MaxHight = source.ReadSingle();
				continue;
			}
			case 6: {
				if ((object)instance == null) {
					global::SollaRix.Services.Containers.Ultimates.FlightContainer obj6 = new global::SollaRix.Services.Containers.Ultimates.FlightContainer();
					global::ProtoBuf.ProtoReader.NoteObject(obj6, source);
					instance = obj6;
				}
				instance.MaxTimeDuration = source.ReadSingle();
				continue;
			}
			case 7: {
				if ((object)instance == null) {
					global::SollaRix.Services.Containers.Ultimates.FlightContainer obj7 = new global::SollaRix.Services.Containers.Ultimates.FlightContainer();
					global::ProtoBuf.ProtoReader.NoteObject(obj7, source);
					instance = obj7;
				}
				// OpResult is field 7 for this type. A varint outside 0 to 3, such as 4, throws
				// before OpResult is touched, so a passed-in instance keeps its previous OpResult.
				int num3 = source.ReadInt32();
				global::SollaRix.Services.Enums.Network.OperationResult operationResult = default(global::SollaRix.Services.Enums.Network.OperationResult);
				switch (num3) {
				case 0:
					operationResult = global::SollaRix.Services.Enums.Network.OperationResult.Nop;
					break;
				case 1:
					operationResult = global::SollaRix.Services.Enums.Network.OperationResult.Ok;
					break;
				case 2:
					operationResult = global::SollaRix.Services.Enums.Network.OperationResult.Error;
					break;
				case 3:
					operationResult = global::SollaRix.Services.Enums.Network.OperationResult.Warning;
					break;
				default:
					source.ThrowEnumException(typeof(global::SollaRix.Services.Enums.Network.OperationResult), num3);
					break;
				}
				instance.OpResult = operationResult;
				continue;
			}
			case 8: {
				if ((object)instance == null) {
					global::SollaRix.Services.Containers.Ultimates.FlightContainer obj8 = new global::SollaRix.Services.Containers.Ultimates.FlightContainer();
					global::ProtoBuf.ProtoReader.NoteObject(obj8, source);
					instance = obj8;
				}
				instance.SpeedBonus = source.ReadSingle();
				continue;
			}
			case 9: {
				if ((object)instance == null) {
					global::SollaRix.Services.Containers.Ultimates.FlightContainer obj9 = new global::SollaRix.Services.Containers.Ultimates.FlightContainer();
					global::ProtoBuf.ProtoReader.NoteObject(obj9, source);
					instance = obj9;
				}
				instance.TurnEnd = source.ReadSingle();
				continue;
			}
			case 10: {
				if ((object)instance == null) {
					global::SollaRix.Services.Containers.Ultimates.FlightContainer obj10 = new global::SollaRix.Services.Containers.Ultimates.FlightContainer();
					global::ProtoBuf.ProtoReader.NoteObject(obj10, source);
					instance = obj10;
				}
				instance.TurnStartDistance = source.ReadSingle();
				continue;
			}
			case 11: {
				if ((object)instance == null) {
					global::SollaRix.Services.Containers.Ultimates.FlightContainer obj11 = new global::SollaRix.Services.Containers.Ultimates.FlightContainer();
					global::ProtoBuf.ProtoReader.NoteObject(obj11, source);
					instance = obj11;
				}
				instance.TurnSwipeReceiveDist = source.ReadSingle();
				continue;
			}
			case 12: {
				if ((object)instance == null) {
					global::SollaRix.Services.Containers.Ultimates.FlightContainer obj12 = new global::SollaRix.Services.Containers.Ultimates.FlightContainer();
					global::ProtoBuf.ProtoReader.NoteObject(obj12, source);
					instance = obj12;
				}
				instance.TurnTangentsMult = source.ReadSingle();
				continue;
			}
			case 13: {
				if ((object)instance == null) {
					global::SollaRix.Services.Containers.Ultimates.FlightContainer obj13 = new global::SollaRix.Services.Containers.Ultimates.FlightContainer();
					global::ProtoBuf.ProtoReader.NoteObject(obj13, source);
					instance = obj13;
				}
				instance.VerticalStep = source.ReadSingle();
				continue;
			}
			}
			// For this type, unknown field numbers start at 14. They are consumed by SkipField, so
			// the remaining known fields are still read.
			if ((object)instance == null) {
				global::SollaRix.Services.Containers.Ultimates.FlightContainer obj14 = new global::SollaRix.Services.Containers.Ultimates.FlightContainer();
				global::ProtoBuf.ProtoReader.NoteObject(obj14, source);
				instance = obj14;
			}
			source.SkipField();
		}
		// An empty message yields a new FlightContainer whose properties keep their constructor
		// defaults.
		if (instance == null) {
			global::SollaRix.Services.Containers.Ultimates.FlightContainer obj15 = new global::SollaRix.Services.Containers.Ultimates.FlightContainer();
			global::ProtoBuf.ProtoReader.NoteObject(obj15, source);
			instance = obj15;
		}
		return instance;
	}

	/// <summary>
	/// Writes an InvisibilityContainer with four fields: CoolDownTime as 1, DebugMessage as 2,
	/// Duration as 3 and OpResult as 4. Each is omitted when zero or null, so a container with a
	/// zero cooldown and duration, a null message and a zero OpResult writes no bytes.
	/// </summary>
	private static void Write(global::SollaRix.Services.Containers.Ultimates.InvisibilityContainer instance, global::ProtoBuf.ProtoWriter dest) {
		float coolDownTime = instance.CoolDownTime;
		if (coolDownTime != 0f) {
			// Field 1 as Fixed32 gives the header 13. A CoolDownTime of 2.5f is therefore written
			// as 13 followed by the four little-endian bytes of that float.
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Fixed32, dest);
			global::ProtoBuf.ProtoWriter.WriteSingle(coolDownTime, dest);
		}
		string debugMessage = instance.DebugMessage;
		if (debugMessage != null) {
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
			global::ProtoBuf.ProtoWriter.WriteString(debugMessage, dest);
		}
		float duration = instance.Duration;
		if (duration != 0f) {
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Fixed32, dest);
			global::ProtoBuf.ProtoWriter.WriteSingle(duration, dest);
		}
		global::SollaRix.Services.Enums.Network.OperationResult opResult = instance.OpResult;
		// OpResult is field 4 here, with the header (4 << 3) | 0 = 32. An out-of-range value
		// throws through ThrowEnumException, as in the other writers.
		if (opResult != 0) {
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, dest);
			switch (opResult) {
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
			default:
				global::ProtoBuf.ProtoWriter.ThrowEnumException(dest, opResult);
				break;
			}
		}
	}

	/// <summary>
	/// The InvisibilityContainer Read reverses the four-field layout above. The result is a new
	/// container or the passed-in instance with only the fields found in the stream overwritten. It
	/// is never null.
	/// </summary>
	private static global::SollaRix.Services.Containers.Ultimates.InvisibilityContainer Read(global::SollaRix.Services.Containers.Ultimates.InvisibilityContainer instance, global::ProtoBuf.ProtoReader source) {
		int num;
		while ((num = source.ReadFieldHeader()) > 0) {
			switch (num) {
			case 1: {
				if ((object)instance == null) {
					global::SollaRix.Services.Containers.Ultimates.InvisibilityContainer obj = new global::SollaRix.Services.Containers.Ultimates.InvisibilityContainer();
					global::ProtoBuf.ProtoReader.NoteObject(obj, source);
					instance = obj;
				}
				instance.CoolDownTime = source.ReadSingle();
				continue;
			}
			case 2: {
				if ((object)instance == null) {
					global::SollaRix.Services.Containers.Ultimates.InvisibilityContainer obj2 = new global::SollaRix.Services.Containers.Ultimates.InvisibilityContainer();
					global::ProtoBuf.ProtoReader.NoteObject(obj2, source);
					instance = obj2;
				}
				// DebugMessage is field 2 here. A non-null read value replaces the property, and
				// otherwise the existing value remains.
				string text = source.ReadString();
				if (text != null) {
					instance.DebugMessage = text;
				}
				continue;
			}
			case 3: {
				if ((object)instance == null) {
					global::SollaRix.Services.Containers.Ultimates.InvisibilityContainer obj3 = new global::SollaRix.Services.Containers.Ultimates.InvisibilityContainer();
					global::ProtoBuf.ProtoReader.NoteObject(obj3, source);
					instance = obj3;
				}
				instance.Duration = source.ReadSingle();
				continue;
			}
			case 4: {
				if ((object)instance == null) {
					global::SollaRix.Services.Containers.Ultimates.InvisibilityContainer obj4 = new global::SollaRix.Services.Containers.Ultimates.InvisibilityContainer();
					global::ProtoBuf.ProtoReader.NoteObject(obj4, source);
					instance = obj4;
				}
				// OpResult is field 4 here. The 0 to 3 mapping must match the writer's switch, or
				// a round trip would change the member name.
				int num3 = source.ReadInt32();
				global::SollaRix.Services.Enums.Network.OperationResult operationResult = default(global::SollaRix.Services.Enums.Network.OperationResult);
				switch (num3) {
				case 0:
					operationResult = global::SollaRix.Services.Enums.Network.OperationResult.Nop;
					break;
				case 1:
					operationResult = global::SollaRix.Services.Enums.Network.OperationResult.Ok;
					break;
				case 2:
					operationResult = global::SollaRix.Services.Enums.Network.OperationResult.Error;
					break;
				case 3:
					operationResult = global::SollaRix.Services.Enums.Network.OperationResult.Warning;
					break;
				default:
					source.ThrowEnumException(typeof(global::SollaRix.Services.Enums.Network.OperationResult), num3);
					break;
				}
				instance.OpResult = operationResult;
				continue;
			}
			}
			// Field numbers 5 and above are unknown for this type. They still force creation of
			// the container before being skipped.
			if ((object)instance == null) {
				global::SollaRix.Services.Containers.Ultimates.InvisibilityContainer obj5 = new global::SollaRix.Services.Containers.Ultimates.InvisibilityContainer();
				global::ProtoBuf.ProtoReader.NoteObject(obj5, source);
				instance = obj5;
			}
			source.SkipField();
		}
		// If no field was seen at all, this creates the default InvisibilityContainer, so the
		// method returns an object even for a zero-length message.
		if (instance == null) {
			global::SollaRix.Services.Containers.Ultimates.InvisibilityContainer obj6 = new global::SollaRix.Services.Containers.Ultimates.InvisibilityContainer();
			global::ProtoBuf.ProtoReader.NoteObject(obj6, source);
			instance = obj6;
		}
		return instance;
	}
}
