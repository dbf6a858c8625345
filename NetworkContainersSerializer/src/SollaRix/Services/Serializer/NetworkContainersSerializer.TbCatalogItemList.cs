/*
 * Converts catalog entries for tower buildings, and lists of those entries, to and from the
 * protobuf wire format through protobuf-net's ProtoReader and ProtoWriter. The single-entry reader
 * walks the field headers one by one. It creates the target object lazily on the first field, maps
 * each known field number to one property, and skips unknown numbers. The list writer emits a
 * debug message, each non-null entry as a length-delimited sub-message, and a result code. The
 * list reader reverses that: it reads each nested entry through the single-entry reader and
 * appends the entries to any array already on the target. Enum values are translated explicitly in
 * both directions, and a value outside the known set raises an exception through the reader or
 * writer.
 */
using System;
using ProtoBuf.Meta;

using SollaRix.Services.Containers.TowerBuildings;
using SollaRix.Services.Containers.TowerBuildings.Catalog;
using SollaRix.Services.Enums.Network;
using SollaRix.Services.Enums.TowerBuildings;

    /// <summary>
    /// Сериализатор запросов и ответов клиента
    /// </summary>
    public sealed partial class NetworkContainersSerializer : TypeModel
    {
        /// <summary>
        /// Fills _item from the current message and returns it, or creates a new object when called
        /// with null, as the list reader does for each nested entry. Field numbers 1 to 36 each map
        /// to one property and may arrive in any order. A field seen twice overwrites its earlier
        /// value, because every case assigns rather than merges. A property whose field is absent
        /// keeps the value the object already held.
        /// </summary>
        private static TbCatalogItemContainer Read(TbCatalogItemContainer _item, global::ProtoBuf.ProtoReader _protoReader)
        {
            // Scratch values for the two enum fields. They are declared outside the loop, so they
            // persist between fields and only carry the mapped value from the inner switch into
            // the property.
            TbTypes tbTypeTmp = default(TbTypes);
            OperationResult operationResultTmp = default(OperationResult);

            int fieldNumber;
            // ReadFieldHeader returns 0 at the end of the current message or sub-item, which ends
            // the loop. Each positive number is handled once per occurrence on the wire.
            while ((fieldNumber = _protoReader.ReadFieldHeader()) > 0)
            {
                // These field numbers are the wire contract. Changing a case number makes data
                // from the matching writer land in the wrong property or be skipped.
                switch (fieldNumber)
                {
                    case 1:
                        {
                            // The object is created only when a field actually arrives, and
                            // NoteObject registers it with the reader for protobuf-net's reference
                            // tracking. The same guard repeats in every case because any field may
                            // be the first one read.
                            if (_item == null)
                            {
                                TbCatalogItemContainer tmp = new TbCatalogItemContainer();
                                global::ProtoBuf.ProtoReader.NoteObject(tmp, _protoReader);
                                _item = tmp;
                            }
                            // Integer fields like this one are read as varint Int32 values. The
                            // int32 varint encoding also carries negative numbers, so a negative
                            // price written by the matching writer decodes unchanged.
                            _item.BoostPrice = _protoReader.ReadInt32();
                            continue;
                        }
                    case 2:
                        {
                            if (_item == null)
                            {
                                TbCatalogItemContainer tmp2 = new TbCatalogItemContainer();
                                global::ProtoBuf.ProtoReader.NoteObject(tmp2, _protoReader);
                                _item = tmp2;
                            }
                            _item.BoostPriceResourceTypeId = _protoReader.ReadInt32();
                            continue;
                        }
                    case 3:
                        {
                            if (_item == null)
                            {
                                TbCatalogItemContainer tmp3 = new TbCatalogItemContainer();
                                global::ProtoBuf.ProtoReader.NoteObject(tmp3, _protoReader);
                                _item = tmp3;
                            }
                            // TimeSpan fields use protobuf-net's BCL helper encoding rather than a
                            // plain integer, so the writer side has to use the matching BclHelpers
                            // call for the value to round-trip.
                            _item.BoostTime = global::ProtoBuf.BclHelpers.ReadTimeSpan(_protoReader);
                            continue;
                        }
                    case 4:
                        {
                            if (_item == null)
                            {
                                TbCatalogItemContainer tmp4 = new TbCatalogItemContainer();
                                global::ProtoBuf.ProtoReader.NoteObject(tmp4, _protoReader);
                                _item = tmp4;
                            }
                            _item.BuildPrice = _protoReader.ReadInt32();
                            continue;
                        }
                    case 5:
                        {
                            if (_item == null)
                            {
                                TbCatalogItemContainer tmp5 = new TbCatalogItemContainer();
                                global::ProtoBuf.ProtoReader.NoteObject(tmp5, _protoReader);
                                _item = tmp5;
                            }
                            _item.BuildPriceResourceTypeId = _protoReader.ReadInt32();
                            continue;
                        }
                    case 6:
                        {
                            if (_item == null)
                            {
                                TbCatalogItemContainer tmp6 = new TbCatalogItemContainer();
                                global::ProtoBuf.ProtoReader.NoteObject(tmp6, _protoReader);
                                _item = tmp6;
                            }
                            // BuildTime uses the same BCL TimeSpan encoding as BoostTime in field
                            // 3 and RepairTime in field 27.
                            _item.BuildTime = global::ProtoBuf.BclHelpers.ReadTimeSpan(_protoReader);
                            continue;
                        }
                    case 7:
                        {
                            if (_item == null)
                            {
                                TbCatalogItemContainer tmp7 = new TbCatalogItemContainer();
                                global::ProtoBuf.ProtoReader.NoteObject(tmp7, _protoReader);
                                _item = tmp7;
                            }
                            // The string is assigned only when ReadString yields a non-null value,
                            // so a null result leaves the current DebugMessage as it was.
                            string str51 = _protoReader.ReadString();
                            if (str51 != null)
                            {
                                _item.DebugMessage = str51;
                            }
                            continue;
                        }
                    case 8:
                        {
                            if (_item == null)
                            {
                                TbCatalogItemContainer tmp8 = new TbCatalogItemContainer();
                                global::ProtoBuf.ProtoReader.NoteObject(tmp8, _protoReader);
                                _item = tmp8;
                            }
                            // Float fields such as DefenceRating, the energy speeds and MaxEnergy
                            // are read with ReadSingle, so the writer must emit them as floats for
                            // the values to decode here.
                            _item.DefenceRating = _protoReader.ReadSingle();
                            continue;
                        }
                    case 9:
                        {
                            if (_item == null)
                            {
                                TbCatalogItemContainer tmp9 = new TbCatalogItemContainer();
                                global::ProtoBuf.ProtoReader.NoteObject(tmp9, _protoReader);
                                _item = tmp9;
                            }
                            // Same null guard as the debug message: Description changes only when
                            // a string value is read.
                            string str12 = _protoReader.ReadString();
                            if (str12 != null)
                            {
                                _item.Description = str12;
                            }
                            continue;
                        }
                    case 10:
                        {
                            if (_item == null)
                            {
                                TbCatalogItemContainer tmp10 = new TbCatalogItemContainer();
                                global::ProtoBuf.ProtoReader.NoteObject(tmp10, _protoReader);
                                _item = tmp10;
                            }
                            _item.EnergyMinBurnSpeed = _protoReader.ReadSingle();
                            continue;
                        }
                    case 11:
                        {
                            if (_item == null)
                            {
                                TbCatalogItemContainer tmp11 = new TbCatalogItemContainer();
                                global::ProtoBuf.ProtoReader.NoteObject(tmp11, _protoReader);
                                _item = tmp11;
                            }
                            _item.EnergyRestoreSpeed = _protoReader.ReadSingle();
                            continue;
                        }
                    case 12:
                        {
                            if (_item == null)
                            {
                                TbCatalogItemContainer tmp12 = new TbCatalogItemContainer();
                                global::ProtoBuf.ProtoReader.NoteObject(tmp12, _protoReader);
                                _item = tmp12;
                            }
                            _item.ExpirienceGained = _protoReader.ReadInt32();
                            continue;
                        }
                    case 13:
                        {
                            if (_item == null)
                            {
                                TbCatalogItemContainer tmp13 = new TbCatalogItemContainer();
                                global::ProtoBuf.ProtoReader.NoteObject(tmp13, _protoReader);
                                _item = tmp13;
                            }
                            _item.GoldCapacity = _protoReader.ReadInt32();
                            continue;
                        }
                    case 14:
                        {
                            if (_item == null)
                            {
                                var tmp14 = new TbCatalogItemContainer();
                                global::ProtoBuf.ProtoReader.NoteObject(tmp14, _protoReader);
                                _item = tmp14;
                            }
                            // Icon follows the same rule as the other string fields and is
                            // replaced only by a non-null read.
                            string str13 = _protoReader.ReadString();
                            if (str13 != null)
                            {
                                _item.Icon = str13;
                            }
                            continue;
                        }
                    case 15:
                        {
                            if (_item == null)
                            {
                                var tmp16 = new TbCatalogItemContainer();
                                global::ProtoBuf.ProtoReader.NoteObject(tmp16, _protoReader);
                                _item = tmp16;
                            }
                            // IsRotatable is decoded from a varint through ReadBoolean instead of
                            // as a plain integer field.
                            _item.IsRotatable = _protoReader.ReadBoolean();
                            continue;
                        }
                    case 16:
                        {
                            if (_item == null)
                            {
                                var tmp17 = new TbCatalogItemContainer();
                                global::ProtoBuf.ProtoReader.NoteObject(tmp17, _protoReader);
                                _item = tmp17;
                            }
                            _item.Level = _protoReader.ReadInt32();
                            continue;
                        }
                    case 17:
                        {
                            if (_item == null)
                            {
                                var tmp18 = new TbCatalogItemContainer();
                                global::ProtoBuf.ProtoReader.NoteObject(tmp18, _protoReader);
                                _item = tmp18;
                            }
                            _item.ManaCapacity = _protoReader.ReadInt32();
                            continue;
                        }
                    case 18:
                        {
                            if (_item == null)
                            {
                                var tmp19 = new TbCatalogItemContainer();
                                global::ProtoBuf.ProtoReader.NoteObject(tmp19, _protoReader);
                                _item = tmp19;
                            }
                            _item.MaxEnergy = _protoReader.ReadSingle();
                            continue;
                        }
                    case 19:
                        {
                            if (_item == null)
                            {
                                var tmp20 = new TbCatalogItemContainer();
                                global::ProtoBuf.ProtoReader.NoteObject(tmp20, _protoReader);
                                _item = tmp20;
                            }
                            // Name uses the same null guard, so an object reused across reads
                            // keeps its old name unless field 19 supplies a new one.
                            string str50 = _protoReader.ReadString();
                            if (str50 != null)
                            {
                                _item.Name = str50;
                            }
                            continue;
                        }
                    case 20:
                        {
                            if (_item == null)
                            {
                                var tmp21 = new TbCatalogItemContainer();
                                global::ProtoBuf.ProtoReader.NoteObject(tmp21, _protoReader);
                                _item = tmp21;
                            }
                            _item.NextLevelId = _protoReader.ReadInt32();
                            continue;
                        }
                    case 21:
                        {
                            if (_item == null)
                            {
                                var tmp22 = new TbCatalogItemContainer();
                                global::ProtoBuf.ProtoReader.NoteObject(tmp22, _protoReader);
                                _item = tmp22;
                            }
                            // The wire integer is translated explicitly instead of cast, so only 0
                            // to 3 are accepted. For example, 2 becomes OperationResult.Error,
                            // while 7 reaches the default branch and raises an enum exception
                            // through the reader.
                            int operationResultValue = _protoReader.ReadInt32();
                            switch (operationResultValue)
                            {
                                case 0:
                                    operationResultTmp = OperationResult.Nop;
                                    break;
                                case 1:
                                    operationResultTmp = OperationResult.Ok;
                                    break;
                                case 2:
                                    operationResultTmp = OperationResult.Error;
                                    break;
                                case 3:
                                    operationResultTmp = OperationResult.Warning;
                                    break;
                                default:
                                    // ThrowEnumException receives both the enum type and the raw
                                    // value, so the reported failure names the number that
                                    // arrived.
                                    _protoReader.ThrowEnumException(typeof(OperationResult), operationResultValue);
                                    break;
                            }

                            // The mapped value is copied into OpResult only after the switch, once
                            // per occurrence of field 21.
                            var operationResult__16 = operationResultTmp;
                            _item.OpResult = operationResult__16;
                            continue;
                        }
                    case 22:
                        {
                            if (_item == null)
                            {
                                var tmp23 = new TbCatalogItemContainer();
                                global::ProtoBuf.ProtoReader.NoteObject(tmp23, _protoReader);
                                _item = tmp23;
                            }
                            _item.OpponentLookupPrice = _protoReader.ReadInt32();
                            continue;
                        }
                    case 23:
                        {
                            if (_item == null)
                            {
                                var tmp24 = new TbCatalogItemContainer();
                                global::ProtoBuf.ProtoReader.NoteObject(tmp24, _protoReader);
                                _item = tmp24;
                            }
                            // Prices come in pairs of an amount field and a resource type id
                            // field, such as 22 and 23 here. Each half is read independently, so
                            // either one may be present without the other.
                            _item.OpponentLookupPriceResourceTypeId = _protoReader.ReadInt32();
                            continue;
                        }
                    case 24:
                        {
                            if (_item == null)
                            {
                                var tmp25 = new TbCatalogItemContainer();
                                global::ProtoBuf.ProtoReader.NoteObject(tmp25, _protoReader);
                                _item = tmp25;
                            }
                            _item.Quantity = _protoReader.ReadInt32();
                            continue;
                        }
                    case 25:
                        {
                            if (_item == null)
                            {
                                var tmp26 = new TbCatalogItemContainer();
                                global::ProtoBuf.ProtoReader.NoteObject(tmp26, _protoReader);
                                _item = tmp26;
                            }
                            _item.RechargePrice = _protoReader.ReadInt32();
                            continue;
                        }
                    case 26:
                        {
                            if (_item == null)
                            {
                                var tmp27 = new TbCatalogItemContainer();
                                global::ProtoBuf.ProtoReader.NoteObject(tmp27, _protoReader);
                                _item = tmp27;
                            }
                            _item.RechargeResourceTypeId = _protoReader.ReadInt32();
                            continue;
                        }
                    case 27:
                        {
                            if (_item == null)
                            {
                                var tmp28 = new TbCatalogItemContainer();
                                global::ProtoBuf.ProtoReader.NoteObject(tmp28, _protoReader);
                                _item = tmp28;
                            }
                            // RepairTime uses the same BCL TimeSpan helper as the other duration
                            // fields.
                            _item.RepairTime = global::ProtoBuf.BclHelpers.ReadTimeSpan(_protoReader);
                            continue;
                        }
                    case 28:
                        {
                            if (_item == null)
                            {
                                var tmp29 = new TbCatalogItemContainer();
                                global::ProtoBuf.ProtoReader.NoteObject(tmp29, _protoReader);
                                _item = tmp29;
                            }
                            _item.ResourceCapacity = _protoReader.ReadInt32();
                            continue;
                        }
                    case 29:
                        {
                            if (_item == null)
                            {
                                var tmp30 = new TbCatalogItemContainer();
                                global::ProtoBuf.ProtoReader.NoteObject(tmp30, _protoReader);
                                _item = tmp30;
                            }
                            _item.ResourceProductionRate = _protoReader.ReadInt32();
                            continue;
                        }
                    case 30:
                        {
                            if (_item == null)
                            {
                                var tmp31 = new TbCatalogItemContainer();
                                global::ProtoBuf.ProtoReader.NoteObject(tmp31, _protoReader);
                                _item = tmp31;
                            }
                            _item.ResourceQuantityInTile = _protoReader.ReadInt32();
                            continue;
                        }
                    case 31:
                        {
                            if (_item == null)
                            {
                                var tmp32 = new TbCatalogItemContainer();
                                global::ProtoBuf.ProtoReader.NoteObject(tmp32, _protoReader);
                                _item = tmp32;
                            }
                            _item.ResourceTypeId = _protoReader.ReadInt32();
                            continue;
                        }
                    case 32:
                        {
                            if (_item == null)
                            {
                                var tmp33 = new TbCatalogItemContainer();
                                global::ProtoBuf.ProtoReader.NoteObject(tmp33, _protoReader);
                                _item = tmp33;
                            }
                            _item.SequenceIndex = _protoReader.ReadInt32();
                            continue;
                        }
                    case 33:
                        {
                            if (_item == null)
                            {
                                var tmp34 = new TbCatalogItemContainer();
                                global::ProtoBuf.ProtoReader.NoteObject(tmp34, _protoReader);
                                _item = tmp34;
                            }
                            // Title follows the same non-null rule as the other string fields.
                            string str49 = _protoReader.ReadString();
                            if (str49 != null)
                            {
                                _item.Title = str49;
                            }
                            continue;
                        }
                    case 34:
                        {
                            if (_item == null)
                            {
                                var tmp36 = new TbCatalogItemContainer();
                                global::ProtoBuf.ProtoReader.NoteObject(tmp36, _protoReader);
                                _item = tmp36;
                            }
                            _item.TowerBuildingId = _protoReader.ReadInt32();
                            continue;
                        }
                    case 35:
                        {
                            if (_item == null)
                            {
                                var tmp37 = new TbCatalogItemContainer();
                                global::ProtoBuf.ProtoReader.NoteObject(tmp37, _protoReader);
                                _item = tmp37;
                            }
                            // Tower building types start at 1 on the wire, and 0 has no case here.
                            // A zero therefore falls into the default branch and throws, as does
                            // anything above 14. For example, 13 maps to LTurnTile and 14 to
                            // TTurnTile.
                            int tbTypeValue = _protoReader.ReadInt32();
                            switch (tbTypeValue)
                            {
                                    case 1:
                                        tbTypeTmp = TbTypes.GoldMine;
                                        break;
                                    case 2:
                                        tbTypeTmp = TbTypes.ManaMine;
                                        break;
                                    case 3:
                                        tbTypeTmp = TbTypes.StraightTile;
                                        break;
                                    case 4:
                                        tbTypeTmp = TbTypes.GoldStorage;
                                        break;
                                    case 5:
                                        tbTypeTmp = TbTypes.ManaStorage;
                                        break;
                                    case 6:
                                        tbTypeTmp = TbTypes.Trap;
                                        break;
                                    case 7:
                                        tbTypeTmp = TbTypes.Building;
                                        break;
                                    case 8:
                                        tbTypeTmp = TbTypes.TownHall;
                                        break;
                                    case 9:
                                        tbTypeTmp = TbTypes.Forge;
                                        break;
                                    case 10:
                                        tbTypeTmp = TbTypes.Tavern;
                                        break;
                                    case 11:
                                        tbTypeTmp = TbTypes.HutBuilder;
                                        break;
                                    case 12:
                                        tbTypeTmp = TbTypes.Portal;
                                        break;
                                    case 13:
                                        tbTypeTmp = TbTypes.LTurnTile;
                                        break;
                                    case 14:
                                        tbTypeTmp = TbTypes.TTurnTile;
                                        break;
                                    default: _protoReader.ThrowEnumException(typeof(TbTypes), tbTypeValue);
                                        break;
                                }

                                // The mapped type reaches TowerBuildingType only after the switch
                                // has finished.
                                var tbType__516 = tbTypeTmp;
                                _item.TowerBuildingType = tbType__516;
                            continue;
                        }
                    case 36:
                        {
                            if (_item == null)
                            {
                                var tmp38 = new TbCatalogItemContainer();
                                global::ProtoBuf.ProtoReader.NoteObject(tmp38, _protoReader);
                                _item = tmp38;
                            }
                            _item.TowerHouseLevel = _protoReader.ReadInt32();
                            continue;
                        }
                }

                // This is reached only for field numbers outside 1 to 36, because every known case
                // ends with continue. The object is still created, so a message that holds only
                // unknown fields yields a non-null result.
                if (_item == null)
                {
                    var tmp35 = new TbCatalogItemContainer();
                    global::ProtoBuf.ProtoReader.NoteObject(tmp35, _protoReader);
                    _item = tmp35;
                }
                // SkipField consumes the unknown field's payload according to its wire type. This
                // keeps the reader aligned on the next header and tolerates fields this reader
                // does not know.
                _protoReader.SkipField();
            }
            // An empty message never enters the loop, so this guard keeps the method from
            // returning null. A caller that passes a non-null object gets that same object back.
            if (_item == null)
            {
                var tmp39 = new TbCatalogItemContainer();
                global::ProtoBuf.ProtoReader.NoteObject(tmp39, _protoReader);
                _item = tmp39;
            }
            return _item;
        }
        /// <summary>
        /// Serializes a list container as up to three fields: 1 for the debug message, repeated 2
        /// for the entries, and 3 for the result code. These numbers must match the ones the list
        /// reader switches on.
        /// </summary>
        private static void Write(TbCatalogItemListContainer _item, global::ProtoBuf.ProtoWriter _protoWriter)
        {
            // Only the exact type is accepted. A derived type is rejected through protobuf-net's
            // ThrowUnexpectedSubtype before anything is written.
            if (_item.GetType() != typeof(TbCatalogItemListContainer))
            {
                global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(TbCatalogItemListContainer), _item.GetType());
            }

            // A null debug message is left out entirely, so after a round trip DebugMessage keeps
            // whatever value the reading side's object already had.
            string str17 = _item.DebugMessage;
            if (str17 != null)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, _protoWriter);
                global::ProtoBuf.ProtoWriter.WriteString(str17, _protoWriter);
            }
            // Each entry gets its own field-2 header, so the array is written as repeated
            // sub-messages and not as one packed block. A null MinesTable writes no field 2 at
            // all.
            TbCatalogItemContainer[] tbCatalogItemContainerTmpArr = _item.MinesTable;
            if (tbCatalogItemContainerTmpArr != null)
            {
                foreach (TbCatalogItemContainer container63 in tbCatalogItemContainerTmpArr)
                {
                    // Null elements are skipped, so an array like [a, null, b] reads back as two
                    // entries and the positions after the gap shift down.
                    if (container63 != null)
                    {
                        global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, _protoWriter);
                        // StartSubItem and EndSubItem bracket the nested message so the writer can
                        // emit its length prefix. The token returned here must go back to
                        // EndSubItem for this same entry.
                        global::ProtoBuf.SubItemToken subItemToken = global::ProtoBuf.ProtoWriter.StartSubItem(container63, _protoWriter);
                        // Overload resolution picks the writer for a single catalog entry, which
                        // has to produce the field numbers that the single-entry reader at the top
                        // consumes.
                        Write(container63, _protoWriter);
                        global::ProtoBuf.ProtoWriter.EndSubItem(subItemToken, _protoWriter);
                    }
                }
            }
            // Nop is not written. This matches the reader, which leaves OpResult unchanged when
            // field 3 is absent, so a fresh container reads back with its default.
            OperationResult operationResult102 = _item.OpResult;
            if (OperationResult.Nop != operationResult102)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, _protoWriter);
                // The enum is written as its explicit wire number rather than cast, so these
                // numbers must stay in step with the switch in the list reader.
                switch (operationResult102)
                {
                    case OperationResult.Nop:
                        global::ProtoBuf.ProtoWriter.WriteInt32(0, _protoWriter);
                        break;
                    case OperationResult.Ok:
                        global::ProtoBuf.ProtoWriter.WriteInt32(1, _protoWriter);
                        break;
                    case OperationResult.Error:
                        global::ProtoBuf.ProtoWriter.WriteInt32(2, _protoWriter);
                        break;
                    case OperationResult.Warning:
                        global::ProtoBuf.ProtoWriter.WriteInt32(3, _protoWriter);
                        break;
                    default:
                        // Any value outside the four named members, such as one cast from an
                        // arbitrary integer, raises an enum exception through the writer. By then
                        // the field header has already been written.
                        global::ProtoBuf.ProtoWriter.ThrowEnumException(_protoWriter, operationResult102);
                        break;
                }
            }
        }
        /// <summary>
        /// Fills or creates a list container from the current message. Field 1 sets the debug
        /// message, field 2 appends nested catalog entries, field 3 sets the result code, and any
        /// other field is skipped.
        /// </summary>
        private static TbCatalogItemListContainer Read(TbCatalogItemListContainer _item, global::ProtoBuf.ProtoReader _protoReader)
        {
            // Declared outside the loop so the mapped enum can be carried from the switch into the
            // property assignment.
            OperationResult operationResult92 = default(OperationResult);
            int fieldNumber;
            while ((fieldNumber = _protoReader.ReadFieldHeader()) > 0)
            {
                switch (fieldNumber)
                {
                    case 1:
                        {
                            if (_item == null)
                            {
                                var tmp = new TbCatalogItemListContainer();
                                global::ProtoBuf.ProtoReader.NoteObject(tmp, _protoReader);
                                _item = tmp;
                            }
                            // The debug message is assigned only when ReadString returns a
                            // non-null value.
                            string str11 = _protoReader.ReadString();
                            if (str11 != null)
                            {
                                _item.DebugMessage = str11;
                            }
                            continue;
                        }
                    case 2:
                        {
                            if (_item == null)
                            {
                                var tmp2 = new TbCatalogItemListContainer();
                                global::ProtoBuf.ProtoReader.NoteObject(tmp2, _protoReader);
                                _item = tmp2;
                            }
                            // The array already on the target is kept and extended rather than
                            // replaced, so reading into an existing object merges entries with the
                            // ones it already holds.
                            TbCatalogItemContainer[] catalogItemContainersBuf2 = _item.MinesTable;
                            // Entries read in this run are collected here first, because their
                            // count is unknown until the run of field-2 headers ends.
                            var subItemTokens2 = new global::System.Collections.Generic.List<TbCatalogItemContainer>();
                            // The current field number, 2 here, is remembered so the loop below
                            // can keep consuming consecutive entries of the same field.
                            int fieldToken12 = _protoReader.FieldNumber;
                            // The loop always reads at least one entry, because a field-2 header
                            // has already been consumed. TryReadFieldHeader takes the next header
                            // only if it is field 2 again; otherwise it leaves that header for the
                            // outer loop.
                            do
                            {
                                global::System.Collections.Generic.List<TbCatalogItemContainer> tmp1 = subItemTokens2;
                                // Each entry is a length-delimited sub-message. The token marks
                                // where it ends, so EndSubItem can return the reader to the outer
                                // message after the nested read.
                                global::ProtoBuf.SubItemToken container63 = global::ProtoBuf.ProtoReader.StartSubItem(_protoReader);
                                // Passing null makes the single-entry reader create a fresh object
                                // for every element, so entries never share an instance and each
                                // one is registered through NoteObject.
                                var tmp09 = Read((TbCatalogItemContainer)null, _protoReader);
                                global::ProtoBuf.ProtoReader.EndSubItem(container63, _protoReader);
                                tmp1.Add(tmp09);
                            }
                            while (_protoReader.TryReadFieldHeader(fieldToken12));
                            TbCatalogItemContainer[] rentedArray42 = catalogItemContainersBuf2;
                            int fromIndex52;
                            // A missing array counts as zero existing entries, so the merge below
                            // also works on a container that has no MinesTable yet.
                            if (catalogItemContainersBuf2 == null)
                            {
                                fromIndex52 = 0;
                            }
                            else
                            {
                                fromIndex52 = rentedArray42.Length;
                            }

                            int length192 = fromIndex52;
                            // The merged array has room for both old and new entries. For example,
                            // 2 existing entries plus 3 read here give a length of 5, with the old
                            // entries at indexes 0 and 1 and the new ones at 2 to 4.
                            TbCatalogItemContainer[] copiedArray62 = new TbCatalogItemContainer[fromIndex52 + subItemTokens2.Count];
                            // Copying is skipped when there are no existing entries, because both
                            // a null and an empty array give a length of 0.
                            if (length192 != 0)
                            {
                                catalogItemContainersBuf2.CopyTo(copiedArray62, 0);
                            }

                            // New entries go after the old ones, keeping wire order. If field 2
                            // occurs again later in the message, after another field, that second
                            // run is appended the same way.
                            subItemTokens2.CopyTo(copiedArray62, length192);
                            TbCatalogItemContainer[] tmp21 = copiedArray62;
                            var catalogItemContainersBuf803 = tmp21;
                            // The freshly allocated array is never null here, so MinesTable is
                            // replaced on every pass through field 2.
                            if (tmp21 != null)
                            {
                                _item.MinesTable = catalogItemContainersBuf803;
                            }

                            continue;
                        }
                    case 3:
                        {
                            if (_item == null)
                            {
                                var tmp31 = new TbCatalogItemListContainer();
                                global::ProtoBuf.ProtoReader.NoteObject(tmp31, _protoReader);
                                _item = tmp31;
                            }
                            // This uses the same mapping as field 21 of a single entry: 0 to 3
                            // become Nop, Ok, Error and Warning, and any other value throws
                            // through the reader.
                            int operationResultValue = _protoReader.ReadInt32();
                            switch (operationResultValue)
                            {
                                    case 0:
                                        operationResult92 = OperationResult.Nop;
                                        break;
                                    case 1:
                                        operationResult92 = OperationResult.Ok;
                                        break;
                                    case 2:
                                        operationResult92 = OperationResult.Error;
                                        break;
                                    case 3:
                                        operationResult92 = OperationResult.Warning;
                                        break;
                                    default: _protoReader.ThrowEnumException(typeof(OperationResult), operationResultValue);
                                        break;
                                }

                                var operationResult92__22 = operationResult92;
                                // OpResult is set only after the translation succeeds.
                                _item.OpResult = operationResult92__22;
                            continue;
                        }
                }

                // Unknown field numbers land here. The container is still created, so the caller
                // gets an object even when only unknown fields arrive.
                if (_item == null)
                {
                    var tmp32 = new TbCatalogItemListContainer();
                    global::ProtoBuf.ProtoReader.NoteObject(tmp32, _protoReader);
                    _item = tmp32;
                }
                // Skipping by wire type lets newer senders add fields without breaking this
                // reader.
                _protoReader.SkipField();
            }
            // A message with no fields at all still produces an empty container rather than null.
            // Its MinesTable stays at the constructor's value and its OpResult at the default.
            if (_item == null)
            {
                var tmp39 = new TbCatalogItemListContainer();
                global::ProtoBuf.ProtoReader.NoteObject(tmp39, _protoReader);
                _item = tmp39;
            }
            return _item;
        }
    }
