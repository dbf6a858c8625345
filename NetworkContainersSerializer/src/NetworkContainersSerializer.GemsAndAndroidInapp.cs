/*
 * Hand-written protobuf-net routines that turn four network containers into tagged protobuf fields
 * and back: a raid-result record, a gems operation result, a gems-for-resource purchase, and an
 * Android in-app purchase record. Every Read loops over field headers until the current message
 * ends. It creates the target object lazily on the first field and registers it with the reader
 * before filling it. It dispatches on the field number and skips numbers it does not know. The
 * three Write methods emit fields in ascending number and omit null strings and zero-valued
 * numbers and enums. Enums are mapped to fixed wire integers by explicit branches, and values
 * outside those branches throw.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using ProtoBuf;
using ProtoBuf.Meta;
using SollaRix.Services.Containers.Events.Raid;
using SollaRix.Services.Containers.Gems;
using SollaRix.Services.Containers.Inapps;
using SollaRix.Services.Enums.Network;

public sealed partial class NetworkContainersSerializer : TypeModel
{
	/// <summary>
	/// Fills obj from the current message, or builds a new one when obj is null, so the same
	/// routine serves both fresh reads and merges into an existing instance. Scalars and strings
	/// overwrite the property. The repeated fields 11 and 26 append to what the object already
	/// holds rather than replacing it.
	/// </summary>
	private static EventRaidInfoContainer Read(EventRaidInfoContainer obj, ProtoReader source)
	{
		int num;
		// ReadFieldHeader yields zero once the message or sub-message is exhausted, which ends the
		// loop; any positive value is the field number of the next tag.
		while ((num = source.ReadFieldHeader()) > 0)
		{
			if (num == 1)
			{
				// The object is created only when a field actually arrives, and NoteObject runs
				// before any property is set so that reference tracking in the reader sees the
				// instance first.
				if (obj == null)
				{
					EventRaidInfoContainer _obj = new EventRaidInfoContainer();
					ProtoReader.NoteObject(_obj, source);
					obj = _obj;
				}
				// A string is assigned only when the reader returns a non-null value, so a null
				// result leaves the existing value in place.
				string str = source.ReadString();
				if (str != null)
				{
					obj.AttackerClanName = str;
				}
			}
			else if (num == 2)
			{
				if (obj == null)
				{
					EventRaidInfoContainer _obj = new EventRaidInfoContainer();
					ProtoReader.NoteObject(_obj, source);
					obj = _obj;
				}
				obj.AttackerEnergy = source.ReadSingle();
			}
			else if (num == 3)
			{
				if (obj == null)
				{
					EventRaidInfoContainer _obj = new EventRaidInfoContainer();
					ProtoReader.NoteObject(_obj, source);
					obj = _obj;
				}
				obj.AttackerId = source.ReadInt32();
			}
			else if (num == 4)
			{
				if (obj == null)
				{
					EventRaidInfoContainer _obj = new EventRaidInfoContainer();
					ProtoReader.NoteObject(_obj, source);
					obj = _obj;
				}
				obj.AttackerLevel = source.ReadInt32();
			}
			else if (num == 5)
			{
				if (obj == null)
				{
					EventRaidInfoContainer _obj = new EventRaidInfoContainer();
					ProtoReader.NoteObject(_obj, source);
					obj = _obj;
				}
				obj.AttackerMaxEnergy = source.ReadSingle();
			}
			else if (num == 6)
			{
				if (obj == null)
				{
					EventRaidInfoContainer _obj = new EventRaidInfoContainer();
					ProtoReader.NoteObject(_obj, source);
					obj = _obj;
				}
				string str = source.ReadString();
				if (str != null)
				{
					obj.AttackerNickname = str;
				}
			}
			else if (num == 7)
			{
				if (obj == null)
				{
					EventRaidInfoContainer _obj = new EventRaidInfoContainer();
					ProtoReader.NoteObject(_obj, source);
					obj = _obj;
				}
				obj.AttackerRating = source.ReadInt32();
			}
			else if (num == 8)
			{
				if (obj == null)
				{
					EventRaidInfoContainer _obj = new EventRaidInfoContainer();
					ProtoReader.NoteObject(_obj, source);
					obj = _obj;
				}
				obj.AttackerRatingDiff = source.ReadInt32();
			}
			else if (num == 9)
			{
				if (obj == null)
				{
					EventRaidInfoContainer _obj = new EventRaidInfoContainer();
					ProtoReader.NoteObject(_obj, source);
					obj = _obj;
				}
				obj.AttackerStars = source.ReadInt32();
			}
			else if (num == 10)
			{
				if (obj == null)
				{
					EventRaidInfoContainer _obj = new EventRaidInfoContainer();
					ProtoReader.NoteObject(_obj, source);
					obj = _obj;
				}
				obj.AttackerTownHallLevel = source.ReadInt32();
			}
			else if (num == 11)
			{
				if (obj == null)
				{
					EventRaidInfoContainer _obj = new EventRaidInfoContainer();
					ProtoReader.NoteObject(_obj, source);
					obj = _obj;
				}
				// list1 keeps the original reference so the code can later tell whether items were
				// appended in place or a new list had to be created.
				List<int> list = obj.DamagedBuildingsClientIds;
				List<int> list1 = list;
				if (list == null)
				{
					list = new List<int>();
				}
				// Field 11 accepts both repeated encodings. A length-delimited wire type means a
				// packed block of varints. Any other wire type means one value per tag, and
				// TryReadFieldHeader keeps consuming immediately following tags with the same
				// field number.
				if (source.WireType != WireType.String)
				{
					int fieldNumber = source.FieldNumber;
					do
					{
						list.Add(source.ReadInt32());
					}
					while (source.TryReadFieldHeader(fieldNumber));
				}
				else
				{
					// The packed block is bracketed by StartSubItem and EndSubItem so HasSubValue
					// stops exactly at the block's length. For example, a block holding 7 and 9
					// appended to an existing [4] yields [4, 7, 9].
					SubItemToken subItemToken = ProtoReader.StartSubItem(source);
					while (ProtoReader.HasSubValue(WireType.Variant, source))
					{
						list.Add(source.ReadInt32());
					}
					ProtoReader.EndSubItem(subItemToken, source);
				}
				// When the values went into the list already on the object, list1 becomes null and
				// no setter call is made. Only a freshly created list is assigned back.
				list1 = (list1 == list ? null : list);
				if (list1 != null)
				{
					obj.DamagedBuildingsClientIds = list1;
				}
			}
			else if (num == 12)
			{
				if (obj == null)
				{
					EventRaidInfoContainer _obj = new EventRaidInfoContainer();
					ProtoReader.NoteObject(_obj, source);
					obj = _obj;
				}
				string str = source.ReadString();
				if (str != null)
				{
					obj.DebugMessage = str;
				}
			}
			else if (num == 13)
			{
				if (obj == null)
				{
					EventRaidInfoContainer _obj = new EventRaidInfoContainer();
					ProtoReader.NoteObject(_obj, source);
					obj = _obj;
				}
				string str = source.ReadString();
				if (str != null)
				{
					obj.DefenderClanName = str;
				}
			}
			else if (num == 14)
			{
				if (obj == null)
				{
					EventRaidInfoContainer _obj = new EventRaidInfoContainer();
					ProtoReader.NoteObject(_obj, source);
					obj = _obj;
				}
				obj.DefenderId = source.ReadInt32();
			}
			else if (num == 15)
			{
				if (obj == null)
				{
					EventRaidInfoContainer _obj = new EventRaidInfoContainer();
					ProtoReader.NoteObject(_obj, source);
					obj = _obj;
				}
				obj.DefenderLevel = source.ReadInt32();
			}
			else if (num == 16)
			{
				if (obj == null)
				{
					EventRaidInfoContainer _obj = new EventRaidInfoContainer();
					ProtoReader.NoteObject(_obj, source);
					obj = _obj;
				}
				string str = source.ReadString();
				if (str != null)
				{
					obj.DefenderNickname = str;
				}
			}
			else if (num == 17)
			{
				if (obj == null)
				{
					EventRaidInfoContainer _obj = new EventRaidInfoContainer();
					ProtoReader.NoteObject(_obj, source);
					obj = _obj;
				}
				obj.DefenderRating = source.ReadInt32();
			}
			else if (num == 18)
			{
				if (obj == null)
				{
					EventRaidInfoContainer _obj = new EventRaidInfoContainer();
					ProtoReader.NoteObject(_obj, source);
					obj = _obj;
				}
				obj.DefenderRatingDiff = source.ReadInt32();
			}
			else if (num == 19)
			{
				if (obj == null)
				{
					EventRaidInfoContainer _obj = new EventRaidInfoContainer();
					ProtoReader.NoteObject(_obj, source);
					obj = _obj;
				}
				obj.MinedGold = source.ReadInt32();
			}
			else if (num == 20)
			{
				if (obj == null)
				{
					EventRaidInfoContainer _obj = new EventRaidInfoContainer();
					ProtoReader.NoteObject(_obj, source);
					obj = _obj;
				}
				obj.MinedMana = source.ReadInt32();
			}
			else if (num == 21)
			{
				if (obj == null)
				{
					EventRaidInfoContainer _obj = new EventRaidInfoContainer();
					ProtoReader.NoteObject(_obj, source);
					obj = _obj;
				}
				// Wire integers 0 to 3 map to Nop, Ok, Error and Warning. Any other number is
				// rejected through ThrowEnumException, and the Nop assignment after it keeps the
				// variable assigned on every path.
				int num1 = source.ReadInt32();
				OperationResult operationResult;
				if (num1 == 0)
				{
					operationResult = OperationResult.Nop;
				}
				else if (num1 == 1)
				{
					operationResult = OperationResult.Ok;
				}
				else if (num1 == 2)
				{
					operationResult = OperationResult.Error;
				}
				else if (num1 == 3)
				{
					operationResult = OperationResult.Warning;
				}
				else
				{
					source.ThrowEnumException(typeof(OperationResult), num1);
					operationResult = OperationResult.Nop;
				}
				obj.OpResult = operationResult;
			}
			else if (num == 22)
			{
				if (obj == null)
				{
					EventRaidInfoContainer _obj = new EventRaidInfoContainer();
					ProtoReader.NoteObject(_obj, source);
					obj = _obj;
				}
				// Date and time fields use the BclHelpers encoding from protobuf-net, which the
				// matching writer must also use for the values to round-trip.
				DateTime dateTime = BclHelpers.ReadDateTime(source);
				obj.RaidDateTime = dateTime;
			}
			else if (num == 23)
			{
				if (obj == null)
				{
					EventRaidInfoContainer _obj = new EventRaidInfoContainer();
					ProtoReader.NoteObject(_obj, source);
					obj = _obj;
				}
				TimeSpan timeSpan = BclHelpers.ReadTimeSpan(source);
				obj.RaidEndElapsedDateTime = timeSpan;
			}
			else if (num == 24)
			{
				if (obj == null)
				{
					EventRaidInfoContainer _obj = new EventRaidInfoContainer();
					ProtoReader.NoteObject(_obj, source);
					obj = _obj;
				}
				obj.RaidId = source.ReadInt32();
			}
			else if (num == 25)
			{
				if (obj == null)
				{
					EventRaidInfoContainer _obj = new EventRaidInfoContainer();
					ProtoReader.NoteObject(_obj, source);
					obj = _obj;
				}
				obj.SpentTime = source.ReadDouble();
			}
			else if (num != 26)
			{
				if (obj == null)
				{
					EventRaidInfoContainer _obj = new EventRaidInfoContainer();
					ProtoReader.NoteObject(_obj, source);
					obj = _obj;
				}
				source.SkipField();
			}
			else
			{
				if (obj == null)
				{
					EventRaidInfoContainer _obj = new EventRaidInfoContainer();
					ProtoReader.NoteObject(_obj, source);
					obj = _obj;
				}
				// Field 26 is an array, so incoming values are first collected in a list and then
				// joined with the existing array. For example, existing [1, 2] plus incoming [5]
				// gives a new three-element array [1, 2, 5].
				int[] usedChampions = obj.UsedChampions;
				List<int> nums = new List<int>();
				if (source.WireType != WireType.String)
				{
					int fieldNumber1 = source.FieldNumber;
					do
					{
						nums.Add(source.ReadInt32());
					}
					while (source.TryReadFieldHeader(fieldNumber1));
				}
				else
				{
					SubItemToken subItemToken1 = ProtoReader.StartSubItem(source);
					while (ProtoReader.HasSubValue(WireType.Variant, source))
					{
						nums.Add(source.ReadInt32());
					}
					ProtoReader.EndSubItem(subItemToken1, source);
				}
				// num2 is zero when no array was present, and in that case only the new values are
				// copied, starting at index 0.
				int num2 = (usedChampions != null ? usedChampions.Length : 0);
				int num3 = num2;
				int[] numArray = new int[num2 + nums.Count];
				if (num3 != 0)
				{
					usedChampions.CopyTo(numArray, 0);
				}
				nums.CopyTo(numArray, num3);
				if (numArray != null)
				{
					obj.UsedChampions = numArray;
				}
			}
		}
		// An empty message still produces a new, registered instance, so this method never returns
		// null.
		if (obj == null)
		{
			EventRaidInfoContainer _obj = new EventRaidInfoContainer();
			ProtoReader.NoteObject(_obj, source);
			obj = _obj;
		}
		return obj;
	}

	/// <summary>
	/// Writes the three fields of a gems operation. Field numbers and enum codes here must stay in
	/// step with the matching Read below.
	/// </summary>
	private static void Write(GemsOperationContainer obj, ProtoWriter writer)
	{
		// Only the exact type is accepted, and a derived instance is rejected through
		// ThrowUnexpectedSubtype before anything is written.
		if (obj.GetType() != typeof(GemsOperationContainer))
		{
			TypeModel.ThrowUnexpectedSubtype(typeof(GemsOperationContainer), obj.GetType());
		}
		// A null message is omitted entirely, and a reader then leaves the property at whatever
		// the object already holds.
		string debugMessage = obj.DebugMessage;
		if (debugMessage == null)
		{
		}
		else
		{
			ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
			ProtoWriter.WriteString(debugMessage, writer);
		}
		OperationResult opResult = obj.OpResult;
		// An enum whose underlying value is zero is not written at all. Other values are
		// translated to the wire codes 0 to 3 used by the reader, and anything else throws.
		if (opResult != 0)
		{
			ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
			OperationResult operationResult = opResult;
			if (operationResult == OperationResult.Nop)
			{
				ProtoWriter.WriteInt32(0, writer);
			}
			else if (operationResult == OperationResult.Ok)
			{
				ProtoWriter.WriteInt32(1, writer);
			}
			else if (operationResult == OperationResult.Error)
			{
				ProtoWriter.WriteInt32(2, writer);
			}
			else if (operationResult == OperationResult.Warning)
			{
				ProtoWriter.WriteInt32(3, writer);
			}
			else
			{
				ProtoWriter.ThrowEnumException(writer, operationResult);
			}
		}
		else
		{
		}
		// A zero deposit is omitted, so the reader's object keeps its constructed value for field
		// 3.
		int toDeposit = obj.ToDeposit;
		if (toDeposit != 0)
		{
			ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
			ProtoWriter.WriteInt32(toDeposit, writer);
		}
		else
		{
		}
	}

	/// <summary>
	/// Reads fields 1 to 3 of a gems operation into obj, creating it when null. Fields are applied
	/// in the order they arrive, so a repeated field number overwrites the earlier value.
	/// </summary>
	private static GemsOperationContainer Read(GemsOperationContainer obj, ProtoReader source)
	{
		OperationResult operationResult;
		int num;
		while ((num = source.ReadFieldHeader()) > 0)
		{
			if (num == 1)
			{
				if (obj == null)
				{
					GemsOperationContainer _obj = new GemsOperationContainer();
					ProtoReader.NoteObject(_obj, source);
					obj = _obj;
				}
				string str = source.ReadString();
				if (str != null)
				{
					obj.DebugMessage = str;
				}
			}
			else if (num == 2)
			{
				if (obj == null)
				{
					GemsOperationContainer _obj = new GemsOperationContainer();
					ProtoReader.NoteObject(_obj, source);
					obj = _obj;
				}
				int num1 = source.ReadInt32();
				if (num1 == 0)
				{
					operationResult = OperationResult.Nop;
				}
				else if (num1 == 1)
				{
					operationResult = OperationResult.Ok;
				}
				else if (num1 == 2)
				{
					operationResult = OperationResult.Error;
				}
				else if (num1 == 3)
				{
					operationResult = OperationResult.Warning;
				}
				else
				{
					source.ThrowEnumException(typeof(OperationResult), num1);
					operationResult = OperationResult.Nop;
				}
				obj.OpResult = operationResult;
			}
			else if (num != 3)
			{
				if (obj == null)
				{
					GemsOperationContainer _obj = new GemsOperationContainer();
					ProtoReader.NoteObject(_obj, source);
					obj = _obj;
				}
				source.SkipField();
			}
			else
			{
				if (obj == null)
				{
					GemsOperationContainer _obj = new GemsOperationContainer();
					ProtoReader.NoteObject(_obj, source);
					obj = _obj;
				}
				int num2 = source.ReadInt32();
				obj.ToDeposit = num2;
			}
		}
		// As with the other readers, an empty message still returns a registered, empty container.
		if (obj == null)
		{
			GemsOperationContainer _obj = new GemsOperationContainer();
			ProtoReader.NoteObject(_obj, source);
			obj = _obj;
		}
		return obj;
	}

	/// <summary>
	/// Writes the five purchase fields in order 1 to 5, each omitted when null or zero. No
	/// exact-type check is made here.
	/// </summary>
	private static void Write(GemsResourcePurchaseContainer obj, ProtoWriter writer)
	{
		string debugMessage = obj.DebugMessage;
		if (debugMessage == null)
		{
		}
		else
		{
			ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
			ProtoWriter.WriteString(debugMessage, writer);
		}
		int gemsAmount = obj.GemsAmount;
		if (gemsAmount != 0)
		{
			ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
			ProtoWriter.WriteInt32(gemsAmount, writer);
		}
		else
		{
		}
		OperationResult opResult = obj.OpResult;
		if (opResult != 0)
		{
			ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
			OperationResult operationResult = opResult;
			if (operationResult == OperationResult.Nop)
			{
				ProtoWriter.WriteInt32(0, writer);
			}
			else if (operationResult == OperationResult.Ok)
			{
				ProtoWriter.WriteInt32(1, writer);
			}
			else if (operationResult == OperationResult.Error)
			{
				ProtoWriter.WriteInt32(2, writer);
			}
			else if (operationResult == OperationResult.Warning)
			{
				ProtoWriter.WriteInt32(3, writer);
			}
			else
			{
				ProtoWriter.ThrowEnumException(writer, operationResult);
			}
		}
		else
		{
		}
		// The percentage is written as a 4-byte Fixed32 value, matching ReadSingle in the reader.
		// An exact 0f is skipped.
		float resourcePercent = obj.ResourcePercent;
		if (resourcePercent != 0f)
		{
			ProtoWriter.WriteFieldHeader(4, WireType.Fixed32, writer);
			ProtoWriter.WriteSingle(resourcePercent, writer);
		}
		else
		{
		}
		// ResourceTypes uses the wire codes 1 to 4 for Gold, Mana, Gems and Unknown. A value whose
		// underlying number is zero is never written, and any value not listed throws.
		SollaRix.Services.Enums.ResourceTypes resourceType = obj.ResourceType;
		if (resourceType != 0)
		{
			ProtoWriter.WriteFieldHeader(5, WireType.Variant, writer);
			SollaRix.Services.Enums.ResourceTypes resourceType1 = resourceType;
			if (resourceType1 == SollaRix.Services.Enums.ResourceTypes.Gold)
			{
				ProtoWriter.WriteInt32(1, writer);
			}
			else if (resourceType1 == SollaRix.Services.Enums.ResourceTypes.Mana)
			{
				ProtoWriter.WriteInt32(2, writer);
			}
			else if (resourceType1 == SollaRix.Services.Enums.ResourceTypes.Gems)
			{
				ProtoWriter.WriteInt32(3, writer);
			}
			else if (resourceType1 == SollaRix.Services.Enums.ResourceTypes.Unknown)
			{
				ProtoWriter.WriteInt32(4, writer);
			}
			else
			{
				ProtoWriter.ThrowEnumException(writer, resourceType1);
			}
		}
		else
		{
		}
	}

	/// <summary>
	/// Reads the purchase fields back. The enum mappings below must stay the inverse of those in
	/// the writer above.
	/// </summary>
	private static GemsResourcePurchaseContainer Read(GemsResourcePurchaseContainer obj, ProtoReader source)
	{
		OperationResult operationResult;
		SollaRix.Services.Enums.ResourceTypes resourceType;
		int num;
		while ((num = source.ReadFieldHeader()) > 0)
		{
			if (num == 1)
			{
				if (obj == null)
				{
					GemsResourcePurchaseContainer _obj = new GemsResourcePurchaseContainer();
					ProtoReader.NoteObject(_obj, source);
					obj = _obj;
				}
				string str = source.ReadString();
				if (str != null)
				{
					obj.DebugMessage = str;
				}
			}
			else if (num == 2)
			{
				if (obj == null)
				{
					GemsResourcePurchaseContainer _obj = new GemsResourcePurchaseContainer();
					ProtoReader.NoteObject(_obj, source);
					obj = _obj;
				}
				int num1 = source.ReadInt32();
				obj.GemsAmount = num1;
			}
			else if (num == 3)
			{
				if (obj == null)
				{
					GemsResourcePurchaseContainer _obj = new GemsResourcePurchaseContainer();
					ProtoReader.NoteObject(_obj, source);
					obj = _obj;
				}
				int num2 = source.ReadInt32();
				if (num2 == 0)
				{
					operationResult = OperationResult.Nop;
				}
				else if (num2 == 1)
				{
					operationResult = OperationResult.Ok;
				}
				else if (num2 == 2)
				{
					operationResult = OperationResult.Error;
				}
				else if (num2 == 3)
				{
					operationResult = OperationResult.Warning;
				}
				else
				{
					source.ThrowEnumException(typeof(OperationResult), num2);
					operationResult = OperationResult.Nop;
				}
				obj.OpResult = operationResult;
			}
			else if (num == 4)
			{
				if (obj == null)
				{
					GemsResourcePurchaseContainer _obj = new GemsResourcePurchaseContainer();
					ProtoReader.NoteObject(_obj, source);
					obj = _obj;
				}
				float single = source.ReadSingle();
				obj.ResourcePercent = single;
			}
			else if (num != 5)
			{
				if (obj == null)
				{
					GemsResourcePurchaseContainer _obj = new GemsResourcePurchaseContainer();
					ProtoReader.NoteObject(_obj, source);
					obj = _obj;
				}
				source.SkipField();
			}
			else
			{
				if (obj == null)
				{
					GemsResourcePurchaseContainer _obj = new GemsResourcePurchaseContainer();
					ProtoReader.NoteObject(_obj, source);
					obj = _obj;
				}
				// Only codes 1 to 4 are accepted. A code of 0 or above 4 reaches
				// ThrowEnumException, and the zero assignment after it just keeps the local
				// assigned.
				int num3 = source.ReadInt32();
				if (num3 == 1)
				{
					resourceType = SollaRix.Services.Enums.ResourceTypes.Gold;
				}
				else if (num3 == 2)
				{
					resourceType = SollaRix.Services.Enums.ResourceTypes.Mana;
				}
				else if (num3 == 3)
				{
					resourceType = SollaRix.Services.Enums.ResourceTypes.Gems;
				}
				else if (num3 == 4)
				{
					resourceType = SollaRix.Services.Enums.ResourceTypes.Unknown;
				}
				else
				{
					source.ThrowEnumException(typeof(SollaRix.Services.Enums.ResourceTypes), num3);
					resourceType = 0;
				}
				// The decoded value is assigned through a second local before being stored on the
				// object.
				SollaRix.Services.Enums.ResourceTypes resourceType1 = resourceType;
				obj.ResourceType = resourceType1;
			}
		}
		if (obj == null)
		{
			GemsResourcePurchaseContainer _obj = new GemsResourcePurchaseContainer();
			ProtoReader.NoteObject(_obj, source);
			obj = _obj;
		}
		return obj;
	}

	/// <summary>
	/// Writes three string fields 1 to 3. Only null is treated as absent, so an empty string is
	/// still written as a zero-length field.
	/// </summary>
	private static void Write(AndroidInappDataContainer obj, ProtoWriter writer)
	{
		string receipt = obj.Receipt;
		if (receipt == null)
		{
		}
		else
		{
			ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
			ProtoWriter.WriteString(receipt, writer);
		}
		string signature = obj.Signature;
		if (signature == null)
		{
		}
		else
		{
			ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
			ProtoWriter.WriteString(signature, writer);
		}
		string transaction = obj.Transaction;
		if (transaction == null)
		{
		}
		else
		{
			ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
			ProtoWriter.WriteString(transaction, writer);
		}
	}

	/// <summary>
	/// Restores the three strings by field number, ignoring null reads. Field order in the stream
	/// does not matter, since each field is matched by its number.
	/// </summary>
	private static AndroidInappDataContainer Read(AndroidInappDataContainer obj, ProtoReader source)
	{
		int num;
		while ((num = source.ReadFieldHeader()) > 0)
		{
			if (num == 1)
			{
				if (obj == null)
				{
					AndroidInappDataContainer _obj = new AndroidInappDataContainer();
					ProtoReader.NoteObject(_obj, source);
					obj = _obj;
				}
				string str = source.ReadString();
				if (str != null)
				{
					obj.Receipt = str;
				}
			}
			else if (num == 2)
			{
				if (obj == null)
				{
					AndroidInappDataContainer _obj = new AndroidInappDataContainer();
					ProtoReader.NoteObject(_obj, source);
					obj = _obj;
				}
				string str = source.ReadString();
				if (str != null)
				{
					obj.Signature = str;
				}
			}
			else if (num == 3)
			{
				if (obj == null)
				{
					AndroidInappDataContainer _obj = new AndroidInappDataContainer();
					ProtoReader.NoteObject(_obj, source);
					obj = _obj;
				}
				string str = source.ReadString();
				if (str != null)
				{
					obj.Transaction = str;
				}
			}
			else
			{
				if (obj == null)
				{
					AndroidInappDataContainer _obj = new AndroidInappDataContainer();
					ProtoReader.NoteObject(_obj, source);
					obj = _obj;
				}
				source.SkipField();
			}
		}
		// Guarantees a non-null, registered result even when the message carried no fields.
		if (obj == null)
		{
			AndroidInappDataContainer _obj = new AndroidInappDataContainer();
			ProtoReader.NoteObject(_obj, source);
			obj = _obj;
		}
		return obj;
	}
}
