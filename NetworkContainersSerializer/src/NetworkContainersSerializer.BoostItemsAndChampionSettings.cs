/*
 * Reads and writes protobuf-net wire data for boost info containers, their item entries, champion
 * controller settings and champion grave locations, as static Read/Write overloads of a TypeModel.
 * Each Read loops over field headers, creates its target object the first time any field arrives
 * when none was passed in, dispatches on the field number and skips numbers it does not know. Each
 * Write emits known fields in ascending number order and leaves out default values (zero, null,
 * TimeSpan.Zero, OperationResult.Nop), so the matching Read keeps the object's current value for
 * those. Nested containers go inside sub-item tokens and are handled by the Read or Write overload
 * for their own type. OperationResult is mapped to the integers 0–3 by explicit branches in both
 * directions.
 */
using System;
using System.Collections.Generic;

using ProtoBuf;
using ProtoBuf.Meta;

using SollaRix.Services;
using SollaRix.Services.Containers.Boost;
using SollaRix.Services.Containers.Champions;
using SollaRix.Services.Enums.Network;

public sealed partial class NetworkContainersSerializer : TypeModel {
	/// <summary>
	/// Merges fields 1–3 into obj, or into a new instance when obj is null, and returns it. Field 3
	/// is a repeated nested message that appends to any list obj already holds.
	/// </summary>
	private static TbBoostInfoContainer Read(TbBoostInfoContainer obj, ProtoReader source) {
		// Declared outside the loop and set only in the field-number branch that carries
		// OperationResult. It is written to the object right after decoding, so a stale value is
		// never stored.
		OperationResult opResult = default(OperationResult);
		int num;
		// ReadFieldHeader returns 0 at the end of the current message or sub-item, which ends the
		// loop.
		while ((num = source.ReadFieldHeader()) > 0) {
			switch (num) {
				case 1:
					// The lazy creation repeats in every case, so whichever field arrives first
					// creates the instance. NoteObject registers it with the reader before any
					// nested reads happen.
					if ((object)obj == null) {
						obj = new TbBoostInfoContainer();
						ProtoReader.NoteObject(obj, source);
					}
					string debugMessage = source.ReadString();
					// A null read leaves an existing DebugMessage untouched instead of clearing
					// it.
					if (debugMessage != null) {
						obj.DebugMessage = debugMessage;
					}
					break;
				case 2:
					if ((object)obj == null) {
						obj = new TbBoostInfoContainer();
						ProtoReader.NoteObject(obj, source);
					}
					// The wire integer maps explicitly: 0→Nop, 1→Ok, 2→Error, 3→Warning. Any other
					// value, such as 7, goes to ThrowEnumException.
					int opResultValue = source.ReadInt32();
					if (opResultValue == 0) {
						opResult = OperationResult.Nop;
					} else if (opResultValue == 1) {
						opResult = OperationResult.Ok;
					} else if (opResultValue == 2) {
						opResult = OperationResult.Error;
					} else if (opResultValue == 3) {
						opResult = OperationResult.Warning;
					} else {
						source.ThrowEnumException(typeof(OperationResult), opResultValue);
					}
					obj.OpResult = opResult;
					break;
				case 3:
					if ((object)obj == null) {
						obj = new TbBoostInfoContainer();
						ProtoReader.NoteObject(obj, source);
					}
					// If obj already has a list, new items are appended to it. For example, 2
					// existing items plus 3 on the wire give 5. The property is assigned only when
					// a fresh list had to be created.
					List<TbBoostInfoItemContainer> existingItems = obj.TbBoostInfoItems;
					List<TbBoostInfoItemContainer> items = existingItems ?? new List<TbBoostInfoItemContainer>();
					// The current field number is kept so that TryReadFieldHeader below consumes
					// only back-to-back entries of this same field.
					int fieldNumber = source.FieldNumber;
					do {
						// StartSubItem limits the reader to the length-prefixed sub-message.
						// EndSubItem must follow the element Read so the outer reader resumes at
						// the right position.
						SubItemToken token = ProtoReader.StartSubItem(source);
						// Passing null makes every element a new instance rather than a merge
						// target.
						TbBoostInfoItemContainer item = Read(default(TbBoostInfoItemContainer), source);
						ProtoReader.EndSubItem(token, source);
						items.Add(item);
					} while (source.TryReadFieldHeader(fieldNumber));
					if (!ReferenceEquals(existingItems, items)) {
						obj.TbBoostInfoItems = items;
					}
					break;
				// Unknown fields are consumed by SkipField, so extra fields from a sender do not
				// break decoding.
				default:
					if ((object)obj == null) {
						obj = new TbBoostInfoContainer();
						ProtoReader.NoteObject(obj, source);
					}
					source.SkipField();
					break;
			}
		}
		// A message with no fields at all still yields a non-null, registered instance.
		if ((object)obj == null) {
			obj = new TbBoostInfoContainer();
			ProtoReader.NoteObject(obj, source);
		}
		return obj;
	}
	/// <summary>
	/// Only the exact item type is accepted; a subclass instance throws through
	/// ThrowUnexpectedSubtype. Fields 1–6 are written in order, and a default value is not written
	/// at all.
	/// </summary>
	private static void Write(TbBoostInfoItemContainer obj, ProtoWriter dest) {
		if (obj.GetType() != typeof(TbBoostInfoItemContainer)) {
			TypeModel.ThrowUnexpectedSubtype(typeof(TbBoostInfoItemContainer), obj.GetType());
		}
		string debugMessage;
		if ((debugMessage = obj.DebugMessage) != null) {
			ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
			ProtoWriter.WriteString(debugMessage, dest);
		}
		TimeSpan elapsedTime;
		// A TimeSpan is written as a nested length-delimited message by BclHelpers, hence
		// WireType.String. TimeSpan.Zero is omitted.
		if ((elapsedTime = obj.ElpasedTime) != TimeSpan.Zero) {
			ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
			BclHelpers.WriteTimeSpan(elapsedTime, dest);
		}
		OperationResult opResult;
		// Nop is not written, so a reader keeps whatever OpResult its target already had when the
		// field is absent.
		if ((opResult = obj.OpResult) != OperationResult.Nop) {
			ProtoWriter.WriteFieldHeader(3, WireType.Variant, dest);
			if (opResult == OperationResult.Nop) {
				ProtoWriter.WriteInt32(0, dest);
			} else if (opResult == OperationResult.Ok) {
				ProtoWriter.WriteInt32(1, dest);
			} else if (opResult == OperationResult.Error) {
				ProtoWriter.WriteInt32(2, dest);
			} else if (opResult == OperationResult.Warning) {
				ProtoWriter.WriteInt32(3, dest);
			} else {
				// An OperationResult outside the four known values throws instead of writing an
				// unmapped number.
				ProtoWriter.ThrowEnumException(dest, opResult);
			}
		}
		TimeSpan remainsTime;
		// RamainsTime, like ElpasedTime, is kept under the property's own spelling and uses the
		// same TimeSpan encoding on field 4.
		if ((remainsTime = obj.RamainsTime) != TimeSpan.Zero) {
			ProtoWriter.WriteFieldHeader(4, WireType.String, dest);
			BclHelpers.WriteTimeSpan(remainsTime, dest);
		}
		int catalogId;
		if ((catalogId = obj.TbCatalogId) != 0) {
			ProtoWriter.WriteFieldHeader(5, WireType.Variant, dest);
			ProtoWriter.WriteInt32(catalogId, dest);
		}
		int clientId;
		if ((clientId = obj.TbClientId) != 0) {
			ProtoWriter.WriteFieldHeader(6, WireType.Variant, dest);
			ProtoWriter.WriteInt32(clientId, dest);
		}
	}
	/// <summary>
	/// Mirrors the item Write: field numbers 1–6 map to the same properties with the same wire
	/// types.
	/// </summary>
	private static TbBoostInfoItemContainer Read(TbBoostInfoItemContainer obj, ProtoReader source) {
		OperationResult opResult = default(OperationResult);
		int num;
		while ((num = source.ReadFieldHeader()) > 0) {
			switch (num) {
				case 1:
					if ((object)obj == null) {
						obj = new TbBoostInfoItemContainer();
						ProtoReader.NoteObject(obj, source);
					}
					string debugMessage = source.ReadString();
					if (debugMessage != null) {
						obj.DebugMessage = debugMessage;
					}
					break;
				case 2:
					if ((object)obj == null) {
						obj = new TbBoostInfoItemContainer();
						ProtoReader.NoteObject(obj, source);
					}
					// ReadTimeSpan decodes the nested message that WriteTimeSpan produced for
					// field 2.
					TimeSpan elapsedTime = BclHelpers.ReadTimeSpan(source);
					obj.ElpasedTime = elapsedTime;
					break;
				case 3:
					if ((object)obj == null) {
						obj = new TbBoostInfoItemContainer();
						ProtoReader.NoteObject(obj, source);
					}
					int opResultValue = source.ReadInt32();
					if (opResultValue == 0) {
						opResult = OperationResult.Nop;
					} else if (opResultValue == 1) {
						opResult = OperationResult.Ok;
					} else if (opResultValue == 2) {
						opResult = OperationResult.Error;
					} else if (opResultValue == 3) {
						opResult = OperationResult.Warning;
					} else {
						source.ThrowEnumException(typeof(OperationResult), opResultValue);
					}
					obj.OpResult = opResult;
					break;
				case 4:
					if ((object)obj == null) {
						obj = new TbBoostInfoItemContainer();
						ProtoReader.NoteObject(obj, source);
					}
					// Field 4 is decoded the same way as field 2 and stored in RamainsTime.
					TimeSpan remainsTime = BclHelpers.ReadTimeSpan(source);
					obj.RamainsTime = remainsTime;
					break;
				case 5:
					if ((object)obj == null) {
						obj = new TbBoostInfoItemContainer();
						ProtoReader.NoteObject(obj, source);
					}
					int catalogId = source.ReadInt32();
					obj.TbCatalogId = catalogId;
					break;
				case 6:
					if ((object)obj == null) {
						obj = new TbBoostInfoItemContainer();
						ProtoReader.NoteObject(obj, source);
					}
					int clientId = source.ReadInt32();
					obj.TbClientId = clientId;
					break;
				default:
					if ((object)obj == null) {
						obj = new TbBoostInfoItemContainer();
						ProtoReader.NoteObject(obj, source);
					}
					source.SkipField();
					break;
			}
		}
		if ((object)obj == null) {
			obj = new TbBoostInfoItemContainer();
			ProtoReader.NoteObject(obj, source);
		}
		return obj;
	}
	/// <summary>
	/// Writes fields 1–11. Floats go out as Fixed32 (4 bytes each). Since -0f compares equal to 0f
	/// it is omitted too, while NaN is written.
	/// </summary>
	private static void Write(ChampionControllerSettingsContainer obj, ProtoWriter dest) {
		float acceleration;
		if ((acceleration = obj.Acceleration) != 0f) {
			ProtoWriter.WriteFieldHeader(1, WireType.Fixed32, dest);
			ProtoWriter.WriteSingle(acceleration, dest);
		}
		float baseLevelOffset;
		if ((baseLevelOffset = obj.BaseLevelOffset) != 0f) {
			ProtoWriter.WriteFieldHeader(2, WireType.Fixed32, dest);
			ProtoWriter.WriteSingle(baseLevelOffset, dest);
		}
		float commonSpeed;
		if ((commonSpeed = obj.CommonSpeed) != 0f) {
			ProtoWriter.WriteFieldHeader(3, WireType.Fixed32, dest);
			ProtoWriter.WriteSingle(commonSpeed, dest);
		}
		string debugMessage;
		if ((debugMessage = obj.DebugMessage) != null) {
			ProtoWriter.WriteFieldHeader(4, WireType.String, dest);
			ProtoWriter.WriteString(debugMessage, dest);
		}
		ChampionsCatalogEntryContainer[] entries;
		if ((entries = obj.Entries) != null) {
			// Each non-null entry becomes its own field-5 sub-message, and null slots are skipped.
			// An array [a, null, b] is therefore read back as two entries.
			foreach (ChampionsCatalogEntryContainer entry in entries) {
				if ((object)entry != null) {
					ProtoWriter.WriteFieldHeader(5, WireType.String, dest);
					// The entry object is passed to StartSubItem so the writer can associate the
					// sub-message with it. EndSubItem closes the length prefix.
					SubItemToken token = ProtoWriter.StartSubItem(entry, dest);
					Write(entry, dest);
					ProtoWriter.EndSubItem(token, dest);
				}
			}
		}
		int healthChunkCapacity;
		// HealthChunkCapacity and HealthChunks are plain varint Int32s on fields 6 and 7, and 0 is
		// omitted.
		if ((healthChunkCapacity = obj.HealthChunkCapacity) != 0) {
			ProtoWriter.WriteFieldHeader(6, WireType.Variant, dest);
			ProtoWriter.WriteInt32(healthChunkCapacity, dest);
		}
		int healthChunks;
		if ((healthChunks = obj.HealthChunks) != 0) {
			ProtoWriter.WriteFieldHeader(7, WireType.Variant, dest);
			ProtoWriter.WriteInt32(healthChunks, dest);
		}
		float invincibilityDuration;
		if ((invincibilityDuration = obj.InvincibilityDuration) != 0f) {
			ProtoWriter.WriteFieldHeader(8, WireType.Fixed32, dest);
			ProtoWriter.WriteSingle(invincibilityDuration, dest);
		}
		float maxSpeed;
		if ((maxSpeed = obj.MaxSpeed) != 0f) {
			ProtoWriter.WriteFieldHeader(9, WireType.Fixed32, dest);
			ProtoWriter.WriteSingle(maxSpeed, dest);
		}
		OperationResult opResult;
		if ((opResult = obj.OpResult) != OperationResult.Nop) {
			ProtoWriter.WriteFieldHeader(10, WireType.Variant, dest);
			if (opResult == OperationResult.Nop) {
				ProtoWriter.WriteInt32(0, dest);
			} else if (opResult == OperationResult.Ok) {
				ProtoWriter.WriteInt32(1, dest);
			} else if (opResult == OperationResult.Error) {
				ProtoWriter.WriteInt32(2, dest);
			} else if (opResult == OperationResult.Warning) {
				ProtoWriter.WriteInt32(3, dest);
			} else {
				ProtoWriter.ThrowEnumException(dest, opResult);
			}
		}
		string ultimateId;
		if ((ultimateId = obj.UltimateId) != null) {
			ProtoWriter.WriteFieldHeader(11, WireType.String, dest);
			ProtoWriter.WriteString(ultimateId, dest);
		}
	}
	/// <summary>
	/// Merges fields 1–11 into obj, or into a new instance when obj is null. Field 5 appends to the
	/// existing Entries array, and every other field overwrites its property.
	/// </summary>
	private static ChampionControllerSettingsContainer Read(ChampionControllerSettingsContainer obj, ProtoReader source) {
		OperationResult opResult = default(OperationResult);
		int num;
		while ((num = source.ReadFieldHeader()) > 0) {
			switch (num) {
				case 1:
					if ((object)obj == null) {
						obj = new ChampionControllerSettingsContainer();
						ProtoReader.NoteObject(obj, source);
					}
					float acceleration = source.ReadSingle();
					obj.Acceleration = acceleration;
					break;
				case 2:
					if ((object)obj == null) {
						obj = new ChampionControllerSettingsContainer();
						ProtoReader.NoteObject(obj, source);
					}
					float baseLevelOffset = source.ReadSingle();
					obj.BaseLevelOffset = baseLevelOffset;
					break;
				case 3:
					if ((object)obj == null) {
						obj = new ChampionControllerSettingsContainer();
						ProtoReader.NoteObject(obj, source);
					}
					float commonSpeed = source.ReadSingle();
					obj.CommonSpeed = commonSpeed;
					break;
				case 4:
					if ((object)obj == null) {
						obj = new ChampionControllerSettingsContainer();
						ProtoReader.NoteObject(obj, source);
					}
					string debugMessage = source.ReadString();
					if (debugMessage != null) {
						obj.DebugMessage = debugMessage;
					}
					break;
				case 5:
					if ((object)obj == null) {
						obj = new ChampionControllerSettingsContainer();
						ProtoReader.NoteObject(obj, source);
					}
					// Entries is an array, so a run of sub-messages is first collected into a list
					// and then concatenated after the existing array.
					ChampionsCatalogEntryContainer[] existingEntries = obj.Entries;
					List<ChampionsCatalogEntryContainer> readEntries = new List<ChampionsCatalogEntryContainer>();
					int fieldNumber = source.FieldNumber;
					do {
						SubItemToken token = ProtoReader.StartSubItem(source);
						ChampionsCatalogEntryContainer entry = Read(default(ChampionsCatalogEntryContainer), source);
						ProtoReader.EndSubItem(token, source);
						readEntries.Add(entry);
					} while (source.TryReadFieldHeader(fieldNumber));
					// Example: with 2 existing entries and 3 read, a new array of 5 is built, with
					// the old entries at indexes 0–1 and the new ones at 2–4. A new array is
					// assigned on every run, even when no entries existed before.
					int existingCount = existingEntries == null ? 0 : existingEntries.Length;
					ChampionsCatalogEntryContainer[] entries = new ChampionsCatalogEntryContainer[existingCount + readEntries.Count];
					if (existingCount != 0) {
						existingEntries.CopyTo(entries, 0);
					}
					readEntries.CopyTo(entries, existingCount);
					obj.Entries = entries;
					break;
				case 6:
					if ((object)obj == null) {
						obj = new ChampionControllerSettingsContainer();
						ProtoReader.NoteObject(obj, source);
					}
					int healthChunkCapacity = source.ReadInt32();
					obj.HealthChunkCapacity = healthChunkCapacity;
					break;
				case 7:
					if ((object)obj == null) {
						obj = new ChampionControllerSettingsContainer();
						ProtoReader.NoteObject(obj, source);
					}
					int healthChunks = source.ReadInt32();
					obj.HealthChunks = healthChunks;
					break;
				case 8:
					if ((object)obj == null) {
						obj = new ChampionControllerSettingsContainer();
						ProtoReader.NoteObject(obj, source);
					}
					// InvincibilityDuration and MaxSpeed are 4-byte floats, matching the Fixed32
					// headers the writer uses for fields 8 and 9.
					float invincibilityDuration = source.ReadSingle();
					obj.InvincibilityDuration = invincibilityDuration;
					break;
				case 9:
					if ((object)obj == null) {
						obj = new ChampionControllerSettingsContainer();
						ProtoReader.NoteObject(obj, source);
					}
					float maxSpeed = source.ReadSingle();
					obj.MaxSpeed = maxSpeed;
					break;
				case 10:
					if ((object)obj == null) {
						obj = new ChampionControllerSettingsContainer();
						ProtoReader.NoteObject(obj, source);
					}
					int opResultValue = source.ReadInt32();
					if (opResultValue == 0) {
						opResult = OperationResult.Nop;
					} else if (opResultValue == 1) {
						opResult = OperationResult.Ok;
					} else if (opResultValue == 2) {
						opResult = OperationResult.Error;
					} else if (opResultValue == 3) {
						opResult = OperationResult.Warning;
					} else {
						source.ThrowEnumException(typeof(OperationResult), opResultValue);
					}
					obj.OpResult = opResult;
					break;
				case 11:
					if ((object)obj == null) {
						obj = new ChampionControllerSettingsContainer();
						ProtoReader.NoteObject(obj, source);
					}
					// As with DebugMessage, a null UltimateId read leaves the current value in
					// place.
					string ultimateId = source.ReadString();
					if (ultimateId != null) {
						obj.UltimateId = ultimateId;
					}
					break;
				default:
					if ((object)obj == null) {
						obj = new ChampionControllerSettingsContainer();
						ProtoReader.NoteObject(obj, source);
					}
					source.SkipField();
					break;
			}
		}
		if ((object)obj == null) {
			obj = new ChampionControllerSettingsContainer();
			ProtoReader.NoteObject(obj, source);
		}
		return obj;
	}
	/// <summary>
	/// Writes fields 1–6. Position (field 5) is written on every call with no default check, and
	/// StartSubItem gets null rather than the position value.
	/// </summary>
	private static void Write(ChampionGraveLocationContainer obj, ProtoWriter dest) {
		int championCatalogId;
		if ((championCatalogId = obj.ChampionCatalogId) != 0) {
			ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
			ProtoWriter.WriteInt32(championCatalogId, dest);
		}
		string debugMessage;
		if ((debugMessage = obj.DebugMessage) != null) {
			ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
			ProtoWriter.WriteString(debugMessage, dest);
		}
		int id;
		if ((id = obj.Id) != 0) {
			ProtoWriter.WriteFieldHeader(3, WireType.Variant, dest);
			ProtoWriter.WriteInt32(id, dest);
		}
		OperationResult opResult;
		if ((opResult = obj.OpResult) != OperationResult.Nop) {
			ProtoWriter.WriteFieldHeader(4, WireType.Variant, dest);
			if (opResult == OperationResult.Nop) {
				ProtoWriter.WriteInt32(0, dest);
			} else if (opResult == OperationResult.Ok) {
				ProtoWriter.WriteInt32(1, dest);
			} else if (opResult == OperationResult.Error) {
				ProtoWriter.WriteInt32(2, dest);
			} else if (opResult == OperationResult.Warning) {
				ProtoWriter.WriteInt32(3, dest);
			} else {
				ProtoWriter.ThrowEnumException(dest, opResult);
			}
		}
		// The position is emitted as a nested message through the IntVector2 Write overload, even
		// when it holds its default value.
		IntVector2 position = obj.Position;
		ProtoWriter.WriteFieldHeader(5, WireType.String, dest);
		SubItemToken positionToken = ProtoWriter.StartSubItem(null, dest);
		Write(position, dest);
		ProtoWriter.EndSubItem(positionToken, dest);
		byte rotation;
		// Rotation is a byte written as a varint, and 0 is omitted.
		if ((rotation = obj.Rotation) != 0) {
			ProtoWriter.WriteFieldHeader(6, WireType.Variant, dest);
			ProtoWriter.WriteByte(rotation, dest);
		}
	}
	/// <summary>
	/// Mirrors the grave-location Write for fields 1–6. Position is merged into the object's
	/// current value rather than rebuilt.
	/// </summary>
	private static ChampionGraveLocationContainer Read(ChampionGraveLocationContainer obj, ProtoReader source) {
		OperationResult opResult = default(OperationResult);
		int num;
		while ((num = source.ReadFieldHeader()) > 0) {
			switch (num) {
				case 1:
					if ((object)obj == null) {
						obj = new ChampionGraveLocationContainer();
						ProtoReader.NoteObject(obj, source);
					}
					int championCatalogId = source.ReadInt32();
					obj.ChampionCatalogId = championCatalogId;
					break;
				case 2:
					if ((object)obj == null) {
						obj = new ChampionGraveLocationContainer();
						ProtoReader.NoteObject(obj, source);
					}
					string debugMessage = source.ReadString();
					if (debugMessage != null) {
						obj.DebugMessage = debugMessage;
					}
					break;
				case 3:
					if ((object)obj == null) {
						obj = new ChampionGraveLocationContainer();
						ProtoReader.NoteObject(obj, source);
					}
					int id = source.ReadInt32();
					obj.Id = id;
					break;
				case 4:
					if ((object)obj == null) {
						obj = new ChampionGraveLocationContainer();
						ProtoReader.NoteObject(obj, source);
					}
					int opResultValue = source.ReadInt32();
					if (opResultValue == 0) {
						opResult = OperationResult.Nop;
					} else if (opResultValue == 1) {
						opResult = OperationResult.Ok;
					} else if (opResultValue == 2) {
						opResult = OperationResult.Error;
					} else if (opResultValue == 3) {
						opResult = OperationResult.Warning;
					} else {
						source.ThrowEnumException(typeof(OperationResult), opResultValue);
					}
					obj.OpResult = opResult;
					break;
				case 5:
					if ((object)obj == null) {
						obj = new ChampionGraveLocationContainer();
						ProtoReader.NoteObject(obj, source);
					}
					// The object's current Position is handed to the IntVector2 Read as its
					// starting value, and the result is assigned back afterwards.
					IntVector2 currentPosition = obj.Position;
					SubItemToken positionToken = ProtoReader.StartSubItem(source);
					IntVector2 position = Read(currentPosition, source);
					ProtoReader.EndSubItem(positionToken, source);
					obj.Position = position;
					break;
				case 6:
					if ((object)obj == null) {
						obj = new ChampionGraveLocationContainer();
						ProtoReader.NoteObject(obj, source);
					}
					// ReadByte decodes the varint written by WriteByte for field 6.
					byte rotation = source.ReadByte();
					obj.Rotation = rotation;
					break;
				default:
					if ((object)obj == null) {
						obj = new ChampionGraveLocationContainer();
						ProtoReader.NoteObject(obj, source);
					}
					source.SkipField();
					break;
			}
		}
		if ((object)obj == null) {
			obj = new ChampionGraveLocationContainer();
			ProtoReader.NoteObject(obj, source);
		}
		return obj;
	}
}
