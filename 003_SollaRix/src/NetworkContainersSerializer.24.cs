using System;
using ProtoBuf;
using ProtoBuf.Meta;
using SollaRix.Services.Containers.Traps;
using SollaRix.Services.Containers.TowerBuildings;
using SollaRix.Services.Containers.Ultimates;
using SollaRix.Services.Enums;
using SollaRix.Services.Enums.Network;
using SollaRix.Services.Enums.TowerBuildings;
using SollaRix.Services.Interfaces;

public sealed partial class NetworkContainersSerializer: TypeModel
{
    private static IContainer Read(IContainer instance, ProtoReader source)
    {
        int tag;
        // ReadFieldHeader gives 0 at the end of the message, which ends the loop. Each field is
        // handled once, in wire order, so a repeated tag overwrites the earlier value.
        while((tag = source.ReadFieldHeader()) > 0)
        switch(tag)
        {
            case 1:
                // The reader never creates an instance, so a null instance throws as soon as any
                // field arrives.
                if((((object)instance) == ((object)null))) ThrowCannotCreateInstance(typeof(IContainer));
                string text = source.ReadString();
                // A null string leaves the existing DebugMessage as it was.
                if(text != null) instance.DebugMessage = text;
                break;
            case 2:
                if((((object)instance) == ((object)null))) ThrowCannotCreateInstance(typeof(IContainer));
                int num = source.ReadInt32();
                // OperationResult is the only enum here whose wire range starts at 0, with NONE as
                // 0. The other enums treat 0 as invalid.
                if(num < 0 || num > 3) source.ThrowEnumException(typeof(OperationResult), num);
                instance.OpResult = num != 0 ? ((num != 1 ? ((num != 2 ? ((num != 3 ? default(OperationResult) : OperationResult.TYPE_EXCEPTION)) : OperationResult.SAVE_EXCEPTION)) : OperationResult.DELETE_EXCEPTION)) : OperationResult.NONE;
                break;
            default:
                if((((object)instance) == ((object)null))) ThrowCannotCreateInstance(typeof(IContainer));
                // Unknown tags are skipped rather than rejected, so extra fields from a sender do
                // not fail the read.
                source.SkipField();
                break;
        }
        // This check also covers an empty message, where the loop body never runs.
        if((((object)instance) == ((object)null))) ThrowCannotCreateInstance(typeof(IContainer));
        return instance;
    }
    
    /// <summary>
    /// Wire values are chosen by member name, not by the enum's numeric value, so reordering
    /// ResourceTypes members does not change the encoding. Valid values are 1 to 4.
    /// </summary>
    private static void Write(ResourceTypes value, ProtoWriter dest) { ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest); if(value == ResourceTypes.FIRST) ProtoWriter.WriteInt32(1, dest); else if(value == ResourceTypes.SECOND) ProtoWriter.WriteInt32(2, dest); else if(value == ResourceTypes.THIRD) ProtoWriter.WriteInt32(3, dest); else if(value == ResourceTypes.FOURTH) ProtoWriter.WriteInt32(4, dest); else ProtoWriter.ThrowEnumException(dest, value); }
    
    /// <summary>
    /// 0 and anything above 4 throw, so a zero-initialised ResourceTypes field cannot be read back.
    /// </summary>
    private static ResourceTypes Read(ResourceTypes value, ProtoReader source) { int num = source.ReadInt32(); if(num < 1 || num > 4) source.ThrowEnumException(typeof(ResourceTypes), num); return num != 1 ? (num != 2 ? (num != 3 ? (num != 4 ? default(ResourceTypes) : ResourceTypes.FOURTH) : ResourceTypes.THIRD) : ResourceTypes.SECOND) : ResourceTypes.FIRST; }
    
    private static void Write(OperationTypes value, ProtoWriter dest)
    {
        // Each enum is written as field 1 with the varint wire type. The matching readers read
        // only the value, so the header must be consumed before they run.
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
        switch(value)
        {
            case OperationTypes.SYNC_RESOURCES: ProtoWriter.WriteInt32(0, dest); break;
            case OperationTypes.GET_RESOURCES: ProtoWriter.WriteInt32(1, dest); break;
            case OperationTypes.SYNC_TOWER_TRAPS: ProtoWriter.WriteInt32(2, dest); break;
            case OperationTypes.GET_TOWER_TRAPS: ProtoWriter.WriteInt32(3, dest); break;
            case OperationTypes.SYNC_TOWER_ULTIMATES: ProtoWriter.WriteInt32(4, dest); break;
            case OperationTypes.GET_TOWER_ULTIMATES: ProtoWriter.WriteInt32(5, dest); break;
            case OperationTypes.SYNC_TOWER_BUILDINGS: ProtoWriter.WriteInt32(6, dest); break;
            case OperationTypes.GET_TOWER_BUILDINGS: ProtoWriter.WriteInt32(7, dest); break;
            case OperationTypes.BUILD_TOWER_BUILDING: ProtoWriter.WriteInt32(8, dest); break;
            case OperationTypes.LEVEL_UP_TOWER_BUILDING: ProtoWriter.WriteInt32(9, dest); break;
            case OperationTypes.GET_TOWER_BUILDING_DESCRIPTION: ProtoWriter.WriteInt32(10, dest); break;
            case OperationTypes.CAPTURE_WARTOPIA: ProtoWriter.WriteInt32(11, dest); break;
            case OperationTypes.LEVEL_UP_TRAP: ProtoWriter.WriteInt32(12, dest); break;
            case OperationTypes.LEVEL_UP_ULTIMATE: ProtoWriter.WriteInt32(13, dest); break;
            case OperationTypes.DIRECT_DAMAGE_BY_PLAYER: ProtoWriter.WriteInt32(14, dest); break;
            case OperationTypes.TRAPS_DAMAGE_BY_PLAYER: ProtoWriter.WriteInt32(15, dest); break;
            case OperationTypes.DIRECT_DAMAGE_BY_WEATHER: ProtoWriter.WriteInt32(16, dest); break;
            case OperationTypes.TRAPS_DAMAGE_BY_WEATHER: ProtoWriter.WriteInt32(17, dest); break;
            case OperationTypes.ORCS_ATTACK_RESULTS: ProtoWriter.WriteInt32(18, dest); break;
            // LOGOUT is sent as 255 rather than the next free number, 19. The reader accepts 255
            // as its own case, so changing one side alone breaks the round trip.
            case OperationTypes.LOGOUT: ProtoWriter.WriteInt32(255, dest); break;
            default: ProtoWriter.ThrowEnumException(dest, value); break;
        }
    }
    
    private static OperationTypes Read(OperationTypes value, ProtoReader source)
    {
        int num = source.ReadInt32();
        // Valid wire values are 0 to 18 plus 255, so 19 to 254 are rejected. For example, 19
        // throws and 255 reads back as LOGOUT. This check must stay in step with the writer above.
        if((num < 0 || num > 18) && num != 255) source.ThrowEnumException(typeof(OperationTypes), num);
        // The range check above means the default(OperationTypes) branch is never returned.
        return num != 0 ? (num != 1 ? (num != 2 ? (num != 3 ? (num != 4 ? (num != 5 ? (num != 6 ? (num != 7 ? (num != 8 ? (num != 9 ? (num != 10 ? (num != 11 ? (num != 12 ? (num != 13 ? (num != 14 ? (num != 15 ? (num != 16 ? (num != 17 ? (num != 18 ? (num != 255 ? default(OperationTypes) : OperationTypes.LOGOUT) : OperationTypes.ORCS_ATTACK_RESULTS) : OperationTypes.TRAPS_DAMAGE_BY_WEATHER) : OperationTypes.DIRECT_DAMAGE_BY_WEATHER) : OperationTypes.TRAPS_DAMAGE_BY_PLAYER) : OperationTypes.DIRECT_DAMAGE_BY_PLAYER) : OperationTypes.LEVEL_UP_ULTIMATE) : OperationTypes.LEVEL_UP_TRAP) : OperationTypes.CAPTURE_WARTOPIA) : OperationTypes.GET_TOWER_BUILDING_DESCRIPTION) : OperationTypes.LEVEL_UP_TOWER_BUILDING) : OperationTypes.BUILD_TOWER_BUILDING) : OperationTypes.GET_TOWER_BUILDINGS) : OperationTypes.SYNC_TOWER_BUILDINGS) : OperationTypes.GET_TOWER_ULTIMATES) : OperationTypes.SYNC_TOWER_ULTIMATES) : OperationTypes.GET_TOWER_TRAPS) : OperationTypes.SYNC_TOWER_TRAPS) : OperationTypes.GET_RESOURCES) : OperationTypes.SYNC_RESOURCES;
    }
    
    private static void Write(TbTypes value, ProtoWriter dest)
    {
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
        // TbTypes uses wire values 1 to 14 in this order. The reader maps the same numbers back,
        // so both tables must change together.
        if(value == TbTypes.RESTORATION_SHRINE) ProtoWriter.WriteInt32(1, dest);
        else if(value == TbTypes.COOLING_TOWER) ProtoWriter.WriteInt32(2, dest);
        else if(value == TbTypes.INFORMATION_CENTER) ProtoWriter.WriteInt32(3, dest);
        else if(value == TbTypes.HEATER) ProtoWriter.WriteInt32(4, dest);
        else if(value == TbTypes.WINTER_WOLVES_DEN) ProtoWriter.WriteInt32(5, dest);
        else if(value == TbTypes.ELECTROMAGNETIC_TOWER) ProtoWriter.WriteInt32(6, dest);
        else if(value == TbTypes.BIO_IMPRINTER) ProtoWriter.WriteInt32(7, dest);
        else if(value == TbTypes.GENERATOR_ENERGY) ProtoWriter.WriteInt32(8, dest);
        else if(value == TbTypes.GENERATOR_LUCK) ProtoWriter.WriteInt32(9, dest);
        else if(value == TbTypes.GOLD_MINE) ProtoWriter.WriteInt32(10, dest);
        else if(value == TbTypes.NANO_MACHINES) ProtoWriter.WriteInt32(11, dest);
        else if(value == TbTypes.SHAMANS_TOTEM) ProtoWriter.WriteInt32(12, dest);
        else if(value == TbTypes.BIOGAS_INSTALLATION) ProtoWriter.WriteInt32(13, dest);
        else if(value == TbTypes.WORKSHOP) ProtoWriter.WriteInt32(14, dest);
        else ProtoWriter.ThrowEnumException(dest, value);
    }
    
    /// <summary>
    /// Values outside 1 to 14 throw before the mapping, so default(TbTypes) is never returned.
    /// </summary>
    private static TbTypes Read(TbTypes value, ProtoReader source) { int num = source.ReadInt32(); if(num < 1 || num > 14) source.ThrowEnumException(typeof(TbTypes), num); return num != 1 ? (num != 2 ? (num != 3 ? (num != 4 ? (num != 5 ? (num != 6 ? (num != 7 ? (num != 8 ? (num != 9 ? (num != 10 ? (num != 11 ? (num != 12 ? (num != 13 ? (num != 14 ? default(TbTypes) : TbTypes.WORKSHOP) : TbTypes.BIOGAS_INSTALLATION) : TbTypes.SHAMANS_TOTEM) : TbTypes.NANO_MACHINES) : TbTypes.GOLD_MINE) : TbTypes.GENERATOR_LUCK) : TbTypes.GENERATOR_ENERGY) : TbTypes.BIO_IMPRINTER) : TbTypes.ELECTROMAGNETIC_TOWER) : TbTypes.WINTER_WOLVES_DEN) : TbTypes.HEATER) : TbTypes.INFORMATION_CENTER) : TbTypes.COOLING_TOWER) : TbTypes.RESTORATION_SHRINE; }
    
    /// <summary>
    /// TbOperations uses wire values 1 to 3. Any other value throws on both write and read.
    /// </summary>
    private static void Write(TbOperations value, ProtoWriter dest) { ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest); if(value == TbOperations.BUILD) ProtoWriter.WriteInt32(1, dest); else if(value == TbOperations.LEVEL_UP) ProtoWriter.WriteInt32(2, dest); else if(value == TbOperations.DESCRIPTION) ProtoWriter.WriteInt32(3, dest); else ProtoWriter.ThrowEnumException(dest, value); }
    
    private static TbOperations Read(TbOperations value, ProtoReader source) { int num = source.ReadInt32(); if(num < 1 || num > 3) source.ThrowEnumException(typeof(TbOperations), num); return num != 1 ? (num != 2 ? (num != 3 ? default(TbOperations) : TbOperations.DESCRIPTION) : TbOperations.LEVEL_UP) : TbOperations.BUILD; }
    
    /// <summary>
    /// TbDevelopResultTypes uses wire values 1 to 6, with SUCCESS as 1. Any other value throws.
    /// </summary>
    private static void Write(TbDevelopResultTypes value, ProtoWriter dest) { ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest); if(value == TbDevelopResultTypes.SUCCESS) ProtoWriter.WriteInt32(1, dest); else if(value == TbDevelopResultTypes.ERROR) ProtoWriter.WriteInt32(2, dest); else if(value == TbDevelopResultTypes.ERROR_TYPE) ProtoWriter.WriteInt32(3, dest); else if(value == TbDevelopResultTypes.ERROR_CAN_NOT_BUILD) ProtoWriter.WriteInt32(4, dest); else if(value == TbDevelopResultTypes.ERROR_NOT_ENOUGH_RESOURCES) ProtoWriter.WriteInt32(5, dest); else if(value == TbDevelopResultTypes.ERROR_ALREADY_BUILD) ProtoWriter.WriteInt32(6, dest); else ProtoWriter.ThrowEnumException(dest, value); }

    private static TbDevelopResultTypes Read(TbDevelopResultTypes value, ProtoReader source) { int num = source.ReadInt32(); if(num < 1 || num > 6) source.ThrowEnumException(typeof(TbDevelopResultTypes), num); return num != 1 ? (num != 2 ? (num != 3 ? (num != 4 ? (num != 5 ? (num != 6 ? default(TbDevelopResultTypes) : TbDevelopResultTypes.ERROR_ALREADY_BUILD) : TbDevelopResultTypes.ERROR_NOT_ENOUGH_RESOURCES) : TbDevelopResultTypes.ERROR_CAN_NOT_BUILD) : TbDevelopResultTypes.ERROR_TYPE) : TbDevelopResultTypes.ERROR) : TbDevelopResultTypes.SUCCESS; }
    
    private static void Write(ITrapDataContainer value, ProtoWriter dest) { if((((object)value.GetType()) != ((object)typeof(ITrapDataContainer)))) ThrowUnexpectedSubtype(typeof(ITrapDataContainer), value.GetType()); }
    
    /// <summary>
    /// Every field is consumed and skipped, so the instance is returned unchanged. A null instance
    /// throws even for an empty message.
    /// </summary>
    private static ITrapDataContainer Read(ITrapDataContainer instance, ProtoReader source)
    {
        int tag;
        while((tag = source.ReadFieldHeader()) > 0)
        {
            if((((object)instance) == ((object)null))) ThrowCannotCreateInstance(typeof(ITrapDataContainer));
            source.SkipField();
        }
        if((((object)instance) == ((object)null))) ThrowCannotCreateInstance(typeof(ITrapDataContainer));
        return instance;
    }
    
    private static void Write(IUltimateDataContainer value, ProtoWriter dest) { if((((object)value.GetType()) != ((object)typeof(IUltimateDataContainer)))) ThrowUnexpectedSubtype(typeof(IUltimateDataContainer), value.GetType()); }
    
    /// <summary>
    /// Every field is consumed and skipped, so the instance is returned unchanged. A null instance
    /// throws even for an empty message.
    /// </summary>
    private static IUltimateDataContainer Read(IUltimateDataContainer instance, ProtoReader source)
    {
        int tag;
        while((tag = source.ReadFieldHeader()) > 0)
        {
            if((((object)instance) == ((object)null))) ThrowCannotCreateInstance(typeof(IUltimateDataContainer));
            source.SkipField();
        }
        if((((object)instance) == ((object)null))) ThrowCannotCreateInstance(typeof(IUltimateDataContainer));
        return instance;
    }
    
    /// <summary>
    /// Types missing from knownTypes yield -1, which tells the model it has no key for that type.
    /// </summary>
    protected override int GetKeyImpl(Type t)
    {
        int result;
        if(knownTypes.TryGetValue(t, out result)) return result;
        return -1;
    }

}
