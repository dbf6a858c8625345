/*
 * Converts four container types to and from the protobuf wire format with direct protobuf-net
 * ProtoWriter and ProtoReader calls inside a TypeModel. Each type has a Write that emits fields in
 * ascending field-number order and omits null strings, zero numbers, false, TimeSpan.Zero and the
 * zero enum value. Each type also has a Read that loops over field headers, creates the container
 * lazily and skips unknown fields. ServiceInfoContainer nests the item types: its Write brackets
 * every list element with StartSubItem/EndSubItem around the matching Write overload, and its Read
 * calls the matching Read overload with null between the same pair. Field numbers are the contract
 * between the two directions, so a change on one side must be mirrored on the other.
 */
using System;
using ProtoBuf;
using ProtoBuf.Meta;
using System.Collections.Generic;
using SollaRix.Services.Containers;
using SollaRix.Services.Containers.Debug;
using SollaRix.Services.Enums.Network;

public sealed partial class NetworkContainersSerializer : TypeModel {

	/// <summary>
	/// Writes fields 1 Amount, 2 Capacity, 3 DebugMessage, 4 GenTimeSpan, 5 IsBoosted, 6 OpResult
	/// and 7 PlayerTowerBuildingId, matching the cases in the Read overload below. The instance
	/// must be non-null, because GetType is called on it. When the item is nested, the caller has
	/// already opened the sub-item.
	/// </summary>
	private static void Write(SollaRix.Services.Containers.Debug.ResProdactionInfoItemContainer container, ProtoWriter writer) {
		// Only the exact type is accepted. A derived instance could carry members this method
		// never writes, so it is rejected through ThrowUnexpectedSubtype rather than written
		// partially.
		if (((object)container).GetType() != typeof(SollaRix.Services.Containers.Debug.ResProdactionInfoItemContainer)) {
			global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(SollaRix.Services.Containers.Debug.ResProdactionInfoItemContainer), ((object)container).GetType());
		}
		long amount = container.Amount;
		// Zero is left off the wire, and on reading a missing field leaves the property as the new
		// or passed container had it. Example: Amount 0 writes no bytes, while Amount 5 writes tag
		// byte 0x08 (field 1, varint) followed by 0x05.
		if (amount != 0L) {
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
			global::ProtoBuf.ProtoWriter.WriteInt64(amount, writer);
		}
		// WriteInt64 with the Variant wire type writes plain two's-complement varints, not zigzag.
		// A negative Capacity therefore takes ten bytes.
		long capacity = container.Capacity;
		if (capacity != 0L) {
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
			global::ProtoBuf.ProtoWriter.WriteInt64(capacity, writer);
		}
		string debugMessage = container.DebugMessage;
		// Only null is omitted. An empty string is still written as a zero-length field, so null
		// and "" stay distinguishable after a round trip.
		if (debugMessage != null) {
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
			global::ProtoBuf.ProtoWriter.WriteString(debugMessage, writer);
		}
		System.TimeSpan genTimeSpan = container.GenTimeSpan;
		// BclHelpers writes a TimeSpan as a nested, length-delimited value, hence WireType.String
		// rather than Variant. ReadTimeSpan in the Read overload must consume it.
		if (genTimeSpan != System.TimeSpan.Zero) {
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, WireType.String, writer);
			global::ProtoBuf.BclHelpers.WriteTimeSpan(genTimeSpan, writer);
		}
		bool isBoosted = container.IsBoosted;
		// Only true is written, since false is what an absent field means.
		if (isBoosted) {
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, WireType.Variant, writer);
			global::ProtoBuf.ProtoWriter.WriteBoolean(isBoosted, writer);
		}
		SollaRix.Services.Enums.Network.OperationResult opResult = container.OpResult;
		// The enum goes through an explicit switch, not a cast, so the wire numbers stay fixed at
		// 0 to 3 for the four named members whatever their underlying values are. Any other value
		// reaches ThrowEnumException after the field header has already been written.
		if (opResult != 0) {
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, WireType.Variant, writer);
			switch (opResult) {
				case SollaRix.Services.Enums.Network.OperationResult.Nop:
					global::ProtoBuf.ProtoWriter.WriteInt32((int)0, writer);
					break;
				case SollaRix.Services.Enums.Network.OperationResult.Ok:
					global::ProtoBuf.ProtoWriter.WriteInt32((int)1, writer);
					break;
				case SollaRix.Services.Enums.Network.OperationResult.Error:
					global::ProtoBuf.ProtoWriter.WriteInt32((int)2, writer);
					break;
				case SollaRix.Services.Enums.Network.OperationResult.Warning:
					global::ProtoBuf.ProtoWriter.WriteInt32((int)3, writer);
					break;
				default:
					global::ProtoBuf.ProtoWriter.ThrowEnumException(writer, (object)opResult);
					break;
			}
		}
		// Same zero-omission rule, written as an Int32 varint under field 7.
		int playerTowerBuildingId = container.PlayerTowerBuildingId;
		if (playerTowerBuildingId != 0) {
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(7, WireType.Variant, writer);
			global::ProtoBuf.ProtoWriter.WriteInt32(playerTowerBuildingId, writer);
		}
	}
	/// <summary>
	/// Fills the passed container, or creates one if null is passed; the result is never null.
	/// Reading runs until ReadFieldHeader returns 0, which ends the current sub-item or the stream.
	/// Fields may therefore arrive in any order, and a repeated scalar field overwrites the earlier
	/// value.
	/// </summary>
	private static SollaRix.Services.Containers.Debug.ResProdactionInfoItemContainer Read(SollaRix.Services.Containers.Debug.ResProdactionInfoItemContainer container, ProtoReader reader) {
		// Declared outside the loop so the field-6 branch can assign it before copying it into the
		// container.
		SollaRix.Services.Enums.Network.OperationResult opResult = default(SollaRix.Services.Enums.Network.OperationResult);
		int field;
		while ((field = reader.ReadFieldHeader()) > 0) {
			switch (field) {
				case 1:
					// Every branch creates the container on the first field of any kind.
					// NoteObject registers the new object with the reader at once, so reference
					// tracking sees the same instance that is then filled.
					if (container == null) {
						SollaRix.Services.Containers.Debug.ResProdactionInfoItemContainer resProdactionInfoItemContainer = new SollaRix.Services.Containers.Debug.ResProdactionInfoItemContainer();
						global::ProtoBuf.ProtoReader.NoteObject((object)resProdactionInfoItemContainer, reader);
						container = resProdactionInfoItemContainer;
					}
					long amount = reader.ReadInt64();
					container.Amount = amount;
					break;
				case 2:
					if (container == null) {
						SollaRix.Services.Containers.Debug.ResProdactionInfoItemContainer resProdactionInfoItemContainer2 = new SollaRix.Services.Containers.Debug.ResProdactionInfoItemContainer();
						global::ProtoBuf.ProtoReader.NoteObject((object)resProdactionInfoItemContainer2, reader);
						container = resProdactionInfoItemContainer2;
					}
					long capacity = reader.ReadInt64();
					container.Capacity = capacity;
					break;
				case 3:
					if (container == null) {
						SollaRix.Services.Containers.Debug.ResProdactionInfoItemContainer resProdactionInfoItemContainer3 = new SollaRix.Services.Containers.Debug.ResProdactionInfoItemContainer();
						global::ProtoBuf.ProtoReader.NoteObject((object)resProdactionInfoItemContainer3, reader);
						container = resProdactionInfoItemContainer3;
					}
					string debugMessage = reader.ReadString();
					// A null result does not overwrite a DebugMessage the passed container already
					// holds.
					if (debugMessage != null) {
						container.DebugMessage = debugMessage;
					}
					break;
				case 4:
					if (container == null) {
						SollaRix.Services.Containers.Debug.ResProdactionInfoItemContainer resProdactionInfoItemContainer4 = new SollaRix.Services.Containers.Debug.ResProdactionInfoItemContainer();
						global::ProtoBuf.ProtoReader.NoteObject((object)resProdactionInfoItemContainer4, reader);
						container = resProdactionInfoItemContainer4;
					}
					// Reads the nested value that WriteTimeSpan produced; the two calls must stay
					// paired.
					System.TimeSpan genTimeSpan = global::ProtoBuf.BclHelpers.ReadTimeSpan(reader);
					container.GenTimeSpan = genTimeSpan;
					break;
				case 5:
					if (container == null) {
						SollaRix.Services.Containers.Debug.ResProdactionInfoItemContainer resProdactionInfoItemContainer5 = new SollaRix.Services.Containers.Debug.ResProdactionInfoItemContainer();
						global::ProtoBuf.ProtoReader.NoteObject((object)resProdactionInfoItemContainer5, reader);
						container = resProdactionInfoItemContainer5;
					}
					bool isBoosted = reader.ReadBoolean();
					container.IsBoosted = isBoosted;
					break;
				case 6:
					if (container == null) {
						SollaRix.Services.Containers.Debug.ResProdactionInfoItemContainer resProdactionInfoItemContainer6 = new SollaRix.Services.Containers.Debug.ResProdactionInfoItemContainer();
						global::ProtoBuf.ProtoReader.NoteObject((object)resProdactionInfoItemContainer6, reader);
						container = resProdactionInfoItemContainer6;
					}
					// Wire values 0 to 3 map back to Nop, Ok, Error and Warning. Anything else,
					// such as 5, is passed to ThrowEnumException instead of becoming an unnamed
					// enum value.
					int rawValue = reader.ReadInt32();
					switch (rawValue) {
						case 0:
							opResult = (SollaRix.Services.Enums.Network.OperationResult.Nop);
							break;
						case 1:
							opResult = (SollaRix.Services.Enums.Network.OperationResult.Ok);
							break;
						case 2:
							opResult = (SollaRix.Services.Enums.Network.OperationResult.Error);
							break;
						case 3:
							opResult = (SollaRix.Services.Enums.Network.OperationResult.Warning);
							break;
						default:
							reader.ThrowEnumException(typeof(SollaRix.Services.Enums.Network.OperationResult), rawValue);
							break;
					}
					SollaRix.Services.Enums.Network.OperationResult readResult = opResult;
					container.OpResult = readResult;
					break;
				case 7:
					if (container == null) {
						SollaRix.Services.Containers.Debug.ResProdactionInfoItemContainer resProdactionInfoItemContainer7 = new SollaRix.Services.Containers.Debug.ResProdactionInfoItemContainer();
						global::ProtoBuf.ProtoReader.NoteObject((object)resProdactionInfoItemContainer7, reader);
						container = resProdactionInfoItemContainer7;
					}
					int playerTowerBuildingId = reader.ReadInt32();
					container.PlayerTowerBuildingId = playerTowerBuildingId;
					break;
				// Unknown field numbers are consumed with SkipField, so payloads with extra fields
				// still read. The container is created first so that the result is non-null.
				default:
					if (container == null) {
						SollaRix.Services.Containers.Debug.ResProdactionInfoItemContainer resProdactionInfoItemContainer8 = new SollaRix.Services.Containers.Debug.ResProdactionInfoItemContainer();
						global::ProtoBuf.ProtoReader.NoteObject((object)resProdactionInfoItemContainer8, reader);
						container = resProdactionInfoItemContainer8;
					}
					reader.SkipField();
					break;
			}
		}
		// Reached when the payload had no fields at all, for example a zero-length sub-item for an
		// item whose values were all defaults. An empty container is created here so callers never
		// get null.
		if (container == null) {
			SollaRix.Services.Containers.Debug.ResProdactionInfoItemContainer resProdactionInfoItemContainer9 = new SollaRix.Services.Containers.Debug.ResProdactionInfoItemContainer();
			global::ProtoBuf.ProtoReader.NoteObject((object)resProdactionInfoItemContainer9, reader);
			container = resProdactionInfoItemContainer9;
		}
		return container;
	}

	/// <summary>
	/// Writes four lists as repeated length-delimited fields (1 BoostInfo, 2 BuildingsInfo, 4
	/// OnlineInfo, 6 ResGeneratorsInfo), interleaved with 3 DebugMessage and 5 OpResult. Each list
	/// element is written by the Write overload for its own type.
	/// </summary>
	private static void Write(SollaRix.Services.Containers.Debug.ServiceInfoContainer container, ProtoWriter writer) {
		if (((object)container).GetType() != typeof(SollaRix.Services.Containers.Debug.ServiceInfoContainer)) {
			global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(SollaRix.Services.Containers.Debug.ServiceInfoContainer), ((object)container).GetType());
		}
		System.Collections.Generic.List<SollaRix.Services.Containers.Debug.BoostInfoItemContainer> boostInfo = container.BoostInfo;
		// A null list and an empty list both write nothing, so a reader cannot tell them apart.
		// The Read overload then leaves the property as it was.
		if (boostInfo != null) {
			// Every element gets its own field header; elements are never packed into one field,
			// which is what the reader's TryReadFieldHeader loop expects.
			List<SollaRix.Services.Containers.Debug.BoostInfoItemContainer>.Enumerator enumerator = boostInfo.GetEnumerator();
			while (enumerator.MoveNext()) {
				SollaRix.Services.Containers.Debug.BoostInfoItemContainer boostItem = enumerator.Current;
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
				// StartSubItem reserves the length prefix and EndSubItem fills it in. The nested
				// Write must therefore sit between them, and the returned token must be handed
				// back unchanged. An element of a derived type is rejected by the nested Write's
				// type check.
				SubItemToken boostToken = global::ProtoBuf.ProtoWriter.StartSubItem((object)boostItem, writer);
				Write(boostItem, writer);
				global::ProtoBuf.ProtoWriter.EndSubItem(boostToken, writer);
			}
		}
		// Same per-element pattern under field 2 for the building items, written by the
		// TowerBuildingsInfoItemContainer overload below.
		System.Collections.Generic.List<SollaRix.Services.Containers.Debug.TowerBuildingsInfoItemContainer> buildingsInfo = container.BuildingsInfo;
		if (buildingsInfo != null) {
			List<SollaRix.Services.Containers.Debug.TowerBuildingsInfoItemContainer>.Enumerator enumerator2 = buildingsInfo.GetEnumerator();
			while (enumerator2.MoveNext()) {
				SollaRix.Services.Containers.Debug.TowerBuildingsInfoItemContainer buildingItem = enumerator2.Current;
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
				SubItemToken buildingToken = global::ProtoBuf.ProtoWriter.StartSubItem((object)buildingItem, writer);
				Write(buildingItem, writer);
				global::ProtoBuf.ProtoWriter.EndSubItem(buildingToken, writer);
			}
		}
		string debugMessage = container.DebugMessage;
		if (debugMessage != null) {
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
			global::ProtoBuf.ProtoWriter.WriteString(debugMessage, writer);
		}
		// OnlineInfo goes under field 4, after DebugMessage, which keeps the output in ascending
		// field-number order.
		System.Collections.Generic.List<SollaRix.Services.Containers.Debug.OnlineInfoItemContainer> onlineInfo = container.OnlineInfo;
		if (onlineInfo != null) {
			List<SollaRix.Services.Containers.Debug.OnlineInfoItemContainer>.Enumerator enumerator3 = onlineInfo.GetEnumerator();
			while (enumerator3.MoveNext()) {
				SollaRix.Services.Containers.Debug.OnlineInfoItemContainer onlineItem = enumerator3.Current;
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, WireType.String, writer);
				SubItemToken onlineToken = global::ProtoBuf.ProtoWriter.StartSubItem((object)onlineItem, writer);
				Write(onlineItem, writer);
				global::ProtoBuf.ProtoWriter.EndSubItem(onlineToken, writer);
			}
		}
		SollaRix.Services.Enums.Network.OperationResult opResult = container.OpResult;
		// Same 0 to 3 enum mapping as the other Write overloads, here under field 5.
		if (opResult != 0) {
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, WireType.Variant, writer);
			switch (opResult) {
				case SollaRix.Services.Enums.Network.OperationResult.Nop:
					global::ProtoBuf.ProtoWriter.WriteInt32((int)0, writer);
					break;
				case SollaRix.Services.Enums.Network.OperationResult.Ok:
					global::ProtoBuf.ProtoWriter.WriteInt32((int)1, writer);
					break;
				case SollaRix.Services.Enums.Network.OperationResult.Error:
					global::ProtoBuf.ProtoWriter.WriteInt32((int)2, writer);
					break;
				case SollaRix.Services.Enums.Network.OperationResult.Warning:
					global::ProtoBuf.ProtoWriter.WriteInt32((int)3, writer);
					break;
				default:
					global::ProtoBuf.ProtoWriter.ThrowEnumException(writer, (object)opResult);
					break;
			}
		}
		// Field 6 reuses the ResProdactionInfoItemContainer Write above for each element, so
		// changing that item's layout changes this list's bytes too.
		System.Collections.Generic.List<SollaRix.Services.Containers.Debug.ResProdactionInfoItemContainer> resGeneratorsInfo = container.ResGeneratorsInfo;
		if (resGeneratorsInfo != null) {
			List<SollaRix.Services.Containers.Debug.ResProdactionInfoItemContainer>.Enumerator enumerator4 = resGeneratorsInfo.GetEnumerator();
			while (enumerator4.MoveNext()) {
				SollaRix.Services.Containers.Debug.ResProdactionInfoItemContainer resGeneratorItem = enumerator4.Current;
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, WireType.String, writer);
				SubItemToken resGeneratorToken = global::ProtoBuf.ProtoWriter.StartSubItem((object)resGeneratorItem, writer);
				Write(resGeneratorItem, writer);
				global::ProtoBuf.ProtoWriter.EndSubItem(resGeneratorToken, writer);
			}
		}
	}
	/// <summary>
	/// Uses the same lazy-creation and skip-unknown pattern as the item readers. List fields are
	/// merged into any list the container already holds rather than replacing it.
	/// </summary>
	private static SollaRix.Services.Containers.Debug.ServiceInfoContainer Read(SollaRix.Services.Containers.Debug.ServiceInfoContainer container, ProtoReader reader) {
		SollaRix.Services.Enums.Network.OperationResult opResult = default(SollaRix.Services.Enums.Network.OperationResult);
		int field;
		while ((field = reader.ReadFieldHeader()) > 0) {
			switch (field) {
				case 1:
				{
					if (container == null) {
						SollaRix.Services.Containers.Debug.ServiceInfoContainer serviceInfoContainer = new SollaRix.Services.Containers.Debug.ServiceInfoContainer();
						global::ProtoBuf.ProtoReader.NoteObject((object)serviceInfoContainer, reader);
						container = serviceInfoContainer;
					}
					// An existing list is kept and appended to. If the passed container already
					// has 2 boost items and the stream carries 3, the result holds 5.
					System.Collections.Generic.List<SollaRix.Services.Containers.Debug.BoostInfoItemContainer> boostInfo = container.BoostInfo;
					// Holds the container's own list so the code after the loop can tell whether a
					// new list was created.
					System.Collections.Generic.List<SollaRix.Services.Containers.Debug.BoostInfoItemContainer> originalBoostInfo = boostInfo;
					if (boostInfo == null) {
						boostInfo = (new System.Collections.Generic.List<SollaRix.Services.Containers.Debug.BoostInfoItemContainer>());
					}
					// Saves the current field number so the loop below can consume consecutive
					// repeats of it in one pass.
					int fieldNumber = reader.FieldNumber;
					// Each pass reads one element. StartSubItem bounds the reader to the element's
					// length prefix, Read with null creates a fresh element, and EndSubItem
					// returns the reader to the outer message. TryReadFieldHeader advances only
					// when the next header carries the same number; otherwise the outer loop
					// handles the next field.
					do {
						System.Collections.Generic.List<SollaRix.Services.Containers.Debug.BoostInfoItemContainer> boostTarget = boostInfo;
						SubItemToken boostToken = global::ProtoBuf.ProtoReader.StartSubItem(reader);
						SollaRix.Services.Containers.Debug.BoostInfoItemContainer boostItem = Read((SollaRix.Services.Containers.Debug.BoostInfoItemContainer)null, reader);
						global::ProtoBuf.ProtoReader.EndSubItem(boostToken, reader);
						boostTarget.Add(boostItem);
					} while (reader.TryReadFieldHeader(fieldNumber));
					// The list is assigned back only when it was created here; a list the
					// container already owned has been filled in place. If field 1 shows up again
					// later, this case runs again and appends to the list assigned now.
					originalBoostInfo = ((originalBoostInfo != boostInfo) ? boostInfo : null);
					if (originalBoostInfo != null) {
						container.BoostInfo = originalBoostInfo;
					}
					break;
				}
				case 2:
				{
					if (container == null) {
						SollaRix.Services.Containers.Debug.ServiceInfoContainer serviceInfoContainer6 = new SollaRix.Services.Containers.Debug.ServiceInfoContainer();
						global::ProtoBuf.ProtoReader.NoteObject((object)serviceInfoContainer6, reader);
						container = serviceInfoContainer6;
					}
					System.Collections.Generic.List<SollaRix.Services.Containers.Debug.TowerBuildingsInfoItemContainer> buildingsInfo = container.BuildingsInfo;
					System.Collections.Generic.List<SollaRix.Services.Containers.Debug.TowerBuildingsInfoItemContainer> originalBuildingsInfo = buildingsInfo;
					if (buildingsInfo == null) {
						buildingsInfo = (new System.Collections.Generic.List<SollaRix.Services.Containers.Debug.TowerBuildingsInfoItemContainer>());
					}
					// Same batching of consecutive field-2 headers as for BoostInfo above.
					int fieldNumber2 = reader.FieldNumber;
					do {
						System.Collections.Generic.List<SollaRix.Services.Containers.Debug.TowerBuildingsInfoItemContainer> buildingsTarget = buildingsInfo;
						SubItemToken buildingToken = global::ProtoBuf.ProtoReader.StartSubItem(reader);
						SollaRix.Services.Containers.Debug.TowerBuildingsInfoItemContainer buildingItem = Read((SollaRix.Services.Containers.Debug.TowerBuildingsInfoItemContainer)null, reader);
						global::ProtoBuf.ProtoReader.EndSubItem(buildingToken, reader);
						buildingsTarget.Add(buildingItem);
					} while (reader.TryReadFieldHeader(fieldNumber2));
					// Same rule as for BoostInfo: only a newly created list is stored on the
					// container.
					originalBuildingsInfo = ((originalBuildingsInfo != buildingsInfo) ? buildingsInfo : null);
					if (originalBuildingsInfo != null) {
						container.BuildingsInfo = originalBuildingsInfo;
					}
					break;
				}
				case 3:
				{
					if (container == null) {
						SollaRix.Services.Containers.Debug.ServiceInfoContainer serviceInfoContainer5 = new SollaRix.Services.Containers.Debug.ServiceInfoContainer();
						global::ProtoBuf.ProtoReader.NoteObject((object)serviceInfoContainer5, reader);
						container = serviceInfoContainer5;
					}
					// As in the item readers, a null string keeps the existing DebugMessage.
					string debugMessage = reader.ReadString();
					if (debugMessage != null) {
						container.DebugMessage = debugMessage;
					}
					break;
				}
				case 4:
				{
					if (container == null) {
						SollaRix.Services.Containers.Debug.ServiceInfoContainer serviceInfoContainer4 = new SollaRix.Services.Containers.Debug.ServiceInfoContainer();
						global::ProtoBuf.ProtoReader.NoteObject((object)serviceInfoContainer4, reader);
						container = serviceInfoContainer4;
					}
					System.Collections.Generic.List<SollaRix.Services.Containers.Debug.OnlineInfoItemContainer> onlineInfo = container.OnlineInfo;
					System.Collections.Generic.List<SollaRix.Services.Containers.Debug.OnlineInfoItemContainer> originalOnlineInfo = onlineInfo;
					if (onlineInfo == null) {
						onlineInfo = (new System.Collections.Generic.List<SollaRix.Services.Containers.Debug.OnlineInfoItemContainer>());
					}
					// Consecutive field-4 headers are read as one batch of online items.
					int fieldNumber3 = reader.FieldNumber;
					do {
						System.Collections.Generic.List<SollaRix.Services.Containers.Debug.OnlineInfoItemContainer> onlineTarget = onlineInfo;
						SubItemToken onlineToken = global::ProtoBuf.ProtoReader.StartSubItem(reader);
						SollaRix.Services.Containers.Debug.OnlineInfoItemContainer onlineItem = Read((SollaRix.Services.Containers.Debug.OnlineInfoItemContainer)null, reader);
						global::ProtoBuf.ProtoReader.EndSubItem(onlineToken, reader);
						onlineTarget.Add(onlineItem);
					} while (reader.TryReadFieldHeader(fieldNumber3));
					// A newly created OnlineInfo list is stored; an existing one was filled in
					// place.
					originalOnlineInfo = ((originalOnlineInfo != onlineInfo) ? onlineInfo : null);
					if (originalOnlineInfo != null) {
						container.OnlineInfo = originalOnlineInfo;
					}
					break;
				}
				case 5:
				{
					if (container == null) {
						SollaRix.Services.Containers.Debug.ServiceInfoContainer serviceInfoContainer3 = new SollaRix.Services.Containers.Debug.ServiceInfoContainer();
						global::ProtoBuf.ProtoReader.NoteObject((object)serviceInfoContainer3, reader);
						container = serviceInfoContainer3;
					}
					// Same 0 to 3 mapping as the other readers. Field 5 is the enum here, not
					// field 6.
					int rawValue = reader.ReadInt32();
					switch (rawValue) {
						case 0:
							opResult = (SollaRix.Services.Enums.Network.OperationResult.Nop);
							break;
						case 1:
							opResult = (SollaRix.Services.Enums.Network.OperationResult.Ok);
							break;
						case 2:
							opResult = (SollaRix.Services.Enums.Network.OperationResult.Error);
							break;
						case 3:
							opResult = (SollaRix.Services.Enums.Network.OperationResult.Warning);
							break;
						default:
							reader.ThrowEnumException(typeof(SollaRix.Services.Enums.Network.OperationResult), rawValue);
							break;
					}
					SollaRix.Services.Enums.Network.OperationResult readResult = opResult;
					container.OpResult = readResult;
					break;
				}
				case 6:
				{
					if (container == null) {
						SollaRix.Services.Containers.Debug.ServiceInfoContainer serviceInfoContainer2 = new SollaRix.Services.Containers.Debug.ServiceInfoContainer();
						global::ProtoBuf.ProtoReader.NoteObject((object)serviceInfoContainer2, reader);
						container = serviceInfoContainer2;
					}
					System.Collections.Generic.List<SollaRix.Services.Containers.Debug.ResProdactionInfoItemContainer> resGeneratorsInfo = container.ResGeneratorsInfo;
					System.Collections.Generic.List<SollaRix.Services.Containers.Debug.ResProdactionInfoItemContainer> originalResGeneratorsInfo = resGeneratorsInfo;
					if (resGeneratorsInfo == null) {
						resGeneratorsInfo = (new System.Collections.Generic.List<SollaRix.Services.Containers.Debug.ResProdactionInfoItemContainer>());
					}
					int fieldNumber4 = reader.FieldNumber;
					do {
						System.Collections.Generic.List<SollaRix.Services.Containers.Debug.ResProdactionInfoItemContainer> resGeneratorsTarget = resGeneratorsInfo;
						SubItemToken resGeneratorToken = global::ProtoBuf.ProtoReader.StartSubItem(reader);
						// Each element comes from the ResProdactionInfoItemContainer Read above,
						// called with null so that every element is a new object. An empty
						// sub-item still yields a non-null element with default values.
						SollaRix.Services.Containers.Debug.ResProdactionInfoItemContainer resGeneratorItem = Read((SollaRix.Services.Containers.Debug.ResProdactionInfoItemContainer)null, reader);
						global::ProtoBuf.ProtoReader.EndSubItem(resGeneratorToken, reader);
						resGeneratorsTarget.Add(resGeneratorItem);
					} while (reader.TryReadFieldHeader(fieldNumber4));
					// Only a list created in this case is assigned; a list the container already
					// held was appended to directly.
					originalResGeneratorsInfo = ((originalResGeneratorsInfo != resGeneratorsInfo) ? resGeneratorsInfo : null);
					if (originalResGeneratorsInfo != null) {
						container.ResGeneratorsInfo = originalResGeneratorsInfo;
					}
					break;
				}
				// Unknown fields are skipped, after the container has been created so that the
				// result is never null.
				default:
					if (container == null) {
						SollaRix.Services.Containers.Debug.ServiceInfoContainer serviceInfoContainer7 = new SollaRix.Services.Containers.Debug.ServiceInfoContainer();
						global::ProtoBuf.ProtoReader.NoteObject((object)serviceInfoContainer7, reader);
						container = serviceInfoContainer7;
					}
					reader.SkipField();
					break;
			}
		}
		// With no fields at all, the result is a new container whose lists stay as its constructor
		// leaves them.
		if (container == null) {
			SollaRix.Services.Containers.Debug.ServiceInfoContainer serviceInfoContainer8 = new SollaRix.Services.Containers.Debug.ServiceInfoContainer();
			global::ProtoBuf.ProtoReader.NoteObject((object)serviceInfoContainer8, reader);
			container = serviceInfoContainer8;
		}
		return container;
	}

	/// <summary>
	/// Field layout: 1 DebugMessage, 2 EstimatedFinish, 3 OpResult, 4 PlayerNickName, 5
	/// PlayerTowerBuildingId. The Read overload below uses the same numbers.
	/// </summary>
	private static void Write(SollaRix.Services.Containers.Debug.TowerBuildingsInfoItemContainer container, ProtoWriter writer) {
		if (((object)container).GetType() != typeof(SollaRix.Services.Containers.Debug.TowerBuildingsInfoItemContainer)) {
			global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(SollaRix.Services.Containers.Debug.TowerBuildingsInfoItemContainer), ((object)container).GetType());
		}
		string debugMessage = container.DebugMessage;
		if (debugMessage != null) {
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
			global::ProtoBuf.ProtoWriter.WriteString(debugMessage, writer);
		}
		System.TimeSpan estimatedFinish = container.EstimatedFinish;
		// EstimatedFinish is a TimeSpan, so it is written length-delimited through BclHelpers, and
		// a zero span is omitted.
		if (estimatedFinish != System.TimeSpan.Zero) {
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
			global::ProtoBuf.BclHelpers.WriteTimeSpan(estimatedFinish, writer);
		}
		SollaRix.Services.Enums.Network.OperationResult opResult = container.OpResult;
		// Enum under field 3, with the same fixed 0 to 3 wire mapping and the same
		// ThrowEnumException for other values.
		if (opResult != 0) {
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
			switch (opResult) {
				case SollaRix.Services.Enums.Network.OperationResult.Nop:
					global::ProtoBuf.ProtoWriter.WriteInt32((int)0, writer);
					break;
				case SollaRix.Services.Enums.Network.OperationResult.Ok:
					global::ProtoBuf.ProtoWriter.WriteInt32((int)1, writer);
					break;
				case SollaRix.Services.Enums.Network.OperationResult.Error:
					global::ProtoBuf.ProtoWriter.WriteInt32((int)2, writer);
					break;
				case SollaRix.Services.Enums.Network.OperationResult.Warning:
					global::ProtoBuf.ProtoWriter.WriteInt32((int)3, writer);
					break;
				default:
					global::ProtoBuf.ProtoWriter.ThrowEnumException(writer, (object)opResult);
					break;
			}
		}
		string playerNickName = container.PlayerNickName;
		// A null nickname is omitted; an empty one is written as a zero-length string.
		if (playerNickName != null) {
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, WireType.String, writer);
			global::ProtoBuf.ProtoWriter.WriteString(playerNickName, writer);
		}
		int playerTowerBuildingId = container.PlayerTowerBuildingId;
		// A zero id writes nothing, so on reading it stays at the container's value.
		if (playerTowerBuildingId != 0) {
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, WireType.Variant, writer);
			global::ProtoBuf.ProtoWriter.WriteInt32(playerTowerBuildingId, writer);
		}
	}
	/// <summary>
	/// Same reading pattern as the other item readers: lazy creation on the first field, overwrite
	/// on a repeated field, skip unknown fields and never return null.
	/// </summary>
	private static SollaRix.Services.Containers.Debug.TowerBuildingsInfoItemContainer Read(SollaRix.Services.Containers.Debug.TowerBuildingsInfoItemContainer container, ProtoReader reader) {
		SollaRix.Services.Enums.Network.OperationResult opResult = default(SollaRix.Services.Enums.Network.OperationResult);
		int field;
		while ((field = reader.ReadFieldHeader()) > 0) {
			switch (field) {
				case 1:
					if (container == null) {
						SollaRix.Services.Containers.Debug.TowerBuildingsInfoItemContainer towerBuildingsInfoItemContainer = new SollaRix.Services.Containers.Debug.TowerBuildingsInfoItemContainer();
						global::ProtoBuf.ProtoReader.NoteObject((object)towerBuildingsInfoItemContainer, reader);
						container = towerBuildingsInfoItemContainer;
					}
					string debugMessage = reader.ReadString();
					if (debugMessage != null) {
						container.DebugMessage = debugMessage;
					}
					break;
				case 2:
					if (container == null) {
						SollaRix.Services.Containers.Debug.TowerBuildingsInfoItemContainer towerBuildingsInfoItemContainer2 = new SollaRix.Services.Containers.Debug.TowerBuildingsInfoItemContainer();
						global::ProtoBuf.ProtoReader.NoteObject((object)towerBuildingsInfoItemContainer2, reader);
						container = towerBuildingsInfoItemContainer2;
					}
					// Must mirror WriteTimeSpan in the Write overload above, since both sides use
					// the BclHelpers nested format.
					System.TimeSpan estimatedFinish = global::ProtoBuf.BclHelpers.ReadTimeSpan(reader);
					container.EstimatedFinish = estimatedFinish;
					break;
				case 3:
					if (container == null) {
						SollaRix.Services.Containers.Debug.TowerBuildingsInfoItemContainer towerBuildingsInfoItemContainer3 = new SollaRix.Services.Containers.Debug.TowerBuildingsInfoItemContainer();
						global::ProtoBuf.ProtoReader.NoteObject((object)towerBuildingsInfoItemContainer3, reader);
						container = towerBuildingsInfoItemContainer3;
					}
					// Wire values 0 to 3 become the four named members; other values go to
					// ThrowEnumException.
					int rawValue = reader.ReadInt32();
					switch (rawValue) {
						case 0:
							opResult = (SollaRix.Services.Enums.Network.OperationResult.Nop);
							break;
						case 1:
							opResult = (SollaRix.Services.Enums.Network.OperationResult.Ok);
							break;
						case 2:
							opResult = (SollaRix.Services.Enums.Network.OperationResult.Error);
							break;
						case 3:
							opResult = (SollaRix.Services.Enums.Network.OperationResult.Warning);
							break;
						default:
							reader.ThrowEnumException(typeof(SollaRix.Services.Enums.Network.OperationResult), rawValue);
							break;
					}
					SollaRix.Services.Enums.Network.OperationResult readResult = opResult;
					container.OpResult = readResult;
					break;
				case 4:
					if (container == null) {
						SollaRix.Services.Containers.Debug.TowerBuildingsInfoItemContainer towerBuildingsInfoItemContainer4 = new SollaRix.Services.Containers.Debug.TowerBuildingsInfoItemContainer();
						global::ProtoBuf.ProtoReader.NoteObject((object)towerBuildingsInfoItemContainer4, reader);
						container = towerBuildingsInfoItemContainer4;
					}
					string playerNickName = reader.ReadString();
					// Null keeps any nickname already on a passed container.
					if (playerNickName != null) {
						container.PlayerNickName = playerNickName;
					}
					break;
				case 5:
					if (container == null) {
						SollaRix.Services.Containers.Debug.TowerBuildingsInfoItemContainer towerBuildingsInfoItemContainer5 = new SollaRix.Services.Containers.Debug.TowerBuildingsInfoItemContainer();
						global::ProtoBuf.ProtoReader.NoteObject((object)towerBuildingsInfoItemContainer5, reader);
						container = towerBuildingsInfoItemContainer5;
					}
					int playerTowerBuildingId = reader.ReadInt32();
					container.PlayerTowerBuildingId = playerTowerBuildingId;
					break;
				// Unknown numbers, including any future ones above 5, are skipped.
				default:
					if (container == null) {
						SollaRix.Services.Containers.Debug.TowerBuildingsInfoItemContainer towerBuildingsInfoItemContainer6 = new SollaRix.Services.Containers.Debug.TowerBuildingsInfoItemContainer();
						global::ProtoBuf.ProtoReader.NoteObject((object)towerBuildingsInfoItemContainer6, reader);
						container = towerBuildingsInfoItemContainer6;
					}
					reader.SkipField();
					break;
			}
		}
		// An all-default item arrives as an empty sub-item and ends here as a new container.
		if (container == null) {
			SollaRix.Services.Containers.Debug.TowerBuildingsInfoItemContainer towerBuildingsInfoItemContainer7 = new SollaRix.Services.Containers.Debug.TowerBuildingsInfoItemContainer();
			global::ProtoBuf.ProtoReader.NoteObject((object)towerBuildingsInfoItemContainer7, reader);
			container = towerBuildingsInfoItemContainer7;
		}
		return container;
	}

	/// <summary>
	/// EmptyContainer carries only DebugMessage (field 1) and OpResult (field 2). With both at
	/// their defaults, the encoded message is zero bytes long.
	/// </summary>
	private static void Write(SollaRix.Services.Containers.EmptyContainer container, ProtoWriter writer) {
		if (((object)container).GetType() != typeof(SollaRix.Services.Containers.EmptyContainer)) {
			global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(SollaRix.Services.Containers.EmptyContainer), ((object)container).GetType());
		}
		string debugMessage = container.DebugMessage;
		if (debugMessage != null) {
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
			global::ProtoBuf.ProtoWriter.WriteString(debugMessage, writer);
		}
		SollaRix.Services.Enums.Network.OperationResult opResult = container.OpResult;
		// Same enum switch as the other writers, under field 2.
		if (opResult != 0) {
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
			switch (opResult) {
				case SollaRix.Services.Enums.Network.OperationResult.Nop:
					global::ProtoBuf.ProtoWriter.WriteInt32((int)0, writer);
					break;
				case SollaRix.Services.Enums.Network.OperationResult.Ok:
					global::ProtoBuf.ProtoWriter.WriteInt32((int)1, writer);
					break;
				case SollaRix.Services.Enums.Network.OperationResult.Error:
					global::ProtoBuf.ProtoWriter.WriteInt32((int)2, writer);
					break;
				case SollaRix.Services.Enums.Network.OperationResult.Warning:
					global::ProtoBuf.ProtoWriter.WriteInt32((int)3, writer);
					break;
				default:
					global::ProtoBuf.ProtoWriter.ThrowEnumException(writer, (object)opResult);
					break;
			}
		}
	}
	/// <summary>
	/// Reads the two known fields and skips everything else. The result is never null, even for
	/// zero-length input.
	/// </summary>
	private static SollaRix.Services.Containers.EmptyContainer Read(SollaRix.Services.Containers.EmptyContainer container, ProtoReader reader) {
		SollaRix.Services.Enums.Network.OperationResult opResult = default(SollaRix.Services.Enums.Network.OperationResult);
		int field;
		while ((field = reader.ReadFieldHeader()) > 0) {
			switch (field) {
				case 1:
					if (container == null) {
						SollaRix.Services.Containers.EmptyContainer emptyContainer = new SollaRix.Services.Containers.EmptyContainer();
						global::ProtoBuf.ProtoReader.NoteObject((object)emptyContainer, reader);
						container = emptyContainer;
					}
					string debugMessage = reader.ReadString();
					if (debugMessage != null) {
						container.DebugMessage = debugMessage;
					}
					break;
				case 2:
					if (container == null) {
						SollaRix.Services.Containers.EmptyContainer emptyContainer2 = new SollaRix.Services.Containers.EmptyContainer();
						global::ProtoBuf.ProtoReader.NoteObject((object)emptyContainer2, reader);
						container = emptyContainer2;
					}
					// Values 0 to 3 map to the named members; any other value goes to
					// ThrowEnumException.
					int rawValue = reader.ReadInt32();
					switch (rawValue) {
						case 0:
							opResult = (SollaRix.Services.Enums.Network.OperationResult.Nop);
							break;
						case 1:
							opResult = (SollaRix.Services.Enums.Network.OperationResult.Ok);
							break;
						case 2:
							opResult = (SollaRix.Services.Enums.Network.OperationResult.Error);
							break;
						case 3:
							opResult = (SollaRix.Services.Enums.Network.OperationResult.Warning);
							break;
						default:
							reader.ThrowEnumException(typeof(SollaRix.Services.Enums.Network.OperationResult), rawValue);
							break;
					}
					SollaRix.Services.Enums.Network.OperationResult readResult = opResult;
					container.OpResult = readResult;
					break;
				// Extra fields from a richer message are skipped, so other container layouts can
				// be read as an EmptyContainer.
				default:
					if (container == null) {
						SollaRix.Services.Containers.EmptyContainer emptyContainer3 = new SollaRix.Services.Containers.EmptyContainer();
						global::ProtoBuf.ProtoReader.NoteObject((object)emptyContainer3, reader);
						container = emptyContainer3;
					}
					reader.SkipField();
					break;
			}
		}
		// Zero-length input, the normal encoding of an all-default EmptyContainer, lands here and
		// yields a new instance.
		if (container == null) {
			SollaRix.Services.Containers.EmptyContainer emptyContainer4 = new SollaRix.Services.Containers.EmptyContainer();
			global::ProtoBuf.ProtoReader.NoteObject((object)emptyContainer4, reader);
			container = emptyContainer4;
		}
		return container;
	}
}
