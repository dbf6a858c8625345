/*
 * These methods encode and decode four champion-related container types in the protobuf binary
 * format through ProtoBuf's ProtoReader and ProtoWriter. Each Read method loops over incoming
 * field headers, matches each field number to one property, and returns either the object it was
 * given with those fields merged in or a new one. Each Write method emits a property only when it
 * differs from its default. Field numbers and wire types must match between each Write and its
 * Read, and with any peer that exchanges these messages. OperationResult travels as the integers 0
 * to 3 in every container that carries it. Nested values such as list items and GraveLoot are
 * framed as length-delimited sub-items.
 */
using System;
using System.Collections.Generic;
using SollaRix.Services;
using SollaRix.Services.Containers;
using SollaRix.Services.Containers.Champions;
using SollaRix.Services.Enums.Network;

public sealed partial class NetworkContainersSerializer : ProtoBuf.Meta.TypeModel
{
	/// <summary>
	/// Merges fields 1 to 22 from the current message into obj, or into a new entry if obj is null,
	/// and returns it. Fields the message does not contain keep their current values. Field 8 goes
	/// to the GameResources overload of Read, so that overload must handle the same sub-item
	/// framing.
	/// </summary>
	private static SollaRix.Services.Containers.Champions.ChampionsCatalogEntryContainer Read(SollaRix.Services.Containers.Champions.ChampionsCatalogEntryContainer obj, ProtoBuf.ProtoReader reader)
	{
		// Declared outside the loop, so it holds the most recently decoded OpResult. It is only
		// copied to the object inside the field 16 branch.
		SollaRix.Services.Enums.Network.OperationResult operationResult = default(SollaRix.Services.Enums.Network.OperationResult);
		int num;
		// ReadFieldHeader returns 0 at the end of the message or sub-item, which ends the loop.
		// Fields may arrive in any order, and a repeated scalar field overwrites the earlier
		// value.
		while ((num = reader.ReadFieldHeader()) > 0)
		{
			// These locals are shared by branches that read the same wire type. They carry no
			// value from one iteration to the next.
			string text;
			float num3;
			SollaRix.Services.GameResources gameResources;
			int num4;
			TimeSpan timeSpan;
			if (num == 1)
			{
				// The object is created only when the first field arrives. NoteObject registers it
				// with the reader immediately, before any of its fields are read, which
				// protobuf-net needs for reference tracking. The same guard is repeated in every
				// branch.
				if (obj == null)
				{
					SollaRix.Services.Containers.Champions.ChampionsCatalogEntryContainer obj2 = new SollaRix.Services.Containers.Champions.ChampionsCatalogEntryContainer();
					ProtoBuf.ProtoReader.NoteObject(obj2, reader);
					obj = obj2;
				}
				text = reader.ReadString();
				// A null string from the reader leaves the existing BigIcon untouched rather than
				// clearing it. Every string field below follows this rule.
				if (text != null)
				{
					obj.BigIcon = text;
				}
			}
			else if (num == 2)
			{
				if (obj == null)
				{
					SollaRix.Services.Containers.Champions.ChampionsCatalogEntryContainer obj3 = new SollaRix.Services.Containers.Champions.ChampionsCatalogEntryContainer();
					ProtoBuf.ProtoReader.NoteObject(obj3, reader);
					obj = obj3;
				}
				text = reader.ReadString();
				if (text != null)
				{
					obj.Class = text;
				}
			}
			else if (num == 3)
			{
				if (obj == null)
				{
					SollaRix.Services.Containers.Champions.ChampionsCatalogEntryContainer obj4 = new SollaRix.Services.Containers.Champions.ChampionsCatalogEntryContainer();
					ProtoBuf.ProtoReader.NoteObject(obj4, reader);
					obj = obj4;
				}
				text = reader.ReadString();
				if (text != null)
				{
					obj.DebugMessage = text;
				}
			}
			else if (num == 4)
			{
				if (obj == null)
				{
					SollaRix.Services.Containers.Champions.ChampionsCatalogEntryContainer obj5 = new SollaRix.Services.Containers.Champions.ChampionsCatalogEntryContainer();
					ProtoBuf.ProtoReader.NoteObject(obj5, reader);
					obj = obj5;
				}
				text = reader.ReadString();
				if (text != null)
				{
					obj.Description = text;
				}
			}
			else if (num == 5)
			{
				if (obj == null)
				{
					SollaRix.Services.Containers.Champions.ChampionsCatalogEntryContainer obj6 = new SollaRix.Services.Containers.Champions.ChampionsCatalogEntryContainer();
					ProtoBuf.ProtoReader.NoteObject(obj6, reader);
					obj = obj6;
				}
				// ReadSingle decodes a 32-bit float, so the sender must encode Energy and the
				// other float fields as float, not double.
				num3 = reader.ReadSingle();
				obj.Energy = num3;
			}
			else if (num == 6)
			{
				if (obj == null)
				{
					SollaRix.Services.Containers.Champions.ChampionsCatalogEntryContainer obj7 = new SollaRix.Services.Containers.Champions.ChampionsCatalogEntryContainer();
					ProtoBuf.ProtoReader.NoteObject(obj7, reader);
					obj = obj7;
				}
				num3 = reader.ReadSingle();
				obj.EnergyBurnSpeed = num3;
			}
			else if (num == 7)
			{
				if (obj == null)
				{
					SollaRix.Services.Containers.Champions.ChampionsCatalogEntryContainer obj8 = new SollaRix.Services.Containers.Champions.ChampionsCatalogEntryContainer();
					ProtoBuf.ProtoReader.NoteObject(obj8, reader);
					obj = obj8;
				}
				num3 = reader.ReadSingle();
				obj.EnergyRestoreSpeed = num3;
			}
			else if (num == 8)
			{
				if (obj == null)
				{
					SollaRix.Services.Containers.Champions.ChampionsCatalogEntryContainer obj9 = new SollaRix.Services.Containers.Champions.ChampionsCatalogEntryContainer();
					ProtoBuf.ProtoReader.NoteObject(obj9, reader);
					obj = obj9;
				}
				// Passing the current GraveLoot lets the nested Read merge into an existing
				// instance. If GraveLoot is null, that Read presumably builds a new one, and the
				// result is then stored back on the entry.
				SollaRix.Services.GameResources graveLoot = obj.GraveLoot;
				// StartSubItem and EndSubItem bracket the nested message so that its end-of-data
				// stops the inner loop. Without EndSubItem, the outer loop would continue reading
				// from the wrong position.
				ProtoBuf.SubItemToken subItemToken = ProtoBuf.ProtoReader.StartSubItem(reader);
				SollaRix.Services.GameResources obj10 = Read(graveLoot, reader);
				ProtoBuf.ProtoReader.EndSubItem(subItemToken, reader);
				gameResources = obj10;
				obj.GraveLoot = gameResources;
			}
			else if (num == 9)
			{
				if (obj == null)
				{
					SollaRix.Services.Containers.Champions.ChampionsCatalogEntryContainer obj11 = new SollaRix.Services.Containers.Champions.ChampionsCatalogEntryContainer();
					ProtoBuf.ProtoReader.NoteObject(obj11, reader);
					obj = obj11;
				}
				num3 = reader.ReadSingle();
				obj.Health = num3;
			}
			else if (num == 10)
			{
				if (obj == null)
				{
					SollaRix.Services.Containers.Champions.ChampionsCatalogEntryContainer obj12 = new SollaRix.Services.Containers.Champions.ChampionsCatalogEntryContainer();
					ProtoBuf.ProtoReader.NoteObject(obj12, reader);
					obj = obj12;
				}
				text = reader.ReadString();
				if (text != null)
				{
					obj.Icon = text;
				}
			}
			else if (num == 11)
			{
				if (obj == null)
				{
					SollaRix.Services.Containers.Champions.ChampionsCatalogEntryContainer obj13 = new SollaRix.Services.Containers.Champions.ChampionsCatalogEntryContainer();
					ProtoBuf.ProtoReader.NoteObject(obj13, reader);
					obj = obj13;
				}
				// ReadInt32 decodes a varint. Id, Level, NextId and UltimateId all use this
				// format, and a value of 0 is accepted like any other.
				num4 = reader.ReadInt32();
				obj.Id = num4;
			}
			else if (num == 12)
			{
				if (obj == null)
				{
					SollaRix.Services.Containers.Champions.ChampionsCatalogEntryContainer obj14 = new SollaRix.Services.Containers.Champions.ChampionsCatalogEntryContainer();
					ProtoBuf.ProtoReader.NoteObject(obj14, reader);
					obj = obj14;
				}
				num4 = reader.ReadInt32();
				obj.Level = num4;
			}
			else if (num == 13)
			{
				if (obj == null)
				{
					SollaRix.Services.Containers.Champions.ChampionsCatalogEntryContainer obj15 = new SollaRix.Services.Containers.Champions.ChampionsCatalogEntryContainer();
					ProtoBuf.ProtoReader.NoteObject(obj15, reader);
					obj = obj15;
				}
				num3 = reader.ReadSingle();
				obj.MinEnergyToRaid = num3;
			}
			else if (num == 14)
			{
				if (obj == null)
				{
					SollaRix.Services.Containers.Champions.ChampionsCatalogEntryContainer obj16 = new SollaRix.Services.Containers.Champions.ChampionsCatalogEntryContainer();
					ProtoBuf.ProtoReader.NoteObject(obj16, reader);
					obj = obj16;
				}
				text = reader.ReadString();
				if (text != null)
				{
					obj.Name = text;
				}
			}
			else if (num == 15)
			{
				if (obj == null)
				{
					SollaRix.Services.Containers.Champions.ChampionsCatalogEntryContainer obj17 = new SollaRix.Services.Containers.Champions.ChampionsCatalogEntryContainer();
					ProtoBuf.ProtoReader.NoteObject(obj17, reader);
					obj = obj17;
				}
				num4 = reader.ReadInt32();
				obj.NextId = num4;
			}
			else if (num == 16)
			{
				if (obj == null)
				{
					SollaRix.Services.Containers.Champions.ChampionsCatalogEntryContainer obj18 = new SollaRix.Services.Containers.Champions.ChampionsCatalogEntryContainer();
					ProtoBuf.ProtoReader.NoteObject(obj18, reader);
					obj = obj18;
				}
				// Maps the wire integer to OperationResult by explicit cases, not by casting. For
				// example, wire 2 becomes Error, while wire 7 falls through to the else branch.
				int num5 = reader.ReadInt32();
				if (num5 == 0)
				{
					operationResult = SollaRix.Services.Enums.Network.OperationResult.Nop;
				}
				else if (num5 == 1)
				{
					operationResult = SollaRix.Services.Enums.Network.OperationResult.Ok;
				}
				else if (num5 == 2)
				{
					operationResult = SollaRix.Services.Enums.Network.OperationResult.Error;
				}
				else if (num5 == 3)
				{
					operationResult = SollaRix.Services.Enums.Network.OperationResult.Warning;
				}
				else
				{
					// Any value outside 0 to 3 is passed to ThrowEnumException, together with the
					// enum type and the raw number.
					reader.ThrowEnumException(typeof(SollaRix.Services.Enums.Network.OperationResult), num5);
				}
				SollaRix.Services.Enums.Network.OperationResult opResult = operationResult;
				obj.OpResult = opResult;
			}
			else if (num == 17)
			{
				if (obj == null)
				{
					SollaRix.Services.Containers.Champions.ChampionsCatalogEntryContainer obj19 = new SollaRix.Services.Containers.Champions.ChampionsCatalogEntryContainer();
					ProtoBuf.ProtoReader.NoteObject(obj19, reader);
					obj = obj19;
				}
				num3 = reader.ReadSingle();
				obj.PreparationPrice = num3;
			}
			else if (num == 18)
			{
				if (obj == null)
				{
					SollaRix.Services.Containers.Champions.ChampionsCatalogEntryContainer obj20 = new SollaRix.Services.Containers.Champions.ChampionsCatalogEntryContainer();
					ProtoBuf.ProtoReader.NoteObject(obj20, reader);
					obj = obj20;
				}
				// BclHelpers.ReadTimeSpan decodes protobuf-net's own TimeSpan format, so a peer
				// must encode PreparationTime with the matching writer.
				timeSpan = ProtoBuf.BclHelpers.ReadTimeSpan(reader);
				obj.PreparationTime = timeSpan;
			}
			else if (num == 19)
			{
				if (obj == null)
				{
					SollaRix.Services.Containers.Champions.ChampionsCatalogEntryContainer obj21 = new SollaRix.Services.Containers.Champions.ChampionsCatalogEntryContainer();
					ProtoBuf.ProtoReader.NoteObject(obj21, reader);
					obj = obj21;
				}
				text = reader.ReadString();
				if (text != null)
				{
					obj.Type = text;
				}
			}
			else if (num == 20)
			{
				if (obj == null)
				{
					SollaRix.Services.Containers.Champions.ChampionsCatalogEntryContainer obj22 = new SollaRix.Services.Containers.Champions.ChampionsCatalogEntryContainer();
					ProtoBuf.ProtoReader.NoteObject(obj22, reader);
					obj = obj22;
				}
				num4 = reader.ReadInt32();
				obj.UltimateId = num4;
			}
			else if (num == 21)
			{
				if (obj == null)
				{
					SollaRix.Services.Containers.Champions.ChampionsCatalogEntryContainer obj23 = new SollaRix.Services.Containers.Champions.ChampionsCatalogEntryContainer();
					ProtoBuf.ProtoReader.NoteObject(obj23, reader);
					obj = obj23;
				}
				num3 = reader.ReadSingle();
				obj.UpgradePrice = num3;
			}
			else if (num == 22)
			{
				if (obj == null)
				{
					SollaRix.Services.Containers.Champions.ChampionsCatalogEntryContainer obj24 = new SollaRix.Services.Containers.Champions.ChampionsCatalogEntryContainer();
					ProtoBuf.ProtoReader.NoteObject(obj24, reader);
					obj = obj24;
				}
				timeSpan = ProtoBuf.BclHelpers.ReadTimeSpan(reader);
				obj.UpgradeTime = timeSpan;
			}
			else
			{
				// Field numbers above 22, or zero and below, are not recognised. SkipField
				// discards their payload so the reader stays aligned, and the object is still
				// created.
				if (obj == null)
				{
					SollaRix.Services.Containers.Champions.ChampionsCatalogEntryContainer obj25 = new SollaRix.Services.Containers.Champions.ChampionsCatalogEntryContainer();
					ProtoBuf.ProtoReader.NoteObject(obj25, reader);
					obj = obj25;
				}
				reader.SkipField();
			}
		}
		// An empty message never enters the loop. This guarantees a non-null, registered entry
		// with all properties at their defaults.
		if (obj == null)
		{
			SollaRix.Services.Containers.Champions.ChampionsCatalogEntryContainer obj26 = new SollaRix.Services.Containers.Champions.ChampionsCatalogEntryContainer();
			ProtoBuf.ProtoReader.NoteObject(obj26, reader);
			obj = obj26;
		}
		return obj;
	}

	/// <summary>
	/// Writes a ChampionTypeContainer as fields 1 to 4. Null strings and zero numbers are left out,
	/// so a default instance produces no bytes.
	/// </summary>
	private static void Write(SollaRix.Services.Containers.Champions.ChampionTypeContainer obj, ProtoBuf.ProtoWriter writer)
	{
		// Only the exact type is accepted. A derived instance goes to ThrowUnexpectedSubtype,
		// because these fields alone could not describe the subclass.
		if (((object)obj).GetType() != typeof(SollaRix.Services.Containers.Champions.ChampionTypeContainer))
		{
			ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(SollaRix.Services.Containers.Champions.ChampionTypeContainer), ((object)obj).GetType());
		}
		string debugMessage = obj.DebugMessage;
		// A null DebugMessage writes nothing at all. An empty string is still written, as field 1
		// with zero length.
		if (debugMessage != null)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, writer);
			ProtoBuf.ProtoWriter.WriteString(debugMessage, writer);
		}
		SollaRix.Services.Enums.Network.OperationResult opResult = obj.OpResult;
		// The comparison is against the enum's underlying value. When that value is zero, field 2
		// is omitted, and the reader keeps the object's existing OpResult.
		if (opResult != 0)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, writer);
			switch (opResult)
			{
			case SollaRix.Services.Enums.Network.OperationResult.Nop:
				ProtoBuf.ProtoWriter.WriteInt32(0, writer);
				break;
			case SollaRix.Services.Enums.Network.OperationResult.Ok:
				ProtoBuf.ProtoWriter.WriteInt32(1, writer);
				break;
			case SollaRix.Services.Enums.Network.OperationResult.Error:
				ProtoBuf.ProtoWriter.WriteInt32(2, writer);
				break;
			case SollaRix.Services.Enums.Network.OperationResult.Warning:
				ProtoBuf.ProtoWriter.WriteInt32(3, writer);
				break;
			// A value outside the four named members is passed to ThrowEnumException, so no
			// unmapped number is written after the header.
			default:
				ProtoBuf.ProtoWriter.ThrowEnumException(writer, opResult);
				break;
			}
		}
		string title = obj.Title;
		if (title != null)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, writer);
			ProtoBuf.ProtoWriter.WriteString(title, writer);
		}
		int typeId = obj.TypeId;
		// TypeId is omitted when zero. For example, TypeId 5 writes header 4 as a varint followed
		// by 5, while TypeId 0 writes nothing and reads back as the default.
		if (typeId != 0)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, writer);
			ProtoBuf.ProtoWriter.WriteInt32(typeId, writer);
		}
	}

	/// <summary>
	/// Mirrors the ChampionTypeContainer Write: field 1 is DebugMessage, field 2 is OpResult, field
	/// 3 is Title, field 4 is TypeId. It merges these into obj or into a new instance, which is
	/// returned.
	/// </summary>
	private static SollaRix.Services.Containers.Champions.ChampionTypeContainer Read(SollaRix.Services.Containers.Champions.ChampionTypeContainer obj, ProtoBuf.ProtoReader reader)
	{
		SollaRix.Services.Enums.Network.OperationResult operationResult = default(SollaRix.Services.Enums.Network.OperationResult);
		int num;
		while ((num = reader.ReadFieldHeader()) > 0)
		{
			string text;
			int num2;
			if (num == 1)
			{
				if (obj == null)
				{
					SollaRix.Services.Containers.Champions.ChampionTypeContainer obj2 = new SollaRix.Services.Containers.Champions.ChampionTypeContainer();
					ProtoBuf.ProtoReader.NoteObject(obj2, reader);
					obj = obj2;
				}
				text = reader.ReadString();
				if (text != null)
				{
					obj.DebugMessage = text;
				}
			}
			else if (num == 2)
			{
				if (obj == null)
				{
					SollaRix.Services.Containers.Champions.ChampionTypeContainer obj3 = new SollaRix.Services.Containers.Champions.ChampionTypeContainer();
					ProtoBuf.ProtoReader.NoteObject(obj3, reader);
					obj = obj3;
				}
				// The enum arrives as a varint on field 2 and is mapped by the same 0 to 3 table
				// the writer uses.
				int num3 = reader.ReadInt32();
				if (num3 == 0)
				{
					operationResult = SollaRix.Services.Enums.Network.OperationResult.Nop;
				}
				else if (num3 == 1)
				{
					operationResult = SollaRix.Services.Enums.Network.OperationResult.Ok;
				}
				else if (num3 == 2)
				{
					operationResult = SollaRix.Services.Enums.Network.OperationResult.Error;
				}
				else if (num3 == 3)
				{
					operationResult = SollaRix.Services.Enums.Network.OperationResult.Warning;
				}
				else
				{
					// Unknown enum numbers go to ThrowEnumException, the same as in the catalog
					// entry reader.
					reader.ThrowEnumException(typeof(SollaRix.Services.Enums.Network.OperationResult), num3);
				}
				SollaRix.Services.Enums.Network.OperationResult opResult = operationResult;
				obj.OpResult = opResult;
			}
			else if (num == 3)
			{
				if (obj == null)
				{
					SollaRix.Services.Containers.Champions.ChampionTypeContainer obj4 = new SollaRix.Services.Containers.Champions.ChampionTypeContainer();
					ProtoBuf.ProtoReader.NoteObject(obj4, reader);
					obj = obj4;
				}
				text = reader.ReadString();
				if (text != null)
				{
					obj.Title = text;
				}
			}
			else if (num == 4)
			{
				if (obj == null)
				{
					SollaRix.Services.Containers.Champions.ChampionTypeContainer obj5 = new SollaRix.Services.Containers.Champions.ChampionTypeContainer();
					ProtoBuf.ProtoReader.NoteObject(obj5, reader);
					obj = obj5;
				}
				num2 = reader.ReadInt32();
				obj.TypeId = num2;
			}
			else
			{
				if (obj == null)
				{
					SollaRix.Services.Containers.Champions.ChampionTypeContainer obj6 = new SollaRix.Services.Containers.Champions.ChampionTypeContainer();
					ProtoBuf.ProtoReader.NoteObject(obj6, reader);
					obj = obj6;
				}
				// Unrecognised fields are skipped so that newer senders can add fields without
				// breaking this reader.
				reader.SkipField();
			}
		}
		if (obj == null)
		{
			SollaRix.Services.Containers.Champions.ChampionTypeContainer obj7 = new SollaRix.Services.Containers.Champions.ChampionTypeContainer();
			ProtoBuf.ProtoReader.NoteObject(obj7, reader);
			obj = obj7;
		}
		return obj;
	}

	/// <summary>
	/// Writes the ChampionTypes list as repeated field 1, each item as its own length-delimited
	/// sub-message, followed by DebugMessage and OpResult.
	/// </summary>
	private static void Write(SollaRix.Services.Containers.Champions.ChampionTypesListContainer obj, ProtoBuf.ProtoWriter writer)
	{
		if (((object)obj).GetType() != typeof(SollaRix.Services.Containers.Champions.ChampionTypesListContainer))
		{
			ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(SollaRix.Services.Containers.Champions.ChampionTypesListContainer), ((object)obj).GetType());
		}
		SollaRix.Services.Containers.Champions.ChampionTypeContainer[] championTypes = obj.ChampionTypes;
		if (championTypes != null)
		{
			for (int i = 0; i < championTypes.Length; i++)
			{
				SollaRix.Services.Containers.Champions.ChampionTypeContainer championTypeContainer = championTypes[i];
				// Null array slots are skipped. An array such as [a, null, b] therefore reads back
				// as [a, b] with a shorter length.
				if (championTypeContainer != null)
				{
					ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, writer);
					// StartSubItem takes the item as well as the writer. The nested Write then
					// emits the item's fields within that frame, and EndSubItem closes it.
					ProtoBuf.SubItemToken subItemToken = ProtoBuf.ProtoWriter.StartSubItem(championTypeContainer, writer);
					Write(championTypeContainer, writer);
					ProtoBuf.ProtoWriter.EndSubItem(subItemToken, writer);
				}
			}
		}
		// DebugMessage and OpResult are written after the list. Their order on the wire does not
		// matter to the reader, which dispatches on field number.
		string debugMessage = obj.DebugMessage;
		if (debugMessage != null)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, writer);
			ProtoBuf.ProtoWriter.WriteString(debugMessage, writer);
		}
		SollaRix.Services.Enums.Network.OperationResult opResult = obj.OpResult;
		if (opResult != 0)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, writer);
			switch (opResult)
			{
			case SollaRix.Services.Enums.Network.OperationResult.Nop:
				ProtoBuf.ProtoWriter.WriteInt32(0, writer);
				break;
			case SollaRix.Services.Enums.Network.OperationResult.Ok:
				ProtoBuf.ProtoWriter.WriteInt32(1, writer);
				break;
			case SollaRix.Services.Enums.Network.OperationResult.Error:
				ProtoBuf.ProtoWriter.WriteInt32(2, writer);
				break;
			case SollaRix.Services.Enums.Network.OperationResult.Warning:
				ProtoBuf.ProtoWriter.WriteInt32(3, writer);
				break;
			default:
				ProtoBuf.ProtoWriter.ThrowEnumException(writer, opResult);
				break;
			}
		}
	}

	/// <summary>
	/// Reads ChampionTypesListContainer. Runs of field 1 are appended to any existing ChampionTypes
	/// array instead of replacing it.
	/// </summary>
	private static SollaRix.Services.Containers.Champions.ChampionTypesListContainer Read(SollaRix.Services.Containers.Champions.ChampionTypesListContainer obj, ProtoBuf.ProtoReader reader)
	{
		SollaRix.Services.Enums.Network.OperationResult operationResult = default(SollaRix.Services.Enums.Network.OperationResult);
		int num;
		while ((num = reader.ReadFieldHeader()) > 0)
		{
			if (num == 1)
			{
				if (obj == null)
				{
					SollaRix.Services.Containers.Champions.ChampionTypesListContainer obj2 = new SollaRix.Services.Containers.Champions.ChampionTypesListContainer();
					ProtoBuf.ProtoReader.NoteObject(obj2, reader);
					obj = obj2;
				}
				// The current array is captured before new items are read, so that earlier entries
				// can be kept at the front of the combined result.
				SollaRix.Services.Containers.Champions.ChampionTypeContainer[] championTypes = obj.ChampionTypes;
				List<SollaRix.Services.Containers.Champions.ChampionTypeContainer> list = new List<SollaRix.Services.Containers.Champions.ChampionTypeContainer>();
				// Remembers the field number so that TryReadFieldHeader keeps consuming only
				// consecutive headers with that same number.
				int fieldNumber = reader.FieldNumber;
				// Each iteration reads one complete item. The loop stops as soon as the next
				// header has a different field number or the data ends.
				do
				{
					List<SollaRix.Services.Containers.Champions.ChampionTypeContainer> list2 = list;
					ProtoBuf.SubItemToken subItemToken = ProtoBuf.ProtoReader.StartSubItem(reader);
					// Passing null makes the nested Read create a fresh ChampionTypeContainer for
					// every item, even when the wire item is empty.
					SollaRix.Services.Containers.Champions.ChampionTypeContainer item = Read((SollaRix.Services.Containers.Champions.ChampionTypeContainer)null, reader);
					ProtoBuf.ProtoReader.EndSubItem(subItemToken, reader);
					list2.Add(item);
				}
				while (reader.TryReadFieldHeader(fieldNumber));
				SollaRix.Services.Containers.Champions.ChampionTypeContainer[] array = championTypes;
				int num2;
				if (championTypes == null)
				{
					num2 = 0;
				}
				else
				{
					num2 = array.Length;
				}
				// fieldNumber is reused here to hold the old array length. For example, 2 existing
				// items and 3 newly read give a new array of 5, with the old items at 0 to 1 and
				// the new ones at 2 to 4.
				fieldNumber = num2;
				SollaRix.Services.Containers.Champions.ChampionTypeContainer[] array2 = new SollaRix.Services.Containers.Champions.ChampionTypeContainer[num2 + list.Count];
				// The copy is skipped when there was no previous array or it was empty, which
				// avoids calling CopyTo on null.
				if (fieldNumber != 0)
				{
					championTypes.CopyTo(array2, 0);
				}
				// New items go in after the old ones, in the order they were read. A later,
				// separate run of field 1 within the same message appends again.
				list.CopyTo(array2, fieldNumber);
				SollaRix.Services.Containers.Champions.ChampionTypeContainer[] value = array2;
				if (value != null)
				{
					obj.ChampionTypes = value;
				}
			}
			else if (num == 2)
			{
				if (obj == null)
				{
					SollaRix.Services.Containers.Champions.ChampionTypesListContainer obj3 = new SollaRix.Services.Containers.Champions.ChampionTypesListContainer();
					ProtoBuf.ProtoReader.NoteObject(obj3, reader);
					obj = obj3;
				}
				// A null string leaves any existing DebugMessage in place.
				string value2 = reader.ReadString();
				if (value2 != null)
				{
					obj.DebugMessage = value2;
				}
			}
			else if (num == 3)
			{
				if (obj == null)
				{
					SollaRix.Services.Containers.Champions.ChampionTypesListContainer obj4 = new SollaRix.Services.Containers.Champions.ChampionTypesListContainer();
					ProtoBuf.ProtoReader.NoteObject(obj4, reader);
					obj = obj4;
				}
				// OpResult is field 3 in this container, not field 2 as in ChampionTypeContainer.
				// Each type has its own numbering.
				int num3 = reader.ReadInt32();
				if (num3 == 0)
				{
					operationResult = SollaRix.Services.Enums.Network.OperationResult.Nop;
				}
				else if (num3 == 1)
				{
					operationResult = SollaRix.Services.Enums.Network.OperationResult.Ok;
				}
				else if (num3 == 2)
				{
					operationResult = SollaRix.Services.Enums.Network.OperationResult.Error;
				}
				else if (num3 == 3)
				{
					operationResult = SollaRix.Services.Enums.Network.OperationResult.Warning;
				}
				else
				{
					reader.ThrowEnumException(typeof(SollaRix.Services.Enums.Network.OperationResult), num3);
				}
				SollaRix.Services.Enums.Network.OperationResult opResult = operationResult;
				obj.OpResult = opResult;
			}
			else
			{
				if (obj == null)
				{
					SollaRix.Services.Containers.Champions.ChampionTypesListContainer obj5 = new SollaRix.Services.Containers.Champions.ChampionTypesListContainer();
					ProtoBuf.ProtoReader.NoteObject(obj5, reader);
					obj = obj5;
				}
				// Skipping unknown fields keeps the reader aligned with the next header.
				reader.SkipField();
			}
		}
		// A message with no fields still yields a new, registered container with ChampionTypes
		// unset.
		if (obj == null)
		{
			SollaRix.Services.Containers.Champions.ChampionTypesListContainer obj6 = new SollaRix.Services.Containers.Champions.ChampionTypesListContainer();
			ProtoBuf.ProtoReader.NoteObject(obj6, reader);
			obj = obj6;
		}
		return obj;
	}

	/// <summary>
	/// Writes PlayerChampionBuildingContainer: CharId, DebugMessage, OpResult, PlayerTbClientId,
	/// PlayerTbId and TbCatalogId as fields 1 to 6, each omitted at its default.
	/// </summary>
	private static void Write(SollaRix.Services.Containers.Champions.PlayerChampionBuildingContainer obj, ProtoBuf.ProtoWriter writer)
	{
		if (((object)obj).GetType() != typeof(SollaRix.Services.Containers.Champions.PlayerChampionBuildingContainer))
		{
			ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(SollaRix.Services.Containers.Champions.PlayerChampionBuildingContainer), ((object)obj).GetType());
		}
		// CharId is omitted when zero. Negative values are still written, as WriteInt32 varints.
		int charId = obj.CharId;
		if (charId != 0)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
			ProtoBuf.ProtoWriter.WriteInt32(charId, writer);
		}
		string debugMessage = obj.DebugMessage;
		if (debugMessage != null)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, writer);
			ProtoBuf.ProtoWriter.WriteString(debugMessage, writer);
		}
		SollaRix.Services.Enums.Network.OperationResult opResult = obj.OpResult;
		if (opResult != 0)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, writer);
			switch (opResult)
			{
			case SollaRix.Services.Enums.Network.OperationResult.Nop:
				ProtoBuf.ProtoWriter.WriteInt32(0, writer);
				break;
			case SollaRix.Services.Enums.Network.OperationResult.Ok:
				ProtoBuf.ProtoWriter.WriteInt32(1, writer);
				break;
			case SollaRix.Services.Enums.Network.OperationResult.Error:
				ProtoBuf.ProtoWriter.WriteInt32(2, writer);
				break;
			case SollaRix.Services.Enums.Network.OperationResult.Warning:
				ProtoBuf.ProtoWriter.WriteInt32(3, writer);
				break;
			default:
				ProtoBuf.ProtoWriter.ThrowEnumException(writer, opResult);
				break;
			}
		}
		// The three id fields use the same zero-omission rule, so a reader cannot tell an explicit
		// 0 from an absent field.
		int playerTbClientId = obj.PlayerTbClientId;
		if (playerTbClientId != 0)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, writer);
			ProtoBuf.ProtoWriter.WriteInt32(playerTbClientId, writer);
		}
		int playerTbId = obj.PlayerTbId;
		if (playerTbId != 0)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.Variant, writer);
			ProtoBuf.ProtoWriter.WriteInt32(playerTbId, writer);
		}
		int tbCatalogId = obj.TbCatalogId;
		if (tbCatalogId != 0)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.Variant, writer);
			ProtoBuf.ProtoWriter.WriteInt32(tbCatalogId, writer);
		}
	}

	/// <summary>
	/// Mirrors the PlayerChampionBuildingContainer Write, field by field, merging the fields into
	/// obj or into a new instance.
	/// </summary>
	private static SollaRix.Services.Containers.Champions.PlayerChampionBuildingContainer Read(SollaRix.Services.Containers.Champions.PlayerChampionBuildingContainer obj, ProtoBuf.ProtoReader reader)
	{
		SollaRix.Services.Enums.Network.OperationResult operationResult = default(SollaRix.Services.Enums.Network.OperationResult);
		int num;
		while ((num = reader.ReadFieldHeader()) > 0)
		{
			// num2 serves both the integer fields and the raw OpResult number in field 3.
			int num2;
			if (num == 1)
			{
				if (obj == null)
				{
					SollaRix.Services.Containers.Champions.PlayerChampionBuildingContainer obj2 = new SollaRix.Services.Containers.Champions.PlayerChampionBuildingContainer();
					ProtoBuf.ProtoReader.NoteObject(obj2, reader);
					obj = obj2;
				}
				num2 = reader.ReadInt32();
				obj.CharId = num2;
			}
			else if (num == 2)
			{
				if (obj == null)
				{
					SollaRix.Services.Containers.Champions.PlayerChampionBuildingContainer obj3 = new SollaRix.Services.Containers.Champions.PlayerChampionBuildingContainer();
					ProtoBuf.ProtoReader.NoteObject(obj3, reader);
					obj = obj3;
				}
				string text = reader.ReadString();
				if (text != null)
				{
					obj.DebugMessage = text;
				}
			}
			else if (num == 3)
			{
				if (obj == null)
				{
					SollaRix.Services.Containers.Champions.PlayerChampionBuildingContainer obj4 = new SollaRix.Services.Containers.Champions.PlayerChampionBuildingContainer();
					ProtoBuf.ProtoReader.NoteObject(obj4, reader);
					obj = obj4;
				}
				num2 = reader.ReadInt32();
				// Only wire values 0 to 3 map to an OperationResult. The decoded value is stored
				// only after this mapping succeeds.
				if (num2 == 0)
				{
					operationResult = SollaRix.Services.Enums.Network.OperationResult.Nop;
				}
				else if (num2 == 1)
				{
					operationResult = SollaRix.Services.Enums.Network.OperationResult.Ok;
				}
				else if (num2 == 2)
				{
					operationResult = SollaRix.Services.Enums.Network.OperationResult.Error;
				}
				else if (num2 == 3)
				{
					operationResult = SollaRix.Services.Enums.Network.OperationResult.Warning;
				}
				else
				{
					reader.ThrowEnumException(typeof(SollaRix.Services.Enums.Network.OperationResult), num2);
				}
				SollaRix.Services.Enums.Network.OperationResult opResult = operationResult;
				obj.OpResult = opResult;
			}
			else if (num == 4)
			{
				if (obj == null)
				{
					SollaRix.Services.Containers.Champions.PlayerChampionBuildingContainer obj5 = new SollaRix.Services.Containers.Champions.PlayerChampionBuildingContainer();
					ProtoBuf.ProtoReader.NoteObject(obj5, reader);
					obj = obj5;
				}
				num2 = reader.ReadInt32();
				obj.PlayerTbClientId = num2;
			}
			else if (num == 5)
			{
				if (obj == null)
				{
					SollaRix.Services.Containers.Champions.PlayerChampionBuildingContainer obj6 = new SollaRix.Services.Containers.Champions.PlayerChampionBuildingContainer();
					ProtoBuf.ProtoReader.NoteObject(obj6, reader);
					obj = obj6;
				}
				num2 = reader.ReadInt32();
				obj.PlayerTbId = num2;
			}
			else if (num == 6)
			{
				if (obj == null)
				{
					SollaRix.Services.Containers.Champions.PlayerChampionBuildingContainer obj7 = new SollaRix.Services.Containers.Champions.PlayerChampionBuildingContainer();
					ProtoBuf.ProtoReader.NoteObject(obj7, reader);
					obj = obj7;
				}
				num2 = reader.ReadInt32();
				obj.TbCatalogId = num2;
			}
			else
			{
				if (obj == null)
				{
					SollaRix.Services.Containers.Champions.PlayerChampionBuildingContainer obj8 = new SollaRix.Services.Containers.Champions.PlayerChampionBuildingContainer();
					ProtoBuf.ProtoReader.NoteObject(obj8, reader);
					obj = obj8;
				}
				// Unknown fields are discarded after the object has been created, so the result is
				// never null.
				reader.SkipField();
			}
		}
		// When the message is empty, a default container is still created and registered.
		if (obj == null)
		{
			SollaRix.Services.Containers.Champions.PlayerChampionBuildingContainer obj9 = new SollaRix.Services.Containers.Champions.PlayerChampionBuildingContainer();
			ProtoBuf.ProtoReader.NoteObject(obj9, reader);
			obj = obj9;
		}
		return obj;
	}
}
