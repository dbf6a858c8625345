/*
 * Converts four network containers to and from the protobuf wire format through protobuf-net's
 * ProtoReader and ProtoWriter: the player list, the player-to-view request, the common map and the
 * map container. Each Write emits its fields in ascending field-number order and leaves out null
 * references and zero numbers. Each Read loops over field headers. It creates the container on the
 * first field it meets, records that new instance with the reader through NoteObject, and skips
 * field numbers it does not know. Nested messages are framed by StartSubItem/EndSubItem and
 * handled by the matching Read or Write overload. OperationResult is mapped explicitly to wire
 * values 0 to 3 in both directions.
 */
using ProtoBuf.Meta;
using System;
using System.Collections.Generic;
using SollaRix.Services.Containers.LeaderBoards;
using SollaRix.Services.Enums.Network;
using ProtoBuf;
using SollaRix.Services.Containers.Maps;
using SollaRix.Services.Containers.TowerBuildings.Completed;
using SollaRix.Services.Containers.Champions;
using SollaRix.Services.Containers.TowerBuildings.Develop;
using SollaRix.Services;
using SollaRix.Services.MapFormats.v4;

public sealed partial class NetworkContainersSerializer : TypeModel
{
	/// <summary>
	/// Fills the container passed in, or a new one when it is null. Field 1 sets DebugMessage,
	/// field 2 sets OpResult, and field 3 appends PlayerItemContainer entries. A non-null container
	/// is returned even when the input has no fields.
	/// </summary>
	private static PlayersListContainer Read(PlayersListContainer container, ProtoReader reader)
	{
		// Declared outside the loop. If field 2 appears more than once, each occurrence overwrites
		// OpResult, so the last one wins.
		OperationResult opResult = default(OperationResult);
		int fieldHeader;
		// ReadFieldHeader returns 0 at the end of the current message or sub-item, and that ends
		// the loop.
		while ((fieldHeader = reader.ReadFieldHeader()) > 0)
		{
			switch (fieldHeader)
			{
			case 1:
			{
				// Every case repeats this lazy creation, so the container exists and is recorded
				// with the reader before any value is stored on it.
				if (container == null)
				{
					container = new PlayersListContainer();
					ProtoReader.NoteObject(container, reader);
				}
				string text = reader.ReadString();
				// A null string leaves the existing DebugMessage untouched instead of clearing it.
				if (text != null)
				{
					container.DebugMessage = text;
				}
				break;
			}
			case 2:
			{
				if (container == null)
				{
					container = new PlayersListContainer();
					ProtoReader.NoteObject(container, reader);
				}
				int value = reader.ReadInt32();
				// Wire numbers are mapped to enum members by name, so they do not depend on the
				// enum's own underlying values. Any other number, for example 7, goes to
				// ThrowEnumException.
				switch (value)
				{
				case 0:
					opResult = OperationResult.Nop;
					break;
				case 1:
					opResult = OperationResult.Ok;
					break;
				case 2:
					opResult = OperationResult.Error;
					break;
				case 3:
					opResult = OperationResult.Warning;
					break;
				default:
					reader.ThrowEnumException(typeof(OperationResult), value);
					break;
				}
				container.OpResult = opResult;
				break;
			}
			case 3:
			{
				if (container == null)
				{
					container = new PlayersListContainer();
					ProtoReader.NoteObject(container, reader);
				}
				// An existing list is reused, so new players are appended after entries already
				// there rather than replacing them.
				List<PlayerItemContainer> list = container.PlayerItemContainers;
				List<PlayerItemContainer> original = list;
				if (list == null)
				{
					list = new List<PlayerItemContainer>();
				}
				// Saving the field number lets TryReadFieldHeader consume consecutive repeats of
				// field 3. Three back-to-back entries are read in this one pass.
				int fieldNumber = reader.FieldNumber;
				do
				{
					SubItemToken token = ProtoReader.StartSubItem(reader);
					// Passing null makes each element a fresh PlayerItemContainer.
					PlayerItemContainer item = Read((PlayerItemContainer)null, reader);
					ProtoReader.EndSubItem(token, reader);
					list.Add(item);
				}
				while (reader.TryReadFieldHeader(fieldNumber));
				// If the existing list was reused, the items were already added in place. Nulling
				// the local skips the setter, so only a newly created list is assigned.
				if (object.ReferenceEquals(original, list))
				{
					list = null;
				}
				if (list != null)
				{
					container.PlayerItemContainers = list;
				}
				break;
			}
			default:
				if (container == null)
				{
					container = new PlayersListContainer();
					ProtoReader.NoteObject(container, reader);
				}
				// Unknown fields are skipped, so input carrying extra field numbers still reads.
				reader.SkipField();
				break;
			}
		}
		// Empty input still yields a new, recorded container rather than null.
		if (container == null)
		{
			container = new PlayersListContainer();
			ProtoReader.NoteObject(container, reader);
		}
		return container;
	}

	/// <summary>
	/// Rejects any subclass, because only this exact type's fields are written. It emits
	/// DebugMessage, OpResult and PlayerId as fields 1 to 3.
	/// </summary>
	private static void Write(PlayerToViewRequestContainer container, ProtoWriter writer)
	{
		if (container.GetType() != typeof(PlayerToViewRequestContainer))
		{
			TypeModel.ThrowUnexpectedSubtype(typeof(PlayerToViewRequestContainer), container.GetType());
		}
		string debugMessage = container.DebugMessage;
		if (debugMessage != null)
		{
			ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
			ProtoWriter.WriteString(debugMessage, writer);
		}
		OperationResult opResult = container.OpResult;
		// An OpResult whose underlying value is 0 is not written, so the reader leaves the
		// property at whatever the constructor set.
		if (opResult != 0)
		{
			ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
			switch (opResult)
			{
			case OperationResult.Nop:
				ProtoWriter.WriteInt32(0, writer);
				break;
			case OperationResult.Ok:
				ProtoWriter.WriteInt32(1, writer);
				break;
			case OperationResult.Error:
				ProtoWriter.WriteInt32(2, writer);
				break;
			case OperationResult.Warning:
				ProtoWriter.WriteInt32(3, writer);
				break;
			default:
				// Enum values outside the four listed members throw instead of being written.
				ProtoWriter.ThrowEnumException(writer, opResult);
				break;
			}
		}
		int playerId = container.PlayerId;
		// A PlayerId of 0 is omitted, and a reader then keeps its own default.
		if (playerId != 0)
		{
			ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
			ProtoWriter.WriteInt32(playerId, writer);
		}
	}

	/// <summary>
	/// Mirrors the matching Write. Fields 1 to 3 fill DebugMessage, OpResult and PlayerId, and
	/// other fields are skipped.
	/// </summary>
	private static PlayerToViewRequestContainer Read(PlayerToViewRequestContainer container, ProtoReader reader)
	{
		OperationResult opResult = default(OperationResult);
		int fieldHeader;
		while ((fieldHeader = reader.ReadFieldHeader()) > 0)
		{
			switch (fieldHeader)
			{
			case 1:
			{
				if (container == null)
				{
					container = new PlayerToViewRequestContainer();
					ProtoReader.NoteObject(container, reader);
				}
				string text = reader.ReadString();
				if (text != null)
				{
					container.DebugMessage = text;
				}
				break;
			}
			case 2:
			{
				if (container == null)
				{
					container = new PlayerToViewRequestContainer();
					ProtoReader.NoteObject(container, reader);
				}
				int value = reader.ReadInt32();
				switch (value)
				{
				case 0:
					opResult = OperationResult.Nop;
					break;
				case 1:
					opResult = OperationResult.Ok;
					break;
				case 2:
					opResult = OperationResult.Error;
					break;
				case 3:
					opResult = OperationResult.Warning;
					break;
				default:
					reader.ThrowEnumException(typeof(OperationResult), value);
					break;
				}
				container.OpResult = opResult;
				break;
			}
			case 3:
				if (container == null)
				{
					container = new PlayerToViewRequestContainer();
					ProtoReader.NoteObject(container, reader);
				}
				// If field 3 is repeated, the last value read wins.
				container.PlayerId = reader.ReadInt32();
				break;
			default:
				if (container == null)
				{
					container = new PlayerToViewRequestContainer();
					ProtoReader.NoteObject(container, reader);
				}
				reader.SkipField();
				break;
			}
		}
		if (container == null)
		{
			container = new PlayerToViewRequestContainer();
			ProtoReader.NoteObject(container, reader);
		}
		return container;
	}

	/// <summary>
	/// Writes ten fields. Arrays go out as repeated entries with one header per element, and null
	/// elements are skipped. For an array [a, null, b], only a and b are written, so b lands at
	/// index 1 when read back.
	/// </summary>
	private static void Write(CommonMapContainer container, ProtoWriter writer)
	{
		TbBuiltContainer[] builtBuildings = container.BuiltBuildings;
		if (builtBuildings != null)
		{
			foreach (TbBuiltContainer tbBuiltContainer in builtBuildings)
			{
				if (tbBuiltContainer != null)
				{
					ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
					SubItemToken token = ProtoWriter.StartSubItem(tbBuiltContainer, writer);
					Write(tbBuiltContainer, writer);
					ProtoWriter.EndSubItem(token, writer);
				}
			}
		}
		ChampionGraveLocationContainer[] championGraves = container.ChampionGraves;
		if (championGraves != null)
		{
			foreach (ChampionGraveLocationContainer championGraveLocationContainer in championGraves)
			{
				if (championGraveLocationContainer != null)
				{
					ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
					SubItemToken token2 = ProtoWriter.StartSubItem(championGraveLocationContainer, writer);
					Write(championGraveLocationContainer, writer);
					ProtoWriter.EndSubItem(token2, writer);
				}
			}
		}
		// The integers are written unpacked, each with its own Variant header. For example, [5, 9]
		// produces field 3 twice.
		int[] damagedBuildingsClientIds = container.DamagedBuildingsClientIds;
		if (damagedBuildingsClientIds != null)
		{
			foreach (int clientId in damagedBuildingsClientIds)
			{
				ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
				ProtoWriter.WriteInt32(clientId, writer);
			}
		}
		string debugMessage = container.DebugMessage;
		if (debugMessage != null)
		{
			ProtoWriter.WriteFieldHeader(4, WireType.String, writer);
			ProtoWriter.WriteString(debugMessage, writer);
		}
		TBDevContainer[] devBuildings = container.DevBuildings;
		if (devBuildings != null)
		{
			foreach (TBDevContainer tBDevContainer in devBuildings)
			{
				if (tBDevContainer != null)
				{
					ProtoWriter.WriteFieldHeader(5, WireType.String, writer);
					SubItemToken token3 = ProtoWriter.StartSubItem(tBDevContainer, writer);
					Write(tBDevContainer, writer);
					ProtoWriter.EndSubItem(token3, writer);
				}
			}
		}
		string mapName = container.MapName;
		if (mapName != null)
		{
			ProtoWriter.WriteFieldHeader(6, WireType.String, writer);
			ProtoWriter.WriteString(mapName, writer);
		}
		OperationResult opResult = container.OpResult;
		if (opResult != 0)
		{
			ProtoWriter.WriteFieldHeader(7, WireType.Variant, writer);
			switch (opResult)
			{
			case OperationResult.Nop:
				ProtoWriter.WriteInt32(0, writer);
				break;
			case OperationResult.Ok:
				ProtoWriter.WriteInt32(1, writer);
				break;
			case OperationResult.Error:
				ProtoWriter.WriteInt32(2, writer);
				break;
			case OperationResult.Warning:
				ProtoWriter.WriteInt32(3, writer);
				break;
			default:
				ProtoWriter.ThrowEnumException(writer, opResult);
				break;
			}
		}
		int pvePlayerId = container.PvePlayerId;
		if (pvePlayerId != 0)
		{
			ProtoWriter.WriteFieldHeader(8, WireType.Variant, writer);
			ProtoWriter.WriteInt32(pvePlayerId, writer);
		}
		// Size is written every time, even at its default value. StartSubItem gets null here
		// instead of an object instance.
		IntVector2 size = container.Size;
		ProtoWriter.WriteFieldHeader(9, WireType.String, writer);
		SubItemToken token4 = ProtoWriter.StartSubItem(null, writer);
		Write(size, writer);
		ProtoWriter.EndSubItem(token4, writer);
		string skyboxType = container.SkyboxType;
		if (skyboxType != null)
		{
			ProtoWriter.WriteFieldHeader(10, WireType.String, writer);
			ProtoWriter.WriteString(skyboxType, writer);
		}
	}

	/// <summary>
	/// Repeated fields are appended to the arrays the container already holds, by building a longer
	/// array each time a run of entries is read.
	/// </summary>
	private static CommonMapContainer Read(CommonMapContainer container, ProtoReader reader)
	{
		OperationResult operationResult = default(OperationResult);
		int fieldHeader;
		while ((fieldHeader = reader.ReadFieldHeader()) > 0)
		{
			switch (fieldHeader)
			{
			case 1:
			{
				if (container == null)
				{
					container = new CommonMapContainer();
					ProtoReader.NoteObject(container, reader);
				}
				TbBuiltContainer[] existing = container.BuiltBuildings;
				List<TbBuiltContainer> items = new List<TbBuiltContainer>();
				int fieldNumber = reader.FieldNumber;
				do
				{
					SubItemToken token = ProtoReader.StartSubItem(reader);
					TbBuiltContainer item = Read((TbBuiltContainer)null, reader);
					ProtoReader.EndSubItem(token, reader);
					items.Add(item);
				}
				while (reader.TryReadFieldHeader(fieldNumber));
				// Merge example: an existing array of length 2 plus 3 new items gives merged
				// length 5. The old entries sit at indexes 0–1 and the new ones at 2–4. A field
				// split into separate runs by other fields is concatenated in the same way.
				int offset = existing == null ? 0 : existing.Length;
				TbBuiltContainer[] merged = new TbBuiltContainer[offset + items.Count];
				if (offset != 0)
				{
					existing.CopyTo(merged, 0);
				}
				items.CopyTo(merged, offset);
				container.BuiltBuildings = merged;
				break;
			}
			case 2:
			{
				if (container == null)
				{
					container = new CommonMapContainer();
					ProtoReader.NoteObject(container, reader);
				}
				ChampionGraveLocationContainer[] existing = container.ChampionGraves;
				List<ChampionGraveLocationContainer> items = new List<ChampionGraveLocationContainer>();
				int fieldNumber = reader.FieldNumber;
				do
				{
					SubItemToken token = ProtoReader.StartSubItem(reader);
					ChampionGraveLocationContainer item = Read((ChampionGraveLocationContainer)null, reader);
					ProtoReader.EndSubItem(token, reader);
					items.Add(item);
				}
				while (reader.TryReadFieldHeader(fieldNumber));
				int offset = existing == null ? 0 : existing.Length;
				ChampionGraveLocationContainer[] merged = new ChampionGraveLocationContainer[offset + items.Count];
				if (offset != 0)
				{
					existing.CopyTo(merged, 0);
				}
				items.CopyTo(merged, offset);
				container.ChampionGraves = merged;
				break;
			}
			case 3:
			{
				if (container == null)
				{
					container = new CommonMapContainer();
					ProtoReader.NoteObject(container, reader);
				}
				int[] existing = container.DamagedBuildingsClientIds;
				List<int> items = new List<int>();
				// Accepts both encodings. Unpacked values each carry a header and are gathered
				// with TryReadFieldHeader. The packed form arrives as one length-delimited block
				// (WireType.String) and is read until HasSubValue reports no more Variant values.
				if (reader.WireType != WireType.String)
				{
					int fieldNumber = reader.FieldNumber;
					do
					{
						items.Add(reader.ReadInt32());
					}
					while (reader.TryReadFieldHeader(fieldNumber));
				}
				else
				{
					SubItemToken token = ProtoReader.StartSubItem(reader);
					while (ProtoReader.HasSubValue(WireType.Variant, reader))
					{
						items.Add(reader.ReadInt32());
					}
					ProtoReader.EndSubItem(token, reader);
				}
				int offset = existing == null ? 0 : existing.Length;
				int[] merged = new int[offset + items.Count];
				if (offset != 0)
				{
					existing.CopyTo(merged, 0);
				}
				items.CopyTo(merged, offset);
				container.DamagedBuildingsClientIds = merged;
				break;
			}
			case 4:
			{
				if (container == null)
				{
					container = new CommonMapContainer();
					ProtoReader.NoteObject(container, reader);
				}
				string text = reader.ReadString();
				if (text != null)
				{
					container.DebugMessage = text;
				}
				break;
			}
			case 5:
			{
				if (container == null)
				{
					container = new CommonMapContainer();
					ProtoReader.NoteObject(container, reader);
				}
				TBDevContainer[] existing = container.DevBuildings;
				List<TBDevContainer> items = new List<TBDevContainer>();
				int fieldNumber = reader.FieldNumber;
				do
				{
					SubItemToken token = ProtoReader.StartSubItem(reader);
					TBDevContainer item = Read((TBDevContainer)null, reader);
					ProtoReader.EndSubItem(token, reader);
					items.Add(item);
				}
				while (reader.TryReadFieldHeader(fieldNumber));
				int offset = existing == null ? 0 : existing.Length;
				TBDevContainer[] merged = new TBDevContainer[offset + items.Count];
				if (offset != 0)
				{
					existing.CopyTo(merged, 0);
				}
				items.CopyTo(merged, offset);
				container.DevBuildings = merged;
				break;
			}
			case 6:
			{
				if (container == null)
				{
					container = new CommonMapContainer();
					ProtoReader.NoteObject(container, reader);
				}
				string text = reader.ReadString();
				if (text != null)
				{
					container.MapName = text;
				}
				break;
			}
			case 7:
			{
				if (container == null)
				{
					container = new CommonMapContainer();
					ProtoReader.NoteObject(container, reader);
				}
				int value = reader.ReadInt32();
				switch (value)
				{
				case 0:
					operationResult = OperationResult.Nop;
					break;
				case 1:
					operationResult = OperationResult.Ok;
					break;
				case 2:
					operationResult = OperationResult.Error;
					break;
				case 3:
					operationResult = OperationResult.Warning;
					break;
				default:
					reader.ThrowEnumException(typeof(OperationResult), value);
					break;
				}
				container.OpResult = operationResult;
				break;
			}
			case 8:
				if (container == null)
				{
					container = new CommonMapContainer();
					ProtoReader.NoteObject(container, reader);
				}
				container.PvePlayerId = reader.ReadInt32();
				break;
			case 9:
			{
				if (container == null)
				{
					container = new CommonMapContainer();
					ProtoReader.NoteObject(container, reader);
				}
				// The current Size is passed in so the nested read can start from it. The returned
				// value is stored back on the container.
				IntVector2 size = container.Size;
				SubItemToken token = ProtoReader.StartSubItem(reader);
				IntVector2 readSize = Read(size, reader);
				ProtoReader.EndSubItem(token, reader);
				container.Size = readSize;
				break;
			}
			case 10:
			{
				if (container == null)
				{
					container = new CommonMapContainer();
					ProtoReader.NoteObject(container, reader);
				}
				string text = reader.ReadString();
				if (text != null)
				{
					container.SkyboxType = text;
				}
				break;
			}
			default:
				if (container == null)
				{
					container = new CommonMapContainer();
					ProtoReader.NoteObject(container, reader);
				}
				reader.SkipField();
				break;
			}
		}
		if (container == null)
		{
			container = new CommonMapContainer();
			ProtoReader.NoteObject(container, reader);
		}
		return container;
	}

	/// <summary>
	/// Rejects subclasses, then writes DebugMessage, FreeTilesQuantity, Map, MapName, OpResult and
	/// PvePlayerId as fields 1 to 6. Null references and zero numbers are omitted.
	/// </summary>
	private static void Write(MapContainer container, ProtoWriter writer)
	{
		if (container.GetType() != typeof(MapContainer))
		{
			TypeModel.ThrowUnexpectedSubtype(typeof(MapContainer), container.GetType());
		}
		string debugMessage = container.DebugMessage;
		if (debugMessage != null)
		{
			ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
			ProtoWriter.WriteString(debugMessage, writer);
		}
		// A value of 0 is not written, so the reader keeps its own default for it.
		int freeTilesQuantity = container.FreeTilesQuantity;
		if (freeTilesQuantity != 0)
		{
			ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
			ProtoWriter.WriteInt32(freeTilesQuantity, writer);
		}
		// The nested Map is written only when present, framed as a length-delimited sub-item under
		// field 3.
		Map map = container.Map;
		if (map != null)
		{
			ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
			SubItemToken token = ProtoWriter.StartSubItem(map, writer);
			Write(map, writer);
			ProtoWriter.EndSubItem(token, writer);
		}
		string mapName = container.MapName;
		if (mapName != null)
		{
			ProtoWriter.WriteFieldHeader(4, WireType.String, writer);
			ProtoWriter.WriteString(mapName, writer);
		}
		OperationResult opResult = container.OpResult;
		if (opResult != 0)
		{
			ProtoWriter.WriteFieldHeader(5, WireType.Variant, writer);
			switch (opResult)
			{
			case OperationResult.Nop:
				ProtoWriter.WriteInt32(0, writer);
				break;
			case OperationResult.Ok:
				ProtoWriter.WriteInt32(1, writer);
				break;
			case OperationResult.Error:
				ProtoWriter.WriteInt32(2, writer);
				break;
			case OperationResult.Warning:
				ProtoWriter.WriteInt32(3, writer);
				break;
			default:
				ProtoWriter.ThrowEnumException(writer, opResult);
				break;
			}
		}
		// PvePlayerId follows the same zero-omission rule as field 8 of the common map container.
		int pvePlayerId = container.PvePlayerId;
		if (pvePlayerId != 0)
		{
			ProtoWriter.WriteFieldHeader(6, WireType.Variant, writer);
			ProtoWriter.WriteInt32(pvePlayerId, writer);
		}
	}
}
