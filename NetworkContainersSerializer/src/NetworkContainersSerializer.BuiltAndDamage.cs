public sealed partial class NetworkContainersSerializer : global::ProtoBuf.Meta.TypeModel
{
	private static void Write(global::SollaRix.Services.Containers.TowerBuildings.Completed.TbBuiltContainer tbBuiltContainer0, global::ProtoBuf.ProtoWriter protoWriter0)
	{
		// Only the exact type is accepted. An instance of a subclass is rejected rather than
		// written with the base layout, because this layout has no field that records a subtype.
		if (tbBuiltContainer0.GetType() != typeof(global::SollaRix.Services.Containers.TowerBuildings.Completed.TbBuiltContainer))
		{
			global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::SollaRix.Services.Containers.TowerBuildings.Completed.TbBuiltContainer), tbBuiltContainer0.GetType());
		}

		// Process Amount.
		if (tbBuiltContainer0.Amount != 0)
		{
			// A header packs field number and wire type into one varint, (1 << 3) | 0 = 8 here, so
			// this field costs one tag byte plus the value. Negative Amount values are still
			// written, and under standard protobuf int32 encoding they take 10 bytes.
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, protoWriter0);
			global::ProtoBuf.ProtoWriter.WriteInt32(tbBuiltContainer0.Amount, protoWriter0);
		}

		// Process DebugMessage.
		if (tbBuiltContainer0.DebugMessage != null)
		{
			// Wire type String is length-delimited. An empty string is still written with length
			// 0; only null is skipped, so null and "" round-trip as different values.
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, protoWriter0);
			global::ProtoBuf.ProtoWriter.WriteString(tbBuiltContainer0.DebugMessage, protoWriter0);
		}

		// Process OpResult.
		if (tbBuiltContainer0.OpResult != global::SollaRix.Services.Enums.Network.OperationResult.Nop)
		{
			// The wire numbers below come from these comparisons, not from the enum's underlying
			// values. A new OperationResult member therefore needs a matching branch here and in
			// each Read overload, or writing it reaches ThrowEnumException.
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, protoWriter0);
			if (tbBuiltContainer0.OpResult == global::SollaRix.Services.Enums.Network.OperationResult.Nop)
			{
				global::ProtoBuf.ProtoWriter.WriteInt32((int)0, protoWriter0);
			}
			else if (tbBuiltContainer0.OpResult == global::SollaRix.Services.Enums.Network.OperationResult.Ok)
			{
				global::ProtoBuf.ProtoWriter.WriteInt32((int)1, protoWriter0);
			}
			else if (tbBuiltContainer0.OpResult == global::SollaRix.Services.Enums.Network.OperationResult.Error)
			{
				global::ProtoBuf.ProtoWriter.WriteInt32((int)2, protoWriter0);
			}
			else if (tbBuiltContainer0.OpResult == global::SollaRix.Services.Enums.Network.OperationResult.Warning)
			{
				global::ProtoBuf.ProtoWriter.WriteInt32((int)3, protoWriter0);
			}
			else
			{
				// Any value outside the four listed members, such as an integer cast to the enum,
				// stops serialization here instead of emitting a number the reader would reject.
				global::ProtoBuf.ProtoWriter.ThrowEnumException(protoWriter0, tbBuiltContainer0.OpResult);
			}
		}

		// Process Position.
		global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.String, protoWriter0);
		// Position has no default check and is always written under field 4 as a length-delimited
		// sub-message. The token from StartSubItem must go back to EndSubItem after the nested
		// Write, so the writer can complete the length prefix.
		global::ProtoBuf.SubItemToken token0 = global::ProtoBuf.ProtoWriter.StartSubItem(null, protoWriter0);
		Write(tbBuiltContainer0.Position, protoWriter0);
		global::ProtoBuf.ProtoWriter.EndSubItem(token0, protoWriter0);

		// Process ResourceType.
		if (tbBuiltContainer0.ResourceType != default(global::SollaRix.Services.Enums.ResourceTypes))
		{
			// ResourceType goes out only as 1 to 4. A value equal to the enum default is skipped
			// above, so wire value 0 is never emitted, and the reader treats an incoming 0 as
			// invalid.
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Variant, protoWriter0);
			if (tbBuiltContainer0.ResourceType == global::SollaRix.Services.Enums.ResourceTypes.Gold)
			{
				global::ProtoBuf.ProtoWriter.WriteInt32((int)1, protoWriter0);
			}
			else if (tbBuiltContainer0.ResourceType == global::SollaRix.Services.Enums.ResourceTypes.Mana)
			{
				global::ProtoBuf.ProtoWriter.WriteInt32((int)2, protoWriter0);
			}
			else if (tbBuiltContainer0.ResourceType == global::SollaRix.Services.Enums.ResourceTypes.Gems)
			{
				global::ProtoBuf.ProtoWriter.WriteInt32((int)3, protoWriter0);
			}
			else if (tbBuiltContainer0.ResourceType == global::SollaRix.Services.Enums.ResourceTypes.Unknown)
			{
				global::ProtoBuf.ProtoWriter.WriteInt32((int)4, protoWriter0);
			}
			else
			{
				global::ProtoBuf.ProtoWriter.ThrowEnumException(protoWriter0, tbBuiltContainer0.ResourceType);
			}
		}

		// Process Rotation.
		if (tbBuiltContainer0.Rotation != 0)
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.Variant, protoWriter0);
			// Rotation is a byte sent as a varint. 0 is skipped, 1 to 127 take one byte, and 128
			// to 255 take two; for example, 200 becomes 0xC8 0x01.
			global::ProtoBuf.ProtoWriter.WriteByte(tbBuiltContainer0.Rotation, protoWriter0);
		}

		// Process TbType.
		if (tbBuiltContainer0.TbType != default(global::SollaRix.Services.Enums.TowerBuildings.TbTypes))
		{
			// TbType maps its fourteen listed members to 1 to 14 in this branch order. The Read
			// overload uses the same table, so both lists have to change together.
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.Variant, protoWriter0);
			if (tbBuiltContainer0.TbType == global::SollaRix.Services.Enums.TowerBuildings.TbTypes.GoldMine)
			{
				global::ProtoBuf.ProtoWriter.WriteInt32((int)1, protoWriter0);
			}
			else if (tbBuiltContainer0.TbType == global::SollaRix.Services.Enums.TowerBuildings.TbTypes.ManaMine)
			{
				global::ProtoBuf.ProtoWriter.WriteInt32((int)2, protoWriter0);
			}
			else if (tbBuiltContainer0.TbType == global::SollaRix.Services.Enums.TowerBuildings.TbTypes.StraightTile)
			{
				global::ProtoBuf.ProtoWriter.WriteInt32((int)3, protoWriter0);
			}
			else if (tbBuiltContainer0.TbType == global::SollaRix.Services.Enums.TowerBuildings.TbTypes.GoldStorage)
			{
				global::ProtoBuf.ProtoWriter.WriteInt32((int)4, protoWriter0);
			}
			else if (tbBuiltContainer0.TbType == global::SollaRix.Services.Enums.TowerBuildings.TbTypes.ManaStorage)
			{
				global::ProtoBuf.ProtoWriter.WriteInt32((int)5, protoWriter0);
			}
			else if (tbBuiltContainer0.TbType == global::SollaRix.Services.Enums.TowerBuildings.TbTypes.Trap)
			{
				global::ProtoBuf.ProtoWriter.WriteInt32((int)6, protoWriter0);
			}
			else if (tbBuiltContainer0.TbType == global::SollaRix.Services.Enums.TowerBuildings.TbTypes.Building)
			{
				global::ProtoBuf.ProtoWriter.WriteInt32((int)7, protoWriter0);
			}
			else if (tbBuiltContainer0.TbType == global::SollaRix.Services.Enums.TowerBuildings.TbTypes.TownHall)
			{
				global::ProtoBuf.ProtoWriter.WriteInt32((int)8, protoWriter0);
			}
			else if (tbBuiltContainer0.TbType == global::SollaRix.Services.Enums.TowerBuildings.TbTypes.Forge)
			{
				global::ProtoBuf.ProtoWriter.WriteInt32((int)9, protoWriter0);
			}
			else if (tbBuiltContainer0.TbType == global::SollaRix.Services.Enums.TowerBuildings.TbTypes.Tavern)
			{
				global::ProtoBuf.ProtoWriter.WriteInt32((int)10, protoWriter0);
			}
			else if (tbBuiltContainer0.TbType == global::SollaRix.Services.Enums.TowerBuildings.TbTypes.HutBuilder)
			{
				global::ProtoBuf.ProtoWriter.WriteInt32((int)11, protoWriter0);
			}
			else if (tbBuiltContainer0.TbType == global::SollaRix.Services.Enums.TowerBuildings.TbTypes.Portal)
			{
				global::ProtoBuf.ProtoWriter.WriteInt32((int)12, protoWriter0);
			}
			else if (tbBuiltContainer0.TbType == global::SollaRix.Services.Enums.TowerBuildings.TbTypes.LTurnTile)
			{
				global::ProtoBuf.ProtoWriter.WriteInt32((int)13, protoWriter0);
			}
			else if (tbBuiltContainer0.TbType == global::SollaRix.Services.Enums.TowerBuildings.TbTypes.TTurnTile)
			{
				global::ProtoBuf.ProtoWriter.WriteInt32((int)14, protoWriter0);
			}
			else
			{
				global::ProtoBuf.ProtoWriter.ThrowEnumException(protoWriter0, tbBuiltContainer0.TbType);
			}
		}

		// Process TowerBuildingClientId.
		if (tbBuiltContainer0.TowerBuildingClientId != 0)
		{
			// Client and server ids are independent fields. A zero id is not written, and it reads
			// back as zero only because the reader then never assigns that member.
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(8, global::ProtoBuf.WireType.Variant, protoWriter0);
			global::ProtoBuf.ProtoWriter.WriteInt32(tbBuiltContainer0.TowerBuildingClientId, protoWriter0);
		}

		// Process TowerBuildingServerId.
		if (tbBuiltContainer0.TowerBuildingServerId != 0)
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(9, global::ProtoBuf.WireType.Variant, protoWriter0);
			global::ProtoBuf.ProtoWriter.WriteInt32(tbBuiltContainer0.TowerBuildingServerId, protoWriter0);
		}
	}

	/// <summary>
	/// Deserializes one TbBuiltContainer by looping over field headers until ReadFieldHeader
	/// returns 0, which marks the end of the current message or sub-item. If the caller passes an
	/// existing instance, incoming fields overwrite its members and absent fields keep their
	/// current values. If it passes null, an instance is created on the first field seen, or at the
	/// end when the message is empty, so the result is never null.
	/// </summary>
	private static global::SollaRix.Services.Containers.TowerBuildings.Completed.TbBuiltContainer Read(global::SollaRix.Services.Containers.TowerBuildings.Completed.TbBuiltContainer tbBuiltContainer0, global::ProtoBuf.ProtoReader protoReader0)
	{
		int fieldNumber;
		while ((fieldNumber = protoReader0.ReadFieldHeader()) > 0)
		{
			if (fieldNumber == 1)
			{
				// Each branch creates the instance lazily and registers it with NoteObject before
				// any member is read, so the reader knows the object as soon as it exists. The
				// block repeats in every branch because any field can come first.
				if (tbBuiltContainer0 == null)
				{
					tbBuiltContainer0 = new global::SollaRix.Services.Containers.TowerBuildings.Completed.TbBuiltContainer();
					global::ProtoBuf.ProtoReader.NoteObject(tbBuiltContainer0, protoReader0);
				}

				// Process Amount.
				tbBuiltContainer0.Amount = protoReader0.ReadInt32();
			}
			else if (fieldNumber == 2)
			{
				if (tbBuiltContainer0 == null)
				{
					tbBuiltContainer0 = new global::SollaRix.Services.Containers.TowerBuildings.Completed.TbBuiltContainer();
					global::ProtoBuf.ProtoReader.NoteObject(tbBuiltContainer0, protoReader0);
				}

				// Process DebugMessage.
				string debugMessage0 = protoReader0.ReadString();

				// Null is not assigned, so a null from the reader leaves any existing DebugMessage
				// untouched.
				if (debugMessage0 != null)
				{
					tbBuiltContainer0.DebugMessage = debugMessage0;
				}
			}
			else if (fieldNumber == 3)
			{
				if (tbBuiltContainer0 == null)
				{
					tbBuiltContainer0 = new global::SollaRix.Services.Containers.TowerBuildings.Completed.TbBuiltContainer();
					global::ProtoBuf.ProtoReader.NoteObject(tbBuiltContainer0, protoReader0);
				}

				// Process OpResult.
				int typeEnum0 = protoReader0.ReadInt32();

				global::SollaRix.Services.Enums.Network.OperationResult value0;

				// This mirrors the writer's table: 0 to 3 map to Nop, Ok, Error and Warning.
				// Unlike the writer, this reader accepts 0, so an explicit Nop on the wire is read
				// without error.
				if (typeEnum0 == 0)
				{
					value0 = global::SollaRix.Services.Enums.Network.OperationResult.Nop;
				}
				else if (typeEnum0 == 1)
				{
					value0 = global::SollaRix.Services.Enums.Network.OperationResult.Ok;
				}
				else if (typeEnum0 == 2)
				{
					value0 = global::SollaRix.Services.Enums.Network.OperationResult.Error;
				}
				else if (typeEnum0 == 3)
				{
					value0 = global::SollaRix.Services.Enums.Network.OperationResult.Warning;
				}
				else
				{
					protoReader0.ThrowEnumException(typeof(SollaRix.Services.Enums.Network.OperationResult), typeEnum0);
					// This assignment only keeps value0 definitely assigned under C# rules, since
					// the language cannot know that the preceding call throws.
					value0 = global::SollaRix.Services.Enums.Network.OperationResult.Nop;
				}

				tbBuiltContainer0.OpResult = value0;
			}
			else if (fieldNumber == 4)
			{
				if (tbBuiltContainer0 == null)
				{
					tbBuiltContainer0 = new global::SollaRix.Services.Containers.TowerBuildings.Completed.TbBuiltContainer();
					global::ProtoBuf.ProtoReader.NoteObject(tbBuiltContainer0, protoReader0);
				}

				// Process Position.
				global::SollaRix.Services.IntVector2 value1 = tbBuiltContainer0.Position;

				global::ProtoBuf.SubItemToken token0 = global::ProtoBuf.ProtoReader.StartSubItem(protoReader0);

				value1 = Read(value1, protoReader0);

				global::ProtoBuf.ProtoReader.EndSubItem(token0, protoReader0);

				tbBuiltContainer0.Position = value1;
			}
			else if (fieldNumber == 5)
			{
				if (tbBuiltContainer0 == null)
				{
					tbBuiltContainer0 = new global::SollaRix.Services.Containers.TowerBuildings.Completed.TbBuiltContainer();
					global::ProtoBuf.ProtoReader.NoteObject(tbBuiltContainer0, protoReader0);
				}

				// Process ResourceType.
				int typeEnum1 = protoReader0.ReadInt32();

				global::SollaRix.Services.Enums.ResourceTypes value3;

				// Only 1 to 4 are valid. 0 or any larger number goes to ThrowEnumException, which
				// matches the writer, since it never emits 0 for this field.
				if (typeEnum1 == 1)
				{
					value3 = global::SollaRix.Services.Enums.ResourceTypes.Gold;
				}
				else if (typeEnum1 == 2)
				{
					value3 = global::SollaRix.Services.Enums.ResourceTypes.Mana;
				}
				else if (typeEnum1 == 3)
				{
					value3 = global::SollaRix.Services.Enums.ResourceTypes.Gems;
				}
				else if (typeEnum1 == 4)
				{
					value3 = global::SollaRix.Services.Enums.ResourceTypes.Unknown;
				}
				else
				{
					protoReader0.ThrowEnumException(typeof(SollaRix.Services.Enums.ResourceTypes), typeEnum1);
					value3 = default(global::SollaRix.Services.Enums.ResourceTypes);
				}

				tbBuiltContainer0.ResourceType = value3;
			}
			else if (fieldNumber == 6)
			{
				if (tbBuiltContainer0 == null)
				{
					tbBuiltContainer0 = new global::SollaRix.Services.Containers.TowerBuildings.Completed.TbBuiltContainer();
					global::ProtoBuf.ProtoReader.NoteObject(tbBuiltContainer0, protoReader0);
				}

				// Process Rotation.
				byte value4 = protoReader0.ReadByte();

				// This reverses the writer's WriteByte, so rotation values 0 to 255 round-trip
				// unchanged.
				tbBuiltContainer0.Rotation = value4;
			}
			else if (fieldNumber == 7)
			{
				if (tbBuiltContainer0 == null)
				{
					tbBuiltContainer0 = new global::SollaRix.Services.Containers.TowerBuildings.Completed.TbBuiltContainer();
					global::ProtoBuf.ProtoReader.NoteObject(tbBuiltContainer0, protoReader0);
				}

				// Process TbType.
				int typeEnum2 = protoReader0.ReadInt32();

				global::SollaRix.Services.Enums.TowerBuildings.TbTypes value5;

				// Wire values 1 to 14 map back to TbType members in the same order the writer
				// uses. 0, or 15 and above, are rejected through ThrowEnumException.
				if (typeEnum2 == 1)
				{
					value5 = global::SollaRix.Services.Enums.TowerBuildings.TbTypes.GoldMine;
				}
				else if (typeEnum2 == 2)
				{
					value5 = global::SollaRix.Services.Enums.TowerBuildings.TbTypes.ManaMine;
				}
				else if (typeEnum2 == 3)
				{
					value5 = global::SollaRix.Services.Enums.TowerBuildings.TbTypes.StraightTile;
				}
				else if (typeEnum2 == 4)
				{
					value5 = global::SollaRix.Services.Enums.TowerBuildings.TbTypes.GoldStorage;
				}
				else if (typeEnum2 == 5)
				{
					value5 = global::SollaRix.Services.Enums.TowerBuildings.TbTypes.ManaStorage;
				}
				else if (typeEnum2 == 6)
				{
					value5 = global::SollaRix.Services.Enums.TowerBuildings.TbTypes.Trap;
				}
				else if (typeEnum2 == 7)
				{
					value5 = global::SollaRix.Services.Enums.TowerBuildings.TbTypes.Building;
				}
				else if (typeEnum2 == 8)
				{
					value5 = global::SollaRix.Services.Enums.TowerBuildings.TbTypes.TownHall;
				}
				else if (typeEnum2 == 9)
				{
					value5 = global::SollaRix.Services.Enums.TowerBuildings.TbTypes.Forge;
				}
				else if (typeEnum2 == 10)
				{
					value5 = global::SollaRix.Services.Enums.TowerBuildings.TbTypes.Tavern;
				}
				else if (typeEnum2 == 11)
				{
					value5 = global::SollaRix.Services.Enums.TowerBuildings.TbTypes.HutBuilder;
				}
				else if (typeEnum2 == 12)
				{
					value5 = global::SollaRix.Services.Enums.TowerBuildings.TbTypes.Portal;
				}
				else if (typeEnum2 == 13)
				{
					value5 = global::SollaRix.Services.Enums.TowerBuildings.TbTypes.LTurnTile;
				}
				else if (typeEnum2 == 14)
				{
					value5 = global::SollaRix.Services.Enums.TowerBuildings.TbTypes.TTurnTile;
				}
				else
				{
					protoReader0.ThrowEnumException(typeof(SollaRix.Services.Enums.TowerBuildings.TbTypes), typeEnum2);
					value5 = default(global::SollaRix.Services.Enums.TowerBuildings.TbTypes);
				}

				tbBuiltContainer0.TbType = value5;
			}
			else if (fieldNumber == 8)
			{
				if (tbBuiltContainer0 == null)
				{
					tbBuiltContainer0 = new global::SollaRix.Services.Containers.TowerBuildings.Completed.TbBuiltContainer();
					global::ProtoBuf.ProtoReader.NoteObject(tbBuiltContainer0, protoReader0);
				}

				// Process TowerBuildingClientId.
				int value6 = protoReader0.ReadInt32();

				tbBuiltContainer0.TowerBuildingClientId = value6;
			}
			else if (fieldNumber == 9)
			{
				if (tbBuiltContainer0 == null)
				{
					tbBuiltContainer0 = new global::SollaRix.Services.Containers.TowerBuildings.Completed.TbBuiltContainer();
					global::ProtoBuf.ProtoReader.NoteObject(tbBuiltContainer0, protoReader0);
				}

				// Process TowerBuildingServerId.
				int value7 = protoReader0.ReadInt32();

				tbBuiltContainer0.TowerBuildingServerId = value7;
			}
			else
			{
				// Field numbers this layout does not define are passed over by SkipField, which
				// uses the header's wire type to know how many bytes to consume, so they do not
				// break reading. The instance is still created, so a message made only of such
				// fields still yields an object.
				if (tbBuiltContainer0 == null)
				{
					tbBuiltContainer0 = new global::SollaRix.Services.Containers.TowerBuildings.Completed.TbBuiltContainer();
					global::ProtoBuf.ProtoReader.NoteObject(tbBuiltContainer0, protoReader0);
				}

				protoReader0.SkipField();
			}
		}

		// This is reached when the message had no fields and no instance was passed in. Returning
		// a fresh default instance keeps the result non-null.
		if (tbBuiltContainer0 == null)
		{
			tbBuiltContainer0 = new global::SollaRix.Services.Containers.TowerBuildings.Completed.TbBuiltContainer();
			global::ProtoBuf.ProtoReader.NoteObject(tbBuiltContainer0, protoReader0);
		}

		return tbBuiltContainer0;
	}

	/// <summary>
	/// Serializes a TBBuiltListContainer: DebugMessage as field 1, OpResult as field 2, then each
	/// element of TbBuiltContainers as its own field 3 sub-message, the usual protobuf form for a
	/// repeated message.
	/// </summary>
	private static void Write(global::SollaRix.Services.Containers.TowerBuildings.Completed.TBBuiltListContainer tBBuiltListContainer0, global::ProtoBuf.ProtoWriter protoWriter1)
	{
		if (tBBuiltListContainer0.GetType() != typeof(global::SollaRix.Services.Containers.TowerBuildings.Completed.TBBuiltListContainer))
		{
			global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::SollaRix.Services.Containers.TowerBuildings.Completed.TBBuiltListContainer), tBBuiltListContainer0.GetType());
		}

		// Process DebugMessage.
		if (tBBuiltListContainer0.DebugMessage != null)
		{
			// DebugMessage is field 1 here but field 2 in TbBuiltContainer. Field numbers belong
			// to each message type, so each Read overload must follow the numbering of its own
			// Write.
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, protoWriter1);
			global::ProtoBuf.ProtoWriter.WriteString(tBBuiltListContainer0.DebugMessage, protoWriter1);
		}

		// Process OpResult.
		if (tBBuiltListContainer0.OpResult != global::SollaRix.Services.Enums.Network.OperationResult.Nop)
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, protoWriter1);
			if (tBBuiltListContainer0.OpResult == global::SollaRix.Services.Enums.Network.OperationResult.Nop)
			{
				global::ProtoBuf.ProtoWriter.WriteInt32((int)0, protoWriter1);
			}
			else if (tBBuiltListContainer0.OpResult == global::SollaRix.Services.Enums.Network.OperationResult.Ok)
			{
				global::ProtoBuf.ProtoWriter.WriteInt32((int)1, protoWriter1);
			}
			else if (tBBuiltListContainer0.OpResult == global::SollaRix.Services.Enums.Network.OperationResult.Error)
			{
				global::ProtoBuf.ProtoWriter.WriteInt32((int)2, protoWriter1);
			}
			else if (tBBuiltListContainer0.OpResult == global::SollaRix.Services.Enums.Network.OperationResult.Warning)
			{
				global::ProtoBuf.ProtoWriter.WriteInt32((int)3, protoWriter1);
			}
			else
			{
				global::ProtoBuf.ProtoWriter.ThrowEnumException(protoWriter1, tBBuiltListContainer0.OpResult);
			}
		}

		// Process TbBuiltContainers.
		if (tBBuiltListContainer0.TbBuiltContainers != null)
		{
			// Every element gets its own header and length prefix. Null elements are skipped, so
			// [a, null, b] reads back as the two-element array [a, b], and element positions can
			// shift.
			foreach (global::SollaRix.Services.Containers.TowerBuildings.Completed.TbBuiltContainer item0 in tBBuiltListContainer0.TbBuiltContainers)
			{
				if (item0 != null)
				{
					global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, protoWriter1);
					// StartSubItem opens a length-delimited block, the nested Write emits the
					// item's fields into it, and EndSubItem with the same token closes it. These
					// three calls must stay paired in this order for every element.
					global::ProtoBuf.SubItemToken token0 = global::ProtoBuf.ProtoWriter.StartSubItem(item0, protoWriter1);
					Write(item0, protoWriter1);
					global::ProtoBuf.ProtoWriter.EndSubItem(token0, protoWriter1);
				}

			}
		}
	}

	/// <summary>
	/// Deserializes a TBBuiltListContainer with the same pattern as the TbBuiltContainer reader:
	/// create lazily, merge onto an existing instance, skip unknown fields. Field 3 occurrences are
	/// appended to TbBuiltContainers rather than replacing it.
	/// </summary>
	private static global::SollaRix.Services.Containers.TowerBuildings.Completed.TBBuiltListContainer Read(global::SollaRix.Services.Containers.TowerBuildings.Completed.TBBuiltListContainer tBBuiltListContainer0, global::ProtoBuf.ProtoReader protoReader1)
	{
		int fieldNumber;
		while ((fieldNumber = protoReader1.ReadFieldHeader()) > 0)
		{
			if (fieldNumber == 1)
			{
				if (tBBuiltListContainer0 == null)
				{
					tBBuiltListContainer0 = new global::SollaRix.Services.Containers.TowerBuildings.Completed.TBBuiltListContainer();
					global::ProtoBuf.ProtoReader.NoteObject(tBBuiltListContainer0, protoReader1);
				}

				// Process DebugMessage.
				string debugMessage0 = protoReader1.ReadString();

				if (debugMessage0 != null)
				{
					tBBuiltListContainer0.DebugMessage = debugMessage0;
				}
			}
			else if (fieldNumber == 2)
			{
				if (tBBuiltListContainer0 == null)
				{
					tBBuiltListContainer0 = new global::SollaRix.Services.Containers.TowerBuildings.Completed.TBBuiltListContainer();
					global::ProtoBuf.ProtoReader.NoteObject(tBBuiltListContainer0, protoReader1);
				}

				// Process OpResult.
				int typeEnum0 = protoReader1.ReadInt32();

				global::SollaRix.Services.Enums.Network.OperationResult value0;

				if (typeEnum0 == 0)
				{
					value0 = global::SollaRix.Services.Enums.Network.OperationResult.Nop;
				}
				else if (typeEnum0 == 1)
				{
					value0 = global::SollaRix.Services.Enums.Network.OperationResult.Ok;
				}
				else if (typeEnum0 == 2)
				{
					value0 = global::SollaRix.Services.Enums.Network.OperationResult.Error;
				}
				else if (typeEnum0 == 3)
				{
					value0 = global::SollaRix.Services.Enums.Network.OperationResult.Warning;
				}
				else
				{
					protoReader1.ThrowEnumException(typeof(SollaRix.Services.Enums.Network.OperationResult), typeEnum0);
					value0 = global::SollaRix.Services.Enums.Network.OperationResult.Nop;
				}

				tBBuiltListContainer0.OpResult = value0;
			}
			else if (fieldNumber == 3)
			{
				if (tBBuiltListContainer0 == null)
				{
					tBBuiltListContainer0 = new global::SollaRix.Services.Containers.TowerBuildings.Completed.TBBuiltListContainer();
					global::ProtoBuf.ProtoReader.NoteObject(tBBuiltListContainer0, protoReader1);
				}

				// Process TbBuiltContainers.
				global::SollaRix.Services.Containers.TowerBuildings.Completed.TbBuiltContainer[] value3 = tBBuiltListContainer0.TbBuiltContainers;

				// Collects a run of consecutive field 3 items. TryReadFieldHeader(num0) consumes
				// the next header only when it has the same field number, so the loop stops at the
				// first different field or at the end, leaving that header for the outer loop.
				global::System.Collections.Generic.List<SollaRix.Services.Containers.TowerBuildings.Completed.TbBuiltContainer> list0 = new global::System.Collections.Generic.List<SollaRix.Services.Containers.TowerBuildings.Completed.TbBuiltContainer>();
				int num0 = protoReader1.FieldNumber;

				do
				{
					global::SollaRix.Services.Containers.TowerBuildings.Completed.TbBuiltContainer item0;

					global::ProtoBuf.SubItemToken token0 = global::ProtoBuf.ProtoReader.StartSubItem(protoReader1);

					// Each element is read with a null target, so every element is a new instance
					// rather than being merged into an existing one.
					item0 = Read((global::SollaRix.Services.Containers.TowerBuildings.Completed.TbBuiltContainer)null, protoReader1);

					global::ProtoBuf.ProtoReader.EndSubItem(token0, protoReader1);
					list0.Add(item0);
				} while (protoReader1.TryReadFieldHeader(num0));

				// Builds a new array sized to the old length plus the new count, then copies the
				// old items first and the run after them. For example, an existing array of 2 and
				// a run of 3 give a length-5 array with the run at indexes 2 to 4. If field 3
				// appears again later in a separate run, that run is appended in the same way.
				global::SollaRix.Services.Containers.TowerBuildings.Completed.TbBuiltContainer[] array0 = value3;

				int num1;

				if (value3 == null)
				{
					num1 = 0;
				}
				else
				{
					num1 = array0.Length;
				}

				// num0 is reused here as the copy offset rather than the field number, which the
				// loop above no longer needs.
				num0 = num1;
				global::SollaRix.Services.Containers.TowerBuildings.Completed.TbBuiltContainer[] values0 = new global::SollaRix.Services.Containers.TowerBuildings.Completed.TbBuiltContainer[num1 + list0.Count];
				if (num0 != 0)
				{
					value3.CopyTo(values0, 0);
				}

				list0.CopyTo(values0, num0);

				if (values0 != null)
				{
					tBBuiltListContainer0.TbBuiltContainers = values0;
				}
			}
			else
			{
				if (tBBuiltListContainer0 == null)
				{
					tBBuiltListContainer0 = new global::SollaRix.Services.Containers.TowerBuildings.Completed.TBBuiltListContainer();
					global::ProtoBuf.ProtoReader.NoteObject(tBBuiltListContainer0, protoReader1);
				}

				protoReader1.SkipField();
			}
		}

		if (tBBuiltListContainer0 == null)
		{
			tBBuiltListContainer0 = new global::SollaRix.Services.Containers.TowerBuildings.Completed.TBBuiltListContainer();
			global::ProtoBuf.ProtoReader.NoteObject(tBBuiltListContainer0, protoReader1);
		}

		return tBBuiltListContainer0;
	}

	/// <summary>
	/// Serializes a StructuresDamageListContainer: each client id as its own field 1 varint, then
	/// DebugMessage as field 2 and OpResult as field 3.
	/// </summary>
	private static void Write(global::SollaRix.Services.Containers.TowerBuildings.Damage.StructuresDamageListContainer structuresDamageListContainer0, global::ProtoBuf.ProtoWriter protoWriter0)
	{
		// Process DamagedBuildingsClientIds.
		if (structuresDamageListContainer0.DamagedBuildingsClientIds != null)
		{
			// Ids are written unpacked, one header per value. Zero ids are written too, because no
			// default check applies inside the list. A null or empty list writes nothing, so the
			// reader never touches the target's list.
			foreach (int item0 in structuresDamageListContainer0.DamagedBuildingsClientIds)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, protoWriter0);
				global::ProtoBuf.ProtoWriter.WriteInt32(item0, protoWriter0);
			}
		}

		// Process DebugMessage.
		if (structuresDamageListContainer0.DebugMessage != null)
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, protoWriter0);
			global::ProtoBuf.ProtoWriter.WriteString(structuresDamageListContainer0.DebugMessage, protoWriter0);
		}

		// Process OpResult.
		if (structuresDamageListContainer0.OpResult != global::SollaRix.Services.Enums.Network.OperationResult.Nop)
		{
			// OpResult is field 3 in this message but uses the same 0 to 3 wire table as the other
			// writers.
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, protoWriter0);
			if (structuresDamageListContainer0.OpResult == global::SollaRix.Services.Enums.Network.OperationResult.Nop)
			{
				global::ProtoBuf.ProtoWriter.WriteInt32((int)0, protoWriter0);
			}
			else if (structuresDamageListContainer0.OpResult == global::SollaRix.Services.Enums.Network.OperationResult.Ok)
			{
				global::ProtoBuf.ProtoWriter.WriteInt32((int)1, protoWriter0);
			}
			else if (structuresDamageListContainer0.OpResult == global::SollaRix.Services.Enums.Network.OperationResult.Error)
			{
				global::ProtoBuf.ProtoWriter.WriteInt32((int)2, protoWriter0);
			}
			else if (structuresDamageListContainer0.OpResult == global::SollaRix.Services.Enums.Network.OperationResult.Warning)
			{
				global::ProtoBuf.ProtoWriter.WriteInt32((int)3, protoWriter0);
			}
			else
			{
				global::ProtoBuf.ProtoWriter.ThrowEnumException(protoWriter0, structuresDamageListContainer0.OpResult);
			}
		}
	}

	/// <summary>
	/// Deserializes a StructuresDamageListContainer. Field 1 values are added to the id list, and
	/// the other fields follow the same lazy-create, skip-unknown pattern as the readers above.
	/// </summary>
	private static global::SollaRix.Services.Containers.TowerBuildings.Damage.StructuresDamageListContainer Read(global::SollaRix.Services.Containers.TowerBuildings.Damage.StructuresDamageListContainer structuresDamageListContainer0, global::ProtoBuf.ProtoReader protoReader0)
	{
		int fieldNumber;
		while ((fieldNumber = protoReader0.ReadFieldHeader()) > 0)
		{
			if (fieldNumber == 1)
			{
				if (structuresDamageListContainer0 == null)
				{
					structuresDamageListContainer0 = new global::SollaRix.Services.Containers.TowerBuildings.Damage.StructuresDamageListContainer();
					global::ProtoBuf.ProtoReader.NoteObject(structuresDamageListContainer0, protoReader0);
				}

				// Process DamagedBuildingsClientIds.
				System.Collections.Generic.List<int> list0 = structuresDamageListContainer0.DamagedBuildingsClientIds;

				System.Collections.Generic.List<int> value0 = list0;

				if (list0 == null)
				{
					list0 = new System.Collections.Generic.List<int>();
				}

				// Both encodings of a repeated int32 are accepted. One is separate Variant fields,
				// as this file's writer emits. The other is a single packed length-delimited block
				// (wire type String), whose varints are read until the block is used up.
				if (protoReader0.WireType != global::ProtoBuf.WireType.String)
				{
					// Only consecutive field 1 entries are taken in this loop. A later, separate
					// field 1 re-enters this branch and appends to the same list.
					int num0 = protoReader0.FieldNumber;
					do
					{
						list0.Add(protoReader0.ReadInt32());
					} while (protoReader0.TryReadFieldHeader(num0));
				}
				else
				{
					global::ProtoBuf.SubItemToken token0 = global::ProtoBuf.ProtoReader.StartSubItem(protoReader0);
					while (global::ProtoBuf.ProtoReader.HasSubValue(global::ProtoBuf.WireType.Variant, protoReader0))
					{
						list0.Add(protoReader0.ReadInt32());
					}
					global::ProtoBuf.ProtoReader.EndSubItem(token0, protoReader0);
				}

				// If the original list was filled in place, the property already holds it and
				// needs no assignment, so value0 becomes null. Only a newly created list is
				// assigned.
				value0 = ReferenceEquals(value0, list0) ? null : list0;

				if (value0 != null)
				{
					structuresDamageListContainer0.DamagedBuildingsClientIds = value0;
				}
			}
			else if (fieldNumber == 2)
			{
				if (structuresDamageListContainer0 == null)
				{
					structuresDamageListContainer0 = new global::SollaRix.Services.Containers.TowerBuildings.Damage.StructuresDamageListContainer();
					global::ProtoBuf.ProtoReader.NoteObject(structuresDamageListContainer0, protoReader0);
				}

				// Process DebugMessage.
				string debugMessage0 = protoReader0.ReadString();

				if (debugMessage0 != null)
				{
					structuresDamageListContainer0.DebugMessage = debugMessage0;
				}
			}
			else if (fieldNumber == 3)
			{
				if (structuresDamageListContainer0 == null)
				{
					structuresDamageListContainer0 = new global::SollaRix.Services.Containers.TowerBuildings.Damage.StructuresDamageListContainer();
					global::ProtoBuf.ProtoReader.NoteObject(structuresDamageListContainer0, protoReader0);
				}

				// Process OpResult.
				int typeEnum0 = protoReader0.ReadInt32();

				global::SollaRix.Services.Enums.Network.OperationResult value2;

				if (typeEnum0 == 0)
				{
					value2 = global::SollaRix.Services.Enums.Network.OperationResult.Nop;
				}
				else if (typeEnum0 == 1)
				{
					value2 = global::SollaRix.Services.Enums.Network.OperationResult.Ok;
				}
				else if (typeEnum0 == 2)
				{
					value2 = global::SollaRix.Services.Enums.Network.OperationResult.Error;
				}
				else if (typeEnum0 == 3)
				{
					value2 = global::SollaRix.Services.Enums.Network.OperationResult.Warning;
				}
				else
				{
					protoReader0.ThrowEnumException(typeof(SollaRix.Services.Enums.Network.OperationResult), typeEnum0);
					value2 = global::SollaRix.Services.Enums.Network.OperationResult.Nop;
				}

				structuresDamageListContainer0.OpResult = value2;
			}
			else
			{
				if (structuresDamageListContainer0 == null)
				{
					structuresDamageListContainer0 = new global::SollaRix.Services.Containers.TowerBuildings.Damage.StructuresDamageListContainer();
					global::ProtoBuf.ProtoReader.NoteObject(structuresDamageListContainer0, protoReader0);
				}

				protoReader0.SkipField();
			}
		}

		// This covers an empty message with no instance passed in. The fresh instance keeps
		// whatever DamagedBuildingsClientIds its constructor sets, since no field 1 was read.
		if (structuresDamageListContainer0 == null)
		{
			structuresDamageListContainer0 = new global::SollaRix.Services.Containers.TowerBuildings.Damage.StructuresDamageListContainer();
			global::ProtoBuf.ProtoReader.NoteObject(structuresDamageListContainer0, protoReader0);
		}

		return structuresDamageListContainer0;
	}
}
