/*
 * Serializes and deserializes trap containers in the protobuf wire format for a protobuf-net
 * TypeModel, through static Write and Read overloads chosen by the container's static type. Each
 * Write first checks the exact runtime type. It then emits the properties that are not at their
 * default, in ascending field-number order, each as a field header followed by a varint, a 32-bit
 * float or a length-prefixed string. Each Read loops over field headers until the reader reports
 * the end of the message, creates the target object lazily, dispatches on the field number and
 * skips numbers it does not know. Field numbers are assigned per type, so a Read and a Write for
 * one type must agree, while DebugMessage is field 1 for BallistaTrapContainer but field 4 for
 * CoalsTrapContainer.
 */
using System;
using ProtoBuf.Meta;
using SollaRix.Services.Containers;
using SollaRix.Services.Containers.Traps;
using ProtoBuf;
using SollaRix.Services.Enums.Network;

	public sealed partial class NetworkContainersSerializer : TypeModel
	{
		/// <summary>
		/// Reads a BallistaMissileContainer, merging into instance when one is passed and creating
		/// one otherwise, and never returns null. Field 1 is an int varint, 2 a string, 3, 4 and 6
		/// are floats, and 5 is the OperationResult. A field number that appears twice overwrites
		/// the earlier value, so the last occurrence wins.
		/// </summary>
		private static global::SollaRix.Services.Containers.Traps.BallistaMissileContainer Read(global::SollaRix.Services.Containers.Traps.BallistaMissileContainer instance, global::ProtoBuf.ProtoReader reader)
		{
			// Holds the decoded enum for field 5 and starts at the enum's default. It lives
			// outside the loop so the nested switch can set it before it is copied into the
			// instance.
			global::SollaRix.Services.Enums.Network.OperationResult opResult = default(global::SollaRix.Services.Enums.Network.OperationResult);
			int num;
			// ReadFieldHeader returns the next field number, or zero at the end of this message,
			// which ends the loop. An empty message skips the loop entirely.
			while ((num = reader.ReadFieldHeader()) > 0)
			{
				// Shared by cases 1 and 5, which have no braces of their own. Each of them assigns
				// it before use.
				int intValue;
				switch (num)
				{
				case 1:
					// The object is created only when a field arrives, and before its value is
					// read, so NoteObject registers it with the reader for reference tracking as
					// soon as it exists. Every case repeats this block because any field may come
					// first.
					if (instance == null)
					{
						global::SollaRix.Services.Containers.Traps.BallistaMissileContainer created = new global::SollaRix.Services.Containers.Traps.BallistaMissileContainer();
						global::ProtoBuf.ProtoReader.NoteObject(created, reader);
						instance = created;
					}
					// Read as a varint int32. A negative value written this way takes ten bytes on
					// the wire.
					intValue = reader.ReadInt32();
					instance.Damage = intValue;
					break;
				case 2:
				{
					string value = default(string);
					if (instance == null)
					{
						global::SollaRix.Services.Containers.Traps.BallistaMissileContainer created = new global::SollaRix.Services.Containers.Traps.BallistaMissileContainer();
						global::ProtoBuf.ProtoReader.NoteObject(created, reader);
						instance = created;
					}
					value = reader.ReadString();
					// Only a non-null result is assigned, so a DebugMessage already set on a
					// passed-in instance is not replaced by null.
					if (value != null)
					{
						instance.DebugMessage = value;
					}
					break;
				}
				case 3:
				{
					float value2 = default(float);
					if (instance == null)
					{
						global::SollaRix.Services.Containers.Traps.BallistaMissileContainer created = new global::SollaRix.Services.Containers.Traps.BallistaMissileContainer();
						global::ProtoBuf.ProtoReader.NoteObject(created, reader);
						instance = created;
					}
					// Fixed32 fields are four bytes holding an IEEE single-precision value.
					value2 = reader.ReadSingle();
					instance.DefenceRatingFactor = value2;
					break;
				}
				case 4:
				{
					float value3 = default(float);
					if (instance == null)
					{
						global::SollaRix.Services.Containers.Traps.BallistaMissileContainer created = new global::SollaRix.Services.Containers.Traps.BallistaMissileContainer();
						global::ProtoBuf.ProtoReader.NoteObject(created, reader);
						instance = created;
					}
					value3 = reader.ReadSingle();
					instance.MaxDistance = value3;
					break;
				}
				case 5:
					if (instance == null)
					{
						global::SollaRix.Services.Containers.Traps.BallistaMissileContainer created = new global::SollaRix.Services.Containers.Traps.BallistaMissileContainer();
						global::ProtoBuf.ProtoReader.NoteObject(created, reader);
						instance = created;
					}
					// Wire numbers are mapped to members explicitly rather than cast, which keeps
					// the wire value separate from the enum's underlying numbers. For example,
					// wire 2 becomes Error, while wire 7 goes to the default branch and
					// ThrowEnumException.
					switch (intValue = reader.ReadInt32())
					{
					case 0:
						opResult = global::SollaRix.Services.Enums.Network.OperationResult.Nop;
						break;
					case 1:
						opResult = global::SollaRix.Services.Enums.Network.OperationResult.Ok;
						break;
					case 2:
						opResult = global::SollaRix.Services.Enums.Network.OperationResult.Error;
						break;
					case 3:
						opResult = global::SollaRix.Services.Enums.Network.OperationResult.Warning;
						break;
					default:
						reader.ThrowEnumException(typeof(global::SollaRix.Services.Enums.Network.OperationResult), intValue);
						break;
					}
					instance.OpResult = opResult;
					break;
				case 6:
				{
					float value4 = default(float);
					if (instance == null)
					{
						global::SollaRix.Services.Containers.Traps.BallistaMissileContainer created = new global::SollaRix.Services.Containers.Traps.BallistaMissileContainer();
						global::ProtoBuf.ProtoReader.NoteObject(created, reader);
						instance = created;
					}
					value4 = reader.ReadSingle();
					instance.Speed = value4;
					break;
				}
				// An unknown field number still creates the instance before SkipField discards the
				// value, so a message holding only unknown fields yields an empty object.
				// SkipField uses the field's wire type to know how many bytes to consume.
				default:
					if (instance == null)
					{
						global::SollaRix.Services.Containers.Traps.BallistaMissileContainer created = new global::SollaRix.Services.Containers.Traps.BallistaMissileContainer();
						global::ProtoBuf.ProtoReader.NoteObject(created, reader);
						instance = created;
					}
					reader.SkipField();
					break;
				}
			}
			// Reached when the message had no fields and no instance was passed in. Creating one
			// here gives a non-null return whose properties hold whatever the parameterless
			// constructor sets.
			if (instance == null)
			{
				global::SollaRix.Services.Containers.Traps.BallistaMissileContainer created = new global::SollaRix.Services.Containers.Traps.BallistaMissileContainer();
				global::ProtoBuf.ProtoReader.NoteObject(created, reader);
				instance = created;
			}
			return instance;
		}
		/// <summary>
		/// Writes a BallistaTrapContainer as fields 1 to 8 in ascending order and omits any value
		/// equal to its default. container must be non-null, because GetType is called on it first.
		/// An object whose properties are all default produces no bytes at all.
		/// </summary>
		private static void Write(global::SollaRix.Services.Containers.Traps.BallistaTrapContainer container, global::ProtoBuf.ProtoWriter dest)
		{
			// Only the exact type is accepted. This method writes just the members listed here, so
			// a derived object raises ThrowUnexpectedSubtype instead of being written partially.
			if (container.GetType() != typeof(global::SollaRix.Services.Containers.Traps.BallistaTrapContainer))
			{
				global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::SollaRix.Services.Containers.Traps.BallistaTrapContainer), container.GetType());
			}
			string debugMessage = container.DebugMessage;
			// A null message writes nothing, while an empty string is non-null and still writes
			// header 1 with length zero. The header byte is (field << 3) | wire type, so field 1
			// with String (2) gives 0x0A.
			if (debugMessage != null)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
				global::ProtoBuf.ProtoWriter.WriteString(debugMessage, dest);
			}
			float defenceRatingFactor = container.DefenceRatingFactor;
			// The != 0f test treats negative zero as zero, so -0f is not written, while NaN
			// compares unequal and is written. Field 2 with Fixed32 (5) gives header byte 0x15,
			// followed by four bytes.
			if (defenceRatingFactor != 0f)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Fixed32, dest);
				global::ProtoBuf.ProtoWriter.WriteSingle(defenceRatingFactor, dest);
			}
			int launcherDamage = container.LauncherDamage;
			// Field 3 with Variant (0) gives header byte 0x18. A value of 300 follows as the two
			// bytes 0xAC 0x02.
			if (launcherDamage != 0)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, dest);
				global::ProtoBuf.ProtoWriter.WriteInt32(launcherDamage, dest);
			}
			float launcherShootingPeriod = container.LauncherShootingPeriod;
			if (launcherShootingPeriod != 0f)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Fixed32, dest);
				global::ProtoBuf.ProtoWriter.WriteSingle(launcherShootingPeriod, dest);
			}
			int missileDamage = container.MissileDamage;
			if (missileDamage != 0)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Variant, dest);
				global::ProtoBuf.ProtoWriter.WriteInt32(missileDamage, dest);
			}
			// MissileMaxDistance and MissileSpeed are int varints here, whereas the missile
			// containers' MaxDistance and Speed are floats.
			int missileMaxDistance = container.MissileMaxDistance;
			if (missileMaxDistance != 0)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.Variant, dest);
				global::ProtoBuf.ProtoWriter.WriteInt32(missileMaxDistance, dest);
			}
			int missileSpeed = container.MissileSpeed;
			if (missileSpeed != 0)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.Variant, dest);
				global::ProtoBuf.ProtoWriter.WriteInt32(missileSpeed, dest);
			}
			global::SollaRix.Services.Enums.Network.OperationResult enumInstance = container.OpResult;
			// Compared against the underlying zero, so an OperationResult whose numeric value is
			// zero is never written, and a reader leaves its own value in place. Any other value
			// writes field 8 followed by the mapped wire number.
			if (enumInstance != 0)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(8, global::ProtoBuf.WireType.Variant, dest);
				// Each named member gets a fixed wire number (Nop 0, Ok 1, Error 2, Warning 3)
				// that matches the Read switch. A value outside these four, such as one produced
				// by a cast, reaches ThrowEnumException.
				switch (enumInstance)
				{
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
					global::ProtoBuf.ProtoWriter.ThrowEnumException(dest, enumInstance);
					break;
				}
			}
		}
		/// <summary>
		/// Reads a BallistaTrapContainer with the same numbering as its Write: 1 is a string, 2 and
		/// 4 are floats, 3, 5, 6 and 7 are int varints, and 8 is the OperationResult. Fields may
		/// arrive in any order and each is set as soon as it is read, so a passed-in instance keeps
		/// every property the message does not mention.
		/// </summary>
		private static global::SollaRix.Services.Containers.Traps.BallistaTrapContainer Read(global::SollaRix.Services.Containers.Traps.BallistaTrapContainer instance, global::ProtoBuf.ProtoReader reader)
		{
			global::SollaRix.Services.Enums.Network.OperationResult opResult = default(global::SollaRix.Services.Enums.Network.OperationResult);
			int num;
			// Stops on field number zero, the reader's end-of-message signal. Each case from 1 to
			// 8 is braced and has its own local.
			while ((num = reader.ReadFieldHeader()) > 0)
			{
				switch (num)
				{
				case 1:
				{
					string value = default(string);
					// Lazy creation is repeated in every case, because whichever field comes first
					// must produce the object before its value can be stored.
					if (instance == null)
					{
						global::SollaRix.Services.Containers.Traps.BallistaTrapContainer created = new global::SollaRix.Services.Containers.Traps.BallistaTrapContainer();
						global::ProtoBuf.ProtoReader.NoteObject(created, reader);
						instance = created;
					}
					value = reader.ReadString();
					if (value != null)
					{
						instance.DebugMessage = value;
					}
					break;
				}
				case 2:
				{
					float value2 = default(float);
					if (instance == null)
					{
						global::SollaRix.Services.Containers.Traps.BallistaTrapContainer created = new global::SollaRix.Services.Containers.Traps.BallistaTrapContainer();
						global::ProtoBuf.ProtoReader.NoteObject(created, reader);
						instance = created;
					}
					value2 = reader.ReadSingle();
					instance.DefenceRatingFactor = value2;
					break;
				}
				case 3:
				{
					int value3 = default(int);
					if (instance == null)
					{
						global::SollaRix.Services.Containers.Traps.BallistaTrapContainer created = new global::SollaRix.Services.Containers.Traps.BallistaTrapContainer();
						global::ProtoBuf.ProtoReader.NoteObject(created, reader);
						instance = created;
					}
					value3 = reader.ReadInt32();
					instance.LauncherDamage = value3;
					break;
				}
				case 4:
				{
					float value4 = default(float);
					if (instance == null)
					{
						global::SollaRix.Services.Containers.Traps.BallistaTrapContainer created = new global::SollaRix.Services.Containers.Traps.BallistaTrapContainer();
						global::ProtoBuf.ProtoReader.NoteObject(created, reader);
						instance = created;
					}
					value4 = reader.ReadSingle();
					instance.LauncherShootingPeriod = value4;
					break;
				}
				case 5:
				{
					int value5 = default(int);
					if (instance == null)
					{
						global::SollaRix.Services.Containers.Traps.BallistaTrapContainer created = new global::SollaRix.Services.Containers.Traps.BallistaTrapContainer();
						global::ProtoBuf.ProtoReader.NoteObject(created, reader);
						instance = created;
					}
					value5 = reader.ReadInt32();
					instance.MissileDamage = value5;
					break;
				}
				case 6:
				{
					int value6 = default(int);
					if (instance == null)
					{
						global::SollaRix.Services.Containers.Traps.BallistaTrapContainer created = new global::SollaRix.Services.Containers.Traps.BallistaTrapContainer();
						global::ProtoBuf.ProtoReader.NoteObject(created, reader);
						instance = created;
					}
					value6 = reader.ReadInt32();
					instance.MissileMaxDistance = value6;
					break;
				}
				case 7:
				{
					int value7 = default(int);
					if (instance == null)
					{
						global::SollaRix.Services.Containers.Traps.BallistaTrapContainer created = new global::SollaRix.Services.Containers.Traps.BallistaTrapContainer();
						global::ProtoBuf.ProtoReader.NoteObject(created, reader);
						instance = created;
					}
					value7 = reader.ReadInt32();
					instance.MissileSpeed = value7;
					break;
				}
				case 8:
				{
					int enumValue = default(int);
					if (instance == null)
					{
						global::SollaRix.Services.Containers.Traps.BallistaTrapContainer created = new global::SollaRix.Services.Containers.Traps.BallistaTrapContainer();
						global::ProtoBuf.ProtoReader.NoteObject(created, reader);
						instance = created;
					}
					// Uses the same wire-to-member mapping that the writer uses for field 8. For
					// example, wire 3 sets Warning, while wire 4 or a negative number goes to
					// ThrowEnumException.
					switch (enumValue = reader.ReadInt32())
					{
					case 0:
						opResult = global::SollaRix.Services.Enums.Network.OperationResult.Nop;
						break;
					case 1:
						opResult = global::SollaRix.Services.Enums.Network.OperationResult.Ok;
						break;
					case 2:
						opResult = global::SollaRix.Services.Enums.Network.OperationResult.Error;
						break;
					case 3:
						opResult = global::SollaRix.Services.Enums.Network.OperationResult.Warning;
						break;
					default:
						reader.ThrowEnumException(typeof(global::SollaRix.Services.Enums.Network.OperationResult), enumValue);
						break;
					}
					instance.OpResult = opResult;
					break;
				}
				// An unrecognised field, such as number 9, is skipped without error once the
				// instance exists.
				default:
					if (instance == null)
					{
						global::SollaRix.Services.Containers.Traps.BallistaTrapContainer created = new global::SollaRix.Services.Containers.Traps.BallistaTrapContainer();
						global::ProtoBuf.ProtoReader.NoteObject(created, reader);
						instance = created;
					}
					reader.SkipField();
					break;
				}
			}
			// Covers an empty message with no passed-in instance, so callers always get an object
			// back.
			if (instance == null)
			{
				global::SollaRix.Services.Containers.Traps.BallistaTrapContainer created = new global::SollaRix.Services.Containers.Traps.BallistaTrapContainer();
				global::ProtoBuf.ProtoReader.NoteObject(created, reader);
				instance = created;
			}
			return instance;
		}
		/// <summary>
		/// Writes a CoalsTrapContainer as fields 1 to 7. Damage and MaximumDamage are int varints;
		/// DamageCoolDown, DamagePeriod and DefenceRatingFactor are Fixed32 floats; DebugMessage is
		/// a string at 4 and OperationResult is at 7. Default values are skipped as in the other
		/// writers.
		/// </summary>
		private static void Write(global::SollaRix.Services.Containers.Traps.CoalsTrapContainer container, global::ProtoBuf.ProtoWriter dest)
		{
			// Rejects subclasses as the other writers do. A null container fails here when GetType
			// is called.
			if (container.GetType() != typeof(global::SollaRix.Services.Containers.Traps.CoalsTrapContainer))
			{
				global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::SollaRix.Services.Containers.Traps.CoalsTrapContainer), container.GetType());
			}
			int damage = container.Damage;
			// A Damage of 0 looks the same on the wire as an absent field, so Read leaves the
			// property as the instance already has it.
			if (damage != 0)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
				global::ProtoBuf.ProtoWriter.WriteInt32(damage, dest);
			}
			float damageCoolDown = container.DamageCoolDown;
			if (damageCoolDown != 0f)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Fixed32, dest);
				global::ProtoBuf.ProtoWriter.WriteSingle(damageCoolDown, dest);
			}
			float damagePeriod = container.DamagePeriod;
			if (damagePeriod != 0f)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Fixed32, dest);
				global::ProtoBuf.ProtoWriter.WriteSingle(damagePeriod, dest);
			}
			string debugMessage = container.DebugMessage;
			// This is field 4, not 1, because numbering is per type. The header byte is therefore
			// 0x22, from 4 << 3 | 2.
			if (debugMessage != null)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.String, dest);
				global::ProtoBuf.ProtoWriter.WriteString(debugMessage, dest);
			}
			float defenceRatingFactor = container.DefenceRatingFactor;
			if (defenceRatingFactor != 0f)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Fixed32, dest);
				global::ProtoBuf.ProtoWriter.WriteSingle(defenceRatingFactor, dest);
			}
			int maximumDamage = container.MaximumDamage;
			if (maximumDamage != 0)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.Variant, dest);
				global::ProtoBuf.ProtoWriter.WriteInt32(maximumDamage, dest);
			}
			global::SollaRix.Services.Enums.Network.OperationResult enumInstance = container.OpResult;
			// OpResult is field 7 in this type. The switch below writes the same wire numbers that
			// the Read method's field 7 maps back.
			if (enumInstance != 0)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.Variant, dest);
				switch (enumInstance)
				{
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
					global::ProtoBuf.ProtoWriter.ThrowEnumException(dest, enumInstance);
					break;
				}
			}
		}
		/// <summary>
		/// Reads a CoalsTrapContainer as the inverse of the Write above: numbers 1 to 7 map to the
		/// same properties, and any other number is skipped. It returns the passed-in instance when
		/// given one and a new one otherwise, never null.
		/// </summary>
		private static global::SollaRix.Services.Containers.Traps.CoalsTrapContainer Read(global::SollaRix.Services.Containers.Traps.CoalsTrapContainer instance, global::ProtoBuf.ProtoReader reader)
		{
			global::SollaRix.Services.Enums.Network.OperationResult opResult = default(global::SollaRix.Services.Enums.Network.OperationResult);
			int num;
			while ((num = reader.ReadFieldHeader()) > 0)
			{
				// Shared by cases 1, 6 and 7, which have no braces of their own. Each case assigns
				// it before use, so no value carries over between fields.
				int intValue;
				switch (num)
				{
				case 1:
					if (instance == null)
					{
						global::SollaRix.Services.Containers.Traps.CoalsTrapContainer created = new global::SollaRix.Services.Containers.Traps.CoalsTrapContainer();
						global::ProtoBuf.ProtoReader.NoteObject(created, reader);
						instance = created;
					}
					intValue = reader.ReadInt32();
					instance.Damage = intValue;
					break;
				case 2:
				{
					float value = default(float);
					if (instance == null)
					{
						global::SollaRix.Services.Containers.Traps.CoalsTrapContainer created = new global::SollaRix.Services.Containers.Traps.CoalsTrapContainer();
						global::ProtoBuf.ProtoReader.NoteObject(created, reader);
						instance = created;
					}
					value = reader.ReadSingle();
					instance.DamageCoolDown = value;
					break;
				}
				case 3:
				{
					float value2 = default(float);
					if (instance == null)
					{
						global::SollaRix.Services.Containers.Traps.CoalsTrapContainer created = new global::SollaRix.Services.Containers.Traps.CoalsTrapContainer();
						global::ProtoBuf.ProtoReader.NoteObject(created, reader);
						instance = created;
					}
					value2 = reader.ReadSingle();
					instance.DamagePeriod = value2;
					break;
				}
				case 4:
				{
					string value3 = default(string);
					if (instance == null)
					{
						global::SollaRix.Services.Containers.Traps.CoalsTrapContainer created = new global::SollaRix.Services.Containers.Traps.CoalsTrapContainer();
						global::ProtoBuf.ProtoReader.NoteObject(created, reader);
						instance = created;
					}
					value3 = reader.ReadString();
					if (value3 != null)
					{
						instance.DebugMessage = value3;
					}
					break;
				}
				case 5:
				{
					float value4 = default(float);
					if (instance == null)
					{
						global::SollaRix.Services.Containers.Traps.CoalsTrapContainer created = new global::SollaRix.Services.Containers.Traps.CoalsTrapContainer();
						global::ProtoBuf.ProtoReader.NoteObject(created, reader);
						instance = created;
					}
					value4 = reader.ReadSingle();
					instance.DefenceRatingFactor = value4;
					break;
				}
				case 6:
					if (instance == null)
					{
						global::SollaRix.Services.Containers.Traps.CoalsTrapContainer created = new global::SollaRix.Services.Containers.Traps.CoalsTrapContainer();
						global::ProtoBuf.ProtoReader.NoteObject(created, reader);
						instance = created;
					}
					intValue = reader.ReadInt32();
					instance.MaximumDamage = intValue;
					break;
				case 7:
					if (instance == null)
					{
						global::SollaRix.Services.Containers.Traps.CoalsTrapContainer created = new global::SollaRix.Services.Containers.Traps.CoalsTrapContainer();
						global::ProtoBuf.ProtoReader.NoteObject(created, reader);
						instance = created;
					}
					// Wire 0 to 3 map to Nop, Ok, Error and Warning. For example, header byte 0x38
					// followed by 0x01 sets OpResult to Ok.
					switch (intValue = reader.ReadInt32())
					{
					case 0:
						opResult = global::SollaRix.Services.Enums.Network.OperationResult.Nop;
						break;
					case 1:
						opResult = global::SollaRix.Services.Enums.Network.OperationResult.Ok;
						break;
					case 2:
						opResult = global::SollaRix.Services.Enums.Network.OperationResult.Error;
						break;
					case 3:
						opResult = global::SollaRix.Services.Enums.Network.OperationResult.Warning;
						break;
					default:
						reader.ThrowEnumException(typeof(global::SollaRix.Services.Enums.Network.OperationResult), intValue);
						break;
					}
					instance.OpResult = opResult;
					break;
				// Skipped fields are not kept anywhere, so writing this object back out does not
				// reproduce them.
				default:
					if (instance == null)
					{
						global::SollaRix.Services.Containers.Traps.CoalsTrapContainer created = new global::SollaRix.Services.Containers.Traps.CoalsTrapContainer();
						global::ProtoBuf.ProtoReader.NoteObject(created, reader);
						instance = created;
					}
					reader.SkipField();
					break;
				}
			}
			// An empty message with no existing instance still yields a fresh object, registered
			// through NoteObject.
			if (instance == null)
			{
				global::SollaRix.Services.Containers.Traps.CoalsTrapContainer created = new global::SollaRix.Services.Containers.Traps.CoalsTrapContainer();
				global::ProtoBuf.ProtoReader.NoteObject(created, reader);
				instance = created;
			}
			return instance;
		}
		/// <summary>
		/// Writes a DiscthrowerMissileContainer as fields 1 to 6: 1 Damage varint, 2 DebugMessage,
		/// 3 DefenceRatingFactor, 4 MaxDistance, 5 OpResult, 6 Speed. This is the same layout the
		/// BallistaMissileContainer reader decodes, field for field.
		/// </summary>
		private static void Write(global::SollaRix.Services.Containers.Traps.DiscthrowerMissileContainer container, global::ProtoBuf.ProtoWriter dest)
		{
			if (container.GetType() != typeof(global::SollaRix.Services.Containers.Traps.DiscthrowerMissileContainer))
			{
				global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::SollaRix.Services.Containers.Traps.DiscthrowerMissileContainer), container.GetType());
			}
			int damage = container.Damage;
			if (damage != 0)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
				global::ProtoBuf.ProtoWriter.WriteInt32(damage, dest);
			}
			string debugMessage = container.DebugMessage;
			if (debugMessage != null)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
				global::ProtoBuf.ProtoWriter.WriteString(debugMessage, dest);
			}
			float defenceRatingFactor = container.DefenceRatingFactor;
			if (defenceRatingFactor != 0f)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Fixed32, dest);
				global::ProtoBuf.ProtoWriter.WriteSingle(defenceRatingFactor, dest);
			}
			float maxDistance = container.MaxDistance;
			if (maxDistance != 0f)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Fixed32, dest);
				global::ProtoBuf.ProtoWriter.WriteSingle(maxDistance, dest);
			}
			global::SollaRix.Services.Enums.Network.OperationResult enumInstance = container.OpResult;
			if (enumInstance != 0)
			{
				// OpResult is written at its numeric position, 5, between fields 4 and 6, so the
				// output keeps ascending order.
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Variant, dest);
				switch (enumInstance)
				{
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
					global::ProtoBuf.ProtoWriter.ThrowEnumException(dest, enumInstance);
					break;
				}
			}
			float speed = container.Speed;
			// A zero Speed is omitted. A Speed of 1.5f is written as header 0x35 followed by the
			// four little-endian bytes 00 00 C0 3F.
			if (speed != 0f)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.Fixed32, dest);
				global::ProtoBuf.ProtoWriter.WriteSingle(speed, dest);
			}
		}
		/// <summary>
		/// Reads a DiscthrowerMissileContainer with the same case structure and numbering as the
		/// BallistaMissileContainer reader. MaxDistance and Speed are floats, Damage is an int,
		/// DebugMessage is a string, and the OperationResult is field 5.
		/// </summary>
		private static global::SollaRix.Services.Containers.Traps.DiscthrowerMissileContainer Read(global::SollaRix.Services.Containers.Traps.DiscthrowerMissileContainer instance, global::ProtoBuf.ProtoReader reader)
		{
			global::SollaRix.Services.Enums.Network.OperationResult opResult = default(global::SollaRix.Services.Enums.Network.OperationResult);
			int num;
			while ((num = reader.ReadFieldHeader()) > 0)
			{
				int intValue;
				switch (num)
				{
				case 1:
					if (instance == null)
					{
						global::SollaRix.Services.Containers.Traps.DiscthrowerMissileContainer created = new global::SollaRix.Services.Containers.Traps.DiscthrowerMissileContainer();
						global::ProtoBuf.ProtoReader.NoteObject(created, reader);
						instance = created;
					}
					intValue = reader.ReadInt32();
					instance.Damage = intValue;
					break;
				case 2:
				{
					string value = default(string);
					if (instance == null)
					{
						global::SollaRix.Services.Containers.Traps.DiscthrowerMissileContainer created = new global::SollaRix.Services.Containers.Traps.DiscthrowerMissileContainer();
						global::ProtoBuf.ProtoReader.NoteObject(created, reader);
						instance = created;
					}
					value = reader.ReadString();
					if (value != null)
					{
						instance.DebugMessage = value;
					}
					break;
				}
				case 3:
				{
					float value2 = default(float);
					if (instance == null)
					{
						global::SollaRix.Services.Containers.Traps.DiscthrowerMissileContainer created = new global::SollaRix.Services.Containers.Traps.DiscthrowerMissileContainer();
						global::ProtoBuf.ProtoReader.NoteObject(created, reader);
						instance = created;
					}
					value2 = reader.ReadSingle();
					instance.DefenceRatingFactor = value2;
					break;
				}
				case 4:
				{
					float value3 = default(float);
					if (instance == null)
					{
						global::SollaRix.Services.Containers.Traps.DiscthrowerMissileContainer created = new global::SollaRix.Services.Containers.Traps.DiscthrowerMissileContainer();
						global::ProtoBuf.ProtoReader.NoteObject(created, reader);
						instance = created;
					}
					value3 = reader.ReadSingle();
					instance.MaxDistance = value3;
					break;
				}
				case 5:
					if (instance == null)
					{
						global::SollaRix.Services.Containers.Traps.DiscthrowerMissileContainer created = new global::SollaRix.Services.Containers.Traps.DiscthrowerMissileContainer();
						global::ProtoBuf.ProtoReader.NoteObject(created, reader);
						instance = created;
					}
					// An out-of-range wire value, for example 5, reaches ThrowEnumException
					// together with that number.
					switch (intValue = reader.ReadInt32())
					{
					case 0:
						opResult = global::SollaRix.Services.Enums.Network.OperationResult.Nop;
						break;
					case 1:
						opResult = global::SollaRix.Services.Enums.Network.OperationResult.Ok;
						break;
					case 2:
						opResult = global::SollaRix.Services.Enums.Network.OperationResult.Error;
						break;
					case 3:
						opResult = global::SollaRix.Services.Enums.Network.OperationResult.Warning;
						break;
					default:
						reader.ThrowEnumException(typeof(global::SollaRix.Services.Enums.Network.OperationResult), intValue);
						break;
					}
					instance.OpResult = opResult;
					break;
				case 6:
				{
					float value4 = default(float);
					if (instance == null)
					{
						global::SollaRix.Services.Containers.Traps.DiscthrowerMissileContainer created = new global::SollaRix.Services.Containers.Traps.DiscthrowerMissileContainer();
						global::ProtoBuf.ProtoReader.NoteObject(created, reader);
						instance = created;
					}
					value4 = reader.ReadSingle();
					instance.Speed = value4;
					break;
				}
				// Unknown numbers such as 7 are skipped once the instance exists.
				default:
					if (instance == null)
					{
						global::SollaRix.Services.Containers.Traps.DiscthrowerMissileContainer created = new global::SollaRix.Services.Containers.Traps.DiscthrowerMissileContainer();
						global::ProtoBuf.ProtoReader.NoteObject(created, reader);
						instance = created;
					}
					reader.SkipField();
					break;
				}
			}
			// An empty message with no existing instance gets a fresh, noted object, so the return
			// is never null.
			if (instance == null)
			{
				global::SollaRix.Services.Containers.Traps.DiscthrowerMissileContainer created = new global::SollaRix.Services.Containers.Traps.DiscthrowerMissileContainer();
				global::ProtoBuf.ProtoReader.NoteObject(created, reader);
				instance = created;
			}
			return instance;
		}

		/// <summary>
		/// Writes a DiscthrowerTrapContainer with the same field numbers and encodings as the
		/// BallistaTrapContainer writer: 1 is a string, 2 and 4 are floats, 3, 5, 6 and 7 are int
		/// varints, and 8 is the OperationResult. Its output therefore has the same shape as a
		/// BallistaTrapContainer message holding the same values.
		/// </summary>
		private static void Write(global::SollaRix.Services.Containers.Traps.DiscthrowerTrapContainer container, global::ProtoBuf.ProtoWriter dest)
		{
			// Accepts only the exact type, as the other writers do.
			if (container.GetType() != typeof(global::SollaRix.Services.Containers.Traps.DiscthrowerTrapContainer))
			{
				global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::SollaRix.Services.Containers.Traps.DiscthrowerTrapContainer), container.GetType());
			}
			string debugMessage = container.DebugMessage;
			if (debugMessage != null)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
				global::ProtoBuf.ProtoWriter.WriteString(debugMessage, dest);
			}
			float defenceRatingFactor = container.DefenceRatingFactor;
			if (defenceRatingFactor != 0f)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Fixed32, dest);
				global::ProtoBuf.ProtoWriter.WriteSingle(defenceRatingFactor, dest);
			}
			int launcherDamage = container.LauncherDamage;
			if (launcherDamage != 0)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, dest);
				global::ProtoBuf.ProtoWriter.WriteInt32(launcherDamage, dest);
			}
			float launcherShootingPeriod = container.LauncherShootingPeriod;
			if (launcherShootingPeriod != 0f)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Fixed32, dest);
				global::ProtoBuf.ProtoWriter.WriteSingle(launcherShootingPeriod, dest);
			}
			int missileDamage = container.MissileDamage;
			if (missileDamage != 0)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Variant, dest);
				global::ProtoBuf.ProtoWriter.WriteInt32(missileDamage, dest);
			}
			int missileMaxDistance = container.MissileMaxDistance;
			// An int varint, as in the ballista trap, unlike the float MaxDistance of the missile
			// containers.
			if (missileMaxDistance != 0)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.Variant, dest);
				global::ProtoBuf.ProtoWriter.WriteInt32(missileMaxDistance, dest);
			}
			int missileSpeed = container.MissileSpeed;
			if (missileSpeed != 0)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.Variant, dest);
				global::ProtoBuf.ProtoWriter.WriteInt32(missileSpeed, dest);
			}
			global::SollaRix.Services.Enums.Network.OperationResult enumInstance = container.OpResult;
			// Skipped when the underlying value is zero. Otherwise field 8 is followed by a wire
			// number from 0 to 3, or ThrowEnumException is raised for an unnamed value.
			if (enumInstance != 0)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(8, global::ProtoBuf.WireType.Variant, dest);
				switch (enumInstance)
				{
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
					global::ProtoBuf.ProtoWriter.ThrowEnumException(dest, enumInstance);
					break;
				}
			}
		}
	}
