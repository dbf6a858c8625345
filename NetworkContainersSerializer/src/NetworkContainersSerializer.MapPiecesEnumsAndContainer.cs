public sealed partial class NetworkContainersSerializer : ProtoBuf.Meta.TypeModel
{
	/// <summary>
	/// Merges one Map message into value, creating the Map only when the first field header is
	/// read, and returns it. A null value with an empty message still yields a fresh Map. Repeated
	/// collections are appended to whatever arrays value already holds rather than replaced.
	/// </summary>
	private static SollaRix.Services.MapFormats.v4.Map Read(SollaRix.Services.MapFormats.v4.Map value, ProtoBuf.ProtoReader source)
	{
		int prefix;
		// ReadFieldHeader returns 0 at the end of the current message or sub-item, which ends the
		// loop. Each case ends in continue, so only unmatched field numbers fall through to the
		// skip below the switch.
		while ((prefix = source.ReadFieldHeader()) > 0)
		{
			switch (prefix)
			{
			case 1:
			{
				// The Map is built lazily and registered with NoteObject before any field is
				// stored into it. That lets the reader track it as the object under construction.
				// Every case repeats this guard because any field may arrive first.
				if ((object)value == null)
				{
					SollaRix.Services.MapFormats.v4.Map val = new SollaRix.Services.MapFormats.v4.Map();
					ProtoBuf.ProtoReader.NoteObject(val, source);
					value = val;
				}
				// The current array is kept so that new elements are appended after it. For
				// example, 2 existing buildings plus 3 read here give an array of 5, with the old
				// ones first.
				SollaRix.Services.Structure[] buildings = value.Buildings;
				System.Collections.Generic.List<SollaRix.Services.Structure> list = new System.Collections.Generic.List<SollaRix.Services.Structure>();
				// The field number is remembered so that TryReadFieldHeader below keeps consuming
				// headers only while the next one carries this same number. A later, non-adjacent
				// run of field 1 re-enters this case and appends again.
				int num = source.FieldNumber;
				// Each element is a length-delimited sub-message. Reading starts from a default
				// Structure, so no element inherits values from earlier ones.
				do
				{
					SollaRix.Services.Structure structure = default(SollaRix.Services.Structure);
					SollaRix.Services.Structure structure2 = structure;
					// StartSubItem and EndSubItem bracket the nested read so that the element
					// reader's loop stops at the element's end. The reader is also left positioned
					// after it.
					ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(source);
					SollaRix.Services.Structure item = Read(structure2, source);
					ProtoBuf.ProtoReader.EndSubItem(token, source);
					list.Add(item);
				}
				while (source.TryReadFieldHeader(num));
				SollaRix.Services.Structure[] array = buildings;
				// num is reused here as the count of old elements. It becomes both the size of the
				// old block and the offset where the new items are copied. A null array counts as
				// 0.
				int num2 = ((array != null) ? array.Length : 0);
				num = num2;
				SollaRix.Services.Structure[] array2 = new SollaRix.Services.Structure[num2 + list.Count];
				if (num != 0)
				{
					// Old elements are copied only when there are any, since a null Buildings
					// array cannot be copied.
					buildings.CopyTo(array2, 0);
				}
				// New elements are placed after the old ones, preserving wire order.
				list.CopyTo(array2, num);
				array2 = array2;
				if (array2 != null)
				{
					value.Buildings = array2;
				}
				continue;
			}
			case 2:
			{
				if ((object)value == null)
				{
					SollaRix.Services.MapFormats.v4.Map val = new SollaRix.Services.MapFormats.v4.Map();
					ProtoBuf.ProtoReader.NoteObject(val, source);
					value = val;
				}
				// A null string leaves the existing Name unchanged instead of clearing it.
				string text = source.ReadString();
				if (text != null)
				{
					value.Name = text;
				}
				continue;
			}
			case 3:
			{
				if ((object)value == null)
				{
					SollaRix.Services.MapFormats.v4.Map val = new SollaRix.Services.MapFormats.v4.Map();
					ProtoBuf.ProtoReader.NoteObject(val, source);
					value = val;
				}
				// The current Size is passed in so that the IntVector2 reader can merge into it.
				// The returned value must be stored back, as done two lines below.
				SollaRix.Services.IntVector2 size = value.Size;
				ProtoBuf.SubItemToken token2 = ProtoBuf.ProtoReader.StartSubItem(source);
				SollaRix.Services.IntVector2 val2 = Read(size, source);
				ProtoBuf.ProtoReader.EndSubItem(token2, source);
				val2 = val2;
				value.Size = val2;
				continue;
			}
			case 4:
			{
				if ((object)value == null)
				{
					SollaRix.Services.MapFormats.v4.Map val = new SollaRix.Services.MapFormats.v4.Map();
					ProtoBuf.ProtoReader.NoteObject(val, source);
					value = val;
				}
				// A null string leaves any SkyboxType already on value unchanged.
				string text = source.ReadString();
				if (text != null)
				{
					value.SkyboxType = text;
				}
				continue;
			}
			case 5:
			{
				if ((object)value == null)
				{
					SollaRix.Services.MapFormats.v4.Map val = new SollaRix.Services.MapFormats.v4.Map();
					ProtoBuf.ProtoReader.NoteObject(val, source);
					value = val;
				}
				// The start position is read the same way as Size: merge the nested IntVector2
				// into the current value, then assign the result back.
				SollaRix.Services.IntVector2 startPosition = value.StartPosition;
				ProtoBuf.SubItemToken token3 = ProtoBuf.ProtoReader.StartSubItem(source);
				SollaRix.Services.IntVector2 val2 = Read(startPosition, source);
				ProtoBuf.ProtoReader.EndSubItem(token3, source);
				val2 = val2;
				value.StartPosition = val2;
				continue;
			}
			case 6:
			{
				if ((object)value == null)
				{
					SollaRix.Services.MapFormats.v4.Map val = new SollaRix.Services.MapFormats.v4.Map();
					ProtoBuf.ProtoReader.NoteObject(val, source);
					value = val;
				}
				// Tiles elements are decoded with the Structure reader, so they use Structure's
				// field numbers (Id 1, Position 2, Rotation 3, Type 4). The append-to-existing
				// rule is the same as for field 1.
				SollaRix.Services.Structure[] tiles = value.Tiles;
				System.Collections.Generic.List<SollaRix.Services.Structure> list = new System.Collections.Generic.List<SollaRix.Services.Structure>();
				int num = source.FieldNumber;
				do
				{
					SollaRix.Services.Structure structure = default(SollaRix.Services.Structure);
					SollaRix.Services.Structure structure3 = structure;
					ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(source);
					SollaRix.Services.Structure item = Read(structure3, source);
					ProtoBuf.ProtoReader.EndSubItem(token, source);
					list.Add(item);
				}
				while (source.TryReadFieldHeader(num));
				SollaRix.Services.Structure[] array3 = tiles;
				int num3 = ((array3 != null) ? array3.Length : 0);
				num = num3;
				SollaRix.Services.Structure[] array2 = new SollaRix.Services.Structure[num3 + list.Count];
				if (num != 0)
				{
					tiles.CopyTo(array2, 0);
				}
				list.CopyTo(array2, num);
				array2 = array2;
				if (array2 != null)
				{
					value.Tiles = array2;
				}
				continue;
			}
			case 7:
			{
				if ((object)value == null)
				{
					SollaRix.Services.MapFormats.v4.Map val = new SollaRix.Services.MapFormats.v4.Map();
					ProtoBuf.ProtoReader.NoteObject(val, source);
					value = val;
				}
				// Traps follows the same read-and-append pattern as Buildings, also with Structure
				// elements.
				SollaRix.Services.Structure[] traps = value.Traps;
				System.Collections.Generic.List<SollaRix.Services.Structure> list = new System.Collections.Generic.List<SollaRix.Services.Structure>();
				int num = source.FieldNumber;
				do
				{
					SollaRix.Services.Structure structure = default(SollaRix.Services.Structure);
					SollaRix.Services.Structure structure4 = structure;
					ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(source);
					SollaRix.Services.Structure item = Read(structure4, source);
					ProtoBuf.ProtoReader.EndSubItem(token, source);
					list.Add(item);
				}
				while (source.TryReadFieldHeader(num));
				SollaRix.Services.Structure[] array4 = traps;
				int num4 = ((array4 != null) ? array4.Length : 0);
				num = num4;
				SollaRix.Services.Structure[] array2 = new SollaRix.Services.Structure[num4 + list.Count];
				if (num != 0)
				{
					traps.CopyTo(array2, 0);
				}
				list.CopyTo(array2, num);
				array2 = array2;
				if (array2 != null)
				{
					value.Traps = array2;
				}
				continue;
			}
			case 8:
			{
				if ((object)value == null)
				{
					SollaRix.Services.MapFormats.v4.Map val = new SollaRix.Services.MapFormats.v4.Map();
					ProtoBuf.ProtoReader.NoteObject(val, source);
					value = val;
				}
				// Waypoint elements are decoded with the Pointer reader, each from a default
				// Pointer. They are appended after any existing WayPoints.
				SollaRix.Services.Pointer[] wayPoints = value.WayPoints;
				System.Collections.Generic.List<SollaRix.Services.Pointer> list2 = new System.Collections.Generic.List<SollaRix.Services.Pointer>();
				int num = source.FieldNumber;
				do
				{
					SollaRix.Services.Pointer pointer = default(SollaRix.Services.Pointer);
					SollaRix.Services.Pointer pointer2 = pointer;
					ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(source);
					SollaRix.Services.Pointer item2 = Read(pointer2, source);
					ProtoBuf.ProtoReader.EndSubItem(token, source);
					list2.Add(item2);
				}
				while (source.TryReadFieldHeader(num));
				SollaRix.Services.Pointer[] array5 = wayPoints;
				int num5 = ((array5 != null) ? array5.Length : 0);
				num = num5;
				SollaRix.Services.Pointer[] array6 = new SollaRix.Services.Pointer[num5 + list2.Count];
				if (num != 0)
				{
					wayPoints.CopyTo(array6, 0);
				}
				list2.CopyTo(array6, num);
				array6 = array6;
				if (array6 != null)
				{
					value.WayPoints = array6;
				}
				continue;
			}
			}
			// An unknown field still forces the Map to exist before the field is skipped, so a
			// message with only unknown fields returns a non-null Map.
			if ((object)value == null)
			{
				SollaRix.Services.MapFormats.v4.Map val = new SollaRix.Services.MapFormats.v4.Map();
				ProtoBuf.ProtoReader.NoteObject(val, source);
				value = val;
			}
			// SkipField consumes the unknown field's payload according to its wire type, keeping
			// the reader aligned for the next header.
			source.SkipField();
		}
		// Covers a message with no fields at all: the caller always receives a Map, never null.
		if ((object)value == null)
		{
			SollaRix.Services.MapFormats.v4.Map val = new SollaRix.Services.MapFormats.v4.Map();
			ProtoBuf.ProtoReader.NoteObject(val, source);
			value = val;
		}
		return value;
	}

	/// <summary>
	/// Writes a Pointer's fields in ascending field order. Default numeric values are left out, so
	/// a reader keeps whatever value it started from for them.
	/// </summary>
	private static void Write(SollaRix.Services.Pointer obj, ProtoBuf.ProtoWriter dest)
	{
		// An ID of 0 is not written. On read, the Pointer then keeps its starting ID, which is the
		// default when the Map reader decodes waypoints.
		ushort iD = obj.ID;
		if (iD != 0)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
			ProtoBuf.ProtoWriter.WriteUInt16(iD, dest);
		}
		// Each neighbour is written as its own field-2 varint (unpacked). A null array writes
		// nothing, and an empty array also writes nothing.
		ushort[] nabers = obj.Nabers;
		if (nabers != null)
		{
			ushort[] array = nabers;
			foreach (ushort value in array)
			{
				ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, dest);
				ProtoBuf.ProtoWriter.WriteUInt16(value, dest);
			}
		}
		// Position is always written as a length-delimited sub-message, even when it holds default
		// values, because there is no skip condition here.
		SollaRix.Services.IntVector2 position = obj.Position;
		ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, dest);
		ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
		Write(position, dest);
		ProtoBuf.ProtoWriter.EndSubItem(token, dest);
	}

	/// <summary>
	/// Reads a Pointer field by field and returns the updated copy. Callers must use the returned
	/// value, as the Map reader does when adding it to its list.
	/// </summary>
	private static SollaRix.Services.Pointer Read(SollaRix.Services.Pointer value, ProtoBuf.ProtoReader source)
	{
		int prefix;
		while ((prefix = source.ReadFieldHeader()) > 0)
		{
			switch (prefix)
			{
			case 1:
			{
				// A value that does not fit in 16 bits is handled by ReadUInt16 itself, not here.
				ushort num = source.ReadUInt16();
				value.ID = num;
				continue;
			}
			case 2:
			{
				// Neighbours read here are appended to any already present, in the same way as
				// Map's collections.
				ushort[] nabers = value.Nabers;
				System.Collections.Generic.List<ushort> list = new System.Collections.Generic.List<ushort>();
				int num2;
				// Both encodings are accepted. Unpacked repeats arrive as varint fields, while a
				// packed block arrives as one length-delimited field holding consecutive varints.
				if (source.WireType != ProtoBuf.WireType.String)
				{
					num2 = source.FieldNumber;
					do
					{
						list.Add(source.ReadUInt16());
					}
					while (source.TryReadFieldHeader(num2));
				}
				else
				{
					// Inside the packed block, HasSubValue reports whether another varint remains
					// before the block ends. Every value is read until then.
					ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(source);
					while (ProtoBuf.ProtoReader.HasSubValue(ProtoBuf.WireType.Variant, source))
					{
						list.Add(source.ReadUInt16());
					}
					ProtoBuf.ProtoReader.EndSubItem(token, source);
				}
				// The old count sets the copy offset. For example, 1 existing neighbour plus 2
				// read gives [old, new1, new2].
				ushort[] array = nabers;
				int num3 = ((array != null) ? array.Length : 0);
				num2 = num3;
				ushort[] array2 = new ushort[num3 + list.Count];
				if (num2 != 0)
				{
					nabers.CopyTo(array2, 0);
				}
				list.CopyTo(array2, num2);
				array2 = array2;
				if (array2 != null)
				{
					value.Nabers = array2;
				}
				continue;
			}
			case 3:
			{
				// Merges into the current Position and stores the returned value back.
				SollaRix.Services.IntVector2 position = value.Position;
				ProtoBuf.SubItemToken token2 = ProtoBuf.ProtoReader.StartSubItem(source);
				SollaRix.Services.IntVector2 val = Read(position, source);
				ProtoBuf.ProtoReader.EndSubItem(token2, source);
				val = val;
				value.Position = val;
				continue;
			}
			}
			// Unknown fields are skipped, so newer fields do not break this reader.
			source.SkipField();
		}
		return value;
	}

	/// <summary>
	/// Writes a Structure with Id as field 1, Position as 2, Rotation as 3 and Type as 4. These
	/// numbers must match the Structure reader below.
	/// </summary>
	private static void Write(SollaRix.Services.Structure obj, ProtoBuf.ProtoWriter dest)
	{
		// An Id of 0 is omitted, like Pointer.ID.
		ushort id = obj.Id;
		if (id != 0)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
			ProtoBuf.ProtoWriter.WriteUInt16(id, dest);
		}
		// Position is written unconditionally as a nested message, bracketed by StartSubItem and
		// EndSubItem so that its length prefix is filled in.
		SollaRix.Services.IntVector2 position = obj.Position;
		ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, dest);
		ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
		Write(position, dest);
		ProtoBuf.ProtoWriter.EndSubItem(token, dest);
		// A rotation of 0 is omitted and reads back as the starting value.
		byte rotation = obj.Rotation;
		if (rotation != 0)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, dest);
			ProtoBuf.ProtoWriter.WriteByte(rotation, dest);
		}
		// A null Type writes nothing, so the reader keeps its own Type.
		string type = obj.Type;
		if (type != null)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.String, dest);
			ProtoBuf.ProtoWriter.WriteString(type, dest);
		}
	}

	/// <summary>
	/// Mirrors the Structure writer's field numbers. Each field overwrites the value's member,
	/// except Type, which stays unchanged when the string read is null.
	/// </summary>
	private static SollaRix.Services.Structure Read(SollaRix.Services.Structure value, ProtoBuf.ProtoReader source)
	{
		int prefix;
		while ((prefix = source.ReadFieldHeader()) > 0)
		{
			switch (prefix)
			{
			case 1:
			{
				ushort num = source.ReadUInt16();
				value.Id = num;
				continue;
			}
			case 2:
			{
				SollaRix.Services.IntVector2 position = value.Position;
				ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(source);
				SollaRix.Services.IntVector2 val = Read(position, source);
				ProtoBuf.ProtoReader.EndSubItem(token, source);
				val = val;
				value.Position = val;
				continue;
			}
			case 3:
			{
				// The rotation is stored as a byte, so the reader's byte conversion governs any
				// out-of-range wire value.
				byte b = source.ReadByte();
				value.Rotation = b;
				continue;
			}
			case 4:
			{
				string text = source.ReadString();
				if (text != null)
				{
					value.Type = text;
				}
				continue;
			}
			}
			// Fields outside 1–4 are consumed and ignored.
			source.SkipField();
		}
		return value;
	}

	/// <summary>
	/// Tile uses a different numbering from Structure: Position 1, Rotation 2, Type 3, with no Id.
	/// Data written as a Tile must therefore be read with the Tile reader, not the Structure one.
	/// </summary>
	private static void Write(SollaRix.Services.Tile obj, ProtoBuf.ProtoWriter dest)
	{
		// Position is always emitted as a sub-message, even at default values.
		SollaRix.Services.IntVector2 position = obj.Position;
		ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, dest);
		ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
		Write(position, dest);
		ProtoBuf.ProtoWriter.EndSubItem(token, dest);
		byte rotation = obj.Rotation;
		if (rotation != 0)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, dest);
			ProtoBuf.ProtoWriter.WriteByte(rotation, dest);
		}
		string type = obj.Type;
		if (type != null)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, dest);
			ProtoBuf.ProtoWriter.WriteString(type, dest);
		}
	}

	/// <summary>
	/// Mirrors the Tile writer's numbering and returns the updated value for the caller to store.
	/// </summary>
	private static SollaRix.Services.Tile Read(SollaRix.Services.Tile value, ProtoBuf.ProtoReader source)
	{
		int prefix;
		while ((prefix = source.ReadFieldHeader()) > 0)
		{
			switch (prefix)
			{
			case 1:
			{
				SollaRix.Services.IntVector2 position = value.Position;
				ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(source);
				SollaRix.Services.IntVector2 val = Read(position, source);
				ProtoBuf.ProtoReader.EndSubItem(token, source);
				val = val;
				value.Position = val;
				continue;
			}
			case 2:
			{
				byte b = source.ReadByte();
				value.Rotation = b;
				continue;
			}
			case 3:
			{
				string text = source.ReadString();
				if (text != null)
				{
					value.Type = text;
				}
				continue;
			}
			}
			source.SkipField();
		}
		return value;
	}

	/// <summary>
	/// Each member is written under field 1 as a fixed wire number (Nop 0, Ok 1, Error
	/// 2, Warning 3). Renumbering a member changes the wire format. Any value outside these
	/// members throws instead of being written.
	/// </summary>
	private static void Write(SollaRix.Services.Enums.Network.OperationResult obj, ProtoBuf.ProtoWriter dest)
	{
		ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
		switch (obj)
		{
		case SollaRix.Services.Enums.Network.OperationResult.Nop:
			ProtoBuf.ProtoWriter.WriteInt32(0, dest);
			break;
		case SollaRix.Services.Enums.Network.OperationResult.Ok:
			ProtoBuf.ProtoWriter.WriteInt32(1, dest);
			break;
		case SollaRix.Services.Enums.Network.OperationResult.Error:
			ProtoBuf.ProtoWriter.WriteInt32(2, dest);
			break;
		case SollaRix.Services.Enums.Network.OperationResult.Warning:
			ProtoBuf.ProtoWriter.WriteInt32(3, dest);
			break;
		default:
			ProtoBuf.ProtoWriter.ThrowEnumException(dest, obj);
			break;
		}
	}

	/// <summary>
	/// The value argument is not consulted. The result comes only from the int32 on the wire.
	/// </summary>
	private static SollaRix.Services.Enums.Network.OperationResult Read(SollaRix.Services.Enums.Network.OperationResult value, ProtoBuf.ProtoReader source)
	{
		SollaRix.Services.Enums.Network.OperationResult result = default(SollaRix.Services.Enums.Network.OperationResult);
		// Wire numbers 0–3 map to Nop, Ok, Error and Warning. Any other number reaches
		// ThrowEnumException.
		int num = source.ReadInt32();
		switch (num)
		{
		case 0:
			result = SollaRix.Services.Enums.Network.OperationResult.Nop;
			break;
		case 1:
			result = SollaRix.Services.Enums.Network.OperationResult.Ok;
			break;
		case 2:
			result = SollaRix.Services.Enums.Network.OperationResult.Error;
			break;
		case 3:
			result = SollaRix.Services.Enums.Network.OperationResult.Warning;
			break;
		default:
			source.ThrowEnumException(typeof(SollaRix.Services.Enums.Network.OperationResult), num);
			break;
		}
		return result;
	}

	/// <summary>
	/// Writes the login result under field 1 using wire numbers 0 through 8 in declaration order,
	/// with Success 0 and IncorrectClientPlatform 8. Any other value throws. The matching reader
	/// below must be kept in step.
	/// </summary>
	private static void Write(SollaRix.Services.Enums.Credentials.PlayerLoginResult obj, ProtoBuf.ProtoWriter dest)
	{
		ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
		switch (obj)
		{
		case SollaRix.Services.Enums.Credentials.PlayerLoginResult.Success:
			ProtoBuf.ProtoWriter.WriteInt32(0, dest);
			break;
		case SollaRix.Services.Enums.Credentials.PlayerLoginResult.Banned:
			ProtoBuf.ProtoWriter.WriteInt32(1, dest);
			break;
		case SollaRix.Services.Enums.Credentials.PlayerLoginResult.AlreadyLogin:
			ProtoBuf.ProtoWriter.WriteInt32(2, dest);
			break;
		case SollaRix.Services.Enums.Credentials.PlayerLoginResult.InvalidPassword:
			ProtoBuf.ProtoWriter.WriteInt32(3, dest);
			break;
		case SollaRix.Services.Enums.Credentials.PlayerLoginResult.PlayerNotFound:
			ProtoBuf.ProtoWriter.WriteInt32(4, dest);
			break;
		case SollaRix.Services.Enums.Credentials.PlayerLoginResult.PlayerUnderAttack:
			ProtoBuf.ProtoWriter.WriteInt32(5, dest);
			break;
		case SollaRix.Services.Enums.Credentials.PlayerLoginResult.AttackEnded:
			ProtoBuf.ProtoWriter.WriteInt32(6, dest);
			break;
		case SollaRix.Services.Enums.Credentials.PlayerLoginResult.IncorrectClientVersion:
			ProtoBuf.ProtoWriter.WriteInt32(7, dest);
			break;
		case SollaRix.Services.Enums.Credentials.PlayerLoginResult.IncorrectClientPlatform:
			ProtoBuf.ProtoWriter.WriteInt32(8, dest);
			break;
		default:
			ProtoBuf.ProtoWriter.ThrowEnumException(dest, obj);
			break;
		}
	}

	/// <summary>
	/// Reverses the writer's 0–8 table. The value argument is ignored, and an unlisted number is
	/// passed to ThrowEnumException.
	/// </summary>
	private static SollaRix.Services.Enums.Credentials.PlayerLoginResult Read(SollaRix.Services.Enums.Credentials.PlayerLoginResult value, ProtoBuf.ProtoReader source)
	{
		SollaRix.Services.Enums.Credentials.PlayerLoginResult result = default(SollaRix.Services.Enums.Credentials.PlayerLoginResult);
		int num = source.ReadInt32();
		switch (num)
		{
		case 0:
			result = SollaRix.Services.Enums.Credentials.PlayerLoginResult.Success;
			break;
		case 1:
			result = SollaRix.Services.Enums.Credentials.PlayerLoginResult.Banned;
			break;
		case 2:
			result = SollaRix.Services.Enums.Credentials.PlayerLoginResult.AlreadyLogin;
			break;
		case 3:
			result = SollaRix.Services.Enums.Credentials.PlayerLoginResult.InvalidPassword;
			break;
		case 4:
			result = SollaRix.Services.Enums.Credentials.PlayerLoginResult.PlayerNotFound;
			break;
		case 5:
			result = SollaRix.Services.Enums.Credentials.PlayerLoginResult.PlayerUnderAttack;
			break;
		case 6:
			result = SollaRix.Services.Enums.Credentials.PlayerLoginResult.AttackEnded;
			break;
		case 7:
			result = SollaRix.Services.Enums.Credentials.PlayerLoginResult.IncorrectClientVersion;
			break;
		case 8:
			result = SollaRix.Services.Enums.Credentials.PlayerLoginResult.IncorrectClientPlatform;
			break;
		default:
			source.ThrowEnumException(typeof(SollaRix.Services.Enums.Credentials.PlayerLoginResult), num);
			break;
		}
		return result;
	}

	/// <summary>
	/// Writes Platform under field 1 as None 0, Dev 1, IOS 2 and Android 3. Any other value throws.
	/// </summary>
	private static void Write(SollaRix.Services.Enums.Platform obj, ProtoBuf.ProtoWriter dest)
	{
		ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
		switch (obj)
		{
		case SollaRix.Services.Enums.Platform.None:
			ProtoBuf.ProtoWriter.WriteInt32(0, dest);
			break;
		case SollaRix.Services.Enums.Platform.Dev:
			ProtoBuf.ProtoWriter.WriteInt32(1, dest);
			break;
		case SollaRix.Services.Enums.Platform.IOS:
			ProtoBuf.ProtoWriter.WriteInt32(2, dest);
			break;
		case SollaRix.Services.Enums.Platform.Android:
			ProtoBuf.ProtoWriter.WriteInt32(3, dest);
			break;
		default:
			ProtoBuf.ProtoWriter.ThrowEnumException(dest, obj);
			break;
		}
	}

	/// <summary>
	/// Maps wire numbers 0–3 back to Platform members. The value argument is ignored.
	/// </summary>
	private static SollaRix.Services.Enums.Platform Read(SollaRix.Services.Enums.Platform value, ProtoBuf.ProtoReader source)
	{
		SollaRix.Services.Enums.Platform result = default(SollaRix.Services.Enums.Platform);
		int num = source.ReadInt32();
		switch (num)
		{
		case 0:
			result = SollaRix.Services.Enums.Platform.None;
			break;
		case 1:
			result = SollaRix.Services.Enums.Platform.Dev;
			break;
		case 2:
			result = SollaRix.Services.Enums.Platform.IOS;
			break;
		case 3:
			result = SollaRix.Services.Enums.Platform.Android;
			break;
		default:
			source.ThrowEnumException(typeof(SollaRix.Services.Enums.Platform), num);
			break;
		}
		return result;
	}

	/// <summary>
	/// Unlike the other enum writers, numbering starts at 1: Human 1, Pc 2. No member is written as
	/// 0.
	/// </summary>
	private static void Write(SollaRix.Services.Enums.Player.PlayerTypes obj, ProtoBuf.ProtoWriter dest)
	{
		ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
		switch (obj)
		{
		case SollaRix.Services.Enums.Player.PlayerTypes.Human:
			ProtoBuf.ProtoWriter.WriteInt32(1, dest);
			break;
		case SollaRix.Services.Enums.Player.PlayerTypes.Pc:
			ProtoBuf.ProtoWriter.WriteInt32(2, dest);
			break;
		default:
			ProtoBuf.ProtoWriter.ThrowEnumException(dest, obj);
			break;
		}
	}

	/// <summary>
	/// Only wire numbers 1 and 2 are accepted. A wire 0 falls to the default branch and reaches
	/// ThrowEnumException.
	/// </summary>
	private static SollaRix.Services.Enums.Player.PlayerTypes Read(SollaRix.Services.Enums.Player.PlayerTypes value, ProtoBuf.ProtoReader source)
	{
		SollaRix.Services.Enums.Player.PlayerTypes result = default(SollaRix.Services.Enums.Player.PlayerTypes);
		int num = source.ReadInt32();
		switch (num)
		{
		case 1:
			result = SollaRix.Services.Enums.Player.PlayerTypes.Human;
			break;
		case 2:
			result = SollaRix.Services.Enums.Player.PlayerTypes.Pc;
			break;
		default:
			source.ThrowEnumException(typeof(SollaRix.Services.Enums.Player.PlayerTypes), num);
			break;
		}
		return result;
	}

	/// <summary>
	/// Writes the reconnect result under field 1 as wire numbers 0–4, with Success 0 and
	/// UnknownError 4. Any other member value throws.
	/// </summary>
	private static void Write(SollaRix.Services.Enums.Credentials.ReconnectResult obj, ProtoBuf.ProtoWriter dest)
	{
		ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
		switch (obj)
		{
		case SollaRix.Services.Enums.Credentials.ReconnectResult.Success:
			ProtoBuf.ProtoWriter.WriteInt32(0, dest);
			break;
		case SollaRix.Services.Enums.Credentials.ReconnectResult.PlayerNotFoundInGame:
			ProtoBuf.ProtoWriter.WriteInt32(1, dest);
			break;
		case SollaRix.Services.Enums.Credentials.ReconnectResult.PlayerNotFoundInDb:
			ProtoBuf.ProtoWriter.WriteInt32(2, dest);
			break;
		case SollaRix.Services.Enums.Credentials.ReconnectResult.InvalidToken:
			ProtoBuf.ProtoWriter.WriteInt32(3, dest);
			break;
		case SollaRix.Services.Enums.Credentials.ReconnectResult.UnknownError:
			ProtoBuf.ProtoWriter.WriteInt32(4, dest);
			break;
		default:
			ProtoBuf.ProtoWriter.ThrowEnumException(dest, obj);
			break;
		}
	}

	/// <summary>
	/// Reverses the 0–4 table of the writer above. The value argument is ignored.
	/// </summary>
	private static SollaRix.Services.Enums.Credentials.ReconnectResult Read(SollaRix.Services.Enums.Credentials.ReconnectResult value, ProtoBuf.ProtoReader source)
	{
		SollaRix.Services.Enums.Credentials.ReconnectResult result = default(SollaRix.Services.Enums.Credentials.ReconnectResult);
		int num = source.ReadInt32();
		switch (num)
		{
		case 0:
			result = SollaRix.Services.Enums.Credentials.ReconnectResult.Success;
			break;
		case 1:
			result = SollaRix.Services.Enums.Credentials.ReconnectResult.PlayerNotFoundInGame;
			break;
		case 2:
			result = SollaRix.Services.Enums.Credentials.ReconnectResult.PlayerNotFoundInDb;
			break;
		case 3:
			result = SollaRix.Services.Enums.Credentials.ReconnectResult.InvalidToken;
			break;
		case 4:
			result = SollaRix.Services.Enums.Credentials.ReconnectResult.UnknownError;
			break;
		default:
			source.ThrowEnumException(typeof(SollaRix.Services.Enums.Credentials.ReconnectResult), num);
			break;
		}
		return result;
	}

	/// <summary>
	/// Raid is the only member this writer handles, and it is written as wire 1. Any other value
	/// goes to ThrowEnumException.
	/// </summary>
	private static void Write(SollaRix.Services.Enums.Events.EventTypes obj, ProtoBuf.ProtoWriter dest)
	{
		ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
		switch (obj)
		{
		case SollaRix.Services.Enums.Events.EventTypes.Raid:
			ProtoBuf.ProtoWriter.WriteInt32(1, dest);
			break;
		default:
			ProtoBuf.ProtoWriter.ThrowEnumException(dest, obj);
			break;
		}
	}

	private static SollaRix.Services.Enums.Events.EventTypes Read(SollaRix.Services.Enums.Events.EventTypes value, ProtoBuf.ProtoReader source)
	{
		SollaRix.Services.Enums.Events.EventTypes result = default(SollaRix.Services.Enums.Events.EventTypes);
		int num = source.ReadInt32();
		// Only wire 1 is recognised. Every other number, including 0, reaches ThrowEnumException.
		if (num == 1)
		{
			result = SollaRix.Services.Enums.Events.EventTypes.Raid;
		}
		else
		{
			source.ThrowEnumException(typeof(SollaRix.Services.Enums.Events.EventTypes), num);
		}
		return result;
	}

	private static void Write(SollaRix.Services.Interfaces.IContainer obj, ProtoBuf.ProtoWriter dest)
	{
		if (((object)obj).GetType() != typeof(SollaRix.Services.Interfaces.IContainer))
		{
			ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(SollaRix.Services.Interfaces.IContainer), ((object)obj).GetType());
		}
		// A null DebugMessage writes nothing for field 1.
		string debugMessage = obj.DebugMessage;
		if (debugMessage != null)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, dest);
			ProtoBuf.ProtoWriter.WriteString(debugMessage, dest);
		}
		// The result is omitted when its underlying value is zero. Otherwise it is written under
		// field 2 rather than field 1, using the same wire numbers as the standalone
		// OperationResult writer.
		SollaRix.Services.Enums.Network.OperationResult opResult = obj.OpResult;
		if (opResult != 0)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, dest);
			switch (opResult)
			{
			case SollaRix.Services.Enums.Network.OperationResult.Nop:
				ProtoBuf.ProtoWriter.WriteInt32(0, dest);
				break;
			case SollaRix.Services.Enums.Network.OperationResult.Ok:
				ProtoBuf.ProtoWriter.WriteInt32(1, dest);
				break;
			case SollaRix.Services.Enums.Network.OperationResult.Error:
				ProtoBuf.ProtoWriter.WriteInt32(2, dest);
				break;
			case SollaRix.Services.Enums.Network.OperationResult.Warning:
				ProtoBuf.ProtoWriter.WriteInt32(3, dest);
				break;
			default:
				ProtoBuf.ProtoWriter.ThrowEnumException(dest, opResult);
				break;
			}
		}
	}
}
