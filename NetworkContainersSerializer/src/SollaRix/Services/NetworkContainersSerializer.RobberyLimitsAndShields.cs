/*
 * Converts the level-experience list, storage robbery limit and shield containers to protocol
 * buffer fields and back, as static Write and Read overloads of a TypeModel subclass, chosen by
 * parameter type. Each Write emits only members that differ from their default, under fixed field
 * numbers. Each matching Read loops over field headers, creates its target on first need, assigns
 * each field it recognises and skips the rest. List containers write each entry as a
 * length-delimited sub-message through the entry overload and read entries back the same way.
 * OperationResult travels as the integers 0 to 3 in both directions, so field numbers and codes in
 * a Write and its Read must change together.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;

    /// <summary>
    /// Serializer for entire Network Containers in Runtime
    /// </summary>
    public sealed partial class NetworkContainersSerializer : TypeModel
    {
        /// <summary>
        /// Fills instance from the current message, or a new object when instance is null, until
        /// ReadFieldHeader returns 0 at the message end. Field 1 sets DebugMessage, field 2 appends
        /// entries to the LevelsExperienceEntryContainers list and field 3 sets OpResult. Any other
        /// field is skipped, so a message with extra fields still parses. A message with no fields
        /// yields a fresh object holding only its constructor values.
        /// </summary>
        private static global::SollaRix.Services.Containers.References.LevelsExperience.LevelsExperienceListContainer Read(global::SollaRix.Services.Containers.References.LevelsExperience.LevelsExperienceListContainer instance, ProtoReader source)
        {
            // Declared outside the loop and shared by every pass through field 3, but each pass
            // assigns it before it is stored, because an unknown code throws instead of falling
            // through.
            global::SollaRix.Services.Enums.Network.OperationResult opResult = default(global::SollaRix.Services.Enums.Network.OperationResult);
            int header;
            // ReadFieldHeader returns the next field number, or 0 when the current message or
            // sub-message has no data left, which ends the loop.
            while ((header = source.ReadFieldHeader()) > 0)
            {
                switch (header)
                {
                    default:
                        // Creating the object before skipping means a message holding only unknown
                        // fields still returns an instance; NoteObject registers each new object
                        // with the reader before any field is applied to it.
                        if (instance == null)
                        {
                            global::SollaRix.Services.Containers.References.LevelsExperience.LevelsExperienceListContainer levelsExperienceListContainer = new global::SollaRix.Services.Containers.References.LevelsExperience.LevelsExperienceListContainer();
                            ProtoReader.NoteObject(levelsExperienceListContainer, source);
                            instance = levelsExperienceListContainer;
                        }
                        // SkipField discards the payload according to its wire type and leaves the
                        // reader at the next header.
                        source.SkipField();
                        continue;
                    // Every recognised case starts with the same null check, because whichever
                    // field arrives first is the one that must create the object.
                    case 1:
                        if (instance == null)
                        {
                            global::SollaRix.Services.Containers.References.LevelsExperience.LevelsExperienceListContainer levelsExperienceListContainer = new global::SollaRix.Services.Containers.References.LevelsExperience.LevelsExperienceListContainer();
                            ProtoReader.NoteObject(levelsExperienceListContainer, source);
                            instance = levelsExperienceListContainer;
                        }

                        // A null result leaves DebugMessage as it was rather than clearing it.
                        string debugMessage = source.ReadString();
                        if (debugMessage != null)
                        {
                            instance.DebugMessage = debugMessage;
                        }

                        continue;
                    // Field 2 is a repeated entry. In this container it is a List, unlike the
                    // array-based containers below, so entries can be added in place.
                    case 2:
                        if (instance == null)
                        {
                            global::SollaRix.Services.Containers.References.LevelsExperience.LevelsExperienceListContainer levelsExperienceListContainer = new global::SollaRix.Services.Containers.References.LevelsExperience.LevelsExperienceListContainer();
                            ProtoReader.NoteObject(levelsExperienceListContainer, source);
                            instance = levelsExperienceListContainer;
                        }

                        // The current list is kept in two variables: one is filled, and the other
                        // records whether a new list had to be made. If the instance already holds
                        // a list, entries are appended to it in place; for example, a list of 2
                        // plus 3 incoming entries becomes 5.
                        List<global::SollaRix.Services.Containers.References.LevelsExperience.LevelsExperienceEntryContainer> levelsExperienceEntryContainers = instance.LevelsExperienceEntryContainers;
                        List<global::SollaRix.Services.Containers.References.LevelsExperience.LevelsExperienceEntryContainer> list = levelsExperienceEntryContainers;
                        // A missing list is replaced with a new empty one so there is always a
                        // target to add to.
                        if (levelsExperienceEntryContainers == null)
                        {
                            levelsExperienceEntryContainers = new List<global::SollaRix.Services.Containers.References.LevelsExperience.LevelsExperienceEntryContainer>();
                        }

                        // The field number is saved so the loop keeps reading while the next
                        // header repeats it. Consecutive entries are consumed in one pass, and a
                        // later, separated run comes back into this case and appends again.
                        int fieldNumber = source.FieldNumber;
                        do
                        {
                            // Each entry is a length-delimited sub-message. StartSubItem bounds
                            // the reader to its length, the entry overload of Read (chosen by the
                            // typed null) builds a new object from it, and EndSubItem checks the
                            // bound and moves past it, so the three calls must stay in this order.
                            SubItemToken token = ProtoReader.StartSubItem(source);
                            global::SollaRix.Services.Containers.References.LevelsExperience.LevelsExperienceEntryContainer entry = Read((global::SollaRix.Services.Containers.References.LevelsExperience.LevelsExperienceEntryContainer)null, source);
                            ProtoReader.EndSubItem(token, source);
                            // Entries are added in wire order, after any already present.
                            levelsExperienceEntryContainers.Add(entry);
                        }
                        while (source.TryReadFieldHeader(fieldNumber));
                        // list ends up non-null only when a new list was created, so the setter
                        // runs just for a list that was missing; an existing list was already
                        // changed in place.
                        list = ((list != levelsExperienceEntryContainers) ? levelsExperienceEntryContainers : null);
                        if (list != null)
                        {
                            instance.LevelsExperienceEntryContainers = list;
                        }

                        continue;
                    case 3:
                        if (instance == null)
                        {
                            global::SollaRix.Services.Containers.References.LevelsExperience.LevelsExperienceListContainer levelsExperienceListContainer = new global::SollaRix.Services.Containers.References.LevelsExperience.LevelsExperienceListContainer();
                            ProtoReader.NoteObject(levelsExperienceListContainer, source);
                            instance = levelsExperienceListContainer;
                        }
                        // The enum arrives as a plain integer. fieldNumber is reused as scratch
                        // because the repeated-field number is not needed in this case.
                        fieldNumber = source.ReadInt32();
                        // Only 0 to 3 map to OperationResult members. For example, 2 becomes
                        // Error, while 7 reaches the default branch, where ThrowEnumException
                        // raises an exception and nothing is assigned.
                        switch (fieldNumber)
                        {
                            case 0:
                                opResult = global::SollaRix.Services.Enums.Network.OperationResult.Nop;
                                break;
                            case 1:
                                opResult = global::SollaRix.Services.Enums.Network.OperationResult.Ok;
                                break;
                            case 2:
                                opResult = global::SollaRix.Services.Enums.Network.OperationResult.Error;
                                break;
                            case 3:
                                opResult = global::SollaRix.Services.Enums.Network.OperationResult.Warning;
                                break;
                            default:
                                source.ThrowEnumException(typeof(global::SollaRix.Services.Enums.Network.OperationResult), fieldNumber);
                                break;
                        }

                        // OpResult is set from the mapped value. A repeated field 3 overwrites the
                        // earlier one, so the last occurrence wins.
                        instance.OpResult = opResult;
                        continue;
                }

                break;
            }

            // Reached when the message is empty, or when it ends before any field created the
            // object; the caller still gets a registered instance.
            if (instance == null)
            {
                global::SollaRix.Services.Containers.References.LevelsExperience.LevelsExperienceListContainer levelsExperienceListContainer = new global::SollaRix.Services.Containers.References.LevelsExperience.LevelsExperienceListContainer();
                ProtoReader.NoteObject(levelsExperienceListContainer, source);
                instance = levelsExperienceListContainer;
            }

            return instance;
        }

        /// <summary>
        /// Writes the five storage limit fields in ascending field number order, each only when it
        /// differs from its type's default. A field left out is absent to the reader, which then
        /// keeps its own constructor value. The instance is dereferenced without a check; the list
        /// Write below skips null entries before calling this one.
        /// </summary>
        private static void Write(global::SollaRix.Services.Containers.References.Raid.StorageRobberyLimitEntryContainer instance, ProtoWriter dest)
        {
            // AmountMul goes out as a 4-byte fixed float. 0f is omitted, and so is -0f because it
            // compares equal; NaN compares unequal and is written.
            float amountMul = instance.AmountMul;
            if (amountMul != 0f)
            {
                ProtoWriter.WriteFieldHeader(1, WireType.Fixed32, dest);
                ProtoWriter.WriteSingle(amountMul, dest);
            }

            string debugMessage = instance.DebugMessage;
            // Null strings are left off the wire entirely, so Read leaves DebugMessage at its
            // constructor value.
            if (debugMessage == null)
            {
            }
            else
            {
                ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
                ProtoWriter.WriteString(debugMessage, dest);
            }

            int maxResourceCount = instance.MaxResourceCount;
            // Zero is omitted. A negative count is still written as a varint and read back by
            // ReadInt32.
            if (maxResourceCount != 0)
            {
                ProtoWriter.WriteFieldHeader(3, WireType.Variant, dest);
                ProtoWriter.WriteInt32(maxResourceCount, dest);
            }

            global::SollaRix.Services.Enums.Network.OperationResult opResult = instance.OpResult;
            // The test is against the enum's zero value, so a member whose underlying value is 0
            // is never written, and Read then leaves OpResult unchanged. Other members are mapped
            // by name to the codes 0 to 3, and an undefined value raises through
            // ThrowEnumException.
            if (opResult != 0)
            {
                ProtoWriter.WriteFieldHeader(4, WireType.Variant, dest);
                switch (opResult)
                {
                    case global::SollaRix.Services.Enums.Network.OperationResult.Nop:
                        ProtoWriter.WriteInt32(0, dest);
                        break;
                    case global::SollaRix.Services.Enums.Network.OperationResult.Ok:
                        ProtoWriter.WriteInt32(1, dest);
                        break;
                    case global::SollaRix.Services.Enums.Network.OperationResult.Error:
                        ProtoWriter.WriteInt32(2, dest);
                        break;
                    case global::SollaRix.Services.Enums.Network.OperationResult.Warning:
                        ProtoWriter.WriteInt32(3, dest);
                        break;
                    default:
                        ProtoWriter.ThrowEnumException(dest, opResult);
                        break;
                }
            }

            int townHallLevel = instance.TownHallLevel;
            // TownHallLevel is field 5, written last. A level of 0 cannot be told apart on the
            // wire from an unset one.
            if (townHallLevel != 0)
            {
                ProtoWriter.WriteFieldHeader(5, WireType.Variant, dest);
                ProtoWriter.WriteInt32(townHallLevel, dest);
            }
        }

        /// <summary>
        /// Reads what the entry Write produces: field 1 is a fixed 32-bit float, 2 a string, 3 and
        /// 5 varint integers and 4 the OperationResult code. Fields may arrive in any order, and a
        /// repeated field overwrites the earlier value. When the list Read calls it with a null
        /// instance, the object is created on the first field, or at the end if the sub-message is
        /// empty.
        /// </summary>
        private static global::SollaRix.Services.Containers.References.Raid.StorageRobberyLimitEntryContainer Read(global::SollaRix.Services.Containers.References.Raid.StorageRobberyLimitEntryContainer instance, ProtoReader source)
        {
            global::SollaRix.Services.Enums.Network.OperationResult opResult = default(global::SollaRix.Services.Enums.Network.OperationResult);
            int header;
            while ((header = source.ReadFieldHeader()) > 0)
            {
                switch (header)
                {
                    default:
                        // Unknown field numbers, such as a 6, are skipped once the object exists.
                        if (instance == null)
                        {
                            global::SollaRix.Services.Containers.References.Raid.StorageRobberyLimitEntryContainer storageRobberyLimitEntryContainer = new global::SollaRix.Services.Containers.References.Raid.StorageRobberyLimitEntryContainer();
                            ProtoReader.NoteObject(storageRobberyLimitEntryContainer, source);
                            instance = storageRobberyLimitEntryContainer;
                        }
                        source.SkipField();
                        continue;
                    case 1:
                        {
                            if (instance == null)
                            {
                                global::SollaRix.Services.Containers.References.Raid.StorageRobberyLimitEntryContainer storageRobberyLimitEntryContainer = new global::SollaRix.Services.Containers.References.Raid.StorageRobberyLimitEntryContainer();
                                ProtoReader.NoteObject(storageRobberyLimitEntryContainer, source);
                                instance = storageRobberyLimitEntryContainer;
                            }

                            // ReadSingle expects the Fixed32 wire type that Write uses for
                            // AmountMul.
                            float amountMul = source.ReadSingle();
                            instance.AmountMul = amountMul;
                            continue;
                        }
                    case 2:
                        {
                            if (instance == null)
                            {
                                global::SollaRix.Services.Containers.References.Raid.StorageRobberyLimitEntryContainer storageRobberyLimitEntryContainer = new global::SollaRix.Services.Containers.References.Raid.StorageRobberyLimitEntryContainer();
                                ProtoReader.NoteObject(storageRobberyLimitEntryContainer, source);
                                instance = storageRobberyLimitEntryContainer;
                            }

                            string debugMessage = source.ReadString();
                            if (debugMessage != null)
                            {
                                instance.DebugMessage = debugMessage;
                            }

                            continue;
                        }
                    case 3:
                        {
                            if (instance == null)
                            {
                                global::SollaRix.Services.Containers.References.Raid.StorageRobberyLimitEntryContainer storageRobberyLimitEntryContainer = new global::SollaRix.Services.Containers.References.Raid.StorageRobberyLimitEntryContainer();
                                ProtoReader.NoteObject(storageRobberyLimitEntryContainer, source);
                                instance = storageRobberyLimitEntryContainer;
                            }

                            // MaxResourceCount is read as a varint int32, matching the Variant
                            // wire type Write uses.
                            int maxResourceCount = source.ReadInt32();
                            instance.MaxResourceCount = maxResourceCount;
                            continue;
                        }
                    case 4:
                        {
                            if (instance == null)
                            {
                                global::SollaRix.Services.Containers.References.Raid.StorageRobberyLimitEntryContainer storageRobberyLimitEntryContainer = new global::SollaRix.Services.Containers.References.Raid.StorageRobberyLimitEntryContainer();
                                ProtoReader.NoteObject(storageRobberyLimitEntryContainer, source);
                                instance = storageRobberyLimitEntryContainer;
                            }
                            // A separate local holds the raw code. For example, 3 gives Warning,
                            // while 4 or -1 makes ThrowEnumException raise.
                            int opResultValue = source.ReadInt32();
                            switch (opResultValue)
                            {
                                case 0:
                                    opResult = global::SollaRix.Services.Enums.Network.OperationResult.Nop;
                                    break;
                                case 1:
                                    opResult = global::SollaRix.Services.Enums.Network.OperationResult.Ok;
                                    break;
                                case 2:
                                    opResult = global::SollaRix.Services.Enums.Network.OperationResult.Error;
                                    break;
                                case 3:
                                    opResult = global::SollaRix.Services.Enums.Network.OperationResult.Warning;
                                    break;
                                default:
                                    source.ThrowEnumException(typeof(global::SollaRix.Services.Enums.Network.OperationResult), opResultValue);
                                    break;
                            }

                            instance.OpResult = opResult;
                            continue;
                        }
                    case 5:
                        {
                            if (instance == null)
                            {
                                global::SollaRix.Services.Containers.References.Raid.StorageRobberyLimitEntryContainer storageRobberyLimitEntryContainer = new global::SollaRix.Services.Containers.References.Raid.StorageRobberyLimitEntryContainer();
                                ProtoReader.NoteObject(storageRobberyLimitEntryContainer, source);
                                instance = storageRobberyLimitEntryContainer;
                            }

                            // TownHallLevel is also a varint; if field 5 repeats, only the last
                            // value is kept.
                            int townHallLevel = source.ReadInt32();
                            instance.TownHallLevel = townHallLevel;
                            continue;
                        }
                }

                break;
            }

            // Also reached when a nested entry sub-message is empty, so the list still gets one
            // entry object for it.
            if (instance == null)
            {
                global::SollaRix.Services.Containers.References.Raid.StorageRobberyLimitEntryContainer storageRobberyLimitEntryContainer = new global::SollaRix.Services.Containers.References.Raid.StorageRobberyLimitEntryContainer();
                ProtoReader.NoteObject(storageRobberyLimitEntryContainer, source);
                instance = storageRobberyLimitEntryContainer;
            }

            return instance;
        }

        /// <summary>
        /// Writes DebugMessage as field 1, each entry as a field 2 sub-message, then OpResult as
        /// field 3. This Write does no runtime type check on the instance.
        /// </summary>
        private static void Write(global::SollaRix.Services.Containers.References.Raid.StorageRobberyLimitListContainer instance, ProtoWriter dest)
        {
            string debugMessage = instance.DebugMessage;
            if (debugMessage == null)
            {
            }
            else
            {
                ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
                ProtoWriter.WriteString(debugMessage, dest);
            }

            global::SollaRix.Services.Containers.References.Raid.StorageRobberyLimitEntryContainer[] entries = instance.Entries;
            // A null array writes nothing, so reading back leaves Entries as the constructor set
            // it.
            if (entries == null)
            {
            }
            else
            {
                // Entries are written in array order, so Read restores that order for the ones
                // that are not null.
                for (int i = 0; i < entries.Length; i++)
                {
                    global::SollaRix.Services.Containers.References.Raid.StorageRobberyLimitEntryContainer storageRobberyLimitEntryContainer = entries[i];
                    // Null elements are skipped, so the array can shrink on a round trip. For
                    // example, [a, null, b] is written as two field 2 records and read back as an
                    // array of length 2.
                    if (storageRobberyLimitEntryContainer == null)
                    {
                    }
                    else
                    {
                        // Every entry repeats header 2 with the length-delimited wire type.
                        // StartSubItem opens the sub-message, the entry Write fills its body and
                        // EndSubItem completes its length prefix, so these calls must stay in this
                        // order.
                        ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
                        SubItemToken token = ProtoWriter.StartSubItem(storageRobberyLimitEntryContainer, dest);
                        Write(storageRobberyLimitEntryContainer, dest);
                        ProtoWriter.EndSubItem(token, dest);
                    }
                }
            }

            global::SollaRix.Services.Enums.Network.OperationResult opResult = instance.OpResult;
            // This follows the same zero-value rule as the entry Write: an OpResult with
            // underlying value 0 is left off the wire.
            if (opResult != 0)
            {
                ProtoWriter.WriteFieldHeader(3, WireType.Variant, dest);
                switch (opResult)
                {
                    case global::SollaRix.Services.Enums.Network.OperationResult.Nop:
                        ProtoWriter.WriteInt32(0, dest);
                        break;
                    case global::SollaRix.Services.Enums.Network.OperationResult.Ok:
                        ProtoWriter.WriteInt32(1, dest);
                        break;
                    case global::SollaRix.Services.Enums.Network.OperationResult.Error:
                        ProtoWriter.WriteInt32(2, dest);
                        break;
                    case global::SollaRix.Services.Enums.Network.OperationResult.Warning:
                        ProtoWriter.WriteInt32(3, dest);
                        break;
                    default:
                        ProtoWriter.ThrowEnumException(dest, opResult);
                        break;
                }
            }
        }

        /// <summary>
        /// Field 1 sets DebugMessage, field 2 collects entry sub-messages into Entries and field 3
        /// sets OpResult; unknown fields are skipped. Entries is an array, so each run of field 2
        /// builds a new, larger array instead of growing in place.
        /// </summary>
        private static global::SollaRix.Services.Containers.References.Raid.StorageRobberyLimitListContainer Read(global::SollaRix.Services.Containers.References.Raid.StorageRobberyLimitListContainer instance, ProtoReader source)
        {
            global::SollaRix.Services.Enums.Network.OperationResult opResult = default(global::SollaRix.Services.Enums.Network.OperationResult);
            int header;
            while ((header = source.ReadFieldHeader()) > 0)
            {
                switch (header)
                {
                    default:
                        if (instance == null)
                        {
                            global::SollaRix.Services.Containers.References.Raid.StorageRobberyLimitListContainer storageRobberyLimitListContainer = new global::SollaRix.Services.Containers.References.Raid.StorageRobberyLimitListContainer();
                            ProtoReader.NoteObject(storageRobberyLimitListContainer, source);
                            instance = storageRobberyLimitListContainer;
                        }
                        source.SkipField();
                        continue;
                    case 1:
                        if (instance == null)
                        {
                            global::SollaRix.Services.Containers.References.Raid.StorageRobberyLimitListContainer storageRobberyLimitListContainer = new global::SollaRix.Services.Containers.References.Raid.StorageRobberyLimitListContainer();
                            ProtoReader.NoteObject(storageRobberyLimitListContainer, source);
                            instance = storageRobberyLimitListContainer;
                        }

                        // DebugMessage is assigned only when the string read is not null.
                        string debugMessage = source.ReadString();
                        if (debugMessage != null)
                        {
                            instance.DebugMessage = debugMessage;
                        }

                        continue;
                    case 2:
                        {
                            if (instance == null)
                            {
                                global::SollaRix.Services.Containers.References.Raid.StorageRobberyLimitListContainer storageRobberyLimitListContainer = new global::SollaRix.Services.Containers.References.Raid.StorageRobberyLimitListContainer();
                                ProtoReader.NoteObject(storageRobberyLimitListContainer, source);
                                instance = storageRobberyLimitListContainer;
                            }

                            // The existing array is read first so that new entries are added after
                            // it instead of replacing it.
                            global::SollaRix.Services.Containers.References.Raid.StorageRobberyLimitEntryContainer[] entries = instance.Entries;
                            List<global::SollaRix.Services.Containers.References.Raid.StorageRobberyLimitEntryContainer> list = new List<global::SollaRix.Services.Containers.References.Raid.StorageRobberyLimitEntryContainer>();
                            // Entries carrying the same field number one after another are read in
                            // one pass. TryReadFieldHeader consumes the next header only when it
                            // matches.
                            int fieldNumber = source.FieldNumber;
                            do
                            {
                                SubItemToken token = ProtoReader.StartSubItem(source);
                                // The typed null selects the entry Read overload, which creates a
                                // new entry for each sub-message.
                                global::SollaRix.Services.Containers.References.Raid.StorageRobberyLimitEntryContainer entry = Read((global::SollaRix.Services.Containers.References.Raid.StorageRobberyLimitEntryContainer)null, source);
                                ProtoReader.EndSubItem(token, source);
                                list.Add(entry);
                            }
                            while (source.TryReadFieldHeader(fieldNumber));
                            global::SollaRix.Services.Containers.References.Raid.StorageRobberyLimitEntryContainer[] existing = entries;
                            int length;
                            // length is the number of entries already present, or 0 for a null
                            // array.
                            if (entries == null)
                            {
                                length = 0;
                            }
                            else
                            {
                                length = existing.Length;
                            }

                            int offset = length;
                            // The combined array holds the old entries, then the new ones. For
                            // example, 2 existing and 3 read gives length 5, with the old entries
                            // at indexes 0 to 1 and the new ones at 2 to 4. With no existing
                            // entries, the copy of the old array is skipped.
                            global::SollaRix.Services.Containers.References.Raid.StorageRobberyLimitEntryContainer[] combined = new global::SollaRix.Services.Containers.References.Raid.StorageRobberyLimitEntryContainer[offset + list.Count];
                            if (offset != 0)
                            {
                                entries.CopyTo(combined, 0);
                            }

                            list.CopyTo(combined, offset);
                            entries = combined;
                            // combined is a freshly allocated array and so never null, which means
                            // Entries is reassigned on every run; other references to the old
                            // array do not see the added entries.
                            if (entries != null)
                            {
                                instance.Entries = entries;
                            }

                            continue;
                        }
                    case 3:
                        if (instance == null)
                        {
                            global::SollaRix.Services.Containers.References.Raid.StorageRobberyLimitListContainer storageRobberyLimitListContainer = new global::SollaRix.Services.Containers.References.Raid.StorageRobberyLimitListContainer();
                            ProtoReader.NoteObject(storageRobberyLimitListContainer, source);
                            instance = storageRobberyLimitListContainer;
                        }
                        // Codes 0 to 3 map to Nop, Ok, Error and Warning; any other code raises
                        // through ThrowEnumException.
                        int opResultValue = source.ReadInt32();
                        switch (opResultValue)
                        {
                            case 0:
                                opResult = global::SollaRix.Services.Enums.Network.OperationResult.Nop;
                                break;
                            case 1:
                                opResult = global::SollaRix.Services.Enums.Network.OperationResult.Ok;
                                break;
                            case 2:
                                opResult = global::SollaRix.Services.Enums.Network.OperationResult.Error;
                                break;
                            case 3:
                                opResult = global::SollaRix.Services.Enums.Network.OperationResult.Warning;
                                break;
                            default:
                                source.ThrowEnumException(typeof(global::SollaRix.Services.Enums.Network.OperationResult), opResultValue);
                                break;
                        }

                        instance.OpResult = opResult;
                        continue;
                }

                break;
            }

            // An empty list message still returns a new object, whose Entries stays at its
            // constructor value.
            if (instance == null)
            {
                global::SollaRix.Services.Containers.References.Raid.StorageRobberyLimitListContainer storageRobberyLimitListContainer = new global::SollaRix.Services.Containers.References.Raid.StorageRobberyLimitListContainer();
                ProtoReader.NoteObject(storageRobberyLimitListContainer, source);
                instance = storageRobberyLimitListContainer;
            }

            return instance;
        }

        /// <summary>
        /// Writes the shield entry's seven fields in field number order, skipping those at their
        /// default value: zero TimeSpans, zero integers, a zero OperationResult and null strings.
        /// </summary>
        private static void Write(global::SollaRix.Services.Containers.References.Shield.ShieldEntryContainer instance, ProtoWriter dest)
        {
            // Only an object whose runtime type is exactly ShieldEntryContainer is written. A
            // derived instance makes ThrowUnexpectedSubtype raise before any field is emitted.
            if (((object)instance).GetType() != typeof(global::SollaRix.Services.Containers.References.Shield.ShieldEntryContainer))
            {
                TypeModel.ThrowUnexpectedSubtype(typeof(global::SollaRix.Services.Containers.References.Shield.ShieldEntryContainer), ((object)instance).GetType());
            }

            // A TimeSpan goes out as a nested message built by BclHelpers.WriteTimeSpan, hence the
            // length-delimited String wire type. TimeSpan.Zero is omitted, so a zero cooldown
            // never reaches the wire.
            TimeSpan cooldownSpan = instance.CooldownSpan;
            if (!(cooldownSpan == TimeSpan.Zero))
            {
                ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
                BclHelpers.WriteTimeSpan(cooldownSpan, dest);
            }

            string debugMessage = instance.DebugMessage;
            if (debugMessage == null)
            {
            }
            else
            {
                ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
                ProtoWriter.WriteString(debugMessage, dest);
            }

            TimeSpan durationSpan = instance.DurationSpan;
            // DurationSpan is field 3 and follows the same zero-omission rule as the cooldown.
            if (!(durationSpan == TimeSpan.Zero))
            {
                ProtoWriter.WriteFieldHeader(3, WireType.String, dest);
                BclHelpers.WriteTimeSpan(durationSpan, dest);
            }

            int id = instance.Id;
            // Id 0 is omitted like every other zero integer here, so a reader cannot tell an Id of
            // 0 from a missing one.
            if (id != 0)
            {
                ProtoWriter.WriteFieldHeader(4, WireType.Variant, dest);
                ProtoWriter.WriteInt32(id, dest);
            }

            global::SollaRix.Services.Enums.Network.OperationResult opResult = instance.OpResult;
            if (opResult != 0)
            {
                ProtoWriter.WriteFieldHeader(5, WireType.Variant, dest);
                switch (opResult)
                {
                    case global::SollaRix.Services.Enums.Network.OperationResult.Nop:
                        ProtoWriter.WriteInt32(0, dest);
                        break;
                    case global::SollaRix.Services.Enums.Network.OperationResult.Ok:
                        ProtoWriter.WriteInt32(1, dest);
                        break;
                    case global::SollaRix.Services.Enums.Network.OperationResult.Error:
                        ProtoWriter.WriteInt32(2, dest);
                        break;
                    case global::SollaRix.Services.Enums.Network.OperationResult.Warning:
                        ProtoWriter.WriteInt32(3, dest);
                        break;
                    default:
                        ProtoWriter.ThrowEnumException(dest, opResult);
                        break;
                }
            }

            int priceInGems = instance.PriceInGems;
            // PriceInGems is field 6, written as a varint; a price of 0 is omitted.
            if (priceInGems != 0)
            {
                ProtoWriter.WriteFieldHeader(6, WireType.Variant, dest);
                ProtoWriter.WriteInt32(priceInGems, dest);
            }

            string title = instance.Title;
            // Title is field 7, the last one. A null Title is omitted, and Read then leaves Title
            // unchanged.
            if (title == null)
            {
            }
            else
            {
                ProtoWriter.WriteFieldHeader(7, WireType.String, dest);
                ProtoWriter.WriteString(title, dest);
            }
        }
        
        /// <summary>
        /// Reads the seven shield entry fields. Fields 1 and 3 are TimeSpans read by
        /// BclHelpers.ReadTimeSpan, fields 4 to 6 are integers with field 5 mapped to
        /// OperationResult, and fields 2 and 7 are strings. An absent field leaves its property
        /// untouched, so every zero or null value the Write omitted comes back as the constructor
        /// default.
        /// </summary>
        private static global::SollaRix.Services.Containers.References.Shield.ShieldEntryContainer Read(global::SollaRix.Services.Containers.References.Shield.ShieldEntryContainer instance, ProtoReader source)
        {
            global::SollaRix.Services.Enums.Network.OperationResult opResult = default(global::SollaRix.Services.Enums.Network.OperationResult);
            int header;
            while ((header = source.ReadFieldHeader()) > 0)
            {
                switch (header)
                {
                    default:
                        if (instance == null)
                        {
                            global::SollaRix.Services.Containers.References.Shield.ShieldEntryContainer shieldEntryContainer = new global::SollaRix.Services.Containers.References.Shield.ShieldEntryContainer();
                            ProtoReader.NoteObject(shieldEntryContainer, source);
                            instance = shieldEntryContainer;
                        }
                        source.SkipField();
                        continue;
                    case 1:
                        {
                            if (instance == null)
                            {
                                global::SollaRix.Services.Containers.References.Shield.ShieldEntryContainer shieldEntryContainer = new global::SollaRix.Services.Containers.References.Shield.ShieldEntryContainer();
                                ProtoReader.NoteObject(shieldEntryContainer, source);
                                instance = shieldEntryContainer;
                            }
                            // ReadTimeSpan consumes the nested message written by WriteTimeSpan.
                            // If field 1 is missing, the constructor's CooldownSpan is kept.
                            TimeSpan cooldownSpan = BclHelpers.ReadTimeSpan(source);
                            instance.CooldownSpan = cooldownSpan;
                            continue;
                        }
                    case 2:
                        {
                            if (instance == null)
                            {
                                global::SollaRix.Services.Containers.References.Shield.ShieldEntryContainer shieldEntryContainer = new global::SollaRix.Services.Containers.References.Shield.ShieldEntryContainer();
                                ProtoReader.NoteObject(shieldEntryContainer, source);
                                instance = shieldEntryContainer;
                            }
                            string debugMessage = source.ReadString();
                            if (debugMessage != null)
                            {
                                instance.DebugMessage = debugMessage;
                            }

                            continue;
                        }
                    case 3:
                        {
                            if (instance == null)
                            {
                                global::SollaRix.Services.Containers.References.Shield.ShieldEntryContainer shieldEntryContainer = new global::SollaRix.Services.Containers.References.Shield.ShieldEntryContainer();
                                ProtoReader.NoteObject(shieldEntryContainer, source);
                                instance = shieldEntryContainer;
                            }
                            // DurationSpan, field 3, is read the same way as the cooldown.
                            TimeSpan durationSpan = BclHelpers.ReadTimeSpan(source);
                            instance.DurationSpan = durationSpan;
                            continue;
                        }
                    case 4:
                        {
                            if (instance == null)
                            {
                                global::SollaRix.Services.Containers.References.Shield.ShieldEntryContainer shieldEntryContainer = new global::SollaRix.Services.Containers.References.Shield.ShieldEntryContainer();
                                ProtoReader.NoteObject(shieldEntryContainer, source);
                                instance = shieldEntryContainer;
                            }

                            // Id is field 4, a varint int32; if it repeats, the last value wins.
                            int id = source.ReadInt32();
                            instance.Id = id;
                            continue;
                        }
                    case 5:
                        {
                            if (instance == null)
                            {
                                global::SollaRix.Services.Containers.References.Shield.ShieldEntryContainer shieldEntryContainer = new global::SollaRix.Services.Containers.References.Shield.ShieldEntryContainer();
                                ProtoReader.NoteObject(shieldEntryContainer, source);
                                instance = shieldEntryContainer;
                            }

                            // The local named id here holds the OperationResult code, not the Id
                            // property; for example, 1 becomes Ok and 5 throws.
                            int id = source.ReadInt32();
                            switch (id)
                            {
                                case 0:
                                    opResult = global::SollaRix.Services.Enums.Network.OperationResult.Nop;
                                    break;
                                case 1:
                                    opResult = global::SollaRix.Services.Enums.Network.OperationResult.Ok;
                                    break;
                                case 2:
                                    opResult = global::SollaRix.Services.Enums.Network.OperationResult.Error;
                                    break;
                                case 3:
                                    opResult = global::SollaRix.Services.Enums.Network.OperationResult.Warning;
                                    break;
                                default:
                                    source.ThrowEnumException(typeof(global::SollaRix.Services.Enums.Network.OperationResult), id);
                                    break;
                            }

                            instance.OpResult = opResult;
                            continue;
                        }
                    case 6:
                        {
                            if (instance == null)
                            {
                                global::SollaRix.Services.Containers.References.Shield.ShieldEntryContainer shieldEntryContainer = new global::SollaRix.Services.Containers.References.Shield.ShieldEntryContainer();
                                ProtoReader.NoteObject(shieldEntryContainer, source);
                                instance = shieldEntryContainer;
                            }

                            // The name id is reused, but this value is stored into PriceInGems.
                            int id = source.ReadInt32();
                            instance.PriceInGems = id;
                            continue;
                        }
                    case 7:
                        {
                            if (instance == null)
                            {
                                global::SollaRix.Services.Containers.References.Shield.ShieldEntryContainer shieldEntryContainer = new global::SollaRix.Services.Containers.References.Shield.ShieldEntryContainer();
                                ProtoReader.NoteObject(shieldEntryContainer, source);
                                instance = shieldEntryContainer;
                            }

                            // Despite its local name, this string is assigned to Title, and only
                            // when it is not null.
                            string debugMessage = source.ReadString();
                            if (debugMessage != null)
                            {
                                instance.Title = debugMessage;
                            }

                            continue;
                        }
                }

                break;
            }

            // An empty shield sub-message still yields an entry object here, so the list Read
            // never adds a null shield.
            if (instance == null)
            {
                global::SollaRix.Services.Containers.References.Shield.ShieldEntryContainer shieldEntryContainer = new global::SollaRix.Services.Containers.References.Shield.ShieldEntryContainer();
                ProtoReader.NoteObject(shieldEntryContainer, source);
                instance = shieldEntryContainer;
            }

            return instance;
        }

        /// <summary>
        /// Writes the shield list: DebugMessage as field 1, OpResult as field 2, then each non-null
        /// entry as a field 3 sub-message. Only an object of exactly the ShieldListContainer type
        /// is accepted; a subclass makes ThrowUnexpectedSubtype raise before anything is written.
        /// </summary>
        private static void Write(global::SollaRix.Services.Containers.References.Shield.ShieldListContainer instance, ProtoWriter dest)
        {
            if (((object)instance).GetType() != typeof(global::SollaRix.Services.Containers.References.Shield.ShieldListContainer))
            {
                TypeModel.ThrowUnexpectedSubtype(typeof(global::SollaRix.Services.Containers.References.Shield.ShieldListContainer), ((object)instance).GetType());
            }

            string debugMessage = instance.DebugMessage;
            if (debugMessage == null)
            {
            }
            else
            {
                ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
                ProtoWriter.WriteString(debugMessage, dest);
            }

            global::SollaRix.Services.Enums.Network.OperationResult opResult = instance.OpResult;
            // Here OpResult comes before the entries, while the robbery list writes it last. Read
            // accepts fields in any order, but the numbers must stay paired with the matching
            // Read.
            if (opResult != 0)
            {
                ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
                switch (opResult)
                {
                    case global::SollaRix.Services.Enums.Network.OperationResult.Nop:
                        ProtoWriter.WriteInt32(0, dest);
                        break;
                    case global::SollaRix.Services.Enums.Network.OperationResult.Ok:
                        ProtoWriter.WriteInt32(1, dest);
                        break;
                    case global::SollaRix.Services.Enums.Network.OperationResult.Error:
                        ProtoWriter.WriteInt32(2, dest);
                        break;
                    case global::SollaRix.Services.Enums.Network.OperationResult.Warning:
                        ProtoWriter.WriteInt32(3, dest);
                        break;
                    default:
                        ProtoWriter.ThrowEnumException(dest, opResult);
                        break;
                }
            }

            global::SollaRix.Services.Containers.References.Shield.ShieldEntryContainer[] shieldEntryContainers = instance.ShieldEntryContainers;
            if (shieldEntryContainers == null)
            {
            }
            else
            {
                // Entries go out in array order, each as its own field 3 record rather than one
                // packed block.
                for (int i = 0; i < shieldEntryContainers.Length; i++)
                {
                    global::SollaRix.Services.Containers.References.Shield.ShieldEntryContainer shieldEntryContainer = shieldEntryContainers[i];
                    // Null entries are dropped; for example, an array of 4 with one null is read
                    // back with 3 entries.
                    if (shieldEntryContainer == null)
                    {
                    }
                    else
                    {
                        // Each entry goes through the shield entry Write, which also applies the
                        // exact-type check to every element.
                        ProtoWriter.WriteFieldHeader(3, WireType.String, dest);
                        SubItemToken token = ProtoWriter.StartSubItem(shieldEntryContainer, dest);
                        Write(shieldEntryContainer, dest);
                        ProtoWriter.EndSubItem(token, dest);
                    }
                }
            }
        }

        /// <summary>
        /// Field 1 sets DebugMessage, field 2 sets OpResult from the codes 0 to 3, and each run of
        /// field 3 appends entries to ShieldEntryContainers by building a new array; other fields
        /// are skipped. An empty message yields a new object with constructor values.
        /// </summary>
        private static global::SollaRix.Services.Containers.References.Shield.ShieldListContainer Read(global::SollaRix.Services.Containers.References.Shield.ShieldListContainer instance, ProtoReader source)
        {
            global::SollaRix.Services.Enums.Network.OperationResult opResult = default(global::SollaRix.Services.Enums.Network.OperationResult);
            int header;
            while ((header = source.ReadFieldHeader()) > 0)
            {
                switch (header)
                {
                    default:
                        if (instance == null)
                        {
                            global::SollaRix.Services.Containers.References.Shield.ShieldListContainer shieldListContainer = new global::SollaRix.Services.Containers.References.Shield.ShieldListContainer();
                            ProtoReader.NoteObject(shieldListContainer, source);
                            instance = shieldListContainer;
                        }
                        source.SkipField();
                        continue;
                    case 1:
                        {
                            if (instance == null)
                            {
                                global::SollaRix.Services.Containers.References.Shield.ShieldListContainer shieldListContainer = new global::SollaRix.Services.Containers.References.Shield.ShieldListContainer();
                                ProtoReader.NoteObject(shieldListContainer, source);
                                instance = shieldListContainer;
                            }

                            string debugMessage = source.ReadString();
                            if (debugMessage != null)
                            {
                                instance.DebugMessage = debugMessage;
                            }

                            continue;
                        }
                    case 2:
                        if (instance == null)
                        {
                            global::SollaRix.Services.Containers.References.Shield.ShieldListContainer shieldListContainer = new global::SollaRix.Services.Containers.References.Shield.ShieldListContainer();
                            ProtoReader.NoteObject(shieldListContainer, source);
                            instance = shieldListContainer;
                        }
                        // The local id holds the OperationResult code; unknown codes raise through
                        // ThrowEnumException.
                        int id = source.ReadInt32();
                        switch (id)
                        {
                            case 0:
                                opResult = global::SollaRix.Services.Enums.Network.OperationResult.Nop;
                                break;
                            case 1:
                                opResult = global::SollaRix.Services.Enums.Network.OperationResult.Ok;
                                break;
                            case 2:
                                opResult = global::SollaRix.Services.Enums.Network.OperationResult.Error;
                                break;
                            case 3:
                                opResult = global::SollaRix.Services.Enums.Network.OperationResult.Warning;
                                break;
                            default:
                                source.ThrowEnumException(typeof(global::SollaRix.Services.Enums.Network.OperationResult), id);
                                break;
                        }

                        instance.OpResult = opResult;
                        continue;
                    case 3:
                        {
                            if (instance == null)
                            {
                                global::SollaRix.Services.Containers.References.Shield.ShieldListContainer shieldListContainer = new global::SollaRix.Services.Containers.References.Shield.ShieldListContainer();
                                ProtoReader.NoteObject(shieldListContainer, source);
                                instance = shieldListContainer;
                            }

                            global::SollaRix.Services.Containers.References.Shield.ShieldEntryContainer[] shieldEntryContainers = instance.ShieldEntryContainers;
                            List<global::SollaRix.Services.Containers.References.Shield.ShieldEntryContainer> list = new List<global::SollaRix.Services.Containers.References.Shield.ShieldEntryContainer>();
                            // Consecutive field 3 headers are consumed here. A later, separated
                            // field 3 comes back into this case and is appended after the array
                            // built now.
                            int fieldNumber = source.FieldNumber;
                            do
                            {
                                SubItemToken token = ProtoReader.StartSubItem(source);
                                // Each shield sub-message is decoded into a new object by the
                                // shield entry Read.
                                global::SollaRix.Services.Containers.References.Shield.ShieldEntryContainer entry = Read((global::SollaRix.Services.Containers.References.Shield.ShieldEntryContainer)null, source);
                                ProtoReader.EndSubItem(token, source);
                                list.Add(entry);
                            }
                            while (source.TryReadFieldHeader(fieldNumber));
                            global::SollaRix.Services.Containers.References.Shield.ShieldEntryContainer[] existing = shieldEntryContainers;
                            int length;
                            if (shieldEntryContainers == null)
                            {
                                length = 0;
                            }
                            else
                            {
                                length = existing.Length;
                            }

                            int offset = length;
                            // For example, if an earlier run left 2 shields and this run read 1,
                            // combined has length 3, with the new shield at index 2.
                            global::SollaRix.Services.Containers.References.Shield.ShieldEntryContainer[] combined = new global::SollaRix.Services.Containers.References.Shield.ShieldEntryContainer[offset + list.Count];
                            if (offset != 0)
                            {
                                shieldEntryContainers.CopyTo(combined, 0);
                            }

                            list.CopyTo(combined, offset);
                            shieldEntryContainers = combined;
                            // combined is always a fresh array that is not null, so the property
                            // is always reassigned after a field 3 run.
                            if (shieldEntryContainers != null)
                            {
                                instance.ShieldEntryContainers = shieldEntryContainers;
                            }

                            continue;
                        }
                }

                break;
            }

            // Covers an empty message or one holding no fields, so callers never receive null.
            if (instance == null)
            {
                global::SollaRix.Services.Containers.References.Shield.ShieldListContainer shieldListContainer = new global::SollaRix.Services.Containers.References.Shield.ShieldListContainer();
                ProtoReader.NoteObject(shieldListContainer, source);
                instance = shieldListContainer;
            }

            return instance;
        }
    }
