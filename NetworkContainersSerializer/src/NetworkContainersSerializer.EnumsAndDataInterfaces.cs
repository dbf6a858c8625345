/*
 * Maps game enums to and from protobuf varint numbers and reads interface-typed containers for a
 * protobuf-net TypeModel. Each enum Write emits field header 1 as a varint, then a number chosen
 * by an explicit table, so the wire number need not match the enum's own value. Each enum Read
 * takes an int32, rejects numbers outside its table through ThrowEnumException, and maps the rest
 * back by the same table. Container Reads loop over field headers until the reader reports none
 * left and fill a caller-supplied instance rather than create one. GetKeyImpl answers type-key
 * lookups from the knownTypes dictionary.
 */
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
    /// <summary>
    /// Fills an existing IContainer from the current message and returns that same object. Tag 1
    /// sets DebugMessage, tag 2 sets OpResult, and any other tag is skipped, so unknown fields are
    /// consumed and ignored.
    /// </summary>
    private static IContainer Read(IContainer instance, ProtoReader source)
    {
        int tag;
        // ReadFieldHeader yields a tag above zero for each field and zero at the end of the
        // message, which ends the loop.
        while((tag = source.ReadFieldHeader()) > 0)
        switch(tag)
        {
            case 1:
                // A null instance cannot be filled, so each branch checks before touching or
                // consuming the field.
                if((((object)instance) == ((object)null))) ThrowCannotCreateInstance(typeof(IContainer));
                string text = source.ReadString();
                // A null string leaves the earlier DebugMessage in place instead of clearing it.
                if(text != null) instance.DebugMessage = text;
                break;
            case 2:
                if((((object)instance) == ((object)null))) ThrowCannotCreateInstance(typeof(IContainer));
                int num = source.ReadInt32();
                // Only 0 to 3 are accepted, so a stray 7 goes to ThrowEnumException. The table
                // below maps 0 to Nop, 1 to Ok, 2 to Error and 3 to Warning.
                if(num < 0 || num > 3) source.ThrowEnumException(typeof(OperationResult), num);
                instance.OpResult = num != 0 ? ((num != 1 ? ((num != 2 ? ((num != 3 ? default(OperationResult) : OperationResult.Warning)) : OperationResult.Error)) : OperationResult.Ok)) : OperationResult.Nop;
                break;
            default:
                if((((object)instance) == ((object)null))) ThrowCannotCreateInstance(typeof(IContainer));
                source.SkipField();
                break;
        }
        // Repeats the null check for a message with no fields, where the loop body never runs.
        if((((object)instance) == ((object)null))) ThrowCannotCreateInstance(typeof(IContainer));
        return instance;
    }
    
    /// <summary>
    /// Wire numbers are Gold 1, Mana 2, Gems 3 and Unknown 4. Any other value, such as an undefined
    /// cast integer, is passed to ThrowEnumException, and nothing after the header is written.
    /// </summary>
    private static void Write(ResourceTypes value, ProtoWriter dest) { ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest); if(value == ResourceTypes.Gold) ProtoWriter.WriteInt32(1, dest); else if(value == ResourceTypes.Mana) ProtoWriter.WriteInt32(2, dest); else if(value == ResourceTypes.Gems) ProtoWriter.WriteInt32(3, dest); else if(value == ResourceTypes.Unknown) ProtoWriter.WriteInt32(4, dest); else ProtoWriter.ThrowEnumException(dest, value); }
    
    /// <summary>
    /// Accepts only 1 to 4. For example, 3 becomes Gems, while 0 or 5 is rejected.
    /// </summary>
    private static ResourceTypes Read(ResourceTypes value, ProtoReader source) { int num = source.ReadInt32(); if(num < 1 || num > 4) source.ThrowEnumException(typeof(ResourceTypes), num); return num != 1 ? (num != 2 ? (num != 3 ? (num != 4 ? default(ResourceTypes) : ResourceTypes.Unknown) : ResourceTypes.Gems) : ResourceTypes.Mana) : ResourceTypes.Gold; }
    
    /// <summary>
    /// Operations take consecutive numbers 0 to 18, and Debug takes 255. The case labels, not the
    /// enum's underlying values, fix what goes on the wire, so Read's table must list the same
    /// pairs.
    /// </summary>
    private static void Write(OperationTypes value, ProtoWriter dest)
    {
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
        switch(value)
        {
            case OperationTypes.Ping: ProtoWriter.WriteInt32(0, dest); break;
            case OperationTypes.Identity: ProtoWriter.WriteInt32(1, dest); break;
            case OperationTypes.Map: ProtoWriter.WriteInt32(2, dest); break;
            case OperationTypes.OpponentElection: ProtoWriter.WriteInt32(3, dest); break;
            case OperationTypes.Chat: ProtoWriter.WriteInt32(4, dest); break;
            case OperationTypes.Environment: ProtoWriter.WriteInt32(5, dest); break;
            case OperationTypes.GetMinesTable: ProtoWriter.WriteInt32(6, dest); break;
            case OperationTypes.BuildProcess: ProtoWriter.WriteInt32(7, dest); break;
            case OperationTypes.Sequences: ProtoWriter.WriteInt32(8, dest); break;
            case OperationTypes.Champions: ProtoWriter.WriteInt32(9, dest); break;
            case OperationTypes.Raid: ProtoWriter.WriteInt32(10, dest); break;
            case OperationTypes.BoostProcess: ProtoWriter.WriteInt32(11, dest); break;
            case OperationTypes.References: ProtoWriter.WriteInt32(12, dest); break;
            case OperationTypes.Gems: ProtoWriter.WriteInt32(13, dest); break;
            case OperationTypes.Shield: ProtoWriter.WriteInt32(14, dest); break;
            case OperationTypes.LeaderBoards: ProtoWriter.WriteInt32(15, dest); break;
            case OperationTypes.Events: ProtoWriter.WriteInt32(16, dest); break;
            case OperationTypes.Inapp: ProtoWriter.WriteInt32(17, dest); break;
            case OperationTypes.GetEncryptionConfig: ProtoWriter.WriteInt32(18, dest); break;
            case OperationTypes.Debug: ProtoWriter.WriteInt32(255, dest); break;
            default: ProtoWriter.ThrowEnumException(dest, value); break;
        }
    }
    
    private static OperationTypes Read(OperationTypes value, ProtoReader source)
    {
        int num = source.ReadInt32();
        // Accepts 0 to 18 plus 255. So 19 and 254 are rejected, and 255 becomes Debug.
        if((num < 0 || num > 18) && num != 255) source.ThrowEnumException(typeof(OperationTypes), num);
        // Nested conditionals walk the numbers in order. For example, 12 fails the tests for 0 to
        // 11 and yields References.
        return num != 0 ? (num != 1 ? (num != 2 ? (num != 3 ? (num != 4 ? (num != 5 ? (num != 6 ? (num != 7 ? (num != 8 ? (num != 9 ? (num != 10 ? (num != 11 ? (num != 12 ? (num != 13 ? (num != 14 ? (num != 15 ? (num != 16 ? (num != 17 ? (num != 18 ? (num != 255 ? default(OperationTypes) : OperationTypes.Debug) : OperationTypes.GetEncryptionConfig) : OperationTypes.Inapp) : OperationTypes.Events) : OperationTypes.LeaderBoards) : OperationTypes.Shield) : OperationTypes.Gems) : OperationTypes.References) : OperationTypes.BoostProcess) : OperationTypes.Raid) : OperationTypes.Champions) : OperationTypes.Sequences) : OperationTypes.BuildProcess) : OperationTypes.GetMinesTable) : OperationTypes.Environment) : OperationTypes.Chat) : OperationTypes.OpponentElection) : OperationTypes.Map) : OperationTypes.Identity) : OperationTypes.Ping;
    }
    
    /// <summary>
    /// Wire numbers run from 1 to 14 in the order of the chain below, from GoldMine at 1 to
    /// TTurnTile at 14. Unmatched values go to ThrowEnumException.
    /// </summary>
    private static void Write(TbTypes value, ProtoWriter dest)
    {
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
        if(value == TbTypes.GoldMine) ProtoWriter.WriteInt32(1, dest);
        else if(value == TbTypes.ManaMine) ProtoWriter.WriteInt32(2, dest);
        else if(value == TbTypes.StraightTile) ProtoWriter.WriteInt32(3, dest);
        else if(value == TbTypes.GoldStorage) ProtoWriter.WriteInt32(4, dest);
        else if(value == TbTypes.ManaStorage) ProtoWriter.WriteInt32(5, dest);
        else if(value == TbTypes.Trap) ProtoWriter.WriteInt32(6, dest);
        else if(value == TbTypes.Building) ProtoWriter.WriteInt32(7, dest);
        else if(value == TbTypes.TownHall) ProtoWriter.WriteInt32(8, dest);
        else if(value == TbTypes.Forge) ProtoWriter.WriteInt32(9, dest);
        else if(value == TbTypes.Tavern) ProtoWriter.WriteInt32(10, dest);
        else if(value == TbTypes.HutBuilder) ProtoWriter.WriteInt32(11, dest);
        else if(value == TbTypes.Portal) ProtoWriter.WriteInt32(12, dest);
        else if(value == TbTypes.LTurnTile) ProtoWriter.WriteInt32(13, dest);
        else if(value == TbTypes.TTurnTile) ProtoWriter.WriteInt32(14, dest);
        else ProtoWriter.ThrowEnumException(dest, value);
    }
    
    /// <summary>
    /// Accepts 1 to 14 using the same table as Write. For example, 13 yields LTurnTile and 15 is
    /// rejected.
    /// </summary>
    private static TbTypes Read(TbTypes value, ProtoReader source) { int num = source.ReadInt32(); if(num < 1 || num > 14) source.ThrowEnumException(typeof(TbTypes), num); return num != 1 ? (num != 2 ? (num != 3 ? (num != 4 ? (num != 5 ? (num != 6 ? (num != 7 ? (num != 8 ? (num != 9 ? (num != 10 ? (num != 11 ? (num != 12 ? (num != 13 ? (num != 14 ? default(TbTypes) : TbTypes.TTurnTile) : TbTypes.LTurnTile) : TbTypes.Portal) : TbTypes.HutBuilder) : TbTypes.Tavern) : TbTypes.Forge) : TbTypes.TownHall) : TbTypes.Building) : TbTypes.Trap) : TbTypes.ManaStorage) : TbTypes.GoldStorage) : TbTypes.StraightTile) : TbTypes.ManaMine) : TbTypes.GoldMine; }
    
    /// <summary>
    /// Construction is 1, Upgrade 2 and Nop 3. This Nop is sent as 3, whereas OperationResult.Nop
    /// is read as 0.
    /// </summary>
    private static void Write(TbOperations value, ProtoWriter dest) { ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest); if(value == TbOperations.Construction) ProtoWriter.WriteInt32(1, dest); else if(value == TbOperations.Upgrade) ProtoWriter.WriteInt32(2, dest); else if(value == TbOperations.Nop) ProtoWriter.WriteInt32(3, dest); else ProtoWriter.ThrowEnumException(dest, value); }
    
    /// <summary>
    /// Accepts 1 to 3. For example, 2 yields Upgrade.
    /// </summary>
    private static TbOperations Read(TbOperations value, ProtoReader source) { int num = source.ReadInt32(); if(num < 1 || num > 3) source.ThrowEnumException(typeof(TbOperations), num); return num != 1 ? (num != 2 ? (num != 3 ? default(TbOperations) : TbOperations.Nop) : TbOperations.Upgrade) : TbOperations.Construction; }
    
    /// <summary>
    /// Result codes are numbered 1 to 6, from Success to Canceled, in the order tested.
    /// </summary>
    private static void Write(TbDevelopResultTypes value, ProtoWriter dest) { ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest); if(value == TbDevelopResultTypes.Success) ProtoWriter.WriteInt32(1, dest); else if(value == TbDevelopResultTypes.NotEnoughResources) ProtoWriter.WriteInt32(2, dest); else if(value == TbDevelopResultTypes.IdError) ProtoWriter.WriteInt32(3, dest); else if(value == TbDevelopResultTypes.NotEnoughHatBuilder) ProtoWriter.WriteInt32(4, dest); else if(value == TbDevelopResultTypes.ThereAreNoAvailableStructuresInSequences) ProtoWriter.WriteInt32(5, dest); else if(value == TbDevelopResultTypes.Canceled) ProtoWriter.WriteInt32(6, dest); else ProtoWriter.ThrowEnumException(dest, value); }

    /// <summary>
    /// Accepts 1 to 6. For example, 4 yields NotEnoughHatBuilder and 0 is rejected.
    /// </summary>
    private static TbDevelopResultTypes Read(TbDevelopResultTypes value, ProtoReader source) { int num = source.ReadInt32(); if(num < 1 || num > 6) source.ThrowEnumException(typeof(TbDevelopResultTypes), num); return num != 1 ? (num != 2 ? (num != 3 ? (num != 4 ? (num != 5 ? (num != 6 ? default(TbDevelopResultTypes) : TbDevelopResultTypes.Canceled) : TbDevelopResultTypes.ThereAreNoAvailableStructuresInSequences) : TbDevelopResultTypes.NotEnoughHatBuilder) : TbDevelopResultTypes.IdError) : TbDevelopResultTypes.NotEnoughResources) : TbDevelopResultTypes.Success; }
    
    /// <summary>
    /// Writes no fields. It compares the value's runtime type with the interface type and calls
    /// ThrowUnexpectedSubtype when they differ. Calling GetType needs a non-null value.
    /// </summary>
    private static void Write(ITrapDataContainer value, ProtoWriter dest) { if((((object)value.GetType()) != ((object)typeof(ITrapDataContainer)))) ThrowUnexpectedSubtype(typeof(ITrapDataContainer), value.GetType()); }
    
    /// <summary>
    /// Every field of the message is skipped, so the instance comes back unchanged. The reader is
    /// left just past the message's contents.
    /// </summary>
    private static ITrapDataContainer Read(ITrapDataContainer instance, ProtoReader source)
    {
        int tag;
        while((tag = source.ReadFieldHeader()) > 0)
        {
            // The null check runs before each skip, matching the pattern of the IContainer reader.
            if((((object)instance) == ((object)null))) ThrowCannotCreateInstance(typeof(ITrapDataContainer));
            source.SkipField();
        }
        // Covers an empty message, where the loop never runs.
        if((((object)instance) == ((object)null))) ThrowCannotCreateInstance(typeof(ITrapDataContainer));
        return instance;
    }
    
    /// <summary>
    /// Same type-only check as the trap writer, with no fields written.
    /// </summary>
    private static void Write(IUltimateDataContainer value, ProtoWriter dest) { if((((object)value.GetType()) != ((object)typeof(IUltimateDataContainer)))) ThrowUnexpectedSubtype(typeof(IUltimateDataContainer), value.GetType()); }
    
    /// <summary>
    /// Consumes and discards every field, then returns the given instance unchanged.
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
    /// Overrides the TypeModel lookup that gives each type its key in this model. Types found in
    /// knownTypes return their stored number, and any other type gets -1.
    /// </summary>
    protected override int GetKeyImpl(Type t)
    {
        int result;
        if(knownTypes.TryGetValue(t, out result)) return result;
        return -1;
    }

}
