/*
 * Serializes a DesignDataContainer into protobuf wire format using protobuf-net's ProtoWriter, as
 * one part of a partial TypeModel class. The Write method first requires the value's runtime type
 * to be exactly DesignDataContainer. It then emits fields 1 to 14 in ascending order: thirteen
 * arrays of nested containers, one debug string and one result enum. Each array element becomes
 * its own length-delimited sub-item, written by calling the Write overload that matches the
 * element's type between StartSubItem and EndSubItem. Null arrays, null elements, a null string
 * and a Nop result all put nothing on the wire.
 */
using global::System;

#pragma warning disable CS1591, CS1573, CS0612, CS3021, IDE0079, IDE1006
/// <summary>Holds the Type Model of NetworkContainers.</summary>
public sealed partial class NetworkContainersSerializer : global::ProtoBuf.Meta.TypeModel
{
    /// <summary>
    /// The value must not be null, because the type check below calls GetType on it. Fields are
    /// written strictly by rising number: 1, 2, 3 and so on up to 14. A new field should take its
    /// slot in that sequence and use a number not already used.
    /// </summary>
    private static void Write(global::SollaRix.Services.Containers.References.DesignDataContainer value, global::ProtoBuf.ProtoWriter writer)
    {
        // Only the exact type is accepted. A derived instance throws through
        // ThrowUnexpectedSubtype rather than being written with only the base fields.
        if (((object)(value)).GetType() != typeof(global::SollaRix.Services.Containers.References.DesignDataContainer)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::SollaRix.Services.Containers.References.DesignDataContainer), ((object)(value)).GetType());
        {
            // Field 1 is a repeated message written unpacked, with one header per element. A null
            // array and an empty array both produce no bytes for this field.
            global::SollaRix.Services.Containers.Champions.ChampionTypeContainer[] s = value.ChampionTypeContainers;
            if (s != null)
            {
                for (int i = 0; i < s.Length; ++i)
                {
                    global::SollaRix.Services.Containers.Champions.ChampionTypeContainer val = s[i];
                    // Null entries are skipped without any marker. For example, {a, null, b} is
                    // written as two entries, so a reader gets a two-element sequence and b's
                    // index shifts from 2 to 1.
                    if (val != null)
                    {
                        // WireType.String is protobuf's length-delimited wire type, which embedded
                        // messages use. The header must come before StartSubItem.
                        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writer);
                        // The token returned here must be passed to the matching EndSubItem. It
                        // marks where the nested message's length prefix belongs.
                        var tok = global::ProtoBuf.ProtoWriter.StartSubItem(val, writer);
                        // Overload resolution selects the Write for ChampionTypeContainer, so the
                        // element's own fields are written inside this sub-item.
                        Write(val, writer);
                        // Closing the sub-item fixes its length. Every element must go through
                        // header, start, write and end in this order, or the enclosing message is
                        // malformed.
                        global::ProtoBuf.ProtoWriter.EndSubItem(tok, writer);
                    }
                }
            }
        }
        {
            // Field 2 follows the same repeated sub-item pattern as field 1, including the
            // skipping of null arrays and null entries.
            global::SollaRix.Services.Containers.Champions.ChampionsCatalogEntryContainer[] s = value.ChampionsCatalogEntryContainers;
            if (s != null)
            {
                for (int i = 0; i < s.Length; ++i)
                {
                    global::SollaRix.Services.Containers.Champions.ChampionsCatalogEntryContainer val = s[i];
                    if (val != null)
                    {
                        global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, writer);
                        var tok = global::ProtoBuf.ProtoWriter.StartSubItem(val, writer);
                        Write(val, writer);
                        global::ProtoBuf.ProtoWriter.EndSubItem(tok, writer);
                    }
                }
            }
        }
        {
            // Field 3 uses the same per-element pattern. Its source is the property named
            // CommonPropertEntryContainersList.
            global::SollaRix.Services.Containers.References.CommonProperties.CommonPropertEntryContainer[] s = value.CommonPropertEntryContainersList;
            if (s != null)
            {
                for (int i = 0; i < s.Length; ++i)
                {
                    global::SollaRix.Services.Containers.References.CommonProperties.CommonPropertEntryContainer val = s[i];
                    if (val != null)
                    {
                        global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, writer);
                        var tok = global::ProtoBuf.ProtoWriter.StartSubItem(val, writer);
                        Write(val, writer);
                        global::ProtoBuf.ProtoWriter.EndSubItem(tok, writer);
                    }
                }
            }
        }
        {
            // Field 4 is optional. Only null omits it, so any non-null string, including an empty
            // one, gets a header and a length prefix.
            string s = value.DebugMessage;
            if (s != null)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.String, writer);
                // Protobuf strings are length-prefixed UTF-8, so the byte count can exceed the
                // character count.
                global::ProtoBuf.ProtoWriter.WriteString(s, writer);
            }
        }
        {
            // Field 5 is a repeated sub-item, and null entries are dropped as in field 1.
            global::SollaRix.Services.Containers.References.Gems.GemResSigmentItemContainer[] s = value.GemResSigmentItemContainers;
            if (s != null)
            {
                for (int i = 0; i < s.Length; ++i)
                {
                    global::SollaRix.Services.Containers.References.Gems.GemResSigmentItemContainer val = s[i];
                    if (val != null)
                    {
                        global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.String, writer);
                        var tok = global::ProtoBuf.ProtoWriter.StartSubItem(val, writer);
                        Write(val, writer);
                        global::ProtoBuf.ProtoWriter.EndSubItem(tok, writer);
                    }
                }
            }
        }
        {
            // Field 6 is a repeated sub-item with the same null handling.
            global::SollaRix.Services.Containers.References.Gems.GemTimeSigmentItemContainer[] s = value.GemTimeSigmentItemContainers;
            if (s != null)
            {
                for (int i = 0; i < s.Length; ++i)
                {
                    global::SollaRix.Services.Containers.References.Gems.GemTimeSigmentItemContainer val = s[i];
                    if (val != null)
                    {
                        global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.String, writer);
                        var tok = global::ProtoBuf.ProtoWriter.StartSubItem(val, writer);
                        Write(val, writer);
                        global::ProtoBuf.ProtoWriter.EndSubItem(tok, writer);
                    }
                }
            }
        }
        {
            // Field 7 is a repeated sub-item with the same null handling.
            global::SollaRix.Services.Containers.References.LevelsExperience.LevelsExperienceEntryContainer[] s = value.LevelsExperienceEntryContainers;
            if (s != null)
            {
                for (int i = 0; i < s.Length; ++i)
                {
                    global::SollaRix.Services.Containers.References.LevelsExperience.LevelsExperienceEntryContainer val = s[i];
                    if (val != null)
                    {
                        global::ProtoBuf.ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.String, writer);
                        var tok = global::ProtoBuf.ProtoWriter.StartSubItem(val, writer);
                        Write(val, writer);
                        global::ProtoBuf.ProtoWriter.EndSubItem(tok, writer);
                    }
                }
            }
        }
        {
            // Field 8 is a single enum. Nop counts as the default and is not written, so a Nop
            // result adds no bytes at all.
            global::SollaRix.Services.Enums.Network.OperationResult s = value.OpResult;
            if (s != global::SollaRix.Services.Enums.Network.OperationResult.Nop)
            {
                // Variant is the varint wire type. The small values 0 to 3 used here each fit in
                // one byte.
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(8, global::ProtoBuf.WireType.Variant, writer);
                // The wire number comes from this explicit table, not from a cast of the enum. For
                // example, Error writes 2 and Warning writes 3.
                switch (s)
                {
                    case global::SollaRix.Services.Enums.Network.OperationResult.Nop:
                        global::ProtoBuf.ProtoWriter.WriteInt32((int)0, writer); break;
                    case global::SollaRix.Services.Enums.Network.OperationResult.Ok:
                        global::ProtoBuf.ProtoWriter.WriteInt32((int)1, writer); break;
                    case global::SollaRix.Services.Enums.Network.OperationResult.Error:
                        global::ProtoBuf.ProtoWriter.WriteInt32((int)2, writer); break;
                    case global::SollaRix.Services.Enums.Network.OperationResult.Warning:
                        global::ProtoBuf.ProtoWriter.WriteInt32((int)3, writer); break;
                    // Any value outside the four named members lands here and throws. By that
                    // point the field-8 header has already been sent to the writer.
                    default:
                        global::ProtoBuf.ProtoWriter.ThrowEnumException(writer, s); break;
                }
            }
        }
        {
            // Field 9 is a repeated sub-item, and null entries are skipped.
            global::SollaRix.Services.Containers.References.Shield.ShieldEntryContainer[] s = value.ShieldEntryContainers;
            if (s != null)
            {
                for (int i = 0; i < s.Length; ++i)
                {
                    global::SollaRix.Services.Containers.References.Shield.ShieldEntryContainer val = s[i];
                    if (val != null)
                    {
                        global::ProtoBuf.ProtoWriter.WriteFieldHeader(9, global::ProtoBuf.WireType.String, writer);
                        var tok = global::ProtoBuf.ProtoWriter.StartSubItem(val, writer);
                        Write(val, writer);
                        global::ProtoBuf.ProtoWriter.EndSubItem(tok, writer);
                    }
                }
            }
        }
        {
            // Field 10 is a repeated sub-item, and null entries are skipped.
            global::SollaRix.Services.Containers.References.Raid.StorageRobberyLimitEntryContainer[] s = value.StorageRobberyLimitEntryContainers;
            if (s != null)
            {
                for (int i = 0; i < s.Length; ++i)
                {
                    global::SollaRix.Services.Containers.References.Raid.StorageRobberyLimitEntryContainer val = s[i];
                    if (val != null)
                    {
                        global::ProtoBuf.ProtoWriter.WriteFieldHeader(10, global::ProtoBuf.WireType.String, writer);
                        var tok = global::ProtoBuf.ProtoWriter.StartSubItem(val, writer);
                        Write(val, writer);
                        global::ProtoBuf.ProtoWriter.EndSubItem(tok, writer);
                    }
                }
            }
        }
        {
            // Field 11 is a repeated sub-item, and null entries are skipped.
            global::SollaRix.Services.Containers.TowerBuildings.Catalog.TbCatalogItemContainer[] s = value.TbCatalogItemContainers;
            if (s != null)
            {
                for (int i = 0; i < s.Length; ++i)
                {
                    global::SollaRix.Services.Containers.TowerBuildings.Catalog.TbCatalogItemContainer val = s[i];
                    if (val != null)
                    {
                        global::ProtoBuf.ProtoWriter.WriteFieldHeader(11, global::ProtoBuf.WireType.String, writer);
                        var tok = global::ProtoBuf.ProtoWriter.StartSubItem(val, writer);
                        Write(val, writer);
                        global::ProtoBuf.ProtoWriter.EndSubItem(tok, writer);
                    }
                }
            }
        }
        {
            // Field 12 is a repeated sub-item, and null entries are skipped.
            global::SollaRix.Services.Containers.References.Chars.TowerBuildingCharItemContainer[] s = value.TowerBuildingCharItemContainers;
            if (s != null)
            {
                for (int i = 0; i < s.Length; ++i)
                {
                    global::SollaRix.Services.Containers.References.Chars.TowerBuildingCharItemContainer val = s[i];
                    if (val != null)
                    {
                        global::ProtoBuf.ProtoWriter.WriteFieldHeader(12, global::ProtoBuf.WireType.String, writer);
                        var tok = global::ProtoBuf.ProtoWriter.StartSubItem(val, writer);
                        Write(val, writer);
                        global::ProtoBuf.ProtoWriter.EndSubItem(tok, writer);
                    }
                }
            }
        }
        {
            // Field 13 is a repeated sub-item, and null entries are skipped.
            global::SollaRix.Services.Containers.Traps.TrapsDataCatalogEntryContainer[] s = value.TrapsDataCatalogEntryContainers;
            if (s != null)
            {
                for (int i = 0; i < s.Length; ++i)
                {
                    global::SollaRix.Services.Containers.Traps.TrapsDataCatalogEntryContainer val = s[i];
                    if (val != null)
                    {
                        global::ProtoBuf.ProtoWriter.WriteFieldHeader(13, global::ProtoBuf.WireType.String, writer);
                        var tok = global::ProtoBuf.ProtoWriter.StartSubItem(val, writer);
                        Write(val, writer);
                        global::ProtoBuf.ProtoWriter.EndSubItem(tok, writer);
                    }
                }
            }
        }
        {
            // Field 14 is the last field written. The method returns after this block and writes
            // no closing marker of its own, because the caller frames the message.
            global::SollaRix.Services.Containers.Ultimates.UltimatesDataCatalogEntryContainer[] s = value.UltimatesDataCatalogEntryContainers;
            if (s != null)
            {
                for (int i = 0; i < s.Length; ++i)
                {
                    global::SollaRix.Services.Containers.Ultimates.UltimatesDataCatalogEntryContainer val = s[i];
                    if (val != null)
                    {
                        global::ProtoBuf.ProtoWriter.WriteFieldHeader(14, global::ProtoBuf.WireType.String, writer);
                        var tok = global::ProtoBuf.ProtoWriter.StartSubItem(val, writer);
                        Write(val, writer);
                        global::ProtoBuf.ProtoWriter.EndSubItem(tok, writer);
                    }
                }
            }
        }
    }
}
