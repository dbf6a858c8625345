/*
 * Reads and writes raid messages in the protobuf wire format through protobuf-net's ProtoReader
 * and ProtoWriter: the replay map, the replay request, the raid start message and the
 * change-champion replay command. Each Read loops over field headers until the current message
 * ends, creates the target only when it is null, and merges what it reads into that object.
 * Scalars overwrite, nested messages merge into the existing member, and repeated fields append to
 * what the target already holds. Unknown field numbers are skipped. Each Write emits fields in
 * ascending number and leaves out values equal to their default, so the matching Read leaves those
 * members untouched.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;

    public sealed partial class NetworkContainersSerializer : TypeModel
    {

        /// <summary>
        /// Builds or updates a ReplayRaidMapContainer from the reader's current message, which is
        /// the whole stream or a sub-item the caller has already opened. Fields may come in any
        /// order and more than once. For a repeated scalar the last value wins; repeated fields 2,
        /// 9, 13 and 16 accumulate. The result is never null, even for an empty message.
        /// </summary>
        private static global::SollaRix.Services.Containers.Raid.Maps.ReplayRaidMapContainer Read(global::SollaRix.Services.Containers.Raid.Maps.ReplayRaidMapContainer container, ProtoReader reader)
        {
            // Declared once for the whole loop; only the field 10 branch assigns it, and it does
            // so before storing it on the container.
            global::SollaRix.Services.Enums.Network.OperationResult opResult = default(global::SollaRix.Services.Enums.Network.OperationResult);
            int field;
            // ReadFieldHeader returns 0 at the end of the current message or sub-item, which ends
            // the loop.
            while ((field = reader.ReadFieldHeader()) > 0)
            {
            	// These locals are shared by several field branches below so that each branch does
            	// not declare its own.
            	SubItemToken token;
            	global::SollaRix.Services.Containers.Raid.Replay.ReplayPlayerInfoContainer player;
            	// Field 1: a nested message that is merged into the current Attacker.
            	if(field != 1)
            	{
            	}
            	else
            	{
            		// The target is created lazily and registered with the reader through
            		// NoteObject before any member is set. The same pattern repeats in every
            		// branch, so the first field seen creates the object.
            		if (((object)container) == null)
            		{
            			global::SollaRix.Services.Containers.Raid.Maps.ReplayRaidMapContainer created = new global::SollaRix.Services.Containers.Raid.Maps.ReplayRaidMapContainer();
            			ProtoReader.NoteObject(created, reader);
            			container = created;
            		}
            		// Passing the existing Attacker makes the nested Read update it rather than
            		// replace it; a null Attacker lets that Read create a new one.
            		global::SollaRix.Services.Containers.Raid.Replay.ReplayPlayerInfoContainer attacker = container.Attacker;
            		// StartSubItem limits the reader to the nested message's bytes. The returned
            		// token must be handed back to EndSubItem, or the reader position and limits
            		// for the outer message go wrong.
            		token = ProtoReader.StartSubItem(reader);
            		global::SollaRix.Services.Containers.Raid.Replay.ReplayPlayerInfoContainer readAttacker = Read(attacker, reader);
            		ProtoReader.EndSubItem(token, reader);
            		player = readAttacker;
            		// Only a non-null result is stored, so a null result keeps whatever Attacker
            		// was already there.
            		if(((object)player) != null)
            		{
            			container.Attacker = player;
            		}
            		continue;
            	}
            	// Shared by the two repeated int fields, 2 and 16, which are decoded the same way.
            	int[] existingChampions, mergedChampions;
            	List<int> values;
            	int number;
            	// Field 2: repeated int32 values that are appended to AvailableChampions.
            	if(field != 2)
            	{
            	}
            	else
            	{
            		if (((object)container) == null)
            		{
            			global::SollaRix.Services.Containers.Raid.Maps.ReplayRaidMapContainer created = new global::SollaRix.Services.Containers.Raid.Maps.ReplayRaidMapContainer();
            			ProtoReader.NoteObject(created, reader);
            			container = created;
            		}
            		// The current array is kept so that newly read values are appended after it
            		// instead of replacing it.
            		existingChampions = container.AvailableChampions;
            		values = new List<int>();
            		// A wire type other than String means unpacked encoding, with one field header
            		// per value. The do/while reads the value the header already introduced, then
            		// TryReadFieldHeader consumes the next header only while it carries the same
            		// field number. A run of consecutive entries is therefore gathered in one
            		// pass.
            		if (reader.WireType != WireType.String)
            		{
            			// Holds the field number being repeated, so TryReadFieldHeader can
            			// recognise further entries of this field.
            			number = reader.FieldNumber;
            		
            			do
            			{
            				values.Add(reader.ReadInt32());
            			}
            			while (reader.TryReadFieldHeader(number));
            		}
            		else
            		{
            			// Packed encoding: a single length-delimited block of varints. HasSubValue
            			// reports whether values remain before the block's end.
            			SubItemToken packedToken = ProtoReader.StartSubItem(reader);
            		
            			while(ProtoReader.HasSubValue(WireType.Variant, reader))
            			{
            				values.Add(reader.ReadInt32());
            			}
            		
            			ProtoReader.EndSubItem(packedToken, reader);
            		}
            		// The length of the existing array is counted as 0 when the array is null, so
            		// a missing array behaves like an empty one.
            		int[] source = existingChampions;
            		int length;
            		if (source == null)
            		{
            			length = 0;
            		}
            		else
            		{
            			length = source.Length;
            		}
            		// Reuses number as the copy offset. Example: existing [5, 7] plus read values
            		// [9] gives a new array of length 3, filled as [5, 7, 9], with 9 copied at
            		// offset 2.
            		number = length;
            		mergedChampions = new int[length + values.Count];
            		// The copy of old values is skipped when there are none, which also avoids
            		// calling CopyTo on a null array.
            		if(number != 0)
            		{
            			existingChampions.CopyTo(mergedChampions, 0);
            		}
            		values.CopyTo(mergedChampions, number);
            		if(((object)mergedChampions) != null)
            		{
            			container.AvailableChampions = mergedChampions;
            		}
            		continue;
            	}
            	// Field 3: a plain int32 that overwrites AvailableGold.
            	if(field != 3)
            	{
            	}
            	else
            	{
            		if (((object)container) == null)
            		{
            			global::SollaRix.Services.Containers.Raid.Maps.ReplayRaidMapContainer created = new global::SollaRix.Services.Containers.Raid.Maps.ReplayRaidMapContainer();
            			ProtoReader.NoteObject(created, reader);
            			container = created;
            		}
            		number = reader.ReadInt32();
            		container.AvailableGold = number;
            		continue;
            	}
            	// Field 4: a plain int32 that overwrites AvailableMana.
            	if(field != 4)
            	{
            	}
            	else
            	{
            		if (((object)container) == null)
            		{
            			global::SollaRix.Services.Containers.Raid.Maps.ReplayRaidMapContainer created = new global::SollaRix.Services.Containers.Raid.Maps.ReplayRaidMapContainer();
            			ProtoReader.NoteObject(created, reader);
            			container = created;
            		}
            		number = reader.ReadInt32();
            		container.AvailableMana = number;
            		continue;
            	}
            	// Field 5: a nested commands message that is merged into the existing Commands.
            	if(field != 5)
            	{
            	}
            	else
            	{
            		if (((object)container) == null)
            		{
            			global::SollaRix.Services.Containers.Raid.Maps.ReplayRaidMapContainer created = new global::SollaRix.Services.Containers.Raid.Maps.ReplayRaidMapContainer();
            			ProtoReader.NoteObject(created, reader);
            			container = created;
            		}
            		global::SollaRix.Services.Containers.Raid.Replay.ReplayCommandFramesListContainer commands = container.Commands;
            		token = ProtoReader.StartSubItem(reader);
            		global::SollaRix.Services.Containers.Raid.Replay.ReplayCommandFramesListContainer readCommands = Read(commands, reader);
            		ProtoReader.EndSubItem(token, reader);
            		global::SollaRix.Services.Containers.Raid.Replay.ReplayCommandFramesListContainer newCommands = readCommands;
            		if(((object)newCommands) != null)
            		{
            			container.Commands = newCommands;
            		}
            		continue;
            	}
            	// Field 6: a nested common map message that is merged into the existing CommonMap.
            	if(field != 6)
            	{
            	}
            	else
            	{
            		if (((object)container) == null)
            		{
            			global::SollaRix.Services.Containers.Raid.Maps.ReplayRaidMapContainer created = new global::SollaRix.Services.Containers.Raid.Maps.ReplayRaidMapContainer();
            			ProtoReader.NoteObject(created, reader);
            			container = created;
            		}
            		global::SollaRix.Services.Containers.Maps.CommonMapContainer commonMap = container.CommonMap;
            		token = ProtoReader.StartSubItem(reader);
            		global::SollaRix.Services.Containers.Maps.CommonMapContainer readCommonMap = Read(commonMap, reader);
            		ProtoReader.EndSubItem(token, reader);
            		global::SollaRix.Services.Containers.Maps.CommonMapContainer newCommonMap = readCommonMap;
            		if(((object)newCommonMap) != null)
            		{
            			container.CommonMap = newCommonMap;
            		}
            		continue;
            	}
            	// Field 7: a string; a null result keeps the previous DebugMessage.
            	if(field != 7)
            	{
            	}
            	else
            	{
            		if (((object)container) == null)
            		{
            			global::SollaRix.Services.Containers.Raid.Maps.ReplayRaidMapContainer created = new global::SollaRix.Services.Containers.Raid.Maps.ReplayRaidMapContainer();
            			ProtoReader.NoteObject(created, reader);
            			container = created;
            		}
            		string debugMessage = reader.ReadString();
            		if(debugMessage != null)
            		{
            			container.DebugMessage = debugMessage;
            		}
            		continue;
            	}
            	// Field 8: the Defender nested message, handled the same way as the Attacker in
            	// field 1.
            	if(field != 8)
            	{
            	}
            	else
            	{
            		if (((object)container) == null)
            		{
            			global::SollaRix.Services.Containers.Raid.Maps.ReplayRaidMapContainer created = new global::SollaRix.Services.Containers.Raid.Maps.ReplayRaidMapContainer();
            			ProtoReader.NoteObject(created, reader);
            			container = created;
            		}
            		global::SollaRix.Services.Containers.Raid.Replay.ReplayPlayerInfoContainer defender = container.Defender;
            		token = ProtoReader.StartSubItem(reader);
            		global::SollaRix.Services.Containers.Raid.Replay.ReplayPlayerInfoContainer readDefender = Read(defender, reader);
            		ProtoReader.EndSubItem(token, reader);
            		player = readDefender;
            		if(((object)player) != null)
            		{
            			container.Defender = player;
            		}
            		continue;
            	}
            	// Field 9: repeated nested messages that are appended to the LootedBuildings list.
            	if(field != 9)
            	{
            	}
            	else
            	{
            		if (((object)container) == null)
            		{
            			global::SollaRix.Services.Containers.Raid.Maps.ReplayRaidMapContainer created = new global::SollaRix.Services.Containers.Raid.Maps.ReplayRaidMapContainer();
            			ProtoReader.NoteObject(created, reader);
            			container = created;
            		}
            		// The original reference is kept so the code can tell later whether a new list
            		// had to be created.
            		List<global::SollaRix.Services.Containers.Raid.RobberryContainer> buildings = container.LootedBuildings, original = buildings;
            		if(buildings == null)
            		{
            			buildings = new List<global::SollaRix.Services.Containers.Raid.RobberryContainer>();
            		}
            		number = reader.FieldNumber;
            	
            		// Every element is read with a null target, so each entry becomes a fresh
            		// object instead of merging into an existing one. Each element is its own
            		// sub-item, and TryReadFieldHeader continues while the next header is also
            		// field 9.
            		do
            		{
            			List<global::SollaRix.Services.Containers.Raid.RobberryContainer> list = buildings;
            			token = ProtoReader.StartSubItem(reader);
            			global::SollaRix.Services.Containers.Raid.RobberryContainer building = Read((global::SollaRix.Services.Containers.Raid.RobberryContainer)null, reader);
            			ProtoReader.EndSubItem(token, reader);
            			list.Add(building);
            		}
            		while (reader.TryReadFieldHeader(number));
            	
            		// When the existing list was used, items were appended to it in place and no
            		// assignment is needed. Only a list created here, because LootedBuildings was
            		// null, is stored back on the container.
            		original = (object)original == (object)buildings ? null : buildings;
            		if(original != null)
            		{
            			container.LootedBuildings = original;
            		}
            		continue;
            	}
            	// Field 10: OperationResult carried as an int32.
            	if(field != 10)
            	{
            	}
            	else
            	{
            		if (((object)container) == null)
            		{
            			global::SollaRix.Services.Containers.Raid.Maps.ReplayRaidMapContainer created = new global::SollaRix.Services.Containers.Raid.Maps.ReplayRaidMapContainer();
            			ProtoReader.NoteObject(created, reader);
            			container = created;
            		}
            		number = reader.ReadInt32();
            		// Only 0 to 3 map to named values; any other number goes to
            		// ThrowEnumException.
            		switch(number)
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
            				reader.ThrowEnumException(typeof(global::SollaRix.Services.Enums.Network.OperationResult), number);
            				break;
            		}
            		container.OpResult = opResult;
            		continue;
            	}
            	// Field 11: a plain int32 that overwrites RaidId.
            	if(field != 11)
            	{
            	}
            	else
            	{
            		if (((object)container) == null)
            		{
            			global::SollaRix.Services.Containers.Raid.Maps.ReplayRaidMapContainer created = new global::SollaRix.Services.Containers.Raid.Maps.ReplayRaidMapContainer();
            			ProtoReader.NoteObject(created, reader);
            			container = created;
            		}
            		number = reader.ReadInt32();
            		container.RaidId = number;
            		continue;
            	}
            	// Field 12: a nested resources message that is merged into the existing Resources.
            	if(field != 12)
            	{
            	}
            	else
            	{
            		if (((object)container) == null)
            		{
            			global::SollaRix.Services.Containers.Raid.Maps.ReplayRaidMapContainer created = new global::SollaRix.Services.Containers.Raid.Maps.ReplayRaidMapContainer();
            			ProtoReader.NoteObject(created, reader);
            			container = created;
            		}
            		global::SollaRix.Services.Containers.Raid.Replay.ReplayResourcesListContainer resources = container.Resources;
            		token = ProtoReader.StartSubItem(reader);
            		global::SollaRix.Services.Containers.Raid.Replay.ReplayResourcesListContainer readResources = Read(resources, reader);
            		ProtoReader.EndSubItem(token, reader);
            		global::SollaRix.Services.Containers.Raid.Replay.ReplayResourcesListContainer newResources = readResources;
            		if(((object)newResources) != null)
            		{
            			container.Resources = newResources;
            		}
            		continue;
            	}
            	// Field 13: repeated nested Tile messages that are appended to the RoadblockTiles
            	// array.
            	if(field != 13)
            	{
            	}
            	else
            	{
            		if (((object)container) == null)
            		{
            			global::SollaRix.Services.Containers.Raid.Maps.ReplayRaidMapContainer created = new global::SollaRix.Services.Containers.Raid.Maps.ReplayRaidMapContainer();
            			ProtoReader.NoteObject(created, reader);
            			container = created;
            		}
            		global::SollaRix.Services.Tile[] existingTiles = container.RoadblockTiles, mergedTiles;
            		List<global::SollaRix.Services.Tile> tiles = new List<global::SollaRix.Services.Tile>();
            		number = reader.FieldNumber;
            	
            		do
            		{
            			List<global::SollaRix.Services.Tile> list = tiles;
            			// Each element starts from default(Tile) and is read as its own sub-item,
            			// so entries never share state with one another or with the existing
            			// array.
            			global::SollaRix.Services.Tile emptyTile = default(global::SollaRix.Services.Tile);
            			token = ProtoReader.StartSubItem(reader);
            			global::SollaRix.Services.Tile readTile = Read(emptyTile, reader);
            			ProtoReader.EndSubItem(token, reader);
            			list.Add(readTile);
            		}
            		while (reader.TryReadFieldHeader(number));
            	
            		// The merge works like the champion arrays. Example: 2 existing tiles plus 3
            		// read gives an array of length 5, with the new tiles starting at index 2.
            		global::SollaRix.Services.Tile[] source = existingTiles;
            		int length;
            		if (source == null)
            		{
            			length = 0;
            		}
            		else
            		{
            			length = source.Length;
            		}
            		number = length;
            		mergedTiles = new global::SollaRix.Services.Tile[length + tiles.Count];
            		if(number != 0)
            		{
            			existingTiles.CopyTo(mergedTiles, 0);
            		}
            		tiles.CopyTo(mergedTiles, number);
            		if(((object)mergedTiles) != null)
            		{
            			container.RoadblockTiles = mergedTiles;
            		}
            		continue;
            	}
            	// Field 14: a plain int32 that overwrites TownHallGold.
            	if(field != 14)
            	{
            	}
            	else
            	{
            		if (((object)container) == null)
            		{
            			global::SollaRix.Services.Containers.Raid.Maps.ReplayRaidMapContainer created = new global::SollaRix.Services.Containers.Raid.Maps.ReplayRaidMapContainer();
            			ProtoReader.NoteObject(created, reader);
            			container = created;
            		}
            		number = reader.ReadInt32();
            		container.TownHallGold = number;
            		continue;
            	}
            	// Field 15: a plain int32 that overwrites TownHallMana.
            	if(field != 15)
            	{
            	}
            	else
            	{
            		if (((object)container) == null)
            		{
            			global::SollaRix.Services.Containers.Raid.Maps.ReplayRaidMapContainer created = new global::SollaRix.Services.Containers.Raid.Maps.ReplayRaidMapContainer();
            			ProtoReader.NoteObject(created, reader);
            			container = created;
            		}
            		number = reader.ReadInt32();
            		container.TownHallMana = number;
            		continue;
            	}
            	// Field 16: repeated int32 values appended to UsedChampions, with the same packed
            	// and unpacked handling and the same merge as field 2.
            	if(field != 16)
            	{
            	}
            	else
            	{
            		if (((object)container) == null)
            		{
            			global::SollaRix.Services.Containers.Raid.Maps.ReplayRaidMapContainer created = new global::SollaRix.Services.Containers.Raid.Maps.ReplayRaidMapContainer();
            			ProtoReader.NoteObject(created, reader);
            			container = created;
            		}
            		existingChampions = container.UsedChampions;
            		values = new List<int>();
            		if (reader.WireType != WireType.String)
            		{
            			number = reader.FieldNumber;
            		
            			do
            			{
            				values.Add(reader.ReadInt32());
            			}
            			while (reader.TryReadFieldHeader(number));
            		}
            		else
            		{
            			SubItemToken packedToken = ProtoReader.StartSubItem(reader);
            		
            			while(ProtoReader.HasSubValue(WireType.Variant, reader))
            			{
            				values.Add(reader.ReadInt32());
            			}
            		
            			ProtoReader.EndSubItem(packedToken, reader);
            		}
            		int[] source = existingChampions;
            		int length;
            		if (source == null)
            		{
            			length = 0;
            		}
            		else
            		{
            			length = source.Length;
            		}
            		number = length;
            		mergedChampions = new int[length + values.Count];
            		if(number != 0)
            		{
            			existingChampions.CopyTo(mergedChampions, 0);
            		}
            		values.CopyTo(mergedChampions, number);
            		if(((object)mergedChampions) != null)
            		{
            			container.UsedChampions = mergedChampions;
            		}
            		continue;
            	}
            	// Reached only for an unrecognised field number. The container is still created,
            	// so a message made only of unknown fields still produces an object; SkipField
            	// then discards the field's payload.
            	if (((object)container) == null)
            	{
            		global::SollaRix.Services.Containers.Raid.Maps.ReplayRaidMapContainer created = new global::SollaRix.Services.Containers.Raid.Maps.ReplayRaidMapContainer();
            		ProtoReader.NoteObject(created, reader);
            		container = created;
            	}
            	reader.SkipField();
            }
            // Covers an empty message, where the loop never ran, so the caller always receives an
            // instance.
            if (((object)container) == null)
            {
            	global::SollaRix.Services.Containers.Raid.Maps.ReplayRaidMapContainer created = new global::SollaRix.Services.Containers.Raid.Maps.ReplayRaidMapContainer();
            	ProtoReader.NoteObject(created, reader);
            	container = created;
            }
            return container;

        }

        /// <summary>
        /// Writes a RaidReplayRequestContainer as field 1 DebugMessage, field 2 OpResult and field
        /// 3 RaidId. The container must not be null, because GetType is called on it first. A null
        /// string, Nop, or a RaidId of 0 is not written at all.
        /// </summary>
        private static void Write(global::SollaRix.Services.Containers.Raid.RaidReplayRequestContainer container, ProtoWriter writer)
        {
        	// Only the exact type is accepted; a derived instance makes ThrowUnexpectedSubtype
        	// throw instead of writing a partial message.
        	if (container.GetType() != typeof(global::SollaRix.Services.Containers.Raid.RaidReplayRequestContainer)) TypeModel.ThrowUnexpectedSubtype(typeof(global::SollaRix.Services.Containers.Raid.RaidReplayRequestContainer), container.GetType());
        	string debugMessage = container.DebugMessage;
        	if (debugMessage == null)
        	{
        	}
        	else
        	{
        		ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
        		ProtoWriter.WriteString(debugMessage, writer);
        	}
        	global::SollaRix.Services.Enums.Network.OperationResult opResult = container.OpResult;
        	// Nop is left out of the stream, so the Nop case inside the switch is not reached from
        	// here. A reader merging into an existing object keeps that object's OpResult when the
        	// field is absent.
        	if (opResult != global::SollaRix.Services.Enums.Network.OperationResult.Nop)
        	{
        		ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
        		// Each named value is written as its number, matching the switch in the Read
        		// methods: Ok as 1, Error as 2, Warning as 3.
        		switch(opResult)
        		{
        			case global::SollaRix.Services.Enums.Network.OperationResult.Nop:
        				ProtoWriter.WriteInt32(0, writer);
        				break;
        			case global::SollaRix.Services.Enums.Network.OperationResult.Ok:
        				ProtoWriter.WriteInt32(1, writer);
        				break;
        			case global::SollaRix.Services.Enums.Network.OperationResult.Error:
        				ProtoWriter.WriteInt32(2, writer);
        				break;
        			case global::SollaRix.Services.Enums.Network.OperationResult.Warning:
        				ProtoWriter.WriteInt32(3, writer);
        				break;
        			default:
        				// A value outside the four named members cannot be encoded and makes
        				// ThrowEnumException throw.
        				ProtoWriter.ThrowEnumException(writer, opResult);
        				break;
        		}
        	}
        	else
        	{
        	}
        	int raidId = container.RaidId;
        	// A RaidId of 0 is omitted, so on reading it stays at the target's current value.
        	if (raidId != 0)
        	{
        		ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
        		ProtoWriter.WriteInt32(raidId, writer);
        	}
        	else
        	{
        	}

        }

        /// <summary>
        /// Reads a RaidReplayRequestContainer, using the same field numbers as the Write above and
        /// the same lazy creation, merge and skip rules as the replay map reader.
        /// </summary>
        private static global::SollaRix.Services.Containers.Raid.RaidReplayRequestContainer Read(global::SollaRix.Services.Containers.Raid.RaidReplayRequestContainer container, ProtoReader reader)
        {
            global::SollaRix.Services.Enums.Network.OperationResult opResult = default(global::SollaRix.Services.Enums.Network.OperationResult);
            int field;
            while ((field = reader.ReadFieldHeader()) > 0)
            {
            	string debugMessage;
            	// Field 1: DebugMessage; a null string keeps the existing value.
            	if(field != 1)
            	{
            	}
            	else
            	{
            		if (((object)container) == null)
            		{
            			global::SollaRix.Services.Containers.Raid.RaidReplayRequestContainer created = new global::SollaRix.Services.Containers.Raid.RaidReplayRequestContainer();
            			ProtoReader.NoteObject(created, reader);
            			container = created;
            		}
            		debugMessage = reader.ReadString();
            		if(debugMessage != null)
            		{
            			container.DebugMessage = debugMessage;
            		}
            		continue;
            	}
            	int number;
            	// Field 2: OperationResult as an int32, mapped through the same 0 to 3 table; any
            	// other number throws.
            	if(field != 2)
            	{
            	}
            	else
            	{
            		if (((object)container) == null)
            		{
            			global::SollaRix.Services.Containers.Raid.RaidReplayRequestContainer created = new global::SollaRix.Services.Containers.Raid.RaidReplayRequestContainer();
            			ProtoReader.NoteObject(created, reader);
            			container = created;
            		}
            		number = reader.ReadInt32();
            		switch(number)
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
            				reader.ThrowEnumException(typeof(global::SollaRix.Services.Enums.Network.OperationResult), number);
            				break;
            		}
            		container.OpResult = opResult;
            		continue;
            	}
            	// Field 3: RaidId, which overwrites the current value.
            	if(field != 3)
            	{
            	}
            	else
            	{
            		if (((object)container) == null)
            		{
            			global::SollaRix.Services.Containers.Raid.RaidReplayRequestContainer created = new global::SollaRix.Services.Containers.Raid.RaidReplayRequestContainer();
            			ProtoReader.NoteObject(created, reader);
            			container = created;
            		}
            		number = reader.ReadInt32();
            		container.RaidId = number;
            		continue;
            	}
            	// An unknown field still creates the container before SkipField discards the
            	// field.
            	if (((object)container) == null)
            	{
            		global::SollaRix.Services.Containers.Raid.RaidReplayRequestContainer created = new global::SollaRix.Services.Containers.Raid.RaidReplayRequestContainer();
            		ProtoReader.NoteObject(created, reader);
            		container = created;
            	}
            	reader.SkipField();
            }
            // An empty message yields a new instance, never null.
            if (((object)container) == null)
            {
            	global::SollaRix.Services.Containers.Raid.RaidReplayRequestContainer created = new global::SollaRix.Services.Containers.Raid.RaidReplayRequestContainer();
            	ProtoReader.NoteObject(created, reader);
            	container = created;
            }
            return container;

        }

        /// <summary>
        /// Writes a RaidStartContainer as field 1 DebugMessage, field 2 OpResult, field 3
        /// OpponentId and field 4 RaidId. It uses the same exact-type check and the same omission
        /// of null, Nop and zero values as the replay request writer.
        /// </summary>
        private static void Write(global::SollaRix.Services.Containers.Raid.RaidStartContainer container, ProtoWriter writer)
        {
        	if (container.GetType() != typeof(global::SollaRix.Services.Containers.Raid.RaidStartContainer)) TypeModel.ThrowUnexpectedSubtype(typeof(global::SollaRix.Services.Containers.Raid.RaidStartContainer), container.GetType());
        	string debugMessage = container.DebugMessage;
        	if (debugMessage == null)
        	{
        	}
        	else
        	{
        		ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
        		ProtoWriter.WriteString(debugMessage, writer);
        	}
        	global::SollaRix.Services.Enums.Network.OperationResult opResult = container.OpResult;
        	if (opResult != global::SollaRix.Services.Enums.Network.OperationResult.Nop)
        	{
        		ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
        		switch(opResult)
        		{
        			case global::SollaRix.Services.Enums.Network.OperationResult.Nop:
        				ProtoWriter.WriteInt32(0, writer);
        				break;
        			case global::SollaRix.Services.Enums.Network.OperationResult.Ok:
        				ProtoWriter.WriteInt32(1, writer);
        				break;
        			case global::SollaRix.Services.Enums.Network.OperationResult.Error:
        				ProtoWriter.WriteInt32(2, writer);
        				break;
        			case global::SollaRix.Services.Enums.Network.OperationResult.Warning:
        				ProtoWriter.WriteInt32(3, writer);
        				break;
        			default:
        				ProtoWriter.ThrowEnumException(writer, opResult);
        				break;
        		}
        	}
        	else
        	{
        	}
        	int opponentId = container.OpponentId;
        	// An OpponentId of 0 is not written, so a reader cannot tell 0 from an absent value.
        	if (opponentId != 0)
        	{
        		ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
        		ProtoWriter.WriteInt32(opponentId, writer);
        	}
        	else
        	{
        	}
        	int raidId = container.RaidId;
        	// A RaidId of 0 is omitted here as well; note that in this message RaidId is field 4,
        	// not field 3 as in the replay request.
        	if (raidId != 0)
        	{
        		ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer);
        		ProtoWriter.WriteInt32(raidId, writer);
        	}
        	else
        	{
        	}

        }

        /// <summary>
        /// Reads a RaidStartContainer using the field numbers of the Write above. Unknown fields
        /// are skipped, and the container is created on first use.
        /// </summary>
        private static global::SollaRix.Services.Containers.Raid.RaidStartContainer Read(global::SollaRix.Services.Containers.Raid.RaidStartContainer container, ProtoReader reader)
        {
            global::SollaRix.Services.Enums.Network.OperationResult opResult = default(global::SollaRix.Services.Enums.Network.OperationResult);
            int field;
            while ((field = reader.ReadFieldHeader()) > 0)
            {
            	string debugMessage;
            	if(field != 1)
            	{
            	}
            	else
            	{
            		if (((object)container) == null)
            		{
            			global::SollaRix.Services.Containers.Raid.RaidStartContainer created = new global::SollaRix.Services.Containers.Raid.RaidStartContainer();
            			ProtoReader.NoteObject(created, reader);
            			container = created;
            		}
            		debugMessage = reader.ReadString();
            		if(debugMessage != null)
            		{
            			container.DebugMessage = debugMessage;
            		}
            		continue;
            	}
            	int number;
            	// Field 2: OperationResult decoded through the 0 to 3 table; any other number
            	// throws.
            	if(field != 2)
            	{
            	}
            	else
            	{
            		if (((object)container) == null)
            		{
            			global::SollaRix.Services.Containers.Raid.RaidStartContainer created = new global::SollaRix.Services.Containers.Raid.RaidStartContainer();
            			ProtoReader.NoteObject(created, reader);
            			container = created;
            		}
            		number = reader.ReadInt32();
            		switch(number)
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
            				reader.ThrowEnumException(typeof(global::SollaRix.Services.Enums.Network.OperationResult), number);
            				break;
            		}
            		container.OpResult = opResult;
            		continue;
            	}
            	// Field 3: OpponentId, which overwrites the current value.
            	if(field != 3)
            	{
            	}
            	else
            	{
            		if (((object)container) == null)
            		{
            			global::SollaRix.Services.Containers.Raid.RaidStartContainer created = new global::SollaRix.Services.Containers.Raid.RaidStartContainer();
            			ProtoReader.NoteObject(created, reader);
            			container = created;
            		}
            		number = reader.ReadInt32();
            		container.OpponentId = number;
            		continue;
            	}
            	// Field 4: RaidId, which overwrites the current value.
            	if(field != 4)
            	{
            	}
            	else
            	{
            		if (((object)container) == null)
            		{
            			global::SollaRix.Services.Containers.Raid.RaidStartContainer created = new global::SollaRix.Services.Containers.Raid.RaidStartContainer();
            			ProtoReader.NoteObject(created, reader);
            			container = created;
            		}
            		number = reader.ReadInt32();
            		container.RaidId = number;
            		continue;
            	}
            	// The container is created even for an unknown field, then SkipField discards the
            	// field.
            	if (((object)container) == null)
            	{
            		global::SollaRix.Services.Containers.Raid.RaidStartContainer created = new global::SollaRix.Services.Containers.Raid.RaidStartContainer();
            		ProtoReader.NoteObject(created, reader);
            		container = created;
            	}
            	reader.SkipField();
            }
            if (((object)container) == null)
            {
            	global::SollaRix.Services.Containers.Raid.RaidStartContainer created = new global::SollaRix.Services.Containers.Raid.RaidStartContainer();
            	ProtoReader.NoteObject(created, reader);
            	container = created;
            }
            return container;

        }

        /// <summary>
        /// Writes a change-champion replay command as field 1 ChampionType, written only when it is
        /// not null, and field 2 StartRun, written only when it is true. Unlike the other writers
        /// in this class it does no exact-type check before writing.
        /// </summary>
        private static void Write(global::SollaRix.Services.Containers.Raid.Replay.Commands.ReplayRaidChangeChampionCommandContainer container, ProtoWriter writer)
        {
        	string championType = container.ChampionType;
        	if (championType == null)
        	{
        	}
        	else
        	{
        		ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
        		ProtoWriter.WriteString(championType, writer);
        	}
        	bool startRun = container.StartRun;
        	// False is the default and is never emitted. On reading, an absent field 2 leaves
        	// StartRun at the target's current value.
        	if (startRun)
        	{
        		ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
        		ProtoWriter.WriteBoolean(startRun, writer);
        	}
        	else
        	{
        	}

        }

        /// <summary>
        /// Reads a change-champion command using the field numbers of the Write above. A null
        /// target produces a new instance, an existing target is updated, and unknown fields are
        /// skipped.
        /// </summary>
        private static global::SollaRix.Services.Containers.Raid.Replay.Commands.ReplayRaidChangeChampionCommandContainer Read(global::SollaRix.Services.Containers.Raid.Replay.Commands.ReplayRaidChangeChampionCommandContainer container, ProtoReader reader)
        {
            int field;
            while ((field = reader.ReadFieldHeader()) > 0)
            {
            	string championType;
            	// Field 1: ChampionType; a null string keeps the existing value.
            	if(field != 1)
            	{
            	}
            	else
            	{
            		if (((object)container) == null)
            		{
            			global::SollaRix.Services.Containers.Raid.Replay.Commands.ReplayRaidChangeChampionCommandContainer created = new global::SollaRix.Services.Containers.Raid.Replay.Commands.ReplayRaidChangeChampionCommandContainer();
            			ProtoReader.NoteObject(created, reader);
            			container = created;
            		}
            		championType = reader.ReadString();
            		if(championType != null)
            		{
            			container.ChampionType = championType;
            		}
            		continue;
            	}
            	bool startRun;
            	// Field 2: StartRun read as a varint boolean. An explicit false on the wire does
            	// overwrite a true value.
            	if(field != 2)
            	{
            	}
            	else
            	{
            		if (((object)container) == null)
            		{
            			global::SollaRix.Services.Containers.Raid.Replay.Commands.ReplayRaidChangeChampionCommandContainer created = new global::SollaRix.Services.Containers.Raid.Replay.Commands.ReplayRaidChangeChampionCommandContainer();
            			ProtoReader.NoteObject(created, reader);
            			container = created;
            		}
            		startRun = reader.ReadBoolean();
            		container.StartRun = startRun;
            		continue;
            	}
            	// An unknown field still creates the container before the field is skipped.
            	if (((object)container) == null)
            	{
            		global::SollaRix.Services.Containers.Raid.Replay.Commands.ReplayRaidChangeChampionCommandContainer created = new global::SollaRix.Services.Containers.Raid.Replay.Commands.ReplayRaidChangeChampionCommandContainer();
            		ProtoReader.NoteObject(created, reader);
            		container = created;
            	}
            	reader.SkipField();
            }
            // An empty message yields a new command instance, so the method never returns null.
            if (((object)container) == null)
            {
            	global::SollaRix.Services.Containers.Raid.Replay.Commands.ReplayRaidChangeChampionCommandContainer created = new global::SollaRix.Services.Containers.Raid.Replay.Commands.ReplayRaidChangeChampionCommandContainer();
            	ProtoReader.NoteObject(created, reader);
            	container = created;
            }
            return container;
        }
    }
