/*
 * Hand-written protobuf-net serialization for three network containers: a sequence item, a list of
 * sequence items, and a shield process container. Each Write confirms the runtime type is exactly
 * the declared container. It then emits only non-default properties, in ascending field-number
 * order, and turns each enum into a fixed wire integer through a switch. Each Read consumes field
 * headers until the current message or sub-item ends, creating the container on first need and
 * skipping unknown field numbers. The list container nests item containers as length-prefixed
 * sub-items, so its Write and Read call the item Write and Read between StartSubItem and
 * EndSubItem.
 */
using System;
using ProtoBuf;
using ProtoBuf.Meta;

public sealed partial class NetworkContainersSerializer : TypeModel
{
	/// <summary>
	/// Writes a sequence item as up to nine fields (1 string, 2 to 9 varints). Zero ints, a null
	/// DebugMessage and enums whose underlying value is zero are left out. A reader will then keep
	/// whatever the target already holds for them.
	/// </summary>
	private static void Write(SollaRix.Services.Containers.Sequences.SequenceItemContainer container, ProtoWriter writer)
	{
		var type = container.GetType();
		// Only the exact type is accepted, because a derived instance would lose its extra members
		// under this fixed field layout; ThrowUnexpectedSubtype handles the mismatch.
		if (type != typeof(SollaRix.Services.Containers.Sequences.SequenceItemContainer))
		{
			ThrowUnexpectedSubtype(typeof(SollaRix.Services.Containers.Sequences.SequenceItemContainer), type);
		}
		string field = container.DebugMessage;
		if (field != null)
		{
			// Length-delimited header: the string is written as a byte length followed by its
			// UTF-8 bytes.
			ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
			ProtoWriter.WriteString(field, writer);
		}
		int field2 = container.Id;
		if (field2 != 0)
		{
			ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
			ProtoWriter.WriteInt32(field2, writer);
		}
		int field3 = container.MaxUpgradeLevel;
		if (field3 != 0)
		{
			ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
			ProtoWriter.WriteInt32(field3, writer);
		}
		SollaRix.Services.Enums.Network.OperationResult field4 = container.OpResult;
		// The test compares the enum's underlying value with zero, so a member backed by zero is
		// never written, even though the switch below has a case for Nop.
		if (field4 != 0)
		{
			ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer);
			// Wire numbers are fixed per member rather than taken from the enum's underlying
			// values. Renumbering the enum in code therefore does not change the wire format, but
			// adding a member needs a case here and in Read.
			switch (field4)
			{
			case SollaRix.Services.Enums.Network.OperationResult.Nop:
				ProtoWriter.WriteInt32(0, writer);
				break;
			case SollaRix.Services.Enums.Network.OperationResult.Ok:
				ProtoWriter.WriteInt32(1, writer);
				break;
			case SollaRix.Services.Enums.Network.OperationResult.Error:
				ProtoWriter.WriteInt32(2, writer);
				break;
			case SollaRix.Services.Enums.Network.OperationResult.Warning:
				ProtoWriter.WriteInt32(3, writer);
				break;
			// Any value without a case, such as a cast integer outside the listed members, is
			// rejected here rather than written as an unknown number.
			default:
				ProtoWriter.ThrowEnumException(writer, field4);
				break;
			}
		}
		int field5 = container.Quantity;
		if (field5 != 0)
		{
			ProtoWriter.WriteFieldHeader(5, WireType.Variant, writer);
			ProtoWriter.WriteInt32(field5, writer);
		}
		int field6 = container.SequenceIndex;
		if (field6 != 0)
		{
			ProtoWriter.WriteFieldHeader(6, WireType.Variant, writer);
			ProtoWriter.WriteInt32(field6, writer);
		}
		SollaRix.Services.Enums.TowerBuildings.TbTypes field7 = container.TbType;
		if (field7 != 0)
		{
			ProtoWriter.WriteFieldHeader(7, WireType.Variant, writer);
			// TbTypes is mapped to wire values 1 to 14 with no wire 0. For example, Forge is sent
			// as 9 and read back as Forge by the matching switch in Read.
			switch (field7)
			{
			case SollaRix.Services.Enums.TowerBuildings.TbTypes.GoldMine:
				ProtoWriter.WriteInt32(1, writer);
				break;
			case SollaRix.Services.Enums.TowerBuildings.TbTypes.ManaMine:
				ProtoWriter.WriteInt32(2, writer);
				break;
			case SollaRix.Services.Enums.TowerBuildings.TbTypes.StraightTile:
				ProtoWriter.WriteInt32(3, writer);
				break;
			case SollaRix.Services.Enums.TowerBuildings.TbTypes.GoldStorage:
				ProtoWriter.WriteInt32(4, writer);
				break;
			case SollaRix.Services.Enums.TowerBuildings.TbTypes.ManaStorage:
				ProtoWriter.WriteInt32(5, writer);
				break;
			case SollaRix.Services.Enums.TowerBuildings.TbTypes.Trap:
				ProtoWriter.WriteInt32(6, writer);
				break;
			case SollaRix.Services.Enums.TowerBuildings.TbTypes.Building:
				ProtoWriter.WriteInt32(7, writer);
				break;
			case SollaRix.Services.Enums.TowerBuildings.TbTypes.TownHall:
				ProtoWriter.WriteInt32(8, writer);
				break;
			case SollaRix.Services.Enums.TowerBuildings.TbTypes.Forge:
				ProtoWriter.WriteInt32(9, writer);
				break;
			case SollaRix.Services.Enums.TowerBuildings.TbTypes.Tavern:
				ProtoWriter.WriteInt32(10, writer);
				break;
			case SollaRix.Services.Enums.TowerBuildings.TbTypes.HutBuilder:
				ProtoWriter.WriteInt32(11, writer);
				break;
			case SollaRix.Services.Enums.TowerBuildings.TbTypes.Portal:
				ProtoWriter.WriteInt32(12, writer);
				break;
			case SollaRix.Services.Enums.TowerBuildings.TbTypes.LTurnTile:
				ProtoWriter.WriteInt32(13, writer);
				break;
			case SollaRix.Services.Enums.TowerBuildings.TbTypes.TTurnTile:
				ProtoWriter.WriteInt32(14, writer);
				break;
			default:
				ProtoWriter.ThrowEnumException(writer, field7);
				break;
			}
		}
		int field8 = container.TowerBuildingId;
		if (field8 != 0)
		{
			ProtoWriter.WriteFieldHeader(8, WireType.Variant, writer);
			ProtoWriter.WriteInt32(field8, writer);
		}
		int field9 = container.TowerHouseLevel;
		if (field9 != 0)
		{
			ProtoWriter.WriteFieldHeader(9, WireType.Variant, writer);
			ProtoWriter.WriteInt32(field9, writer);
		}
	}
	/// <summary>
	/// Reads a sequence item from the current message or sub-item. If container is non-null, the
	/// fields present overwrite its properties and absent ones keep their old values (a merge). If
	/// it is null, a new instance is made.
	/// </summary>
	private static SollaRix.Services.Containers.Sequences.SequenceItemContainer Read(SollaRix.Services.Containers.Sequences.SequenceItemContainer container, ProtoReader reader)
	{
		int fieldNumber;
		// ReadFieldHeader returns 0 at the end of the current message or sub-item, which ends the
		// loop. Fields may arrive in any order, and a repeated scalar field simply overwrites the
		// earlier value.
		while ((fieldNumber = reader.ReadFieldHeader()) > 0)
		{
			switch (fieldNumber)
			{
			case 1:
			{
				// Lazy creation is repeated in every case so that the instance exists before its
				// first property is set. NoteObject registers it with the reader before any field
				// is assigned.
				if (container == null)
				{
					var _new = new SollaRix.Services.Containers.Sequences.SequenceItemContainer();
					ProtoReader.NoteObject(_new, reader);
					container = _new;
				}
				// The null check only guards the assignment; a non-null read string always
				// replaces the current DebugMessage.
				string value = reader.ReadString();
				if (value != null)
				{
					container.DebugMessage = value;
				}

				break;
			}
			case 2:
			{
				if (container == null)
				{
					var _new = new SollaRix.Services.Containers.Sequences.SequenceItemContainer();
					ProtoReader.NoteObject(_new, reader);
					container = _new;
				}
				int value = reader.ReadInt32();
				container.Id = value;
				break;
			}
			case 3:
			{
				if (container == null)
				{
					var _new = new SollaRix.Services.Containers.Sequences.SequenceItemContainer();
					ProtoReader.NoteObject(_new, reader);
					container = _new;
				}
				int value = reader.ReadInt32();
				container.MaxUpgradeLevel = value;
				break;
			}
			case 4:
			{
				if (container == null)
				{
					var _new = new SollaRix.Services.Containers.Sequences.SequenceItemContainer();
					ProtoReader.NoteObject(_new, reader);
					container = _new;
				}
				// The value is read as a plain int and only then validated against the known wire
				// numbers 0 to 3.
				int value = reader.ReadInt32();
				SollaRix.Services.Enums.Network.OperationResult value2;
				switch (value)
				{
				case 0:
					value2 = SollaRix.Services.Enums.Network.OperationResult.Nop;
					break;
				case 1:
					value2 = SollaRix.Services.Enums.Network.OperationResult.Ok;
					break;
				case 2:
					value2 = SollaRix.Services.Enums.Network.OperationResult.Error;
					break;
				case 3:
					value2 = SollaRix.Services.Enums.Network.OperationResult.Warning;
					break;
				default:
					reader.ThrowEnumException(typeof(SollaRix.Services.Enums.Network.OperationResult), value);
					// ThrowEnumException is expected to throw. The default assignment is needed
					// because the compiler must see value2 definitely assigned on every path.
					value2 = default(SollaRix.Services.Enums.Network.OperationResult);
					break;
				}

				container.OpResult = value2;
				break;
			}
			case 5:
			{
				if (container == null)
				{
					var _new = new SollaRix.Services.Containers.Sequences.SequenceItemContainer();
					ProtoReader.NoteObject(_new, reader);
					container = _new;
				}
				int value = reader.ReadInt32();
				container.Quantity = value;
				break;
			}
			case 6:
			{
				if (container == null)
				{
					var _new = new SollaRix.Services.Containers.Sequences.SequenceItemContainer();
					ProtoReader.NoteObject(_new, reader);
					container = _new;
				}
				int value = reader.ReadInt32();
				container.SequenceIndex = value;
				break;
			}
			case 7:
			{
				if (container == null)
				{
					var _new = new SollaRix.Services.Containers.Sequences.SequenceItemContainer();
					ProtoReader.NoteObject(_new, reader);
					container = _new;
				}
				int value = reader.ReadInt32();
				SollaRix.Services.Enums.TowerBuildings.TbTypes value2;
				switch (value)
				{
				case 1:
					value2 = SollaRix.Services.Enums.TowerBuildings.TbTypes.GoldMine;
					break;
				case 2:
					value2 = SollaRix.Services.Enums.TowerBuildings.TbTypes.ManaMine;
					break;
				case 3:
					value2 = SollaRix.Services.Enums.TowerBuildings.TbTypes.StraightTile;
					break;
				case 4:
					value2 = SollaRix.Services.Enums.TowerBuildings.TbTypes.GoldStorage;
					break;
				case 5:
					value2 = SollaRix.Services.Enums.TowerBuildings.TbTypes.ManaStorage;
					break;
				case 6:
					value2 = SollaRix.Services.Enums.TowerBuildings.TbTypes.Trap;
					break;
				case 7:
					value2 = SollaRix.Services.Enums.TowerBuildings.TbTypes.Building;
					break;
				case 8:
					value2 = SollaRix.Services.Enums.TowerBuildings.TbTypes.TownHall;
					break;
				case 9:
					value2 = SollaRix.Services.Enums.TowerBuildings.TbTypes.Forge;
					break;
				case 10:
					value2 = SollaRix.Services.Enums.TowerBuildings.TbTypes.Tavern;
					break;
				case 11:
					value2 = SollaRix.Services.Enums.TowerBuildings.TbTypes.HutBuilder;
					break;
				case 12:
					value2 = SollaRix.Services.Enums.TowerBuildings.TbTypes.Portal;
					break;
				case 13:
					value2 = SollaRix.Services.Enums.TowerBuildings.TbTypes.LTurnTile;
					break;
				case 14:
					value2 = SollaRix.Services.Enums.TowerBuildings.TbTypes.TTurnTile;
					break;
				// A wire 0 lands here as well, since TbTypes has no member mapped to 0 on the
				// wire, so an explicit zero in field 7 fails rather than yielding a default.
				default:
					reader.ThrowEnumException(typeof(SollaRix.Services.Enums.TowerBuildings.TbTypes), value);
					value2 = default(SollaRix.Services.Enums.TowerBuildings.TbTypes);
					break;
				}

				container.TbType = value2;
				break;
			}
			case 8:
			{
				if (container == null)
				{
					var _new = new SollaRix.Services.Containers.Sequences.SequenceItemContainer();
					ProtoReader.NoteObject(_new, reader);
					container = _new;
				}
				int value = reader.ReadInt32();
				container.TowerBuildingId = value;
				break;
			}
			case 9:
			{
				if (container == null)
				{
					var _new = new SollaRix.Services.Containers.Sequences.SequenceItemContainer();
					ProtoReader.NoteObject(_new, reader);
					container = _new;
				}
				int value = reader.ReadInt32();
				container.TowerHouseLevel = value;
				break;
			}
			// Unknown field numbers are skipped according to their wire type. Data from a newer
			// sender with extra fields still loads, and the extra fields are discarded.
			default:
			{
				if (container == null)
				{
					var _new = new SollaRix.Services.Containers.Sequences.SequenceItemContainer();
					ProtoReader.NoteObject(_new, reader);
					container = _new;
				}
				reader.SkipField();
				break;
			}
			}
		}

		// An empty message, or an empty sub-item, never enters the loop body. This final check
		// still returns a registered, default-valued instance instead of null.
		if (container == null)
		{
			var _new = new SollaRix.Services.Containers.Sequences.SequenceItemContainer();
			ProtoReader.NoteObject(_new, reader);
			container = _new;
		}

		return container;
	}
	/// <summary>
	/// Writes the list container: DebugMessage as field 1, OpResult as field 2, and each item as
	/// its own repeated field 3 entry, not as a packed block.
	/// </summary>
	private static void Write(SollaRix.Services.Containers.Sequences.SequenceItemListContainer container, ProtoWriter writer)
	{
		var type = container.GetType();
		if (type != typeof(SollaRix.Services.Containers.Sequences.SequenceItemListContainer))
		{
			ThrowUnexpectedSubtype(typeof(SollaRix.Services.Containers.Sequences.SequenceItemListContainer), type);
		}
		string field = container.DebugMessage;
		if (field != null)
		{
			ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
			ProtoWriter.WriteString(field, writer);
		}
		SollaRix.Services.Enums.Network.OperationResult field2 = container.OpResult;
		if (field2 != 0)
		{
			ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
			switch (field2)
			{
			case SollaRix.Services.Enums.Network.OperationResult.Nop:
				ProtoWriter.WriteInt32(0, writer);
				break;
			case SollaRix.Services.Enums.Network.OperationResult.Ok:
				ProtoWriter.WriteInt32(1, writer);
				break;
			case SollaRix.Services.Enums.Network.OperationResult.Error:
				ProtoWriter.WriteInt32(2, writer);
				break;
			case SollaRix.Services.Enums.Network.OperationResult.Warning:
				ProtoWriter.WriteInt32(3, writer);
				break;
			default:
				ProtoWriter.ThrowEnumException(writer, field2);
				break;
			}
		}
		// A null array writes nothing for field 3, and so does an empty one. A reader cannot tell
		// the two apart.
		var array = container.SequenceItemListContainers;
		if (array != null)
		{
			var array2 = array;
			foreach (var item in array2)
			{
				// Null elements are dropped without a placeholder. For example, an array [a, null,
				// b] is read back as two items [a, b], which shifts the positions of later items.
				if (item != null)
				{
					var val = item;
					ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
					// StartSubItem reserves the length prefix and EndSubItem fills it in once the
					// nested Write has finished. The three calls must stay in this order and pair
					// exactly.
					var token = ProtoWriter.StartSubItem(val, writer);
					Write(val, writer);
					ProtoWriter.EndSubItem(token, writer);
				}
			}
		}
	}
	/// <summary>
	/// Reads the list container with the same merge-or-create pattern as the item reader. In
	/// addition, it appends field 3 items to any array the container already holds.
	/// </summary>
	private static SollaRix.Services.Containers.Sequences.SequenceItemListContainer Read(SollaRix.Services.Containers.Sequences.SequenceItemListContainer container, ProtoReader reader)
	{
		int fieldNumber;
		while ((fieldNumber = reader.ReadFieldHeader()) > 0)
		{
			switch (fieldNumber)
			{
			case 1:
			{
				if (container == null)
				{
					var _new = new SollaRix.Services.Containers.Sequences.SequenceItemListContainer();
					ProtoReader.NoteObject(_new, reader);
					container = _new;
				}
				string value = reader.ReadString();
				if (value != null)
				{
					container.DebugMessage = value;
				}

				break;
			}
			case 2:
			{
				if (container == null)
				{
					var _new = new SollaRix.Services.Containers.Sequences.SequenceItemListContainer();
					ProtoReader.NoteObject(_new, reader);
					container = _new;
				}
				int value = reader.ReadInt32();
				SollaRix.Services.Enums.Network.OperationResult value2;
				switch (value)
				{
				case 0:
					value2 = SollaRix.Services.Enums.Network.OperationResult.Nop;
					break;
				case 1:
					value2 = SollaRix.Services.Enums.Network.OperationResult.Ok;
					break;
				case 2:
					value2 = SollaRix.Services.Enums.Network.OperationResult.Error;
					break;
				case 3:
					value2 = SollaRix.Services.Enums.Network.OperationResult.Warning;
					break;
				default:
					reader.ThrowEnumException(typeof(SollaRix.Services.Enums.Network.OperationResult), value);
					value2 = default(SollaRix.Services.Enums.Network.OperationResult);
					break;
				}

				container.OpResult = value2;
				break;
			}
			// Repeated item entries are gathered in one pass: the do loop reads the first entry
			// whose header was already consumed, then keeps going while the next header has the
			// same field number.
			case 3:
			{
				if (container == null)
				{
					var _new = new SollaRix.Services.Containers.Sequences.SequenceItemListContainer();
					ProtoReader.NoteObject(_new, reader);
					container = _new;
				}
				// The current array is captured before new items are read, so the result keeps
				// existing items ahead of the new ones.
				var array = container.SequenceItemListContainers;
				SollaRix.Services.Containers.Sequences.SequenceItemContainer[] array2;
				var list = new System.Collections.Generic.List<SollaRix.Services.Containers.Sequences.SequenceItemContainer>();
				// num first holds the field number for TryReadFieldHeader. After the loop it is
				// reused to hold the old array length, which becomes the copy offset.
				int num = reader.FieldNumber;
				do
				{
					var obj = list;
					var token = ProtoReader.StartSubItem(reader);
					// Passing null makes each nested Read build a fresh item instead of merging
					// into an existing element.
					var item = Read((SollaRix.Services.Containers.Sequences.SequenceItemContainer)null, reader);
					ProtoReader.EndSubItem(token, reader);
					obj.Add(item);
				} while (reader.TryReadFieldHeader(num));

				var array3 = array;
				int num2;
				if (array != null)
				{
					num2 = array3.Length;
				}
				else
				{
					num2 = 0;
				}

				num = num2;
				// The new array is sized as old length plus items read. For example, an existing
				// array of 2 plus 3 newly read items gives 5 slots, with old items at 0 to 1 and
				// new ones at 2 to 4.
				var array4 = new SollaRix.Services.Containers.Sequences.SequenceItemContainer[num2 + list.Count];
				if (num != 0)
				{
					// The copy is skipped when there is no prior array, or an empty one, since
					// num2 is then 0.
					array.CopyTo(array4, 0);
				}

				// New items go after the old ones. If field 3 entries are split by other fields,
				// each run appends again, because the array is re-read from the container every
				// time.
				list.CopyTo(array4, num);
				array2 = array4;
				if (array2 != null)
				{
					container.SequenceItemListContainers = array2;
				}

				break;
			}
			default:
			{
				if (container == null)
				{
					var _new = new SollaRix.Services.Containers.Sequences.SequenceItemListContainer();
					ProtoReader.NoteObject(_new, reader);
					container = _new;
				}
				reader.SkipField();
				break;
			}
			}
		}

		if (container == null)
		{
			var _new = new SollaRix.Services.Containers.Sequences.SequenceItemListContainer();
			ProtoReader.NoteObject(_new, reader);
			container = _new;
		}

		return container;
	}
	/// <summary>
	/// Writes the shield process container as up to three fields: DebugMessage (1), Id (2) and
	/// OpResult (3). It uses the same omission rules for null, zero and zero-backed enum values as
	/// the other writers.
	/// </summary>
	private static void Write(SollaRix.Services.Containers.Shield.ShieldProcessContainer container, ProtoWriter writer)
	{
		var type = container.GetType();
		if (type != typeof(SollaRix.Services.Containers.Shield.ShieldProcessContainer))
		{
			ThrowUnexpectedSubtype(typeof(SollaRix.Services.Containers.Shield.ShieldProcessContainer), type);
		}
		string field = container.DebugMessage;
		if (field != null)
		{
			ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
			ProtoWriter.WriteString(field, writer);
		}
		int field2 = container.Id;
		if (field2 != 0)
		{
			ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
			ProtoWriter.WriteInt32(field2, writer);
		}
		// OpResult is field 3 here, whereas it is field 4 in the sequence item and field 2 in the
		// list container. Field numbers are per container and must match the corresponding Read.
		SollaRix.Services.Enums.Network.OperationResult field3 = container.OpResult;
		if (field3 != 0)
		{
			ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
			switch (field3)
			{
			case SollaRix.Services.Enums.Network.OperationResult.Nop:
				ProtoWriter.WriteInt32(0, writer);
				break;
			case SollaRix.Services.Enums.Network.OperationResult.Ok:
				ProtoWriter.WriteInt32(1, writer);
				break;
			case SollaRix.Services.Enums.Network.OperationResult.Error:
				ProtoWriter.WriteInt32(2, writer);
				break;
			case SollaRix.Services.Enums.Network.OperationResult.Warning:
				ProtoWriter.WriteInt32(3, writer);
				break;
			default:
				ProtoWriter.ThrowEnumException(writer, field3);
				break;
			}
		}
	}
	/// <summary>
	/// Reads the shield process container. It merges into a supplied instance or creates one, and
	/// maps wire values 0 to 3 back onto OperationResult, throwing on any other number.
	/// </summary>
	private static SollaRix.Services.Containers.Shield.ShieldProcessContainer Read(SollaRix.Services.Containers.Shield.ShieldProcessContainer container, ProtoReader reader)
	{
		int fieldNumber;
		while ((fieldNumber = reader.ReadFieldHeader()) > 0)
		{
			switch (fieldNumber)
			{
			case 1:
			{
				if (container == null)
				{
					var _new = new SollaRix.Services.Containers.Shield.ShieldProcessContainer();
					ProtoReader.NoteObject(_new, reader);
					container = _new;
				}
				string value = reader.ReadString();
				if (value != null)
				{
					container.DebugMessage = value;
				}

				break;
			}
			case 2:
			{
				if (container == null)
				{
					var _new = new SollaRix.Services.Containers.Shield.ShieldProcessContainer();
					ProtoReader.NoteObject(_new, reader);
					container = _new;
				}
				int value = reader.ReadInt32();
				container.Id = value;
				break;
			}
			case 3:
			{
				if (container == null)
				{
					var _new = new SollaRix.Services.Containers.Shield.ShieldProcessContainer();
					ProtoReader.NoteObject(_new, reader);
					container = _new;
				}
				int value = reader.ReadInt32();
				SollaRix.Services.Enums.Network.OperationResult value2;
				switch (value)
				{
				case 0:
					value2 = SollaRix.Services.Enums.Network.OperationResult.Nop;
					break;
				case 1:
					value2 = SollaRix.Services.Enums.Network.OperationResult.Ok;
					break;
				case 2:
					value2 = SollaRix.Services.Enums.Network.OperationResult.Error;
					break;
				case 3:
					value2 = SollaRix.Services.Enums.Network.OperationResult.Warning;
					break;
				default:
					reader.ThrowEnumException(typeof(SollaRix.Services.Enums.Network.OperationResult), value);
					value2 = default(SollaRix.Services.Enums.Network.OperationResult);
					break;
				}

				container.OpResult = value2;
				break;
			}
			// Skipping unknown fields keeps field numbers above 3 from breaking the read; their
			// data is not kept on the container.
			default:
			{
				if (container == null)
				{
					var _new = new SollaRix.Services.Containers.Shield.ShieldProcessContainer();
					ProtoReader.NoteObject(_new, reader);
					container = _new;
				}
				reader.SkipField();
				break;
			}
			}
		}

		// If no field was read at all, a new instance is still created and registered, so the
		// caller never receives null.
		if (container == null)
		{
			var _new = new SollaRix.Services.Containers.Shield.ShieldProcessContainer();
			ProtoReader.NoteObject(_new, reader);
			container = _new;
		}

		return container;
	}
}
