/*
 * Reads and writes four map-related containers and one opponent query container in the protobuf
 * wire format, using protobuf-net's ProtoReader and ProtoWriter. Each Write emits only fields that
 * differ from their default value and tags each one with a fixed field number. The matching Read
 * switches on those same numbers, so the two must stay in step. Each Read loops over field headers
 * until its message or sub-item ends, creates its instance on demand and skips unknown fields. The
 * list containers and MapContainer's map are nested as length-prefixed sub-items, so control
 * passes from an outer Read or Write to the element's overload and back.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;
using scg = global::System.Collections.Generic;

public sealed partial class NetworkContainersSerializer : global::ProtoBuf.Meta.TypeModel
{
	/// <summary>
	/// Fills instance from the current message, or builds one when instance is null, and returns
	/// it. The wire fields are DebugMessage 1, FreeTilesQuantity 2, the nested map 3, MapName 4,
	/// OpResult 5 and PvePlayerId 6. A field that is absent from the stream leaves the instance's
	/// existing value untouched, so passing a populated instance merges the message into it.
	/// </summary>
	private static global::SollaRix.Services.Containers.Maps.MapContainer Read(global::SollaRix.Services.Containers.Maps.MapContainer instance, global::ProtoBuf.ProtoReader source)
	{
		int field;
		// ReadFieldHeader returns 0 at the end of the message or of the enclosing sub-item, which
		// ends the loop. Every case ends with continue, so the next header is read straight away.
		while ((field = source.ReadFieldHeader()) > 0)
		{
			switch (field)
			{
					case 1:

						// The object is created on whichever field arrives first and registered
						// with NoteObject, so the reader's reference tracking knows about it. The
						// guard is repeated in every case because any field number can come first.
						if (instance == null) { global::ProtoBuf.ProtoReader.NoteObject(instance = new global::SollaRix.Services.Containers.Maps.MapContainer(), source); }
						string DebugMessage = source.ReadString();
						// Only a non-null string replaces the current value.
						if (DebugMessage != null) instance.DebugMessage = DebugMessage;
					continue;
					case 2:

						if (instance == null) { global::ProtoBuf.ProtoReader.NoteObject(instance = new global::SollaRix.Services.Containers.Maps.MapContainer(), source); }
						int FreeTilesQuantity = source.ReadInt32();
						instance.FreeTilesQuantity = FreeTilesQuantity;
					continue;
					case 3:

						if (instance == null) { global::ProtoBuf.ProtoReader.NoteObject(instance = new global::SollaRix.Services.Containers.Maps.MapContainer(), source); }
						// The existing Map is passed to the nested reader, so that reader receives
						// the current object rather than a fresh null.
						global::SollaRix.Services.MapFormats.v4.Map Map = instance.Map;
						// StartSubItem reads the length prefix and limits the reader to the nested
						// bytes, so the nested Read's header loop stops at the sub-item's end.
						// EndSubItem must follow with the same token to restore the outer limit;
						// skipping it would leave the reader confined or misaligned.
						var oldsubitem_Map = global::ProtoBuf.ProtoReader.StartSubItem(source);
						global::SollaRix.Services.MapFormats.v4.Map tmp_Map = Read(Map, source);
						global::ProtoBuf.ProtoReader.EndSubItem(oldsubitem_Map, source);
						global::SollaRix.Services.MapFormats.v4.Map tmpAssign_Map = tmp_Map;
						// A null result leaves the current Map as it was.
						if (tmpAssign_Map != null) instance.Map = tmpAssign_Map;
					continue;
					case 4:

						if (instance == null) { global::ProtoBuf.ProtoReader.NoteObject(instance = new global::SollaRix.Services.Containers.Maps.MapContainer(), source); }
						string MapName = source.ReadString();
						if (MapName != null) instance.MapName = MapName;
					continue;
					case 5:

						if (instance == null) { global::ProtoBuf.ProtoReader.NoteObject(instance = new global::SollaRix.Services.Containers.Maps.MapContainer(), source); }
						global::SollaRix.Services.Enums.Network.OperationResult OpResult = default(global::SollaRix.Services.Enums.Network.OperationResult);
						// Wire values 0 to 3 map to Nop, Ok, Error and Warning. Any other number,
						// 7 for example, reaches ThrowEnumException. The Write methods below
						// mirror this same table, so a change here must be made there too.
						int OpResult_raw = source.ReadInt32();
							switch (OpResult_raw)
							{
								case 0: OpResult = global::SollaRix.Services.Enums.Network.OperationResult.Nop; break;
								case 1: OpResult = global::SollaRix.Services.Enums.Network.OperationResult.Ok; break;
								case 2: OpResult = global::SollaRix.Services.Enums.Network.OperationResult.Error; break;
								case 3: OpResult = global::SollaRix.Services.Enums.Network.OperationResult.Warning; break;
								default: source.ThrowEnumException(typeof(global::SollaRix.Services.Enums.Network.OperationResult), OpResult_raw); break;
							}
							instance.OpResult = OpResult;
					continue;
					case 6:

						if (instance == null) { global::ProtoBuf.ProtoReader.NoteObject(instance = new global::SollaRix.Services.Containers.Maps.MapContainer(), source); }
						int PvePlayerId = source.ReadInt32();
						instance.PvePlayerId = PvePlayerId;
					continue;

				// Unknown field numbers are skipped according to their wire type, so a message
				// that carries extra fields still parses.
				default:

					if (instance == null) { global::ProtoBuf.ProtoReader.NoteObject(instance = new global::SollaRix.Services.Containers.Maps.MapContainer(), source); }

					source.SkipField();

				continue;
			}
		}

		// An empty message produces no field header at all, so this guard is what still returns a
		// default-constructed object instead of null.
		if (instance == null) { global::ProtoBuf.ProtoReader.NoteObject(instance = new global::SollaRix.Services.Containers.Maps.MapContainer(), source); }
		return instance;
	}
	/// <summary>
	/// Writes up to eight fields, numbered 1 to 8 in the order CompaignOrder, DebugMessage, Gold,
	/// Mana, MapId, MapName, OpResult, StarsAmount. The Read for this type below expects exactly
	/// these numbers.
	/// </summary>
	private static void Write(global::SollaRix.Services.Containers.Maps.MapGeneralInfoContainer instance, global::ProtoBuf.ProtoWriter dest)
	{
		int CompaignOrder_val = instance.CompaignOrder;
		// Zero is not written, and a reader then keeps whatever its target instance already holds.
		// For example, Gold = 0 with Mana = 5 produces only field 4.
		if (CompaignOrder_val != default(int))
		{
			// The Variant wire type carries the integer as a varint. Under protobuf's encoding, a
			// negative Int32 takes the full ten-byte form.
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
			global::ProtoBuf.ProtoWriter.WriteInt32(CompaignOrder_val, dest);
		}
		string DebugMessage_val = instance.DebugMessage;
		if (DebugMessage_val != null)
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
			global::ProtoBuf.ProtoWriter.WriteString(DebugMessage_val, dest);
		}
		int Gold_val = instance.Gold;
		if (Gold_val != default(int))
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, dest);
			global::ProtoBuf.ProtoWriter.WriteInt32(Gold_val, dest);
		}
		int Mana_val = instance.Mana;
		if (Mana_val != default(int))
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, dest);
			global::ProtoBuf.ProtoWriter.WriteInt32(Mana_val, dest);
		}
		int MapId_val = instance.MapId;
		if (MapId_val != default(int))
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Variant, dest);
			global::ProtoBuf.ProtoWriter.WriteInt32(MapId_val, dest);
		}
		string MapName_val = instance.MapName;
		if (MapName_val != null)
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.String, dest);
			global::ProtoBuf.ProtoWriter.WriteString(MapName_val, dest);
		}
		global::SollaRix.Services.Enums.Network.OperationResult OpResult_val = instance.OpResult;
		// OpResult is written only when it differs from the enum's default value. The switch
		// converts each named member to its fixed wire number rather than casting, so a value
		// outside these four members goes to ThrowEnumException instead of being written.
		if (OpResult_val != default(global::SollaRix.Services.Enums.Network.OperationResult))
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.Variant, dest);
			switch (OpResult_val)
			{
				case global::SollaRix.Services.Enums.Network.OperationResult.Nop:
					global::ProtoBuf.ProtoWriter.WriteInt32((int)0, dest);
					break;
				case global::SollaRix.Services.Enums.Network.OperationResult.Ok:
					global::ProtoBuf.ProtoWriter.WriteInt32((int)1, dest);
					break;
				case global::SollaRix.Services.Enums.Network.OperationResult.Error:
					global::ProtoBuf.ProtoWriter.WriteInt32((int)2, dest);
					break;
				case global::SollaRix.Services.Enums.Network.OperationResult.Warning:
					global::ProtoBuf.ProtoWriter.WriteInt32((int)3, dest);
					break;
				default:
					global::ProtoBuf.ProtoWriter.ThrowEnumException(dest, OpResult_val);
					break;
			}
		}
		int StarsAmount_val = instance.StarsAmount;
		if (StarsAmount_val != default(int))
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(8, global::ProtoBuf.WireType.Variant, dest);
			global::ProtoBuf.ProtoWriter.WriteInt32(StarsAmount_val, dest);
		}
	}
	/// <summary>
	/// Mirrors the Write above field by field. Strings overwrite only when non-null, while integers
	/// overwrite whenever their field is present, including a present zero sent by another writer.
	/// </summary>
	private static global::SollaRix.Services.Containers.Maps.MapGeneralInfoContainer Read(global::SollaRix.Services.Containers.Maps.MapGeneralInfoContainer instance, global::ProtoBuf.ProtoReader source)
	{
		int field;
		while ((field = source.ReadFieldHeader()) > 0)
		{
			switch (field)
			{
					case 1:

						if (instance == null) { global::ProtoBuf.ProtoReader.NoteObject(instance = new global::SollaRix.Services.Containers.Maps.MapGeneralInfoContainer(), source); }
						int CompaignOrder = source.ReadInt32();
						instance.CompaignOrder = CompaignOrder;
					continue;
					case 2:

						if (instance == null) { global::ProtoBuf.ProtoReader.NoteObject(instance = new global::SollaRix.Services.Containers.Maps.MapGeneralInfoContainer(), source); }
						string DebugMessage = source.ReadString();
						if (DebugMessage != null) instance.DebugMessage = DebugMessage;
					continue;
					case 3:

						if (instance == null) { global::ProtoBuf.ProtoReader.NoteObject(instance = new global::SollaRix.Services.Containers.Maps.MapGeneralInfoContainer(), source); }
						int Gold = source.ReadInt32();
						instance.Gold = Gold;
					continue;
					case 4:

						if (instance == null) { global::ProtoBuf.ProtoReader.NoteObject(instance = new global::SollaRix.Services.Containers.Maps.MapGeneralInfoContainer(), source); }
						int Mana = source.ReadInt32();
						instance.Mana = Mana;
					continue;
					case 5:

						if (instance == null) { global::ProtoBuf.ProtoReader.NoteObject(instance = new global::SollaRix.Services.Containers.Maps.MapGeneralInfoContainer(), source); }
						int MapId = source.ReadInt32();
						instance.MapId = MapId;
					continue;
					case 6:

						if (instance == null) { global::ProtoBuf.ProtoReader.NoteObject(instance = new global::SollaRix.Services.Containers.Maps.MapGeneralInfoContainer(), source); }
						string MapName = source.ReadString();
						if (MapName != null) instance.MapName = MapName;
					continue;
					case 7:

						if (instance == null) { global::ProtoBuf.ProtoReader.NoteObject(instance = new global::SollaRix.Services.Containers.Maps.MapGeneralInfoContainer(), source); }
						global::SollaRix.Services.Enums.Network.OperationResult OpResult = default(global::SollaRix.Services.Enums.Network.OperationResult);
						int OpResult_raw = source.ReadInt32();
							switch (OpResult_raw)
							{
								case 0: OpResult = global::SollaRix.Services.Enums.Network.OperationResult.Nop; break;
								case 1: OpResult = global::SollaRix.Services.Enums.Network.OperationResult.Ok; break;
								case 2: OpResult = global::SollaRix.Services.Enums.Network.OperationResult.Error; break;
								case 3: OpResult = global::SollaRix.Services.Enums.Network.OperationResult.Warning; break;
								default: source.ThrowEnumException(typeof(global::SollaRix.Services.Enums.Network.OperationResult), OpResult_raw); break;
							}
							instance.OpResult = OpResult;
					continue;
					case 8:

						if (instance == null) { global::ProtoBuf.ProtoReader.NoteObject(instance = new global::SollaRix.Services.Containers.Maps.MapGeneralInfoContainer(), source); }
						int StarsAmount = source.ReadInt32();
						instance.StarsAmount = StarsAmount;
					continue;

				default:

					if (instance == null) { global::ProtoBuf.ProtoReader.NoteObject(instance = new global::SollaRix.Services.Containers.Maps.MapGeneralInfoContainer(), source); }

					source.SkipField();

				continue;
			}
		}

		// This guarantees a non-null result for an empty sub-item, which matters when list
		// elements are read with a null instance.
		if (instance == null) { global::ProtoBuf.ProtoReader.NoteObject(instance = new global::SollaRix.Services.Containers.Maps.MapGeneralInfoContainer(), source); }
		return instance;
	}
	/// <summary>
	/// Writes DebugMessage as field 1, each map as a repeated field 2 entry and OpResult as field
	/// 3.
	/// </summary>
	private static void Write(global::SollaRix.Services.Containers.Maps.MapListContainer instance, global::ProtoBuf.ProtoWriter dest)
	{
		// Only the exact type is accepted. An instance of a derived type is passed to
		// ThrowUnexpectedSubtype before any field is written.
		if (instance.GetType() != typeof(global::SollaRix.Services.Containers.Maps.MapListContainer)) ThrowUnexpectedSubtype(typeof(global::SollaRix.Services.Containers.Maps.MapListContainer), instance.GetType());
		string DebugMessage_val = instance.DebugMessage;
		if (DebugMessage_val != null)
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
			global::ProtoBuf.ProtoWriter.WriteString(DebugMessage_val, dest);
		}
		global::SollaRix.Services.Containers.Maps.MapContainer[] Maps_val = instance.Maps;
		if (Maps_val != null)
		{
			// Each element becomes its own field 2 entry rather than part of a packed block. Null
			// elements are skipped, so [a, null, b] is written as two entries and reads back as an
			// array of length 2.
			foreach (var Maps_item in Maps_val)
			{
				if (Maps_item != null)
				{
					global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
					// StartSubItem opens a length-delimited region and EndSubItem closes it with
					// the matching token. The element's fields, written by the MapContainer
					// overload of Write, land inside that region, so the two calls must stay
					// paired around that one call.
					var __token_Maps_item = global::ProtoBuf.ProtoWriter.StartSubItem(Maps_item, dest);
					Write(Maps_item, dest);
					global::ProtoBuf.ProtoWriter.EndSubItem(__token_Maps_item, dest);
				}
			}
		}
		global::SollaRix.Services.Enums.Network.OperationResult OpResult_val = instance.OpResult;
		if (OpResult_val != default(global::SollaRix.Services.Enums.Network.OperationResult))
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, dest);
			switch (OpResult_val)
			{
				case global::SollaRix.Services.Enums.Network.OperationResult.Nop:
					global::ProtoBuf.ProtoWriter.WriteInt32((int)0, dest);
					break;
				case global::SollaRix.Services.Enums.Network.OperationResult.Ok:
					global::ProtoBuf.ProtoWriter.WriteInt32((int)1, dest);
					break;
				case global::SollaRix.Services.Enums.Network.OperationResult.Error:
					global::ProtoBuf.ProtoWriter.WriteInt32((int)2, dest);
					break;
				case global::SollaRix.Services.Enums.Network.OperationResult.Warning:
					global::ProtoBuf.ProtoWriter.WriteInt32((int)3, dest);
					break;
				default:
					global::ProtoBuf.ProtoWriter.ThrowEnumException(dest, OpResult_val);
					break;
			}
		}
	}
	/// <summary>
	/// Reads DebugMessage, the repeated maps and OpResult, appending any maps found to the
	/// instance's current array.
	/// </summary>
	private static global::SollaRix.Services.Containers.Maps.MapListContainer Read(global::SollaRix.Services.Containers.Maps.MapListContainer instance, global::ProtoBuf.ProtoReader source)
	{
		int field;
		while ((field = source.ReadFieldHeader()) > 0)
		{
			switch (field)
			{
					case 1:

						if (instance == null) { global::ProtoBuf.ProtoReader.NoteObject(instance = new global::SollaRix.Services.Containers.Maps.MapListContainer(), source); }
						string DebugMessage = source.ReadString();
						if (DebugMessage != null) instance.DebugMessage = DebugMessage;
					continue;
					case 2:

						if (instance == null) { global::ProtoBuf.ProtoReader.NoteObject(instance = new global::SollaRix.Services.Containers.Maps.MapListContainer(), source); }
						// The current array is kept so that newly read maps are appended after it
						// instead of replacing it.
						global::SollaRix.Services.Containers.Maps.MapContainer[] Maps_value = instance.Maps;
						scg::List<global::SollaRix.Services.Containers.Maps.MapContainer> Maps_tmp = new scg::List<global::SollaRix.Services.Containers.Maps.MapContainer>();

						// The field number is remembered so the loop below can take consecutive
						// entries of the same field in one pass.
						int Maps_fieldNumber = source.FieldNumber;
						// The outer loop has already read the first element's header, so one
						// element is read before checking for more. TryReadFieldHeader consumes
						// the next header only when it is this field again; otherwise it leaves
						// the header for the outer loop.
						do {
							var Maps_token = global::ProtoBuf.ProtoReader.StartSubItem(source);
							// Each element is read with a null instance, so the MapContainer Read
							// shown above builds a fresh, non-null object for every entry, even an
							// empty one.
							global::SollaRix.Services.Containers.Maps.MapContainer Maps_item = Read(default(global::SollaRix.Services.Containers.Maps.MapContainer), source);
							global::ProtoBuf.ProtoReader.EndSubItem(Maps_token, source);
							Maps_tmp.Add(Maps_item);
						} while (source.TryReadFieldHeader(Maps_fieldNumber));

							// Worked example: an existing array of 2 maps plus 3 newly read ones
							// gives a new array of 5. The old maps sit at indexes 0 and 1 and the
							// new ones at 2 to 4. If field 2 appears again later, separated by
							// other fields, this case runs again and appends once more.
							int Maps_index = Maps_value?.Length ?? 0;
							var Maps_newValue = new global::SollaRix.Services.Containers.Maps.MapContainer[Maps_index + Maps_tmp.Count];
							if (Maps_index != 0) global::System.Array.Copy(Maps_value, Maps_newValue, Maps_index);

						Maps_tmp.CopyTo(Maps_newValue, Maps_index);

							Maps_value = Maps_newValue;
						global::SollaRix.Services.Containers.Maps.MapContainer[] tmpAssign_Maps = Maps_value;
						if (tmpAssign_Maps != null) instance.Maps = tmpAssign_Maps;
					continue;
					case 3:

						if (instance == null) { global::ProtoBuf.ProtoReader.NoteObject(instance = new global::SollaRix.Services.Containers.Maps.MapListContainer(), source); }
						global::SollaRix.Services.Enums.Network.OperationResult OpResult = default(global::SollaRix.Services.Enums.Network.OperationResult);
						int OpResult_raw = source.ReadInt32();
							switch (OpResult_raw)
							{
								case 0: OpResult = global::SollaRix.Services.Enums.Network.OperationResult.Nop; break;
								case 1: OpResult = global::SollaRix.Services.Enums.Network.OperationResult.Ok; break;
								case 2: OpResult = global::SollaRix.Services.Enums.Network.OperationResult.Error; break;
								case 3: OpResult = global::SollaRix.Services.Enums.Network.OperationResult.Warning; break;
								default: source.ThrowEnumException(typeof(global::SollaRix.Services.Enums.Network.OperationResult), OpResult_raw); break;
							}
							instance.OpResult = OpResult;
					continue;

				default:

					if (instance == null) { global::ProtoBuf.ProtoReader.NoteObject(instance = new global::SollaRix.Services.Containers.Maps.MapListContainer(), source); }

					source.SkipField();

				continue;
			}
		}

		if (instance == null) { global::ProtoBuf.ProtoReader.NoteObject(instance = new global::SollaRix.Services.Containers.Maps.MapListContainer(), source); }
		return instance;
	}
	/// <summary>
	/// Same layout as the map list writer, but with MapGeneralInfoContainer elements in repeated
	/// field 2. The element headers use the String wire type because nested messages are
	/// length-delimited.
	/// </summary>
	private static void Write(global::SollaRix.Services.Containers.Maps.MapNamesListContainer instance, global::ProtoBuf.ProtoWriter dest)
	{
		if (instance.GetType() != typeof(global::SollaRix.Services.Containers.Maps.MapNamesListContainer)) ThrowUnexpectedSubtype(typeof(global::SollaRix.Services.Containers.Maps.MapNamesListContainer), instance.GetType());
		string DebugMessage_val = instance.DebugMessage;
		if (DebugMessage_val != null)
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
			global::ProtoBuf.ProtoWriter.WriteString(DebugMessage_val, dest);
		}
		global::SollaRix.Services.Containers.Maps.MapGeneralInfoContainer[] MapNames_val = instance.MapNames;
		if (MapNames_val != null)
		{
			foreach (var MapNames_item in MapNames_val)
			{
				if (MapNames_item != null)
				{
					global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
					var __token_MapNames_item = global::ProtoBuf.ProtoWriter.StartSubItem(MapNames_item, dest);
					Write(MapNames_item, dest);
					global::ProtoBuf.ProtoWriter.EndSubItem(__token_MapNames_item, dest);
				}
			}
		}
		global::SollaRix.Services.Enums.Network.OperationResult OpResult_val = instance.OpResult;
		if (OpResult_val != default(global::SollaRix.Services.Enums.Network.OperationResult))
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, dest);
			switch (OpResult_val)
			{
				case global::SollaRix.Services.Enums.Network.OperationResult.Nop:
					global::ProtoBuf.ProtoWriter.WriteInt32((int)0, dest);
					break;
				case global::SollaRix.Services.Enums.Network.OperationResult.Ok:
					global::ProtoBuf.ProtoWriter.WriteInt32((int)1, dest);
					break;
				case global::SollaRix.Services.Enums.Network.OperationResult.Error:
					global::ProtoBuf.ProtoWriter.WriteInt32((int)2, dest);
					break;
				case global::SollaRix.Services.Enums.Network.OperationResult.Warning:
					global::ProtoBuf.ProtoWriter.WriteInt32((int)3, dest);
					break;
				default:
					global::ProtoBuf.ProtoWriter.ThrowEnumException(dest, OpResult_val);
					break;
			}
		}
	}
	/// <summary>
	/// Uses the same merge approach as the map list reader. Consecutive field 2 entries are
	/// collected into a list and then appended to any existing MapNames array.
	/// </summary>
	private static global::SollaRix.Services.Containers.Maps.MapNamesListContainer Read(global::SollaRix.Services.Containers.Maps.MapNamesListContainer instance, global::ProtoBuf.ProtoReader source)
	{
		int field;
		while ((field = source.ReadFieldHeader()) > 0)
		{
			switch (field)
			{
					case 1:

						if (instance == null) { global::ProtoBuf.ProtoReader.NoteObject(instance = new global::SollaRix.Services.Containers.Maps.MapNamesListContainer(), source); }
						string DebugMessage = source.ReadString();
						if (DebugMessage != null) instance.DebugMessage = DebugMessage;
					continue;
					case 2:

						if (instance == null) { global::ProtoBuf.ProtoReader.NoteObject(instance = new global::SollaRix.Services.Containers.Maps.MapNamesListContainer(), source); }
						global::SollaRix.Services.Containers.Maps.MapGeneralInfoContainer[] MapNames_value = instance.MapNames;
						scg::List<global::SollaRix.Services.Containers.Maps.MapGeneralInfoContainer> MapNames_tmp = new scg::List<global::SollaRix.Services.Containers.Maps.MapGeneralInfoContainer>();

						int MapNames_fieldNumber = source.FieldNumber;
						do {
							var MapNames_token = global::ProtoBuf.ProtoReader.StartSubItem(source);
							// Each element is built from scratch by the MapGeneralInfoContainer
							// Read above, which returns a new object even for an empty sub-item.
							global::SollaRix.Services.Containers.Maps.MapGeneralInfoContainer MapNames_item = Read(default(global::SollaRix.Services.Containers.Maps.MapGeneralInfoContainer), source);
							global::ProtoBuf.ProtoReader.EndSubItem(MapNames_token, source);
							MapNames_tmp.Add(MapNames_item);
						} while (source.TryReadFieldHeader(MapNames_fieldNumber));

							// With no existing array the offset is 0, so nothing is copied and the
							// new items fill the array from index 0.
							int MapNames_index = MapNames_value?.Length ?? 0;
							var MapNames_newValue = new global::SollaRix.Services.Containers.Maps.MapGeneralInfoContainer[MapNames_index + MapNames_tmp.Count];
							if (MapNames_index != 0) global::System.Array.Copy(MapNames_value, MapNames_newValue, MapNames_index);

						MapNames_tmp.CopyTo(MapNames_newValue, MapNames_index);

							MapNames_value = MapNames_newValue;
						global::SollaRix.Services.Containers.Maps.MapGeneralInfoContainer[] tmpAssign_MapNames = MapNames_value;
						if (tmpAssign_MapNames != null) instance.MapNames = tmpAssign_MapNames;
					continue;
					case 3:

						if (instance == null) { global::ProtoBuf.ProtoReader.NoteObject(instance = new global::SollaRix.Services.Containers.Maps.MapNamesListContainer(), source); }
						global::SollaRix.Services.Enums.Network.OperationResult OpResult = default(global::SollaRix.Services.Enums.Network.OperationResult);
						int OpResult_raw = source.ReadInt32();
							switch (OpResult_raw)
							{
								case 0: OpResult = global::SollaRix.Services.Enums.Network.OperationResult.Nop; break;
								case 1: OpResult = global::SollaRix.Services.Enums.Network.OperationResult.Ok; break;
								case 2: OpResult = global::SollaRix.Services.Enums.Network.OperationResult.Error; break;
								case 3: OpResult = global::SollaRix.Services.Enums.Network.OperationResult.Warning; break;
								default: source.ThrowEnumException(typeof(global::SollaRix.Services.Enums.Network.OperationResult), OpResult_raw); break;
							}
							instance.OpResult = OpResult;
					continue;

				default:

					if (instance == null) { global::ProtoBuf.ProtoReader.NoteObject(instance = new global::SollaRix.Services.Containers.Maps.MapNamesListContainer(), source); }

					source.SkipField();

				continue;
			}
		}

		if (instance == null) { global::ProtoBuf.ProtoReader.NoteObject(instance = new global::SollaRix.Services.Containers.Maps.MapNamesListContainer(), source); }
		return instance;
	}
	/// <summary>
	/// Writes DebugMessage as field 1, OpResult as field 2 and ReplenishResources as field 3.
	/// OpResult has a different number in each container (2 here, 3 in the list containers, 5 in
	/// MapContainer, 7 in MapGeneralInfoContainer), so each Read must be paired with its own type's
	/// Write.
	/// </summary>
	private static void Write(global::SollaRix.Services.Containers.OpponentElection.OpponentQueryContainer instance, global::ProtoBuf.ProtoWriter dest)
	{
		// Like the list writers, this rejects derived types by passing them to
		// ThrowUnexpectedSubtype before anything is written.
		if (instance.GetType() != typeof(global::SollaRix.Services.Containers.OpponentElection.OpponentQueryContainer)) ThrowUnexpectedSubtype(typeof(global::SollaRix.Services.Containers.OpponentElection.OpponentQueryContainer), instance.GetType());
		string DebugMessage_val = instance.DebugMessage;
		if (DebugMessage_val != null)
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
			global::ProtoBuf.ProtoWriter.WriteString(DebugMessage_val, dest);
		}
		global::SollaRix.Services.Enums.Network.OperationResult OpResult_val = instance.OpResult;
		if (OpResult_val != default(global::SollaRix.Services.Enums.Network.OperationResult))
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
			switch (OpResult_val)
			{
				case global::SollaRix.Services.Enums.Network.OperationResult.Nop:
					global::ProtoBuf.ProtoWriter.WriteInt32((int)0, dest);
					break;
				case global::SollaRix.Services.Enums.Network.OperationResult.Ok:
					global::ProtoBuf.ProtoWriter.WriteInt32((int)1, dest);
					break;
				case global::SollaRix.Services.Enums.Network.OperationResult.Error:
					global::ProtoBuf.ProtoWriter.WriteInt32((int)2, dest);
					break;
				case global::SollaRix.Services.Enums.Network.OperationResult.Warning:
					global::ProtoBuf.ProtoWriter.WriteInt32((int)3, dest);
					break;
				default:
					global::ProtoBuf.ProtoWriter.ThrowEnumException(dest, OpResult_val);
					break;
			}
		}
		bool ReplenishResources_val = instance.ReplenishResources;
		// Only true is written. False is the default and produces no bytes, so a reader leaves its
		// target's current value in place.
		if (ReplenishResources_val != default(bool))
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, dest);
			global::ProtoBuf.ProtoWriter.WriteBoolean(ReplenishResources_val, dest);
		}
	}
	/// <summary>
	/// Mirrors the Write above. A present field 3 sets the flag from its varint, so an explicit
	/// false sent by another writer still overwrites a true already on the instance.
	/// </summary>
	private static global::SollaRix.Services.Containers.OpponentElection.OpponentQueryContainer Read(global::SollaRix.Services.Containers.OpponentElection.OpponentQueryContainer instance, global::ProtoBuf.ProtoReader source)
	{
		int field;
		while ((field = source.ReadFieldHeader()) > 0)
		{
			switch (field)
			{
					case 1:

						if (instance == null) { global::ProtoBuf.ProtoReader.NoteObject(instance = new global::SollaRix.Services.Containers.OpponentElection.OpponentQueryContainer(), source); }
						string DebugMessage = source.ReadString();
						if (DebugMessage != null) instance.DebugMessage = DebugMessage;
					continue;
					case 2:

						if (instance == null) { global::ProtoBuf.ProtoReader.NoteObject(instance = new global::SollaRix.Services.Containers.OpponentElection.OpponentQueryContainer(), source); }
						global::SollaRix.Services.Enums.Network.OperationResult OpResult = default(global::SollaRix.Services.Enums.Network.OperationResult);
						int OpResult_raw = source.ReadInt32();
							switch (OpResult_raw)
							{
								case 0: OpResult = global::SollaRix.Services.Enums.Network.OperationResult.Nop; break;
								case 1: OpResult = global::SollaRix.Services.Enums.Network.OperationResult.Ok; break;
								case 2: OpResult = global::SollaRix.Services.Enums.Network.OperationResult.Error; break;
								case 3: OpResult = global::SollaRix.Services.Enums.Network.OperationResult.Warning; break;
								// A number outside 0 to 3 is rejected here exactly as in the other
								// readers.
								default: source.ThrowEnumException(typeof(global::SollaRix.Services.Enums.Network.OperationResult), OpResult_raw); break;
							}
							instance.OpResult = OpResult;
					continue;
					case 3:

						if (instance == null) { global::ProtoBuf.ProtoReader.NoteObject(instance = new global::SollaRix.Services.Containers.OpponentElection.OpponentQueryContainer(), source); }
						bool ReplenishResources = source.ReadBoolean();
						instance.ReplenishResources = ReplenishResources;
					continue;

				default:

					if (instance == null) { global::ProtoBuf.ProtoReader.NoteObject(instance = new global::SollaRix.Services.Containers.OpponentElection.OpponentQueryContainer(), source); }

					source.SkipField();

				continue;
			}
		}

		// An empty message yields a new instance that keeps its constructor values.
		if (instance == null) { global::ProtoBuf.ProtoReader.NoteObject(instance = new global::SollaRix.Services.Containers.OpponentElection.OpponentQueryContainer(), source); }
		return instance;
	}

}
