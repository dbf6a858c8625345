public sealed partial class NetworkContainersSerializer : ProtoBuf.Meta.TypeModel
{
    /// <summary>
    /// Encodes one PlayerContainer as protobuf fields 1 to 25, in ascending field-number order.
    /// Most scalar fields are left out when they hold their type's default, so a reader that sees
    /// no field keeps its own default. The three non-nullable DateTime fields are always written.
    /// Nullable fields are written only when they have a value.
    /// </summary>
    private static void Write(SollaRix.Services.Containers.Credentials.PlayerContainer obj, global::ProtoBuf.ProtoWriter writer)
    {
        // Requires an exact runtime type match, so a subclass of PlayerContainer is rejected here
        // rather than written with only the base-class fields. The check calls GetType on obj, so
        // the method needs a non-null instance.
        if ((object)((object)obj).GetType() != (object)typeof(SollaRix.Services.Containers.Credentials.PlayerContainer))
        {
            global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(SollaRix.Services.Containers.Credentials.PlayerContainer), ((object)obj).GetType());
        }
        {
            int? tmp;
            // ClanId is nullable, so it is tested with HasValue instead of against zero. A ClanId
            // of 0 is still written, with header 1 and value 0, while a null ClanId writes
            // nothing. Read then leaves the property untouched.
            if ((tmp = obj.ClanId).HasValue)
            {
                int val = tmp.GetValueOrDefault();
                // Variant is the varint wire type. WriteInt32 sign-extends negative values, so a
                // value such as -1 takes ten bytes on the wire, while small positive values take
                // one or two.
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(val, writer);
            }
        }
        {
            // Plain int fields are skipped when they are 0. For example, Crystals = 0 produces no
            // bytes at all, while Crystals = 5 produces header 2 followed by the varint 5. Read
            // therefore cannot tell an explicit 0 from an absent field. This rule repeats for
            // every non-nullable int field below.
            int tmp = obj.Crystals;
            if (tmp != (int)(0))
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(tmp, writer);
            }
        }
        {
            int tmp = obj.CurrentLevel;
            if (tmp != (int)(0))
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(tmp, writer);
            }
        }
        {
            string tmp = obj.DebugMessage;
            // Reference-type fields are omitted only when null. An empty string is not null, so it
            // is still written as header 4 with a zero-length payload.
            if (tmp != null)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.String, writer);
                global::ProtoBuf.ProtoWriter.WriteString(tmp, writer);
            }
        }
        {
            // The float comparison follows IEEE rules. 0.0f and -0.0f both compare equal to 0, so
            // neither is written, and Read would give +0 if the property defaults to +0. NaN is
            // never equal to 0, so it is written as four Fixed32 bytes.
            float tmp = obj.Energy;
            if (tmp != (float)(0))
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Fixed32, writer);
                global::ProtoBuf.ProtoWriter.WriteSingle(tmp, writer);
            }
        }
        {
            int tmp = obj.Experience;
            if (tmp != (int)(0))
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(tmp, writer);
            }
        }
        {
            int tmp = obj.Gold;
            if (tmp != (int)(0))
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(tmp, writer);
            }
        }
        {
            int tmp = obj.Id;
            if (tmp != (int)(0))
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(8, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(tmp, writer);
            }
        }
        {
            // No default check here: LastEnergyUpdateTime is written even when it is
            // DateTime.MinValue. The String wire type means BclHelpers writes the value as a
            // length-prefixed nested message, not as a raw number.
            global::System.DateTime val = obj.LastEnergyUpdateTime;
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(9, global::ProtoBuf.WireType.String, writer);
            global::ProtoBuf.BclHelpers.WriteDateTime(val, writer);
        }
        {
            // Like field 9, LastEntryDate is written unconditionally as a length-prefixed
            // BclHelpers DateTime message.
            global::System.DateTime val = obj.LastEntryDate;
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(10, global::ProtoBuf.WireType.String, writer);
            global::ProtoBuf.BclHelpers.WriteDateTime(val, writer);
        }
        {
            string tmp = obj.Login;
            if (tmp != null)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(11, global::ProtoBuf.WireType.String, writer);
                global::ProtoBuf.ProtoWriter.WriteString(tmp, writer);
            }
        }
        {
            int tmp = obj.Mana;
            if (tmp != (int)(0))
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(12, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(tmp, writer);
            }
        }
        {
            // Map is written as one length-prefixed byte block. A null array writes nothing. An
            // empty array writes header 13 with length 0, so on read, AppendBytes decides what the
            // property becomes.
            byte[] tmp = obj.Map;
            if (tmp != null)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(13, global::ProtoBuf.WireType.String, writer);
                global::ProtoBuf.ProtoWriter.WriteBytes(tmp, writer);
            }
        }
        {
            // The enum field is skipped when its underlying value is 0. Any other value goes
            // through the switch below, which writes a fixed wire number for each named member
            // rather than the raw underlying value.
            SollaRix.Services.Enums.Network.OperationResult tmp = obj.OpResult;
            if (tmp != (SollaRix.Services.Enums.Network.OperationResult)(0))
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(14, global::ProtoBuf.WireType.Variant, writer);
                // The mapping Nop→0, Ok→1, Error→2, Warning→3 must match the decode switch in Read
                // for field 14. Changing a number on one side only would make received values
                // decode to a different member. A value outside these four members makes the
                // writer throw instead of writing an unknown number.
                switch (tmp)
                {
                    case SollaRix.Services.Enums.Network.OperationResult.Nop:
                        global::ProtoBuf.ProtoWriter.WriteInt32(((int)(0)), writer);
                        break;
                    case SollaRix.Services.Enums.Network.OperationResult.Ok:
                        global::ProtoBuf.ProtoWriter.WriteInt32(((int)(1)), writer);
                        break;
                    case SollaRix.Services.Enums.Network.OperationResult.Error:
                        global::ProtoBuf.ProtoWriter.WriteInt32(((int)(2)), writer);
                        break;
                    case SollaRix.Services.Enums.Network.OperationResult.Warning:
                        global::ProtoBuf.ProtoWriter.WriteInt32(((int)(3)), writer);
                        break;
                    default:
                        global::ProtoBuf.ProtoWriter.ThrowEnumException(writer, tmp);
                        break;
                }
            }
        }
        {
            // PermanentBan is written only when true, as varint 1, so false never appears on the
            // wire.
            bool tmp = obj.PermanentBan;
            if (tmp != (bool)(false))
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(15, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteBoolean(tmp, writer);
            }
        }
        {
            // PlayerType is skipped when its underlying value is 0. Human and Pc are written as
            // wire numbers 1 and 2. Any other non-zero value throws through ThrowEnumException
            // after the field header has already been written.
            SollaRix.Services.Enums.Player.PlayerTypes tmp = obj.PlayerType;
            if (tmp != (SollaRix.Services.Enums.Player.PlayerTypes)(0))
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(16, global::ProtoBuf.WireType.Variant, writer);
                // This mapping must stay in step with the decode switch in Read for field 16. That
                // switch accepts only wire values 1 and 2.
                switch (tmp)
                {
                    case SollaRix.Services.Enums.Player.PlayerTypes.Human:
                        global::ProtoBuf.ProtoWriter.WriteInt32(((int)(1)), writer);
                        break;
                    case SollaRix.Services.Enums.Player.PlayerTypes.Pc:
                        global::ProtoBuf.ProtoWriter.WriteInt32(((int)(2)), writer);
                        break;
                    default:
                        global::ProtoBuf.ProtoWriter.ThrowEnumException(writer, tmp);
                        break;
                }
            }
        }
        {
            int tmp = obj.ProfileState;
            if (tmp != (int)(0))
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(17, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(tmp, writer);
            }
        }
        {
            int tmp = obj.Rating;
            if (tmp != (int)(0))
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(18, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(tmp, writer);
            }
        }
        {
            // RegistrationDate, like fields 9 and 10, is always written, even when it holds the
            // default DateTime.
            global::System.DateTime val = obj.RegistrationDate;
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(19, global::ProtoBuf.WireType.String, writer);
            global::ProtoBuf.BclHelpers.WriteDateTime(val, writer);
        }
        {
            // A null list writes nothing, and an empty list also writes nothing because the loop
            // body never runs. Both cases look the same to a reader.
            global::System.Collections.Generic.List<SollaRix.Services.Containers.Credentials.CoolDownItem> tmp = obj.ShieldCooldownRemainsList;
            if (tmp != null)
            {
                global::System.Collections.Generic.List<SollaRix.Services.Containers.Credentials.CoolDownItem> list = tmp;
                global::System.Collections.Generic.List<SollaRix.Services.Containers.Credentials.CoolDownItem>.Enumerator en = list.GetEnumerator();
                // Each element gets its own field-20 header, so a list of three items produces
                // three separate length-prefixed entries with the same field number. This is the
                // repeated non-packed layout that Read's do/while loop consumes.
                while (en.MoveNext())
                {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(20, global::ProtoBuf.WireType.String, writer);
                    // StartSubItem reserves space for the length prefix, the item's own Write
                    // fills in its fields, and EndSubItem goes back and records the length. The
                    // three calls must stay in this order and be paired one to one for each
                    // element.
                    global::ProtoBuf.SubItemToken tok = global::ProtoBuf.ProtoWriter.StartSubItem(en.Current, writer);
                    Write(en.Current, writer);
                    global::ProtoBuf.ProtoWriter.EndSubItem(tok, writer);
                }
            }
        }
        {
            // ShieldRemains is omitted only when it equals TimeSpan.Zero. Any negative or positive
            // span is written as a length-prefixed BclHelpers TimeSpan message.
            global::System.TimeSpan val = obj.ShieldRemains;
            if (!(val == global::System.TimeSpan.Zero))
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(21, global::ProtoBuf.WireType.String, writer);
                global::ProtoBuf.BclHelpers.WriteTimeSpan(val, writer);
            }
        }
        {
            global::System.Nullable<global::System.DateTime> tmp;
            // SilenceTo is written only when it has a value, so null becomes an absent field 22.
            // Read rebuilds a non-null value whenever the field is present.
            if ((tmp = obj.SilenceTo).HasValue)
            {
                global::System.DateTime val = tmp.GetValueOrDefault();
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(22, global::ProtoBuf.WireType.String, writer);
                global::ProtoBuf.BclHelpers.WriteDateTime(val, writer);
            }
        }
        {
            // The last three int fields follow the same skip-on-zero rule and close the record at
            // field 25. A new field would need a number above 25 and a matching case in Read.
            int tmp = obj.TowerHouseGoldCapacity;
            if (tmp != (int)(0))
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(23, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(tmp, writer);
            }
        }
        {
            int tmp = obj.TowerHouseLevel;
            if (tmp != (int)(0))
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(24, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(tmp, writer);
            }
        }
        {
            int tmp = obj.TowerHouseManaCapacity;
            if (tmp != (int)(0))
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(25, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(tmp, writer);
            }
        }
    } // end of Write()

    /// <summary>
    /// Decodes a PlayerContainer from the current message. It either fills the instance passed in
    /// or, when obj is null, creates one lazily the first time a field arrives. Fields may come in
    /// any order and may repeat. For scalars the last occurrence wins, while Map bytes and list
    /// items accumulate onto what is already there.
    /// </summary>
    private static SollaRix.Services.Containers.Credentials.PlayerContainer Read(SollaRix.Services.Containers.Credentials.PlayerContainer obj, global::ProtoBuf.ProtoReader reader)
    {
        // These locals hold the decoded enum values outside the loop. Each is set by its switch
        // and then copied to the property, starting from underlying value 0.
        SollaRix.Services.Enums.Network.OperationResult vOpResult = (SollaRix.Services.Enums.Network.OperationResult)0;
        SollaRix.Services.Enums.Player.PlayerTypes vPlayerType = (SollaRix.Services.Enums.Player.PlayerTypes)0;
        int num;
        // ReadFieldHeader returns the next field number, or 0 or less once the current message or
        // sub-message ends. The loop therefore stops at the right boundary even when this Read
        // runs nested inside another message.
        while ((num = reader.ReadFieldHeader()) > 0)
        {
            switch (num)
            {
                case 1:
                    // Every case repeats the null check so the object is created only once, on
                    // whichever field is seen first. NoteObject registers the new instance with
                    // the reader right away, before any field is assigned to it.
                    if ((object)obj == null)
                    {
                        global::ProtoBuf.ProtoReader.NoteObject(obj = new SollaRix.Services.Containers.Credentials.PlayerContainer(), reader);
                    }
                    {
                        // The int from the wire is wrapped in a non-null int?. ClanId therefore
                        // becomes null only if field 1 is absent and the instance already had
                        // null.
                        int? val = reader.ReadInt32();
                        obj.ClanId = val;
                    }
                    break;
                case 2:
                    if ((object)obj == null)
                    {
                        global::ProtoBuf.ProtoReader.NoteObject(obj = new SollaRix.Services.Containers.Credentials.PlayerContainer(), reader);
                    }
                    {
                        int val = reader.ReadInt32();
                        obj.Crystals = val;
                    }
                    break;
                case 3:
                    if ((object)obj == null)
                    {
                        global::ProtoBuf.ProtoReader.NoteObject(obj = new SollaRix.Services.Containers.Credentials.PlayerContainer(), reader);
                    }
                    {
                        int val = reader.ReadInt32();
                        obj.CurrentLevel = val;
                    }
                    break;
                case 4:
                    if ((object)obj == null)
                    {
                        global::ProtoBuf.ProtoReader.NoteObject(obj = new SollaRix.Services.Containers.Credentials.PlayerContainer(), reader);
                    }
                    {
                        // A null result leaves DebugMessage unchanged, so a pre-existing value on
                        // a passed-in instance survives. Otherwise the decoded string replaces it.
                        string val = reader.ReadString();
                        if (val != null)
                        {
                            obj.DebugMessage = val;
                        }
                    }
                    break;
                case 5:
                    if ((object)obj == null)
                    {
                        global::ProtoBuf.ProtoReader.NoteObject(obj = new SollaRix.Services.Containers.Credentials.PlayerContainer(), reader);
                    }
                    {
                        // ReadSingle expects the Fixed32 wire type that Write uses for Energy, so
                        // the four bytes come back as the same float bit pattern.
                        float val = reader.ReadSingle();
                        obj.Energy = val;
                    }
                    break;
                case 6:
                    if ((object)obj == null)
                    {
                        global::ProtoBuf.ProtoReader.NoteObject(obj = new SollaRix.Services.Containers.Credentials.PlayerContainer(), reader);
                    }
                    {
                        int val = reader.ReadInt32();
                        obj.Experience = val;
                    }
                    break;
                case 7:
                    if ((object)obj == null)
                    {
                        global::ProtoBuf.ProtoReader.NoteObject(obj = new SollaRix.Services.Containers.Credentials.PlayerContainer(), reader);
                    }
                    {
                        int val = reader.ReadInt32();
                        obj.Gold = val;
                    }
                    break;
                case 8:
                    if ((object)obj == null)
                    {
                        global::ProtoBuf.ProtoReader.NoteObject(obj = new SollaRix.Services.Containers.Credentials.PlayerContainer(), reader);
                    }
                    {
                        int val = reader.ReadInt32();
                        obj.Id = val;
                    }
                    break;
                case 9:
                    if ((object)obj == null)
                    {
                        global::ProtoBuf.ProtoReader.NoteObject(obj = new SollaRix.Services.Containers.Credentials.PlayerContainer(), reader);
                    }
                    {
                        // BclHelpers.ReadDateTime consumes the nested message that Write produced
                        // for field 9 and turns it back into a DateTime.
                        global::System.DateTime val = global::ProtoBuf.BclHelpers.ReadDateTime(reader);
                        obj.LastEnergyUpdateTime = val;
                    }
                    break;
                case 10:
                    if ((object)obj == null)
                    {
                        global::ProtoBuf.ProtoReader.NoteObject(obj = new SollaRix.Services.Containers.Credentials.PlayerContainer(), reader);
                    }
                    {
                        global::System.DateTime val = global::ProtoBuf.BclHelpers.ReadDateTime(reader);
                        obj.LastEntryDate = val;
                    }
                    break;
                case 11:
                    if ((object)obj == null)
                    {
                        global::ProtoBuf.ProtoReader.NoteObject(obj = new SollaRix.Services.Containers.Credentials.PlayerContainer(), reader);
                    }
                    {
                        string val = reader.ReadString();
                        if (val != null)
                        {
                            obj.Login = val;
                        }
                    }
                    break;
                case 12:
                    if ((object)obj == null)
                    {
                        global::ProtoBuf.ProtoReader.NoteObject(obj = new SollaRix.Services.Containers.Credentials.PlayerContainer(), reader);
                    }
                    {
                        int val = reader.ReadInt32();
                        obj.Mana = val;
                    }
                    break;
                case 13:
                    if ((object)obj == null)
                    {
                        global::ProtoBuf.ProtoReader.NoteObject(obj = new SollaRix.Services.Containers.Credentials.PlayerContainer(), reader);
                    }
                    {
                        // AppendBytes joins the incoming block to any bytes already in obj.Map
                        // rather than replacing them. For example, an existing 3-byte Map followed
                        // by a 2-byte field 13 gives a 5-byte array, and two field-13 entries in
                        // one message are concatenated the same way.
                        byte[] val = global::ProtoBuf.ProtoReader.AppendBytes(obj.Map, reader);
                        if (val != null)
                        {
                            obj.Map = val;
                        }
                    }
                    break;
                case 14:
                    if ((object)obj == null)
                    {
                        global::ProtoBuf.ProtoReader.NoteObject(obj = new SollaRix.Services.Containers.Credentials.PlayerContainer(), reader);
                    }
                    {
                        // The wire number is mapped back explicitly rather than cast, so only 0 to
                        // 3 are accepted. Any other number, such as 7 from a newer sender, goes to
                        // ThrowEnumException.
                        int val = reader.ReadInt32();
                        switch (val)
                        {
                            case ((int)(0)): vOpResult = SollaRix.Services.Enums.Network.OperationResult.Nop; break;
                            case ((int)(1)): vOpResult = SollaRix.Services.Enums.Network.OperationResult.Ok; break;
                            case ((int)(2)): vOpResult = SollaRix.Services.Enums.Network.OperationResult.Error; break;
                            case ((int)(3)): vOpResult = SollaRix.Services.Enums.Network.OperationResult.Warning; break;
                            default: reader.ThrowEnumException(typeof(SollaRix.Services.Enums.Network.OperationResult), val); break;
                        }
                        // The property is set from the local after the switch. A field-14 entry
                        // decoded later overwrites an earlier one.
                        obj.OpResult = vOpResult;
                    }
                    break;
                case 15:
                    if ((object)obj == null)
                    {
                        global::ProtoBuf.ProtoReader.NoteObject(obj = new SollaRix.Services.Containers.Credentials.PlayerContainer(), reader);
                    }
                    {
                        bool val = reader.ReadBoolean();
                        obj.PermanentBan = val;
                    }
                    break;
                case 16:
                    if ((object)obj == null)
                    {
                        global::ProtoBuf.ProtoReader.NoteObject(obj = new SollaRix.Services.Containers.Credentials.PlayerContainer(), reader);
                    }
                    {
                        // Wire value 0 is not listed, so it falls to the default branch and
                        // ThrowEnumException, even though Write never emits 0 for PlayerType.
                        int val = reader.ReadInt32();
                        switch (val)
                        {
                            case ((int)(1)): vPlayerType = SollaRix.Services.Enums.Player.PlayerTypes.Human; break;
                            case ((int)(2)): vPlayerType = SollaRix.Services.Enums.Player.PlayerTypes.Pc; break;
                            default: reader.ThrowEnumException(typeof(SollaRix.Services.Enums.Player.PlayerTypes), val); break;
                        }
                        obj.PlayerType = vPlayerType;
                    }
                    break;
                case 17:
                    if ((object)obj == null)
                    {
                        global::ProtoBuf.ProtoReader.NoteObject(obj = new SollaRix.Services.Containers.Credentials.PlayerContainer(), reader);
                    }
                    {
                        int val = reader.ReadInt32();
                        obj.ProfileState = val;
                    }
                    break;
                case 18:
                    if ((object)obj == null)
                    {
                        global::ProtoBuf.ProtoReader.NoteObject(obj = new SollaRix.Services.Containers.Credentials.PlayerContainer(), reader);
                    }
                    {
                        int val = reader.ReadInt32();
                        obj.Rating = val;
                    }
                    break;
                case 19:
                    if ((object)obj == null)
                    {
                        global::ProtoBuf.ProtoReader.NoteObject(obj = new SollaRix.Services.Containers.Credentials.PlayerContainer(), reader);
                    }
                    {
                        global::System.DateTime val = global::ProtoBuf.BclHelpers.ReadDateTime(reader);
                        obj.RegistrationDate = val;
                    }
                    break;
                case 20:
                    if ((object)obj == null)
                    {
                        global::ProtoBuf.ProtoReader.NoteObject(obj = new SollaRix.Services.Containers.Credentials.PlayerContainer(), reader);
                    }
                    {
                        // reusedVal remembers the list the object already had. The check after the
                        // loop then assigns the property only when a new list had to be created.
                        // An existing list is simply extended with the incoming items.
                        global::System.Collections.Generic.List<SollaRix.Services.Containers.Credentials.CoolDownItem> val = obj.ShieldCooldownRemainsList;
                        global::System.Collections.Generic.List<SollaRix.Services.Containers.Credentials.CoolDownItem> reusedVal = val;
                        if (val == null) val = new global::System.Collections.Generic.List<SollaRix.Services.Containers.Credentials.CoolDownItem>();
                        // The field number is captured so the do/while can keep pulling
                        // consecutive entries of the same field without going back through the
                        // outer switch.
                        int fieldNumber = reader.FieldNumber;
                        do
                        {
                            // Each element is a length-prefixed sub-message. StartSubItem limits
                            // the nested Read to that length, and EndSubItem checks that it was
                            // fully consumed before the next header is read.
                            global::ProtoBuf.SubItemToken tok = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                            // The nested Read is given null rather than an existing item, and
                            // whatever it returns is added to the list in wire order.
                            SollaRix.Services.Containers.Credentials.CoolDownItem item = Read((SollaRix.Services.Containers.Credentials.CoolDownItem)null, reader);
                            global::ProtoBuf.ProtoReader.EndSubItem(tok, reader);
                            // TryReadFieldHeader only moves on when the next header is field 20
                            // again. For a different field it stops without consuming the header,
                            // so the outer while loop picks that field up normally.
                            val.Add(item);
                        }
                        while (reader.TryReadFieldHeader(fieldNumber));
                        // This is true only when the list was created above because the property
                        // was null. Assigning at that point attaches the new list, while a reused
                        // list is already the property's value.
                        if (((object)reusedVal) != ((object)val))
                        {
                            if (val != null) obj.ShieldCooldownRemainsList = val;
                        }
                    }
                    break;
                case 21:
                    if ((object)obj == null)
                    {
                        global::ProtoBuf.ProtoReader.NoteObject(obj = new SollaRix.Services.Containers.Credentials.PlayerContainer(), reader);
                    }
                    {
                        // A TimeSpan read here replaces ShieldRemains. An absent field 21 leaves
                        // it at whatever the instance already held.
                        global::System.TimeSpan val = global::ProtoBuf.BclHelpers.ReadTimeSpan(reader);
                        obj.ShieldRemains = val;
                    }
                    break;
                case 22:
                    if ((object)obj == null)
                    {
                        global::ProtoBuf.ProtoReader.NoteObject(obj = new SollaRix.Services.Containers.Credentials.PlayerContainer(), reader);
                    }
                    {
                        // The decoded DateTime is wrapped in a non-null Nullable, the reverse of
                        // Write, which emits field 22 only when SilenceTo has a value.
                        global::System.Nullable<global::System.DateTime> val = new global::System.Nullable<global::System.DateTime>(global::ProtoBuf.BclHelpers.ReadDateTime(reader));
                        obj.SilenceTo = val;
                    }
                    break;
                case 23:
                    if ((object)obj == null)
                    {
                        global::ProtoBuf.ProtoReader.NoteObject(obj = new SollaRix.Services.Containers.Credentials.PlayerContainer(), reader);
                    }
                    {
                        int val = reader.ReadInt32();
                        obj.TowerHouseGoldCapacity = val;
                    }
                    break;
                case 24:
                    if ((object)obj == null)
                    {
                        global::ProtoBuf.ProtoReader.NoteObject(obj = new SollaRix.Services.Containers.Credentials.PlayerContainer(), reader);
                    }
                    {
                        int val = reader.ReadInt32();
                        obj.TowerHouseLevel = val;
                    }
                    break;
                case 25:
                    if ((object)obj == null)
                    {
                        global::ProtoBuf.ProtoReader.NoteObject(obj = new SollaRix.Services.Containers.Credentials.PlayerContainer(), reader);
                    }
                    {
                        int val = reader.ReadInt32();
                        obj.TowerHouseManaCapacity = val;
                    }
                    break;
                // Unknown field numbers are still treated as proof that a message exists, so the
                // object is created before the field is discarded.
                default:
                    if ((object)obj == null)
                    {
                        global::ProtoBuf.ProtoReader.NoteObject(obj = new SollaRix.Services.Containers.Credentials.PlayerContainer(), reader);
                    }
                    // SkipField consumes the unknown field according to its wire type. Data from a
                    // sender with extra fields is read without error, but those values are lost.
                    reader.SkipField();
                    break;
            }
        }
        // An empty message, one with no fields at all, still yields a new registered instance
        // rather than null when no obj was passed in.
        if ((object)obj == null)
        {
            global::ProtoBuf.ProtoReader.NoteObject(obj = new SollaRix.Services.Containers.Credentials.PlayerContainer(), reader);
        }
        return obj;
    } // end of Read(SollaRix.Services.Containers.Credentials.PlayerContainer, global::ProtoBuf.ProtoReader)
    /// <summary>
    /// Encodes a ReconnectRequestContainer as two varint fields, Id as 1 and Token as 2. Each is
    /// omitted when it is zero, and subclasses are rejected by the exact type check.
    /// </summary>
    private static void Write(SollaRix.Services.Containers.Credentials.ReconnectRequestContainer obj, global::ProtoBuf.ProtoWriter writer)
    {
        if ((object)((object)obj).GetType() != (object)typeof(SollaRix.Services.Containers.Credentials.ReconnectRequestContainer))
        {
            global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(SollaRix.Services.Containers.Credentials.ReconnectRequestContainer), ((object)obj).GetType());
        }
        {
            // Id 0 produces no bytes. Read then leaves Id at the instance's existing value, so 0
            // and absent cannot be told apart.
            int tmp = obj.Id;
            if (tmp != (int)(0))
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(tmp, writer);
            }
        }
        {
            // Token follows the same zero-skip rule. An all-zero request is encoded as an empty
            // message.
            int tmp = obj.Token;
            if (tmp != (int)(0))
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(tmp, writer);
            }
        }
    } // end of Write()

    /// <summary>
    /// Decodes a ReconnectRequestContainer, creating it on the first field when obj is null. Id and
    /// Token take the last value seen, and unknown fields are skipped.
    /// </summary>
    private static SollaRix.Services.Containers.Credentials.ReconnectRequestContainer Read(SollaRix.Services.Containers.Credentials.ReconnectRequestContainer obj, global::ProtoBuf.ProtoReader reader)
    {
        int num;
        // The loop stops at the end of the current message boundary, so this works both at the top
        // level and as a nested sub-item.
        while ((num = reader.ReadFieldHeader()) > 0)
        {
            switch (num)
            {
                case 1:
                    if ((object)obj == null)
                    {
                        global::ProtoBuf.ProtoReader.NoteObject(obj = new SollaRix.Services.Containers.Credentials.ReconnectRequestContainer(), reader);
                    }
                    {
                        int val = reader.ReadInt32();
                        obj.Id = val;
                    }
                    break;
                case 2:
                    if ((object)obj == null)
                    {
                        global::ProtoBuf.ProtoReader.NoteObject(obj = new SollaRix.Services.Containers.Credentials.ReconnectRequestContainer(), reader);
                    }
                    {
                        int val = reader.ReadInt32();
                        obj.Token = val;
                    }
                    break;
                // Unknown fields still cause the instance to be created, then are skipped by wire
                // type.
                default:
                    if ((object)obj == null)
                    {
                        global::ProtoBuf.ProtoReader.NoteObject(obj = new SollaRix.Services.Containers.Credentials.ReconnectRequestContainer(), reader);
                    }
                    reader.SkipField();
                    break;
            }
        }
        // An empty message returns a fresh instance rather than null when no obj was supplied.
        if ((object)obj == null)
        {
            global::ProtoBuf.ProtoReader.NoteObject(obj = new SollaRix.Services.Containers.Credentials.ReconnectRequestContainer(), reader);
        }
        return obj;
    } // end of Read(SollaRix.Services.Containers.Credentials.ReconnectRequestContainer, global::ProtoBuf.ProtoReader)
    /// <summary>
    /// Encodes a ReconnectResponseContainer as Id in field 1 and ReconnectResult in field 2. Each
    /// is skipped when its underlying value is 0.
    /// </summary>
    private static void Write(SollaRix.Services.Containers.Credentials.ReconnectResponseContainer obj, global::ProtoBuf.ProtoWriter writer)
    {
        if ((object)((object)obj).GetType() != (object)typeof(SollaRix.Services.Containers.Credentials.ReconnectResponseContainer))
        {
            global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(SollaRix.Services.Containers.Credentials.ReconnectResponseContainer), ((object)obj).GetType());
        }
        {
            int tmp = obj.Id;
            if (tmp != (int)(0))
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(tmp, writer);
            }
        }
        {
            // The write happens only for a non-zero underlying value. Once it happens, the switch
            // sends each named member as a fixed wire number instead of the raw enum value.
            SollaRix.Services.Enums.Credentials.ReconnectResult tmp = obj.ReconnectResult;
            if (tmp != (SollaRix.Services.Enums.Credentials.ReconnectResult)(0))
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, writer);
                // The mapping Success→0, PlayerNotFoundInGame→1, PlayerNotFoundInDb→2,
                // InvalidToken→3, UnknownError→4 must mirror the decode switch in Read. Any other
                // value throws after the field header has been written.
                switch (tmp)
                {
                    case SollaRix.Services.Enums.Credentials.ReconnectResult.Success:
                        global::ProtoBuf.ProtoWriter.WriteInt32(((int)(0)), writer);
                        break;
                    case SollaRix.Services.Enums.Credentials.ReconnectResult.PlayerNotFoundInGame:
                        global::ProtoBuf.ProtoWriter.WriteInt32(((int)(1)), writer);
                        break;
                    case SollaRix.Services.Enums.Credentials.ReconnectResult.PlayerNotFoundInDb:
                        global::ProtoBuf.ProtoWriter.WriteInt32(((int)(2)), writer);
                        break;
                    case SollaRix.Services.Enums.Credentials.ReconnectResult.InvalidToken:
                        global::ProtoBuf.ProtoWriter.WriteInt32(((int)(3)), writer);
                        break;
                    case SollaRix.Services.Enums.Credentials.ReconnectResult.UnknownError:
                        global::ProtoBuf.ProtoWriter.WriteInt32(((int)(4)), writer);
                        break;
                    default:
                        global::ProtoBuf.ProtoWriter.ThrowEnumException(writer, tmp);
                        break;
                }
            }
        }
    } // end of Write()

    /// <summary>
    /// Decodes a ReconnectResponseContainer. The object is created lazily on the first field and an
    /// empty one is returned for an empty message. Field 2 is translated back through the fixed
    /// wire-number mapping, and unknown fields are skipped.
    /// </summary>
    private static SollaRix.Services.Containers.Credentials.ReconnectResponseContainer Read(SollaRix.Services.Containers.Credentials.ReconnectResponseContainer obj, global::ProtoBuf.ProtoReader reader)
    {
        // This local holds the decoded result. It starts at underlying value 0 and is overwritten
        // by the switch before being copied to the property.
        SollaRix.Services.Enums.Credentials.ReconnectResult vReconnectResult = (SollaRix.Services.Enums.Credentials.ReconnectResult)0;
        int num;
        while ((num = reader.ReadFieldHeader()) > 0)
        {
            switch (num)
            {
                case 1:
                    if ((object)obj == null)
                    {
                        global::ProtoBuf.ProtoReader.NoteObject(obj = new SollaRix.Services.Containers.Credentials.ReconnectResponseContainer(), reader);
                    }
                    {
                        int val = reader.ReadInt32();
                        obj.Id = val;
                    }
                    break;
                case 2:
                    if ((object)obj == null)
                    {
                        global::ProtoBuf.ProtoReader.NoteObject(obj = new SollaRix.Services.Containers.Credentials.ReconnectResponseContainer(), reader);
                    }
                    {
                        int val = reader.ReadInt32();
                        // Only wire numbers 0 to 4 are accepted. Any other number goes to
                        // ThrowEnumException, so a sender with additional result members cannot be
                        // read by this code.
                        switch (val)
                        {
                            case ((int)(0)): vReconnectResult = SollaRix.Services.Enums.Credentials.ReconnectResult.Success; break;
                            case ((int)(1)): vReconnectResult = SollaRix.Services.Enums.Credentials.ReconnectResult.PlayerNotFoundInGame; break;
                            case ((int)(2)): vReconnectResult = SollaRix.Services.Enums.Credentials.ReconnectResult.PlayerNotFoundInDb; break;
                            case ((int)(3)): vReconnectResult = SollaRix.Services.Enums.Credentials.ReconnectResult.InvalidToken; break;
                            case ((int)(4)): vReconnectResult = SollaRix.Services.Enums.Credentials.ReconnectResult.UnknownError; break;
                            default: reader.ThrowEnumException(typeof(SollaRix.Services.Enums.Credentials.ReconnectResult), val); break;
                        }
                        // A later field-2 entry in the same message overwrites the earlier result.
                        obj.ReconnectResult = vReconnectResult;
                    }
                    break;
                default:
                    if ((object)obj == null)
                    {
                        global::ProtoBuf.ProtoReader.NoteObject(obj = new SollaRix.Services.Containers.Credentials.ReconnectResponseContainer(), reader);
                    }
                    reader.SkipField();
                    break;
            }
        }
        // Reached only when no header was read at all and no obj was passed in. The new instance
        // is still registered with NoteObject before it is returned.
        if ((object)obj == null)
        {
            global::ProtoBuf.ProtoReader.NoteObject(obj = new SollaRix.Services.Containers.Credentials.ReconnectResponseContainer(), reader);
        }
        return obj;
    } // end of Read(SollaRix.Services.Containers.Credentials.ReconnectResponseContainer, global::ProtoBuf.ProtoReader)
}
