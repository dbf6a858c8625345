/*
 * Encodes a TbCatalogItemContainer into the protobuf wire format through protobuf-net's
 * ProtoWriter, as one part of a partial TypeModel subclass. Each property has a fixed field number
 * and wire type: Variant for ints, bools and enums, Fixed32 for floats, and String
 * (length-delimited) for strings and for TimeSpans written by BclHelpers. Enum properties are not
 * cast to int. Each named member is mapped by an explicit switch to a fixed wire number, and any
 * other value throws through ThrowEnumException.
 */
using System;
using ProtoBuf;
using ProtoBuf.Meta;
using SollaRix.Services.Containers.TowerBuildings.Catalog;
using SollaRix.Services.Enums.Network;
using SollaRix.Services.Enums.TowerBuildings;

public sealed partial class NetworkContainersSerializer : TypeModel
{
    /// <summary>
    /// Writes fields in ascending field-number order, 1 to 36, and omits any field equal to its
    /// default (0, 0F, false, null, TimeSpan.Zero, Nop or a zero TbTypes). A reader must treat an absent
    /// field as that default, so changing a default on either side silently alters decoded values.
    /// </summary>
    private static void Write(TbCatalogItemContainer value, ProtoWriter dest)
    {
    // Only non-zero values are sent. A negative price still goes out as a plain int32 varint,
    // which protobuf sign-extends to ten bytes, so -1 costs ten bytes plus the header.
    if (value.BoostPrice != 0)
    {
        // Every field is a header followed at once by exactly one value of the matching wire type.
        // Field 1 as Variant gives the single header byte (1 << 3) | 0 = 0x08, and a BoostPrice of
        // 150 then follows as 0x96 0x01.
        ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
        ProtoWriter.WriteInt32(value.BoostPrice, dest);
    }
    // The price and its resource type id are separate fields, so a zero id is omitted even when
    // the price itself is sent.
    if (value.BoostPriceResourceTypeId != 0)
    {
        ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
        ProtoWriter.WriteInt32(value.BoostPriceResourceTypeId, dest);
    }
    if (value.BoostTime != TimeSpan.Zero)
    {
        // A TimeSpan goes out as a length-delimited nested value written by BclHelpers, hence wire
        // type String. Field 3's header is (3 << 3) | 2 = 0x1A.
        ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, dest);
        global::ProtoBuf.BclHelpers.WriteTimeSpan(value.BoostTime, dest);
    }
    if (value.BuildPrice != 0)
    {
        ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, dest);
        ProtoWriter.WriteInt32(value.BuildPrice, dest);
    }
    if (value.BuildPriceResourceTypeId != 0)
    {
        ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Variant, dest);
        ProtoWriter.WriteInt32(value.BuildPriceResourceTypeId, dest);
    }
    if (value.BuildTime != TimeSpan.Zero)
    {
        ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.String, dest);
        global::ProtoBuf.BclHelpers.WriteTimeSpan(value.BuildTime, dest);
    }
    // Only null is skipped, so an empty string is still sent as field 7 with a zero length.
    if (value.DebugMessage != null)
    {
        ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.String, dest);
        ProtoWriter.WriteString(value.DebugMessage, dest);
    }
    // The float test treats -0F as equal to 0F, so negative zero is dropped, while NaN compares
    // unequal and is sent. Fixed32 carries the four bytes of the single with no varint step.
    if (value.DefenceRating != 0F)
    {
        ProtoWriter.WriteFieldHeader(8, global::ProtoBuf.WireType.Fixed32, dest);
        ProtoWriter.WriteSingle(value.DefenceRating, dest);
    }
    if (value.Description != null)
    {
        ProtoWriter.WriteFieldHeader(9, global::ProtoBuf.WireType.String, dest);
        ProtoWriter.WriteString(value.Description, dest);
    }
    if (value.EnergyMinBurnSpeed != 0F)
    {
        ProtoWriter.WriteFieldHeader(10, global::ProtoBuf.WireType.Fixed32, dest);
        ProtoWriter.WriteSingle(value.EnergyMinBurnSpeed, dest);
    }
    if (value.EnergyRestoreSpeed != 0F)
    {
        ProtoWriter.WriteFieldHeader(11, global::ProtoBuf.WireType.Fixed32, dest);
        ProtoWriter.WriteSingle(value.EnergyRestoreSpeed, dest);
    }
    if (value.ExpirienceGained != 0)
    {
        ProtoWriter.WriteFieldHeader(12, global::ProtoBuf.WireType.Variant, dest);
        ProtoWriter.WriteInt32(value.ExpirienceGained, dest);
    }
    if (value.GoldCapacity != 0)
    {
        ProtoWriter.WriteFieldHeader(13, global::ProtoBuf.WireType.Variant, dest);
        ProtoWriter.WriteInt32(value.GoldCapacity, dest);
    }
    if (value.Icon != null)
    {
        ProtoWriter.WriteFieldHeader(14, global::ProtoBuf.WireType.String, dest);
        ProtoWriter.WriteString(value.Icon, dest);
    }
    // Because false is omitted, field 15 only ever appears carrying true.
    if (value.IsRotatable != false)
    {
        ProtoWriter.WriteFieldHeader(15, global::ProtoBuf.WireType.Variant, dest);
        ProtoWriter.WriteBoolean(value.IsRotatable, dest);
    }
    if (value.Level != 0)
    {
        // From field 16 on, the header needs two bytes: (16 << 3) | 0 = 128, sent as 0x80 0x01.
        ProtoWriter.WriteFieldHeader(16, global::ProtoBuf.WireType.Variant, dest);
        ProtoWriter.WriteInt32(value.Level, dest);
    }
    if (value.ManaCapacity != 0)
    {
        ProtoWriter.WriteFieldHeader(17, global::ProtoBuf.WireType.Variant, dest);
        ProtoWriter.WriteInt32(value.ManaCapacity, dest);
    }
    if (value.MaxEnergy != 0F)
    {
        ProtoWriter.WriteFieldHeader(18, global::ProtoBuf.WireType.Fixed32, dest);
        ProtoWriter.WriteSingle(value.MaxEnergy, dest);
    }
    if (value.Name != null)
    {
        ProtoWriter.WriteFieldHeader(19, global::ProtoBuf.WireType.String, dest);
        ProtoWriter.WriteString(value.Name, dest);
    }
    if (value.NextLevelId != 0)
    {
        ProtoWriter.WriteFieldHeader(20, global::ProtoBuf.WireType.Variant, dest);
        ProtoWriter.WriteInt32(value.NextLevelId, dest);
    }
    if (value.OpResult != OperationResult.Nop)
    {
        ProtoWriter.WriteFieldHeader(21, global::ProtoBuf.WireType.Variant, dest);
        // Each named member maps to a fixed wire number here, so the wire value depends on these
        // cases and not on the numeric value the enum declares for the member.
        switch (value.OpResult)
        {
            case OperationResult.Nop:
                ProtoWriter.WriteInt32((int)0, dest);
                break;
            case OperationResult.Ok:
                ProtoWriter.WriteInt32((int)1, dest);
                break;
            case OperationResult.Error:
                ProtoWriter.WriteInt32((int)2, dest);
                break;
            case OperationResult.Warning:
                ProtoWriter.WriteInt32((int)3, dest);
                break;
            default:
                // Reached for any value outside the four named members, such as an undefined
                // integer cast to OperationResult. The field 21 header has already gone to dest
                // when this throws.
                ProtoWriter.ThrowEnumException(dest, value.OpResult);
                break;
        }
    }
    if (value.OpponentLookupPrice != 0)
    {
        ProtoWriter.WriteFieldHeader(22, global::ProtoBuf.WireType.Variant, dest);
        ProtoWriter.WriteInt32(value.OpponentLookupPrice, dest);
    }
    if (value.OpponentLookupPriceResourceTypeId != 0)
    {
        ProtoWriter.WriteFieldHeader(23, global::ProtoBuf.WireType.Variant, dest);
        ProtoWriter.WriteInt32(value.OpponentLookupPriceResourceTypeId, dest);
    }
    if (value.Quantity != 0)
    {
        ProtoWriter.WriteFieldHeader(24, global::ProtoBuf.WireType.Variant, dest);
        ProtoWriter.WriteInt32(value.Quantity, dest);
    }
    if (value.RechargePrice != 0)
    {
        ProtoWriter.WriteFieldHeader(25, global::ProtoBuf.WireType.Variant, dest);
        ProtoWriter.WriteInt32(value.RechargePrice, dest);
    }
    if (value.RechargeResourceTypeId != 0)
    {
        ProtoWriter.WriteFieldHeader(26, global::ProtoBuf.WireType.Variant, dest);
        ProtoWriter.WriteInt32(value.RechargeResourceTypeId, dest);
    }
    // Uses the same TimeSpan encoding as fields 3 and 6, under header (27 << 3) | 2 = 218, sent as
    // 0xDA 0x01.
    if (value.RepairTime != TimeSpan.Zero)
    {
        ProtoWriter.WriteFieldHeader(27, global::ProtoBuf.WireType.String, dest);
        global::ProtoBuf.BclHelpers.WriteTimeSpan(value.RepairTime, dest);
    }
    if (value.ResourceCapacity != 0)
    {
        ProtoWriter.WriteFieldHeader(28, global::ProtoBuf.WireType.Variant, dest);
        ProtoWriter.WriteInt32(value.ResourceCapacity, dest);
    }
    if (value.ResourceProductionRate != 0)
    {
        ProtoWriter.WriteFieldHeader(29, global::ProtoBuf.WireType.Variant, dest);
        ProtoWriter.WriteInt32(value.ResourceProductionRate, dest);
    }
    if (value.ResourceQuantityInTile != 0)
    {
        ProtoWriter.WriteFieldHeader(30, global::ProtoBuf.WireType.Variant, dest);
        ProtoWriter.WriteInt32(value.ResourceQuantityInTile, dest);
    }
    if (value.ResourceTypeId != 0)
    {
        ProtoWriter.WriteFieldHeader(31, global::ProtoBuf.WireType.Variant, dest);
        ProtoWriter.WriteInt32(value.ResourceTypeId, dest);
    }
    if (value.SequenceIndex != 0)
    {
        ProtoWriter.WriteFieldHeader(32, global::ProtoBuf.WireType.Variant, dest);
        ProtoWriter.WriteInt32(value.SequenceIndex, dest);
    }
    if (value.Title != null)
    {
        ProtoWriter.WriteFieldHeader(33, global::ProtoBuf.WireType.String, dest);
        ProtoWriter.WriteString(value.Title, dest);
    }
    if (value.TowerBuildingId != 0)
    {
        ProtoWriter.WriteFieldHeader(34, global::ProtoBuf.WireType.Variant, dest);
        ProtoWriter.WriteInt32(value.TowerBuildingId, dest);
    }
    // The zero default sends no field 35; the kinds carry wire values 1 to 14.
    if (value.TowerBuildingType != default(TbTypes))
    {
        // Field 35's Variant header is 280, sent as 0x98 0x02. TbTypes.Forge then adds the single
        // byte 0x09.
        ProtoWriter.WriteFieldHeader(35, global::ProtoBuf.WireType.Variant, dest);
        switch (value.TowerBuildingType)
        {
            case TbTypes.GoldMine:
                ProtoWriter.WriteInt32((int)1, dest);
                break;
            case TbTypes.ManaMine:
                ProtoWriter.WriteInt32((int)2, dest);
                break;
            case TbTypes.StraightTile:
                ProtoWriter.WriteInt32((int)3, dest);
                break;
            case TbTypes.GoldStorage:
                ProtoWriter.WriteInt32((int)4, dest);
                break;
            case TbTypes.ManaStorage:
                ProtoWriter.WriteInt32((int)5, dest);
                break;
            case TbTypes.Trap:
                ProtoWriter.WriteInt32((int)6, dest);
                break;
            case TbTypes.Building:
                ProtoWriter.WriteInt32((int)7, dest);
                break;
            case TbTypes.TownHall:
                ProtoWriter.WriteInt32((int)8, dest);
                break;
            case TbTypes.Forge:
                ProtoWriter.WriteInt32((int)9, dest);
                break;
            case TbTypes.Tavern:
                ProtoWriter.WriteInt32((int)10, dest);
                break;
            case TbTypes.HutBuilder:
                ProtoWriter.WriteInt32((int)11, dest);
                break;
            case TbTypes.Portal:
                ProtoWriter.WriteInt32((int)12, dest);
                break;
            case TbTypes.LTurnTile:
                ProtoWriter.WriteInt32((int)13, dest);
                break;
            case TbTypes.TTurnTile:
                ProtoWriter.WriteInt32((int)14, dest);
                break;
            default:
                // Any value not among the fourteen listed members, for example an undefined
                // integer cast to TbTypes, throws here after the field 35 header is written.
                ProtoWriter.ThrowEnumException(dest, value.TowerBuildingType);
                break;
        }
    }
    if (value.TowerHouseLevel != 0)
    {
        // Field 36 is the last one written. The method adds no start or end marker and no length
        // of its own, so any framing around the item comes from whatever code passes in dest.
        ProtoWriter.WriteFieldHeader(36, global::ProtoBuf.WireType.Variant, dest);
        ProtoWriter.WriteInt32(value.TowerHouseLevel, dest);
    }
    }
}
