/*
 * Converts packets, their command items and two raid container types to and from the protobuf wire
 * format using protobuf-net's low-level ProtoWriter and ProtoReader. Each Write overload emits
 * only the fields that differ from their defaults, and each Read overload loops over field
 * headers, filling a given object or creating one when the first field arrives. A packet writes
 * each command item as a nested sub-message, and a command item hands its container to the
 * IContainer overload of Write. Enum values are translated case by case to fixed integers, and any
 * value outside those tables raises an enum exception in both directions.
 */
using System;
using ProtoBuf;
using ProtoBuf.Meta;
using SollaRix.Services.Containers;
using SollaRix.Services.Containers.Raid;

	/// <summary>
	/// Serializer for non standart types ( like containers )
	/// </summary>
	public sealed partial class NetworkContainersSerializer : TypeModel {
		/// <summary>
		/// Writes a Packet as fields 1 to 3. The caller must already have opened the enclosing
		/// message. Only an instance whose runtime type is exactly Packet is accepted; a derived
		/// type is rejected before any field is written.
		/// </summary>
		private static void Write (Packet packet, ProtoWriter writer) {
			// An exact type comparison is used instead of "is", so subclasses fail here rather
			// than losing their extra data silently.
			if (packet.GetType () != typeof (Packet)) {
				TypeModel.ThrowUnexpectedSubtype (typeof (Packet), packet.GetType ());
			} {
				// A null debug message writes nothing, but an empty string is still written as
				// field 1 with zero length.
				string debugMessage = packet.DebugMessage;
				if (debugMessage != null) {
					ProtoWriter.WriteFieldHeader (1, global::ProtoBuf.WireType.String, writer);
					ProtoWriter.WriteString (debugMessage, writer);
				}
			} {
				global::SollaRix.Services.Enums.Network.OperationResult opResult = packet.OpResult;
				// Nop is the default and is left off the wire. A reader that sees no field 2 leaves
				// OpResult untouched, so the receiving object must already default to Nop for the
				// value to survive the round trip.
				if (opResult != global::SollaRix.Services.Enums.Network.OperationResult.Nop) {
					ProtoWriter.WriteFieldHeader (2, global::ProtoBuf.WireType.Variant, writer);
					// Nop is already filtered out above, so the Nop case only matters if that
					// filter changes. The numbers must match the table in Read(Packet) exactly, or
					// values will not survive a round trip.
					switch (opResult) {
						default:
							// Reached by any OperationResult value with no mapping, such as a
							// numeric cast outside the enum; the whole write fails instead of
							// emitting an unknown number.
							ProtoWriter.ThrowEnumException (writer, opResult);
							break;
						case global::SollaRix.Services.Enums.Network.OperationResult.Nop:
							ProtoWriter.WriteInt32 (0, writer);
							break;
						case global::SollaRix.Services.Enums.Network.OperationResult.Ok:
							ProtoWriter.WriteInt32 (1, writer);
							break;
						case global::SollaRix.Services.Enums.Network.OperationResult.Error:
							ProtoWriter.WriteInt32 (2, writer);
							break;
						case global::SollaRix.Services.Enums.Network.OperationResult.Warning:
							ProtoWriter.WriteInt32 (3, writer);
							break;
					}
				}

			} {
				// The array is written as repeated field 3, one length-delimited sub-message per
				// element, rather than as a single packed block.
				global::SollaRix.Services.Containers.PacketCmdItem[] cmdItems = packet.PacketCmdItems;
				if (cmdItems != null) {
					int count = cmdItems.Length;
					for (int i = 0; i < count; i++) {
						global::SollaRix.Services.Containers.PacketCmdItem cmdItem = cmdItems[i];
						// Null elements are skipped with no placeholder, so positions shift on the
						// reader's side. For example, [a, null, b] is sent as two items and reads
						// back as an array of length 2.
						if (cmdItem != null) {
							ProtoWriter.WriteFieldHeader (3, global::ProtoBuf.WireType.String, writer);
							// StartSubItem and EndSubItem must always be paired around the nested
							// Write. EndSubItem is where the sub-message's length prefix is
							// settled.
							SubItemToken token = ProtoWriter.StartSubItem (cmdItem, writer);
							Write (cmdItem, writer);
							ProtoWriter.EndSubItem (token, writer);
						}
					}
				}

			}
		}

		/// <summary>
		/// Reads Packet fields until the current message ends, filling the given packet or building
		/// a new one. The same instance is returned, or the new one if null was passed. Unknown
		/// field numbers are skipped, so newer senders with extra fields can still be read.
		/// </summary>
		private static Packet Read (Packet packet, ProtoReader reader) {
			// This local is declared outside the loop, so if field 2 appears more than once, the
			// last occurrence wins.
			global::SollaRix.Services.Enums.Network.OperationResult operationResult = default (global::SollaRix.Services.Enums.Network.OperationResult);
			int fieldNumber;
			// ReadFieldHeader returns zero or less at the end of the current message or
			// sub-message, which ends the loop.
			while ((fieldNumber = reader.ReadFieldHeader ()) > 0) {
				string debugMessage;
				int value;
				switch (fieldNumber) {
					// Even a field that is skipped creates the packet, so a message holding only
					// unknown fields still yields an object. NoteObject registers each new
					// instance with the reader before its fields are filled.
					default:
						if (packet == null) {
							global::SollaRix.Services.Containers.Packet newPacket = new global::SollaRix.Services.Containers.Packet ();
							ProtoReader.NoteObject (newPacket, reader);
							packet = newPacket;
						}

						reader.SkipField ();
						break;
					case 1:
						if (packet == null) {
							global::SollaRix.Services.Containers.Packet newPacket = new global::SollaRix.Services.Containers.Packet ();
							ProtoReader.NoteObject (newPacket, reader);
							packet = newPacket;
						}

						// If field 1 is absent, the packet keeps whatever DebugMessage it had
						// before, which matters when an existing instance is passed in.
						debugMessage = reader.ReadString ();
						if (debugMessage != null) {
							packet.DebugMessage = debugMessage;
						}
						break;
					case 2:
						if (packet == null) {
							global::SollaRix.Services.Containers.Packet newPacket = new global::SollaRix.Services.Containers.Packet ();
							ProtoReader.NoteObject (newPacket, reader);
							packet = newPacket;
						}

						// These integers are the inverse of the table in Write(Packet). For
						// example, 2 becomes Error, and 7 throws.
						value = reader.ReadInt32 ();
						switch (value) {
							default:
								reader.ThrowEnumException (typeof (global::SollaRix.Services.Enums.Network.OperationResult), value);
								break;
							case 0:
								operationResult = global::SollaRix.Services.Enums.Network.OperationResult.Nop;
								break;
							case 1:
								operationResult = global::SollaRix.Services.Enums.Network.OperationResult.Ok;
								break;
							case 2:
								operationResult = global::SollaRix.Services.Enums.Network.OperationResult.Error;
								break;
							case 3:
								operationResult = global::SollaRix.Services.Enums.Network.OperationResult.Warning;
								break;
						}

						packet.OpResult = operationResult;
						break;
					// Repeated field 3 is gathered into a temporary list, then appended to any
					// items the packet already holds rather than replacing them.
					case 3:
						if (packet == null) {
							global::SollaRix.Services.Containers.Packet newPacket = new global::SollaRix.Services.Containers.Packet ();
							ProtoReader.NoteObject (newPacket, reader);
							packet = newPacket;
						}
						{
							global::SollaRix.Services.Containers.PacketCmdItem[] oldItems = packet.PacketCmdItems;
							global::SollaRix.Services.Containers.PacketCmdItem[] newItems;
							global::System.Collections.Generic.List<global::SollaRix.Services.Containers.PacketCmdItem> list = new global::System.Collections.Generic.List<global::SollaRix.Services.Containers.PacketCmdItem> ();
							// The current field number is saved so that TryReadFieldHeader only
							// consumes the next header if it is also field 3. This drains
							// consecutive items in one pass.
							value = reader.FieldNumber;
							do {
								SubItemToken token = ProtoReader.StartSubItem (reader);
								// A null target is passed, so every element comes from
								// Read(PacketCmdItem), which always returns a non-null item even
								// for an empty sub-message.
								global::SollaRix.Services.Containers.PacketCmdItem cmdItem = Read ((global::SollaRix.Services.Containers.PacketCmdItem)null, reader);
								ProtoReader.EndSubItem (token, reader);
								list.Add (cmdItem);
							} while (reader.TryReadFieldHeader (value));
							int oldCount;
							// The value variable is reused here as the old length, which is also
							// the offset for the new items. For example, 2 existing items plus 3
							// read items give an array of 5, with the new ones copied from index
							// 2.
							oldCount = ((oldItems == null) ? 0 : oldItems.Length);
							value = oldCount;
							// A fresh array is always allocated, so the caller's old array is left
							// as it was. If field 3 groups are interrupted by other fields, each
							// group is appended in turn.
							newItems = new global::SollaRix.Services.Containers.PacketCmdItem[oldCount + list.Count];
							if (value != 0) {
								oldItems.CopyTo (newItems, 0);
							}
							list.CopyTo (newItems, value);
							if (newItems != null) {
								packet.PacketCmdItems = newItems;
							}
						}
						break;
				}
			}
			// Reached when the message had no fields at all and no packet was supplied; an empty
			// payload still returns a usable Packet.
			if (packet == null) {
				global::SollaRix.Services.Containers.Packet newPacket = new global::SollaRix.Services.Containers.Packet ();
				ProtoReader.NoteObject (newPacket, reader);
				packet = newPacket;
			}

			return packet;
		}

		/// <summary>
		/// Writes a command item as fields 1 to 5, nested inside a packet's field 3 sub-message.
		/// Like Write(Packet), it only accepts the exact PacketCmdItem type.
		/// </summary>
		private static void Write (PacketCmdItem cmdItem, ProtoWriter writer) {
			if (cmdItem.GetType () != typeof (PacketCmdItem)) {
				TypeModel.ThrowUnexpectedSubtype (typeof (PacketCmdItem), cmdItem.GetType ());
			} {
				// The container is written as a nested sub-message through the IContainer overload
				// of Write. A null container leaves field 1 out entirely.
				global::SollaRix.Services.Interfaces.IContainer container = cmdItem.Container;
				if (container != null) {
					ProtoWriter.WriteFieldHeader (1, global::ProtoBuf.WireType.String, writer);
					SubItemToken token = ProtoWriter.StartSubItem (container, writer);
					Write (container, writer);
					ProtoWriter.EndSubItem (token, writer);
				}
			} {
				// A control byte of 0 is treated as the default and is not sent. It is written as
				// a varint, so values above 127 take two bytes on the wire.
				byte controlByte = cmdItem.ControlByte;
				if (controlByte != 0) {
					ProtoWriter.WriteFieldHeader (2, global::ProtoBuf.WireType.Variant, writer);
					ProtoWriter.WriteByte (controlByte, writer);
				}

			} {
				string debugMessage = cmdItem.DebugMessage;
				if (debugMessage != null) {
					ProtoWriter.WriteFieldHeader (3, global::ProtoBuf.WireType.String, writer);
					ProtoWriter.WriteString (debugMessage, writer);
				}
			} {
				global::SollaRix.Services.Enums.Network.OperationResult opResult = cmdItem.OpResult;
				if (opResult != global::SollaRix.Services.Enums.Network.OperationResult.Nop) {
					ProtoWriter.WriteFieldHeader (4, global::ProtoBuf.WireType.Variant, writer);
					switch (opResult) {
						default:
							ProtoWriter.ThrowEnumException (writer, opResult);
							break;
						case global::SollaRix.Services.Enums.Network.OperationResult.Nop:
							ProtoWriter.WriteInt32 (0, writer);
							break;
						case global::SollaRix.Services.Enums.Network.OperationResult.Ok:
							ProtoWriter.WriteInt32 (1, writer);
							break;
						case global::SollaRix.Services.Enums.Network.OperationResult.Error:
							ProtoWriter.WriteInt32 (2, writer);
							break;
						case global::SollaRix.Services.Enums.Network.OperationResult.Warning:
							ProtoWriter.WriteInt32 (3, writer);
							break;
					}
				}

			} {
				// Ping is the default operation type and is left off the wire. A reader that sees
				// no field 5 leaves OperationType unchanged, so the receiving item must already
				// hold Ping.
				global::SollaRix.Services.Enums.Network.OperationTypes operationType = cmdItem.OperationType;
				if (operationType != global::SollaRix.Services.Enums.Network.OperationTypes.Ping) {
					ProtoWriter.WriteFieldHeader (5, global::ProtoBuf.WireType.Variant, writer);
					switch (operationType) {
						default:
							ProtoWriter.ThrowEnumException (writer, operationType);
							break;
						case global::SollaRix.Services.Enums.Network.OperationTypes.Ping:
							ProtoWriter.WriteInt32 (0, writer);
							break;
						case global::SollaRix.Services.Enums.Network.OperationTypes.Identity:
							ProtoWriter.WriteInt32 (1, writer);
							break;
						case global::SollaRix.Services.Enums.Network.OperationTypes.Map:
							ProtoWriter.WriteInt32 (2, writer);
							break;
						case global::SollaRix.Services.Enums.Network.OperationTypes.OpponentElection:
							ProtoWriter.WriteInt32 (3, writer);
							break;
						case global::SollaRix.Services.Enums.Network.OperationTypes.Chat:
							ProtoWriter.WriteInt32 (4, writer);
							break;
						case global::SollaRix.Services.Enums.Network.OperationTypes.Environment:
							ProtoWriter.WriteInt32 (5, writer);
							break;
						case global::SollaRix.Services.Enums.Network.OperationTypes.GetMinesTable:
							ProtoWriter.WriteInt32 (6, writer);
							break;
						case global::SollaRix.Services.Enums.Network.OperationTypes.BuildProcess:
							ProtoWriter.WriteInt32 (7, writer);
							break;
						case global::SollaRix.Services.Enums.Network.OperationTypes.Sequences:
							ProtoWriter.WriteInt32 (8, writer);
							break;
						case global::SollaRix.Services.Enums.Network.OperationTypes.Champions:
							ProtoWriter.WriteInt32 (9, writer);
							break;
						case global::SollaRix.Services.Enums.Network.OperationTypes.Raid:
							ProtoWriter.WriteInt32 (10, writer);
							break;
						case global::SollaRix.Services.Enums.Network.OperationTypes.BoostProcess:
							ProtoWriter.WriteInt32 (11, writer);
							break;
						case global::SollaRix.Services.Enums.Network.OperationTypes.References:
							ProtoWriter.WriteInt32 (12, writer);
							break;
						case global::SollaRix.Services.Enums.Network.OperationTypes.Gems:
							ProtoWriter.WriteInt32 (13, writer);
							break;
						case global::SollaRix.Services.Enums.Network.OperationTypes.Shield:
							ProtoWriter.WriteInt32 (14, writer);
							break;
						case global::SollaRix.Services.Enums.Network.OperationTypes.LeaderBoards:
							ProtoWriter.WriteInt32 (15, writer);
							break;
						case global::SollaRix.Services.Enums.Network.OperationTypes.Events:
							ProtoWriter.WriteInt32 (16, writer);
							break;
						case global::SollaRix.Services.Enums.Network.OperationTypes.Inapp:
							ProtoWriter.WriteInt32 (17, writer);
							break;
						case global::SollaRix.Services.Enums.Network.OperationTypes.GetEncryptionConfig:
							ProtoWriter.WriteInt32 (18, writer);
							break;
						case global::SollaRix.Services.Enums.Network.OperationTypes.Debug:
							// Debug is mapped to 255 rather than 19, leaving a gap after 18.
							// Read(PacketCmdItem) uses the same table, so the two must be changed
							// together.
							ProtoWriter.WriteInt32 (255, writer);
							break;
					}
				}

			}
		}

		/// <summary>
		/// Reads command item fields into the given item, or into a new one created on the first
		/// field. As with packets, unknown fields are skipped and an empty sub-message still
		/// returns a new item.
		/// </summary>
		private static PacketCmdItem Read (PacketCmdItem cmdItem, ProtoReader reader) {
			global::SollaRix.Services.Enums.Network.OperationResult operationResult = default (global::SollaRix.Services.Enums.Network.OperationResult);
			global::SollaRix.Services.Enums.Network.OperationTypes operationTypes = default (global::SollaRix.Services.Enums.Network.OperationTypes);
			int fieldNumber;
			while ((fieldNumber = reader.ReadFieldHeader ()) > 0) {
				byte controlByte;
				string debugMessage;
				int value;
				switch (fieldNumber) {
					default:
						if (cmdItem == null) {
							global::SollaRix.Services.Containers.PacketCmdItem newItem = new global::SollaRix.Services.Containers.PacketCmdItem ();
							ProtoReader.NoteObject (newItem, reader);
							cmdItem = newItem;
						}

						reader.SkipField ();
						break;
					case 1: {
							if (cmdItem == null) {
								global::SollaRix.Services.Containers.PacketCmdItem newItem = new global::SollaRix.Services.Containers.PacketCmdItem ();
								ProtoReader.NoteObject (newItem, reader);
								cmdItem = newItem;
							}
							// The item's existing container is passed in so the IContainer
							// overload of Read can fill it in place instead of replacing it.
							global::SollaRix.Services.Interfaces.IContainer oldContainer = cmdItem.Container;
							SubItemToken token = ProtoReader.StartSubItem (reader);
							global::SollaRix.Services.Interfaces.IContainer readContainer = Read (oldContainer, reader);
							ProtoReader.EndSubItem (token, reader);
							global::SollaRix.Services.Interfaces.IContainer container = readContainer;
							// If the nested read gives back null, the item's previous container is
							// kept rather than cleared.
							if (container != null) {
								cmdItem.Container = container;
							}
						}
						break;
					case 2:
						if (cmdItem == null) {
							global::SollaRix.Services.Containers.PacketCmdItem newItem = new global::SollaRix.Services.Containers.PacketCmdItem ();
							ProtoReader.NoteObject (newItem, reader);
							cmdItem = newItem;
						}

						// ReadByte reads a varint and narrows it to a byte, pairing with WriteByte
						// in Write(PacketCmdItem).
						controlByte = reader.ReadByte ();
						cmdItem.ControlByte = controlByte;
						break;
					case 3:
						if (cmdItem == null) {
							global::SollaRix.Services.Containers.PacketCmdItem newItem = new global::SollaRix.Services.Containers.PacketCmdItem ();
							ProtoReader.NoteObject (newItem, reader);
							cmdItem = newItem;
						}

						debugMessage = reader.ReadString ();
						if (debugMessage != null) {
							cmdItem.DebugMessage = debugMessage;
						}
						break;
					case 4:
						if (cmdItem == null) {
							global::SollaRix.Services.Containers.PacketCmdItem newItem = new global::SollaRix.Services.Containers.PacketCmdItem ();
							ProtoReader.NoteObject (newItem, reader);
							cmdItem = newItem;
						}

						value = reader.ReadInt32 ();
						switch (value) {
							default:
								reader.ThrowEnumException (typeof (global::SollaRix.Services.Enums.Network.OperationResult), value);
								break;
							case 0:
								operationResult = global::SollaRix.Services.Enums.Network.OperationResult.Nop;
								break;
							case 1:
								operationResult = global::SollaRix.Services.Enums.Network.OperationResult.Ok;
								break;
							case 2:
								operationResult = global::SollaRix.Services.Enums.Network.OperationResult.Error;
								break;
							case 3:
								operationResult = global::SollaRix.Services.Enums.Network.OperationResult.Warning;
								break;
						}

						cmdItem.OpResult = operationResult;
						break;
					case 5:
						if (cmdItem == null) {
							global::SollaRix.Services.Containers.PacketCmdItem newItem = new global::SollaRix.Services.Containers.PacketCmdItem ();
							ProtoReader.NoteObject (newItem, reader);
							cmdItem = newItem;
						}

						// Maps wire integers to OperationTypes using the inverse of the writer's
						// table: 0 to 18 in order, then 255 for Debug. Any other number, for
						// example 19, raises an enum exception.
						value = reader.ReadInt32 ();
						switch (value) {
							default:
								reader.ThrowEnumException (typeof (global::SollaRix.Services.Enums.Network.OperationTypes), value);
								break;
							case 0:
								operationTypes = global::SollaRix.Services.Enums.Network.OperationTypes.Ping;
								break;
							case 1:
								operationTypes = global::SollaRix.Services.Enums.Network.OperationTypes.Identity;
								break;
							case 2:
								operationTypes = global::SollaRix.Services.Enums.Network.OperationTypes.Map;
								break;
							case 3:
								operationTypes = global::SollaRix.Services.Enums.Network.OperationTypes.OpponentElection;
								break;
							case 4:
								operationTypes = global::SollaRix.Services.Enums.Network.OperationTypes.Chat;
								break;
							case 5:
								operationTypes = global::SollaRix.Services.Enums.Network.OperationTypes.Environment;
								break;
							case 6:
								operationTypes = global::SollaRix.Services.Enums.Network.OperationTypes.GetMinesTable;
								break;
							case 7:
								operationTypes = global::SollaRix.Services.Enums.Network.OperationTypes.BuildProcess;
								break;
							case 8:
								operationTypes = global::SollaRix.Services.Enums.Network.OperationTypes.Sequences;
								break;
							case 9:
								operationTypes = global::SollaRix.Services.Enums.Network.OperationTypes.Champions;
								break;
							case 10:
								operationTypes = global::SollaRix.Services.Enums.Network.OperationTypes.Raid;
								break;
							case 11:
								operationTypes = global::SollaRix.Services.Enums.Network.OperationTypes.BoostProcess;
								break;
							case 12:
								operationTypes = global::SollaRix.Services.Enums.Network.OperationTypes.References;
								break;
							case 13:
								operationTypes = global::SollaRix.Services.Enums.Network.OperationTypes.Gems;
								break;
							case 14:
								operationTypes = global::SollaRix.Services.Enums.Network.OperationTypes.Shield;
								break;
							case 15:
								operationTypes = global::SollaRix.Services.Enums.Network.OperationTypes.LeaderBoards;
								break;
							case 16:
								operationTypes = global::SollaRix.Services.Enums.Network.OperationTypes.Events;
								break;
							case 17:
								operationTypes = global::SollaRix.Services.Enums.Network.OperationTypes.Inapp;
								break;
							case 18:
								operationTypes = global::SollaRix.Services.Enums.Network.OperationTypes.GetEncryptionConfig;
								break;
							case 255:
								operationTypes = global::SollaRix.Services.Enums.Network.OperationTypes.Debug;
								break;
						}

						cmdItem.OperationType = operationTypes;
						break;
				}
			}
			// This covers a sub-message with no fields at all. The item's DebugMessage,
			// ControlByte and enum values stay at whatever a new PacketCmdItem holds.
			if (cmdItem == null) {
				global::SollaRix.Services.Containers.PacketCmdItem newItem = new global::SollaRix.Services.Containers.PacketCmdItem ();
				ProtoReader.NoteObject (newItem, reader);
				cmdItem = newItem;
			}

			return cmdItem;
		}

		/// <summary>
		/// Writes a ChampionGraveContainer's fields 1 to 6. Unlike the packet writers, it does not
		/// check the runtime type first. Zero ids, a null message, Nop and a zero rotation are all
		/// left off the wire.
		/// </summary>
		private static void Write (ChampionGraveContainer container, ProtoWriter writer) {
			int championsCatalogId = container.ChampionsCatalogId;
			if (championsCatalogId != 0) {
				ProtoWriter.WriteFieldHeader (1, global::ProtoBuf.WireType.Variant, writer);
				ProtoWriter.WriteInt32 (championsCatalogId, writer);
			}

			string debugMessage = container.DebugMessage;
			if (debugMessage != null) {
				ProtoWriter.WriteFieldHeader (2, global::ProtoBuf.WireType.String, writer);
				ProtoWriter.WriteString (debugMessage, writer);
			}

			int id = container.Id;
			if (id != 0) {
				ProtoWriter.WriteFieldHeader (3, global::ProtoBuf.WireType.Variant, writer);
				ProtoWriter.WriteInt32 (id, writer);
			}

			global::SollaRix.Services.Enums.Network.OperationResult opResult = container.OpResult;
			if (opResult != global::SollaRix.Services.Enums.Network.OperationResult.Nop) {
				ProtoWriter.WriteFieldHeader (4, global::ProtoBuf.WireType.Variant, writer);
				switch (opResult) {
					default:
						ProtoWriter.ThrowEnumException (writer, opResult);
						break;
					case global::SollaRix.Services.Enums.Network.OperationResult.Nop:
						ProtoWriter.WriteInt32 (0, writer);
						break;
					case global::SollaRix.Services.Enums.Network.OperationResult.Ok:
						ProtoWriter.WriteInt32 (1, writer);
						break;
					case global::SollaRix.Services.Enums.Network.OperationResult.Error:
						ProtoWriter.WriteInt32 (2, writer);
						break;
					case global::SollaRix.Services.Enums.Network.OperationResult.Warning:
						ProtoWriter.WriteInt32 (3, writer);
						break;
				}
			}

			// Position has no default check, so field 5 is written on every call, even when the
			// position holds its default value. Passing null to StartSubItem means no object is
			// registered for this sub-message.
			global::SollaRix.Services.IntVector2 position = container.Position;
			ProtoWriter.WriteFieldHeader (5, global::ProtoBuf.WireType.String, writer);
			SubItemToken token = ProtoWriter.StartSubItem (null, writer);
			Write (position, writer);
			ProtoWriter.EndSubItem (token, writer);
			// Rotation travels as a single varint byte, and a rotation of 0 is indistinguishable
			// on the wire from an absent field.
			byte rotation = container.Rotation;
			if (rotation != 0) {
				ProtoWriter.WriteFieldHeader (6, global::ProtoBuf.WireType.Variant, writer);
				ProtoWriter.WriteByte (rotation, writer);
			}
		}

		/// <summary>
		/// Reads ChampionGraveContainer fields into the given container or a new one. Fields 1, 3
		/// and 6 are assigned as read, with no range checks.
		/// </summary>
		private static ChampionGraveContainer Read (ChampionGraveContainer container, ProtoReader reader) {
			global::SollaRix.Services.Enums.Network.OperationResult operationResult = default (global::SollaRix.Services.Enums.Network.OperationResult);
			int fieldNumber;
			while ((fieldNumber = reader.ReadFieldHeader ()) > 0) {
				int value;
				string debugMessage;
				byte rotation;
				switch (fieldNumber) {
					default:
						if (container == null) {
							global::SollaRix.Services.Containers.Raid.ChampionGraveContainer newContainer = new global::SollaRix.Services.Containers.Raid.ChampionGraveContainer ();
							ProtoReader.NoteObject (newContainer, reader);
							container = newContainer;
						}

						reader.SkipField ();
						break;
					case 1:
						if (container == null) {
							global::SollaRix.Services.Containers.Raid.ChampionGraveContainer newContainer = new global::SollaRix.Services.Containers.Raid.ChampionGraveContainer ();
							ProtoReader.NoteObject (newContainer, reader);
							container = newContainer;
						}

						value = reader.ReadInt32 ();
						container.ChampionsCatalogId = value;
						break;
					case 2:
						if (container == null) {
							global::SollaRix.Services.Containers.Raid.ChampionGraveContainer newContainer = new global::SollaRix.Services.Containers.Raid.ChampionGraveContainer ();
							ProtoReader.NoteObject (newContainer, reader);
							container = newContainer;
						}

						debugMessage = reader.ReadString ();
						if (debugMessage != null) {
							container.DebugMessage = debugMessage;
						}
						break;
					case 3:
						if (container == null) {
							global::SollaRix.Services.Containers.Raid.ChampionGraveContainer newContainer = new global::SollaRix.Services.Containers.Raid.ChampionGraveContainer ();
							ProtoReader.NoteObject (newContainer, reader);
							container = newContainer;
						}

						value = reader.ReadInt32 ();
						container.Id = value;
						break;
					case 4:
						if (container == null) {
							global::SollaRix.Services.Containers.Raid.ChampionGraveContainer newContainer = new global::SollaRix.Services.Containers.Raid.ChampionGraveContainer ();
							ProtoReader.NoteObject (newContainer, reader);
							container = newContainer;
						}

						value = reader.ReadInt32 ();
						switch (value) {
							default:
								reader.ThrowEnumException (typeof (global::SollaRix.Services.Enums.Network.OperationResult), value);
								break;
							case 0:
								operationResult = global::SollaRix.Services.Enums.Network.OperationResult.Nop;
								break;
							case 1:
								operationResult = global::SollaRix.Services.Enums.Network.OperationResult.Ok;
								break;
							case 2:
								operationResult = global::SollaRix.Services.Enums.Network.OperationResult.Error;
								break;
							case 3:
								operationResult = global::SollaRix.Services.Enums.Network.OperationResult.Warning;
								break;
						}

						container.OpResult = operationResult;
						break;
					case 5: {
							if (container == null) {
								global::SollaRix.Services.Containers.Raid.ChampionGraveContainer newContainer = new global::SollaRix.Services.Containers.Raid.ChampionGraveContainer ();
								ProtoReader.NoteObject (newContainer, reader);
								container = newContainer;
							}
							// The current position is passed to the IntVector2 reader as a
							// starting value, and its result is always assigned back. Fields
							// missing from the nested message therefore keep their prior values
							// only if that reader preserves them.
							global::SollaRix.Services.IntVector2 oldPosition = container.Position;
							SubItemToken token = ProtoReader.StartSubItem (reader);
							global::SollaRix.Services.IntVector2 readPosition = Read (oldPosition, reader);
							ProtoReader.EndSubItem (token, reader);
							global::SollaRix.Services.IntVector2 position = readPosition;
							container.Position = position;
						}
						break;
					case 6:
						if (container == null) {
							global::SollaRix.Services.Containers.Raid.ChampionGraveContainer newContainer = new global::SollaRix.Services.Containers.Raid.ChampionGraveContainer ();
							ProtoReader.NoteObject (newContainer, reader);
							container = newContainer;
						}

						// A value too large for a byte is handled inside ReadByte; this method
						// does no range check of its own.
						rotation = reader.ReadByte ();
						container.Rotation = rotation;
						break;
				}
			}
			// A container is created even for an empty message, so callers always get a non-null
			// result.
			if (container == null) {
				global::SollaRix.Services.Containers.Raid.ChampionGraveContainer newContainer = new global::SollaRix.Services.Containers.Raid.ChampionGraveContainer ();
				ProtoReader.NoteObject (newContainer, reader);
				container = newContainer;
			}

			return container;
		}

		/// <summary>
		/// Writes an InstantEnergyRestoreContainer's fields 1 to 4, omitting a null message, zero
		/// energy, zero gems and Nop.
		/// </summary>
		private static void Write (InstantEnergyRestoreContainer container, ProtoWriter writer) {
			string debugMessage = container.DebugMessage;
			if (debugMessage != null) {
				ProtoWriter.WriteFieldHeader (1, global::ProtoBuf.WireType.String, writer);
				ProtoWriter.WriteString (debugMessage, writer);
			}

			// The comparison with 0f is also true for negative zero, so -0f is not sent either.
			// NaN is not equal to 0f, so a NaN energy is written.
			float energy = container.Energy;
			if (energy != 0f) {
				// Energy uses the Fixed32 wire type, four bytes little-endian, which must match
				// the ReadSingle call in the reader.
				ProtoWriter.WriteFieldHeader (2, global::ProtoBuf.WireType.Fixed32, writer);
				ProtoWriter.WriteSingle (energy, writer);
			}

			// Gems is written as a plain int32 varint, so a negative count takes ten bytes on the
			// wire.
			int gems = container.Gems;
			if (gems != 0) {
				ProtoWriter.WriteFieldHeader (3, global::ProtoBuf.WireType.Variant, writer);
				ProtoWriter.WriteInt32 (gems, writer);
			}

			global::SollaRix.Services.Enums.Network.OperationResult opResult = container.OpResult;
			if (opResult != global::SollaRix.Services.Enums.Network.OperationResult.Nop) {
				ProtoWriter.WriteFieldHeader (4, global::ProtoBuf.WireType.Variant, writer);
				switch (opResult) {
					default:
						ProtoWriter.ThrowEnumException (writer, opResult);
						break;
					case global::SollaRix.Services.Enums.Network.OperationResult.Nop:
						ProtoWriter.WriteInt32 (0, writer);
						break;
					case global::SollaRix.Services.Enums.Network.OperationResult.Ok:
						ProtoWriter.WriteInt32 (1, writer);
						break;
					case global::SollaRix.Services.Enums.Network.OperationResult.Error:
						ProtoWriter.WriteInt32 (2, writer);
						break;
					case global::SollaRix.Services.Enums.Network.OperationResult.Warning:
						ProtoWriter.WriteInt32 (3, writer);
						break;
				}
			}

		}

		/// <summary>
		/// Reads InstantEnergyRestoreContainer fields into the given container or a new one,
		/// following the same lazy-creation pattern as the other readers in this class.
		/// </summary>
		private static InstantEnergyRestoreContainer Read (InstantEnergyRestoreContainer container, ProtoReader reader) {
			global::SollaRix.Services.Enums.Network.OperationResult operationResult = default (global::SollaRix.Services.Enums.Network.OperationResult);
			int fieldNumber;
			while ((fieldNumber = reader.ReadFieldHeader ()) > 0) {
				string debugMessage;
				float energy;
				int value;
				switch (fieldNumber) {
					default:
						if (container == null) {
							global::SollaRix.Services.Containers.Raid.InstantEnergyRestoreContainer newContainer = new global::SollaRix.Services.Containers.Raid.InstantEnergyRestoreContainer ();
							ProtoReader.NoteObject (newContainer, reader);
							container = newContainer;
						}

						reader.SkipField ();
						break;
					case 1:
						if (container == null) {
							global::SollaRix.Services.Containers.Raid.InstantEnergyRestoreContainer newContainer = new global::SollaRix.Services.Containers.Raid.InstantEnergyRestoreContainer ();
							ProtoReader.NoteObject (newContainer, reader);
							container = newContainer;
						}

						debugMessage = reader.ReadString ();
						if (debugMessage != null) {
							container.DebugMessage = debugMessage;
						}
						break;
					case 2:
						if (container == null) {
							global::SollaRix.Services.Containers.Raid.InstantEnergyRestoreContainer newContainer = new global::SollaRix.Services.Containers.Raid.InstantEnergyRestoreContainer ();
							ProtoReader.NoteObject (newContainer, reader);
							container = newContainer;
						}

						// ReadSingle expects the Fixed32 encoding written by the matching Write
						// overload.
						energy = reader.ReadSingle ();
						container.Energy = energy;
						break;
					case 3:
						if (container == null) {
							global::SollaRix.Services.Containers.Raid.InstantEnergyRestoreContainer newContainer = new global::SollaRix.Services.Containers.Raid.InstantEnergyRestoreContainer ();
							ProtoReader.NoteObject (newContainer, reader);
							container = newContainer;
						}

						value = reader.ReadInt32 ();
						container.Gems = value;
						break;
					case 4:
						if (container == null) {
							global::SollaRix.Services.Containers.Raid.InstantEnergyRestoreContainer newContainer = new global::SollaRix.Services.Containers.Raid.InstantEnergyRestoreContainer ();
							ProtoReader.NoteObject (newContainer, reader);
							container = newContainer;
						}

						value = reader.ReadInt32 ();
						switch (value) {
							default:
								reader.ThrowEnumException (typeof (global::SollaRix.Services.Enums.Network.OperationResult), value);
								break;
							case 0:
								operationResult = global::SollaRix.Services.Enums.Network.OperationResult.Nop;
								break;
							case 1:
								operationResult = global::SollaRix.Services.Enums.Network.OperationResult.Ok;
								break;
							case 2:
								operationResult = global::SollaRix.Services.Enums.Network.OperationResult.Error;
								break;
							case 3:
								operationResult = global::SollaRix.Services.Enums.Network.OperationResult.Warning;
								break;
						}

						container.OpResult = operationResult;
						break;
				}
			}
			// Reached only when the message had no fields and no container was passed in; a new,
			// empty container is returned.
			if (container == null) {
				global::SollaRix.Services.Containers.Raid.InstantEnergyRestoreContainer newContainer = new global::SollaRix.Services.Containers.Raid.InstantEnergyRestoreContainer ();
				ProtoReader.NoteObject (newContainer, reader);
				container = newContainer;
			}

			return container;
		}
	}
