/*
 * Decodes a raid summary container from protobuf-net wire data, and encodes and decodes a
 * container of tower building item records, as part of a TypeModel subclass. Each Read loops over
 * field headers and switches on the field number. Scalars are assigned directly, repeated values
 * are gathered and appended, and nested messages are handed to other Read overloads inside
 * StartSubItem/EndSubItem bounds. The Write for the tower container emits its fields in ascending
 * order, recursing into the item Write for each entry. The Read below it decodes that same layout.
 */
using System;
using Protobuf = global::ProtoBuf;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using SollaRix.Services;
using SollaRix.Services.Containers.Maps;
using SollaRix.Services.Containers.Raid;
using SollaRix.Services.Containers.Raid.Replay;
using SollaRix.Services.Containers.References.Chars;
using SollaRix.Services.Enums.Network;

	public sealed partial class NetworkContainersSerializer : global::ProtoBuf.Meta.TypeModel
	{
		/// <summary>
		/// Fills value, or a new instance, from the current message until ReadFieldHeader returns
		/// 0. Scalars overwrite, repeated fields append, and nested messages merge into objects
		/// already present on the container.
		/// </summary>
		private static TotalRaidContainer Read(TotalRaidContainer value, global::ProtoBuf.ProtoReader source)
		{
			int fieldNumber;
			// ReadFieldHeader yields 0 once the enclosing stream or sub-item is exhausted, so
			// fields are handled in wire order and a field that appears again simply runs its case
			// again.
			while ((fieldNumber = source.ReadFieldHeader()) > 0)
				switch (fieldNumber)
				{
					case 1:
						// The container is created lazily on the first field seen and registered
						// with NoteObject so the reader tracks the instance, so a null argument
						// still yields an object once any field arrives.
						if (value == null)
							global::ProtoBuf.ProtoReader.NoteObject(value = new TotalRaidContainer(), source);
						// Scalar fields are assigned rather than accumulated: if field 1 appears
						// twice, the second float replaces the first.
						value.AttackerEnergy = source.ReadSingle();
						break;
					case 2:
						if (value == null)
							global::ProtoBuf.ProtoReader.NoteObject(value = new TotalRaidContainer(), source);
						value.AttackerMaxEnergy = source.ReadSingle();
						break;
					case 3:
						if (value == null)
							global::ProtoBuf.ProtoReader.NoteObject(value = new TotalRaidContainer(), source);
						value.AttackerTownHallCatalogId = source.ReadInt32();
						break;
					case 4:
						if (value == null)
							global::ProtoBuf.ProtoReader.NoteObject(value = new TotalRaidContainer(), source);
						value.AttackerTownHallLevel = source.ReadInt32();
						break;
					case 5:
					{
						if (value == null)
							global::ProtoBuf.ProtoReader.NoteObject(value = new TotalRaidContainer(), source);
						// Arrays can't grow in place, so repeated ints are first gathered into a
						// list and then placed after any existing AvailableChampions entries in a
						// new array.
						global::System.Int32[] oldValue = value.AvailableChampions;
						List<global::System.Int32> list = new List<global::System.Int32>();
						// WireType.String means packed encoding, one length-delimited block
						// holding every varint. Otherwise each element has its own header, and
						// TryReadFieldHeader consumes the next header only when it repeats this
						// field number, so consecutive unpacked elements are read in one pass.
						if (source.WireType != global::ProtoBuf.WireType.String)
						{
							int field;
							field = source.FieldNumber;
							do
							{
								list.Add(source.ReadInt32());
							}
							while (source.TryReadFieldHeader(field));
						}
						else
						{
							// StartSubItem confines reading to the packed block's length,
							// HasSubValue turns false at its end, and EndSubItem hands the reader
							// back to the outer message.
							global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(source);
							while (global::ProtoBuf.ProtoReader.HasSubValue(global::ProtoBuf.WireType.Variant, source))
								list.Add(source.ReadInt32());
							global::ProtoBuf.ProtoReader.EndSubItem(token, source);
						}
						int oldLength;
						oldLength = (oldValue != null) ? oldValue.Length : 0;
						global::System.Int32[] newValue;
						// Example: an existing array {4, 7} and three read values {9, 1, 2} give
						// {4, 7, 9, 1, 2}; with no existing array oldLength is 0 and the result
						// holds only the read values.
						newValue = new global::System.Int32[oldLength + list.Count];
						if (oldLength != 0)
							oldValue.CopyTo(newValue, 0);
						list.CopyTo(newValue, oldLength);
						global::System.Int32[] value2;
						value2 = newValue;
						if ((value2) != null)
							value.AvailableChampions = value2;
						break;
					}
					case 6:
						if (value == null)
							global::ProtoBuf.ProtoReader.NoteObject(value = new TotalRaidContainer(), source);
						value.AvailableGold = source.ReadInt32();
						break;
					case 7:
						if (value == null)
							global::ProtoBuf.ProtoReader.NoteObject(value = new TotalRaidContainer(), source);
						value.AvailableMana = source.ReadInt32();
						break;
					case 8:
					{
						if (value == null)
							global::ProtoBuf.ProtoReader.NoteObject(value = new TotalRaidContainer(), source);
						List<global::SollaRix.Services.Containers.Raid.ChampionGraveContainer> oldValue2;
						oldValue2 = value.ChampionGraves;
						global::System.Collections.Generic.List<global::SollaRix.Services.Containers.Raid.ChampionGraveContainer> newValue3;
						newValue3 = oldValue2;
						// An existing ChampionGraves list is appended to in place. Only when it is
						// null is a new list built and assigned, so anyone holding the existing
						// list sees the added graves.
						if (value.ChampionGraves == null)
						{
							global::System.Collections.Generic.List<global::SollaRix.Services.Containers.Raid.ChampionGraveContainer> value2;
							value2 = new global::System.Collections.Generic.List<global::SollaRix.Services.Containers.Raid.ChampionGraveContainer>();
							int field;
							field = source.FieldNumber;
							do
							{
								global::System.Collections.Generic.List<global::SollaRix.Services.Containers.Raid.ChampionGraveContainer> graves;
								graves = value2;
								global::ProtoBuf.SubItemToken token;
								token = global::ProtoBuf.ProtoReader.StartSubItem(source);
								// Each grave is its own length-prefixed sub-message; passing null
								// makes the ChampionGraveContainer overload create a fresh element
								// instead of merging into an earlier one.
								global::SollaRix.Services.Containers.Raid.ChampionGraveContainer grave = Read(null as global::SollaRix.Services.Containers.Raid.ChampionGraveContainer, source);
								global::ProtoBuf.ProtoReader.EndSubItem(token, source);
								graves.Add(grave);
							}
							while (source.TryReadFieldHeader(field));
							// In this branch oldValue2 is null, so the reference comparison never
							// matches and the newly filled list is what gets assigned.
							newValue3 = ((object)newValue3 == (object)value2 ? null : value2);
							if ((newValue3) != null)
								value.ChampionGraves = newValue3;
						}
						else
						{
							int field;
							field = source.FieldNumber;
							do
							{
								global::System.Collections.Generic.List<global::SollaRix.Services.Containers.Raid.ChampionGraveContainer> graves;
								graves = value.ChampionGraves;
								global::ProtoBuf.SubItemToken token;
								token = global::ProtoBuf.ProtoReader.StartSubItem(source);
								global::SollaRix.Services.Containers.Raid.ChampionGraveContainer grave = Read(null as global::SollaRix.Services.Containers.Raid.ChampionGraveContainer, source);
								global::ProtoBuf.ProtoReader.EndSubItem(token, source);
								graves.Add(grave);
							}
							while (source.TryReadFieldHeader(field));
						}
						break;
					}
					case 9:
					{
						if (value == null)
							global::ProtoBuf.ProtoReader.NoteObject(value = new TotalRaidContainer(), source);
						ReplayCommandFramesListContainer oldValue;
						oldValue = value.Commands;
						global::ProtoBuf.SubItemToken token;
						token = global::ProtoBuf.ProtoReader.StartSubItem(source);
						// The existing Commands object, if any, is passed in, so a repeated field
						// 9 merges into it rather than replacing it; the nested Read returns that
						// object or a new one.
						global::SollaRix.Services.Containers.Raid.Replay.ReplayCommandFramesListContainer commands = Read(oldValue, source);
						global::ProtoBuf.ProtoReader.EndSubItem(token, source);
						global::SollaRix.Services.Containers.Raid.Replay.ReplayCommandFramesListContainer value2;
						value2 = commands;
						if ((value2) != null)
							value.Commands = value2;
						break;
					}
					case 10:
					{
						if (value == null)
							global::ProtoBuf.ProtoReader.NoteObject(value = new TotalRaidContainer(), source);
						CommonMapContainer oldValue2;
						oldValue2 = value.CommonMap;
						global::ProtoBuf.SubItemToken token;
						token = global::ProtoBuf.ProtoReader.StartSubItem(source);
						// As with Commands, an existing CommonMap is merged into, and the sub-item
						// token keeps the nested read within this field's bytes.
						global::SollaRix.Services.Containers.Maps.CommonMapContainer map = Read(oldValue2, source);
						global::ProtoBuf.ProtoReader.EndSubItem(token, source);
						global::SollaRix.Services.Containers.Maps.CommonMapContainer value2;
						value2 = map;
						if ((value2) != null)
							value.CommonMap = value2;
						break;
					}
					case 11:
					{
						if (value == null)
							global::ProtoBuf.ProtoReader.NoteObject(value = new TotalRaidContainer(), source);
						List<int> oldValue3;
						oldValue3 = value.DamagedBuildingsClientIds;
						global::System.Collections.Generic.List<global::System.Int32> newValue4;
						newValue4 = oldValue3;
						// A null list is replaced by a new one, while an existing list is appended
						// to in place; both branches accept packed and unpacked ints.
						if (value.DamagedBuildingsClientIds == null)
						{
							global::System.Collections.Generic.List<global::System.Int32> value2;
							value2 = new global::System.Collections.Generic.List<global::System.Int32>();
							if (source.WireType != global::ProtoBuf.WireType.String)
							{
								int field;
								field = source.FieldNumber;
								do
								{
									value2.Add(source.ReadInt32());
								}
								while (source.TryReadFieldHeader(field));
							}
							else
							{
								global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(source);
								while (global::ProtoBuf.ProtoReader.HasSubValue(global::ProtoBuf.WireType.Variant, source))
									value2.Add(source.ReadInt32());
								global::ProtoBuf.ProtoReader.EndSubItem(token, source);
							}
							newValue4 = ((object)newValue4 == (object)value2 ? null : value2);
							if ((newValue4) != null)
								value.DamagedBuildingsClientIds = newValue4;
						}
						else if (source.WireType != global::ProtoBuf.WireType.String)
						{
							int field;
							field = source.FieldNumber;
							do
							{
								newValue4.Add(source.ReadInt32());
							}
							while (source.TryReadFieldHeader(field));
						}
						else
						{
							global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(source);
							while (global::ProtoBuf.ProtoReader.HasSubValue(global::ProtoBuf.WireType.Variant, source))
								newValue4.Add(source.ReadInt32());
							global::ProtoBuf.ProtoReader.EndSubItem(token, source);
						}
						break;
					}
					case 12:
					{
						if (value == null)
							global::ProtoBuf.ProtoReader.NoteObject(value = new TotalRaidContainer(), source);
						string value2;
						// A null string from the reader leaves the earlier DebugMessage untouched.
						value2 = source.ReadString();
						if ((value2) != null)
							value.DebugMessage = value2;
						break;
					}
					case 13:
						if (value == null)
							global::ProtoBuf.ProtoReader.NoteObject(value = new TotalRaidContainer(), source);
						value.DistanceTraveled = source.ReadSingle();
						break;
					case 14:
					{
						if (value == null)
							global::ProtoBuf.ProtoReader.NoteObject(value = new TotalRaidContainer(), source);
						List<RobberryContainer> oldValue4;
						oldValue4 = value.LootedBuildings;
						global::System.Collections.Generic.List<global::SollaRix.Services.Containers.Raid.RobberryContainer> newValue5;
						newValue5 = oldValue4;
						// Same scheme as ChampionGraves: append in place to an existing list, or
						// build and assign a new one when the property is null.
						if (value.LootedBuildings == null)
						{
							global::System.Collections.Generic.List<global::SollaRix.Services.Containers.Raid.RobberryContainer> value2;
							value2 = new global::System.Collections.Generic.List<global::SollaRix.Services.Containers.Raid.RobberryContainer>();
							int field;
							field = source.FieldNumber;
							do
							{
								global::System.Collections.Generic.List<global::SollaRix.Services.Containers.Raid.RobberryContainer> robberies;
								robberies = value2;
								global::ProtoBuf.SubItemToken token;
								token = global::ProtoBuf.ProtoReader.StartSubItem(source);
								// Every robbery entry is decoded into a new RobberryContainer and
								// added in wire order.
								global::SollaRix.Services.Containers.Raid.RobberryContainer robbery = Read(null as global::SollaRix.Services.Containers.Raid.RobberryContainer, source);
								global::ProtoBuf.ProtoReader.EndSubItem(token, source);
								robberies.Add(robbery);
							}
							while (source.TryReadFieldHeader(field));
							newValue5 = ((object)newValue5 == (object)value2 ? null : value2);
							if ((newValue5) != null)
								value.LootedBuildings = newValue5;
						}
						else
						{
							int field;
							field = source.FieldNumber;
							do
							{
								global::System.Collections.Generic.List<global::SollaRix.Services.Containers.Raid.RobberryContainer> robberies;
								robberies = value.LootedBuildings;
								global::ProtoBuf.SubItemToken token;
								token = global::ProtoBuf.ProtoReader.StartSubItem(source);
								global::SollaRix.Services.Containers.Raid.RobberryContainer robbery = Read(null as global::SollaRix.Services.Containers.Raid.RobberryContainer, source);
								global::ProtoBuf.ProtoReader.EndSubItem(token, source);
								robberies.Add(robbery);
							}
							while (source.TryReadFieldHeader(field));
						}
						break;
					}
					case 15:
						if (value == null)
							global::ProtoBuf.ProtoReader.NoteObject(value = new TotalRaidContainer(), source);
						value.ObtainedExpirience = source.ReadInt32();
						break;
					case 16:
						if (value == null)
							global::ProtoBuf.ProtoReader.NoteObject(value = new TotalRaidContainer(), source);
						value.ObtainedRating = source.ReadInt32();
						break;
					case 17:
					{
						if (value == null)
							global::ProtoBuf.ProtoReader.NoteObject(value = new TotalRaidContainer(), source);
						// The raw number is mapped explicitly onto OperationResult; any number
						// outside 0 to 3 goes to ThrowEnumException instead of being stored as an
						// undefined enum value.
						int opResultValue = source.ReadInt32();
						// Nop is the default used before the switch picks a value, matching the
						// writer, which omits the field for Nop.
						OperationResult opResult = OperationResult.Nop;
						switch (opResultValue)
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
								source.ThrowEnumException(typeof(global::SollaRix.Services.Enums.Network.OperationResult), opResultValue);
								break;
						}
						value.OpResult = opResult;
						break;
					}
					case 18:
						if (value == null)
							global::ProtoBuf.ProtoReader.NoteObject(value = new TotalRaidContainer(), source);
						value.PlayerId = source.ReadInt32();
						break;
					case 19:
						if (value == null)
							global::ProtoBuf.ProtoReader.NoteObject(value = new TotalRaidContainer(), source);
						value.RaidId = source.ReadInt32();
						break;
					case 20:
					{
						if (value == null)
							global::ProtoBuf.ProtoReader.NoteObject(value = new TotalRaidContainer(), source);
						ReplayResourcesListContainer oldValue5;
						oldValue5 = value.Resources;
						global::ProtoBuf.SubItemToken token;
						token = global::ProtoBuf.ProtoReader.StartSubItem(source);
						global::SollaRix.Services.Containers.Raid.Replay.ReplayResourcesListContainer resources = Read(oldValue5, source);
						global::ProtoBuf.ProtoReader.EndSubItem(token, source);
						global::SollaRix.Services.Containers.Raid.Replay.ReplayResourcesListContainer value2;
						value2 = resources;
						if ((value2) != null)
							value.Resources = value2;
						break;
					}
					case 21:
					{
						if (value == null)
							global::ProtoBuf.ProtoReader.NoteObject(value = new TotalRaidContainer(), source);
						global::SollaRix.Services.Tile[] oldValue6;
						oldValue6 = value.RoadblockTiles;
						// Tiles are read into a list and then appended after any existing
						// RoadblockTiles, the same growth scheme as the int arrays. Each tile
						// starts from default(Tile) and is filled by the Tile overload inside its
						// own sub-item.
						global::System.Collections.Generic.List<global::SollaRix.Services.Tile> value2;
						value2 = new global::System.Collections.Generic.List<global::SollaRix.Services.Tile>();
						int field;
						field = source.FieldNumber;
						do
						{
							global::System.Collections.Generic.List<global::SollaRix.Services.Tile> tiles;
							tiles = value2;
							global::ProtoBuf.SubItemToken token;
							global::SollaRix.Services.Tile tile;
							tile = default(global::SollaRix.Services.Tile);
							token = global::ProtoBuf.ProtoReader.StartSubItem(source);
							global::SollaRix.Services.Tile readTile = Read(tile, source);
							global::ProtoBuf.ProtoReader.EndSubItem(token, source);
							tiles.Add(readTile);
						}
						while (source.TryReadFieldHeader(field));
						int oldLength;
						oldLength = (oldValue6 != null) ? oldValue6.Length : 0;
						global::SollaRix.Services.Tile[] newValue6;
						// Example: two existing tiles plus one read tile yield a three-element
						// array with the read tile at index 2.
						newValue6 = new global::SollaRix.Services.Tile[oldLength + value2.Count];
						if (oldLength != 0)
							oldValue6.CopyTo(newValue6, 0);
						value2.CopyTo(newValue6, oldLength);
						global::SollaRix.Services.Tile[] value3;
						value3 = newValue6;
						if ((value3) != null)
							value.RoadblockTiles = value3;
						break;
					}
					case 22:
						if (value == null)
							global::ProtoBuf.ProtoReader.NoteObject(value = new TotalRaidContainer(), source);
						value.SpentTime = source.ReadSingle();
						break;
					case 23:
						if (value == null)
							global::ProtoBuf.ProtoReader.NoteObject(value = new TotalRaidContainer(), source);
						value.StarsAmount = source.ReadInt32();
						break;
					case 24:
						if (value == null)
							global::ProtoBuf.ProtoReader.NoteObject(value = new TotalRaidContainer(), source);
						value.TownHallGold = source.ReadInt32();
						break;
					case 25:
						if (value == null)
							global::ProtoBuf.ProtoReader.NoteObject(value = new TotalRaidContainer(), source);
						value.TownHallMana = source.ReadInt32();
						break;
					case 26:
					{
						if (value == null)
							global::ProtoBuf.ProtoReader.NoteObject(value = new TotalRaidContainer(), source);
						// Uses the same packed-or-unpacked int handling and append-to-array scheme
						// as AvailableChampions in field 5.
						global::System.Int32[] oldValue7;
						oldValue7 = value.UsedChampions;
						global::System.Collections.Generic.List<global::System.Int32> list2 = new global::System.Collections.Generic.List<global::System.Int32>();
						if (source.WireType != global::ProtoBuf.WireType.String)
						{
							int field;
							field = source.FieldNumber;
							do
							{
								list2.Add(source.ReadInt32());
							}
							while (source.TryReadFieldHeader(field));
						}
						else
						{
							global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(source);
							while (global::ProtoBuf.ProtoReader.HasSubValue(global::ProtoBuf.WireType.Variant, source))
								list2.Add(source.ReadInt32());
							global::ProtoBuf.ProtoReader.EndSubItem(token, source);
						}
						int oldLength;
						oldLength = (oldValue7 != null) ? oldValue7.Length : 0;
						global::System.Int32[] value2;
						value2 = new global::System.Int32[oldLength + list2.Count];
						if (oldLength != 0)
							oldValue7.CopyTo(value2, 0);
						list2.CopyTo(value2, oldLength);
						global::System.Int32[] value4;
						value4 = value2;
						if ((value4) != null)
							value.UsedChampions = value4;
						break;
					}
					// Unrecognised field numbers are stepped over with SkipField, which uses the
					// wire type to find the payload's end, so messages with extra fields still
					// decode.
					default:
						if (value == null)
							global::ProtoBuf.ProtoReader.NoteObject(value = new TotalRaidContainer(), source);
						source.SkipField();
						break;
				}
			// Handles a message with no fields at all: unless the caller passed an instance, an
			// empty input still returns a new TotalRaidContainer rather than null.
			if (value == null)
				global::ProtoBuf.ProtoReader.NoteObject(value = new TotalRaidContainer(), source);
			return value;
		}

		/// <summary>
		/// Emits DebugMessage as field 1, OpResult as field 2 and each item as field 3, in
		/// ascending order, matching the Read overload below.
		/// </summary>
		private static void Write(TowerBuildingCharInfoContainer value, global::ProtoBuf.ProtoWriter dest)
		{
			// Only the exact type is accepted, so a subclass instance throws through
			// ThrowUnexpectedSubtype rather than being written as its base type.
			if (value.GetType() != typeof(TowerBuildingCharInfoContainer))
				Protobuf::Meta.TypeModel.ThrowUnexpectedSubtype(typeof(TowerBuildingCharInfoContainer), value.GetType());
			string debugMessage = value.DebugMessage;
			// A null DebugMessage is omitted entirely, and Read then leaves the property as the
			// target instance already had it.
			if (debugMessage != null)
			{
				Protobuf::ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
				Protobuf::ProtoWriter.WriteString(debugMessage, dest);
			}
			global::SollaRix.Services.Enums.Network.OperationResult opResult = value.OpResult;
			// OperationResult.Nop is the default and is never written; the reader treats a missing
			// field 2 as Nop.
			if (opResult != global::SollaRix.Services.Enums.Network.OperationResult.Nop)
			{
				Protobuf::ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
				global::SollaRix.Services.Enums.Network.OperationResult result = opResult;
				// This inner check always passes here, because Nop was already excluded above, so
				// the Nop branch that writes 0 is never taken.
				if (result != global::SollaRix.Services.Enums.Network.OperationResult.Nop)
				{
					// These numbers match the reader's table for field 2 below: Ok 1, Error 2,
					// Warning 3. Any other enum value throws.
					if (result == global::SollaRix.Services.Enums.Network.OperationResult.Ok)
						Protobuf::ProtoWriter.WriteInt32(1, dest);
					else if (result == global::SollaRix.Services.Enums.Network.OperationResult.Error)
						Protobuf::ProtoWriter.WriteInt32(2, dest);
					else if (result == global::SollaRix.Services.Enums.Network.OperationResult.Warning)
						Protobuf::ProtoWriter.WriteInt32(3, dest);
					else
						Protobuf::ProtoWriter.ThrowEnumException(dest, result);
				}
				else
					Protobuf::ProtoWriter.WriteInt32(0, dest);
			}
			global::SollaRix.Services.Containers.References.Chars.TowerBuildingCharItemContainer[] items = value.TowerBuildingCharItemContainers;
			if (items != null)
			{
				global::SollaRix.Services.Containers.References.Chars.TowerBuildingCharItemContainer[] array;
				array = items;
				// Each non-null item becomes one length-prefixed sub-message under field 3. Null
				// entries are skipped, so {a, null, b} writes two entries and reads back as a
				// two-element array.
				for (int i = 0; i < array.Length; i++)
				{
					global::SollaRix.Services.Containers.References.Chars.TowerBuildingCharItemContainer item = array[i];
					if (item == null)
						continue;
					Protobuf::ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, dest);
					// StartSubItem opens the length-prefixed sub-message and EndSubItem closes it
					// after the nested Write has emitted the item's fields.
					global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(item, dest);
					Write(item, dest);
					Protobuf::ProtoWriter.EndSubItem(token, dest);
				}
			}
		}
		/// <summary>
		/// Decodes the three fields written by Write above. It uses the same end-of-message,
		/// lazy-creation and skip-unknown rules as the raid container reader.
		/// </summary>
		private static TowerBuildingCharInfoContainer Read(TowerBuildingCharInfoContainer value, global::ProtoBuf.ProtoReader source)
		{
			int fieldNumber;
			while ((fieldNumber = source.ReadFieldHeader()) > 0)
				switch (fieldNumber)
				{
					case 1:
					{
						if (value == null)
							global::ProtoBuf.ProtoReader.NoteObject(value = new TowerBuildingCharInfoContainer(), source);
						string value2;
						value2 = source.ReadString();
						if ((value2) != null)
							value.DebugMessage = value2;
						break;
					}
					case 2:
					{
						if (value == null)
							global::ProtoBuf.ProtoReader.NoteObject(value = new TowerBuildingCharInfoContainer(), source);
						// The number is mapped to OperationResult with the same 0 to 3 table as
						// field 17 of the raid container, and any other number throws.
						int opResultValue = source.ReadInt32();
						OperationResult opResult = OperationResult.Nop;
						switch (opResultValue)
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
								source.ThrowEnumException(typeof(global::SollaRix.Services.Enums.Network.OperationResult), opResultValue);
								break;
						}
						value.OpResult = opResult;
						break;
					}
					case 3:
					{
						if (value == null)
							global::ProtoBuf.ProtoReader.NoteObject(value = new TowerBuildingCharInfoContainer(), source);
						global::SollaRix.Services.Containers.References.Chars.TowerBuildingCharItemContainer[] oldValue;
						oldValue = value.TowerBuildingCharItemContainers;
						// Items from consecutive field-3 entries are collected and then appended
						// after any existing array; e.g. an existing one-item array plus two read
						// items gives three.
						global::System.Collections.Generic.List<global::SollaRix.Services.Containers.References.Chars.TowerBuildingCharItemContainer> list = new global::System.Collections.Generic.List<global::SollaRix.Services.Containers.References.Chars.TowerBuildingCharItemContainer>();
						int field;
						field = source.FieldNumber;
						do
						{
							global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(source);
							// Each item is decoded into a fresh TowerBuildingCharItemContainer
							// within its own sub-item bounds.
							global::SollaRix.Services.Containers.References.Chars.TowerBuildingCharItemContainer item = Read(null as global::SollaRix.Services.Containers.References.Chars.TowerBuildingCharItemContainer, source);
							global::ProtoBuf.ProtoReader.EndSubItem(token, source);
							list.Add(item);
						}
						while (source.TryReadFieldHeader(field));
						int oldLength;
						oldLength = (oldValue != null) ? oldValue.Length : 0;
						global::SollaRix.Services.Containers.References.Chars.TowerBuildingCharItemContainer[] value2;
						value2 = new global::SollaRix.Services.Containers.References.Chars.TowerBuildingCharItemContainer[oldLength + list.Count];
						if (oldLength != 0)
							oldValue.CopyTo(value2, 0);
						list.CopyTo(value2, oldLength);
						global::SollaRix.Services.Containers.References.Chars.TowerBuildingCharItemContainer[] value3;
						value3 = value2;
						if ((value3) != null)
							value.TowerBuildingCharItemContainers = value3;
						break;
					}
					default:
						if (value == null)
							global::ProtoBuf.ProtoReader.NoteObject(value = new TowerBuildingCharInfoContainer(), source);
						source.SkipField();
						break;
				}
			// If no instance was passed in, an empty message still returns a new
			// TowerBuildingCharInfoContainer rather than null.
			if (value == null)
				global::ProtoBuf.ProtoReader.NoteObject(value = new TowerBuildingCharInfoContainer(), source);
			return value;
		}
	}
