public sealed partial class NetworkContainersSerializer : ProtoBuf.Meta.TypeModel
{


    #region Utilities for SollaRix.Services.Containers.Chat.ChatMessagesListContainer



    #region Write

    /// <summary>
    /// Encodes a ChatMessagesListContainer as protobuf fields 1 to 3, in ascending order, and
    /// writes each field only when it holds a non-default value. The Read overload below must use
    /// the same field numbers and wire types, because those numbers are the contract between the
    /// sender and the receiver. obj must not be null, since its GetType is called before anything
    /// else.
    /// </summary>
    private static void Write(SollaRix.Services.Containers.Chat.ChatMessagesListContainer obj, ProtoBuf.ProtoWriter dest)
    {

        // The type must match exactly. An instance of a subclass fails here instead of being
        // written with only the base fields, so a subclass needs its own handling in the model.
        if (obj.GetType() != typeof(SollaRix.Services.Containers.Chat.ChatMessagesListContainer))
        {
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(SollaRix.Services.Containers.Chat.ChatMessagesListContainer), obj.GetType());
        }




        // A null list writes nothing, and an empty list also writes nothing because the loop has
        // no items. The reader cannot tell these two cases apart, so after reading, the property
        // holds whatever the constructor set.
        var chatMessageContainerList_local =  obj.ChatMessageContainerList;
        if (chatMessageContainerList_local != null)
        {
            System.Collections.Generic.List<SollaRix.Services.Containers.Chat.ChatMessageContainer> chatMessageContainerList = chatMessageContainerList_local;
            // Each element becomes its own field-1 record rather than one packed block. A list of
            // three messages produces three field-1 headers, and Read gathers them back into a
            // single list.
            foreach (var item in chatMessageContainerList)
            {

                // WireType.String marks a length-delimited payload. StartSubItem and EndSubItem
                // bracket the nested message so that its length can be recorded around the bytes
                // that Write emits.
                ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, dest);
                ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(item, dest);
                // The ChatMessageContainer overload of Write is picked by the static type of item,
                // so each element is encoded by its own type's writer.
                NetworkContainersSerializer.Write(item, dest);
                ProtoBuf.ProtoWriter.EndSubItem(token, dest);
            }
        }



        // Only null is skipped here, so any non-null DebugMessage is sent under field 2.
        var debugMessage_local =  obj.DebugMessage;
        if (debugMessage_local != null)
        {
            System.String debugMessage = debugMessage_local;

            ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, dest);
            ProtoBuf.ProtoWriter.WriteString(debugMessage, dest);
        }



        // The enum goes out as the integer from this switch table, not as a cast of its underlying
        // value. For example, Error is always sent as 2, so the Read table must map 2 back to
        // Error.
        SollaRix.Services.Enums.Network.OperationResult opResult = obj.OpResult; // opResult enum
        // A value equal to the enum's default (numeric zero) is not written at all. The receiver
        // then keeps whatever OpResult its instance already holds.
        if (opResult != default) 
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, dest);
            switch (opResult) {
                case SollaRix.Services.Enums.Network.OperationResult.Nop: ProtoBuf.ProtoWriter.WriteInt32(0, dest); break;
                case SollaRix.Services.Enums.Network.OperationResult.Ok: ProtoBuf.ProtoWriter.WriteInt32(1, dest); break;
                case SollaRix.Services.Enums.Network.OperationResult.Error: ProtoBuf.ProtoWriter.WriteInt32(2, dest); break;
                case SollaRix.Services.Enums.Network.OperationResult.Warning: ProtoBuf.ProtoWriter.WriteInt32(3, dest); break;
                // Any value outside the four listed members, such as an arbitrary integer cast to
                // the enum, raises an error instead of being written.
                default: ProtoBuf.ProtoWriter.ThrowEnumException(dest, opResult); break;
            }
        }
    }


    #endregion

    #region Read

    /// <summary>
    /// Decodes fields until ReadFieldHeader returns 0, which marks the end of the current message
    /// or sub-message. obj may be null: an instance is then created on the first field, or after
    /// the loop if there are no fields. When obj is supplied, the fields read are merged into it,
    /// and fields absent from the stream keep their current values.
    /// </summary>
    private static SollaRix.Services.Containers.Chat.ChatMessagesListContainer Read(SollaRix.Services.Containers.Chat.ChatMessagesListContainer obj, ProtoBuf.ProtoReader source)
    {
        // Declared outside the loop so that the enum case fills one local from the switch and then
        // copies it to the property.
        SollaRix.Services.Enums.Network.OperationResult opResult = default;

        for (int fieldNumber = source.ReadFieldHeader(); fieldNumber > 0; fieldNumber = source.ReadFieldHeader())
        {
            // Fields may arrive in any order. If the same scalar field appears twice, the later
            // value overwrites the earlier one.
            switch (fieldNumber) {
                case 1:
                    {

                        // The instance is created lazily inside each case, so obj stays null until
                        // a field is actually seen. NoteObject registers the new instance with the
                        // reader as soon as it exists.
                        if (obj == null)
                        {
                            ProtoBuf.ProtoReader.NoteObject((obj = new SollaRix.Services.Containers.Chat.ChatMessagesListContainer()), source);
                        }




                        // An existing list is reused and appended to, not replaced. Reading a
                        // stream with three messages into an object that already holds two leaves
                        // it with five.
                        var chatMessageContainerList =  obj.ChatMessageContainerList;
                        var oldVal = chatMessageContainerList;
                        if (chatMessageContainerList == null)
                        {
                            chatMessageContainerList = new System.Collections.Generic.List<SollaRix.Services.Containers.Chat.ChatMessageContainer>();
                        }
                        {
                            // Records the field number just read so the loop below can keep
                            // consuming consecutive records of the same field.
                            int newFieldNumber = source.FieldNumber;
                            // TryReadFieldHeader consumes the next header only when it carries
                            // this same field number, and otherwise leaves it for the outer loop.
                            // Three consecutive field-1 records are read in one pass here. A
                            // field-1 record that arrives after field 2 re-enters this case and is
                            // appended to the same list.
                            do
                            {
                                ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(source);
                                // null is passed, so the nested Read is given no existing item to
                                // merge into and each record is decoded as a separate element.
                                SollaRix.Services.Containers.Chat.ChatMessageContainer item = NetworkContainersSerializer.Read((SollaRix.Services.Containers.Chat.ChatMessageContainer)null, source);
                                ProtoBuf.ProtoReader.EndSubItem(token, source);
                                // Elements are appended in stream order, which is the order Write
                                // produced them, so the list order survives the round trip.
                                chatMessageContainerList.Add(item);


                            } while (source.TryReadFieldHeader(newFieldNumber));
                        }
                        var newVal = chatMessageContainerList;
                        // The setter runs only when a new list was allocated above. When the
                        // object already had a list, items were added in place and no assignment
                        // is needed.
                        if (oldVal != newVal) obj.ChatMessageContainerList = newVal;




                    }
                    break;
                case 2:
                    {

                        if (obj == null)
                        {
                            ProtoBuf.ProtoReader.NoteObject((obj = new SollaRix.Services.Containers.Chat.ChatMessagesListContainer()), source);
                        }

                        // Only a non-null result is assigned, so this case never clears a
                        // DebugMessage already present on a supplied obj.
                        string debugMessage = source.ReadString();
                        if (debugMessage != null)
                        {
                            obj.DebugMessage = debugMessage;
                        }
                    }
                    break;
                case 3:
                    {

                        if (obj == null)
                        {
                            ProtoBuf.ProtoReader.NoteObject((obj = new SollaRix.Services.Containers.Chat.ChatMessagesListContainer()), source);
                        }
                        int opResultValue = source.ReadInt32();
                        // Maps the wire integer back through the same table Write uses: 0 to Nop,
                        // 1 to Ok, 2 to Error and 3 to Warning. A value such as 7 raises an error
                        // instead of being skipped, which ends the whole read.
                        switch (opResultValue) {
                            case 0: opResult = SollaRix.Services.Enums.Network.OperationResult.Nop; break;
                            case 1: opResult = SollaRix.Services.Enums.Network.OperationResult.Ok; break;
                            case 2: opResult = SollaRix.Services.Enums.Network.OperationResult.Error; break;
                            case 3: opResult = SollaRix.Services.Enums.Network.OperationResult.Warning; break;
                            default: source.ThrowEnumException(typeof(SollaRix.Services.Enums.Network.OperationResult), opResultValue); break;
                        }
                        // OpResult is assigned whenever field 3 is present, even when the decoded
                        // value equals the enum's default.
                        obj.OpResult = opResult;
                        break;
                    }
                default:
                    {

                        if (obj == null)
                        {
                            ProtoBuf.ProtoReader.NoteObject((obj = new SollaRix.Services.Containers.Chat.ChatMessagesListContainer()), source);
                        }

                        // Unknown field numbers are consumed and dropped, so a stream with extra
                        // fields still reads. Those values are not kept on obj, so writing the
                        // object again does not reproduce them.
                        source.SkipField();
                    }
                    break;
            }
        }

        // Covers a message with no fields at all, so the method never returns null. An empty
        // sub-message still yields a fresh container with constructor defaults.
        if (obj == null)
        {
            ProtoBuf.ProtoReader.NoteObject((obj = new SollaRix.Services.Containers.Chat.ChatMessagesListContainer()), source);
        }


        return obj;
    }


    #endregion

    #endregion


    #region Utilities for SollaRix.Services.Containers.Credentials.CoolDownItem



    #region Write

    /// <summary>
    /// Writes CooldownTimeSpan as field 1 and ShieldId as field 2, and omits each one when it holds
    /// its default. obj must be non-null and of exactly this type.
    /// </summary>
    private static void Write(SollaRix.Services.Containers.Credentials.CoolDownItem obj, ProtoBuf.ProtoWriter dest)
    {

        if (obj.GetType() != typeof(SollaRix.Services.Containers.Credentials.CoolDownItem))
        {
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(SollaRix.Services.Containers.Credentials.CoolDownItem), obj.GetType());
        }


        System.TimeSpan cooldownTimeSpan = obj.CooldownTimeSpan;
        // TimeSpan.Zero counts as absent, so a zero cooldown is not sent and the reader keeps the
        // starting value of its instance.
        if (cooldownTimeSpan != default)  // CoolDownItem.CooldownTimeSpan != default
        { 
            // BclHelpers encodes the TimeSpan as a nested message. That is why the header uses the
            // length-delimited WireType.String rather than a varint.
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, dest);
            ProtoBuf.BclHelpers.WriteTimeSpan(cooldownTimeSpan, dest);
        }






        int shieldId = obj.ShieldId;
        if (shieldId != default)  // CoolDownItem.ShieldId != default
        { 
            // Written as a plain varint int32. A value of 5 takes one byte, while a negative
            // ShieldId takes ten bytes because protobuf int32 negatives are sign-extended to 64
            // bits.
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(shieldId, dest);
        }


    }


    #endregion

    #region Read

    /// <summary>
    /// Uses the same loop shape as the other Read methods: create the object lazily, set one
    /// property per known field, skip the rest, and create an empty instance if the stream held
    /// nothing.
    /// </summary>
    private static SollaRix.Services.Containers.Credentials.CoolDownItem Read(SollaRix.Services.Containers.Credentials.CoolDownItem obj, ProtoBuf.ProtoReader source)
    {

        for (int fieldNumber = source.ReadFieldHeader(); fieldNumber > 0; fieldNumber = source.ReadFieldHeader())
        {
            switch (fieldNumber) {
                case 1:
                    {

                        if (obj == null)
                        {
                            ProtoBuf.ProtoReader.NoteObject((obj = new SollaRix.Services.Containers.Credentials.CoolDownItem()), source);
                        }

                        // Must mirror the WriteTimeSpan call in Write, because the field holds
                        // BclHelpers' nested TimeSpan message rather than a raw number.
                        System.TimeSpan cooldownTimeSpan = ProtoBuf.BclHelpers.ReadTimeSpan(source);
                        obj.CooldownTimeSpan = cooldownTimeSpan;


                    }
                    break;
                case 2:
                    {

                        if (obj == null)
                        {
                            ProtoBuf.ProtoReader.NoteObject((obj = new SollaRix.Services.Containers.Credentials.CoolDownItem()), source);
                        }

                        int shieldId = source.ReadInt32();
                        // Assigned without a default check, so an explicit 0 in the stream
                        // overwrites a non-zero ShieldId on a supplied obj.
                        obj.ShieldId = shieldId;


                    }
                    break;
                default:
                    {

                        if (obj == null)
                        {
                            ProtoBuf.ProtoReader.NoteObject((obj = new SollaRix.Services.Containers.Credentials.CoolDownItem()), source);
                        }

                        // An unexpected field here, for example one written under a number this
                        // type does not know, is discarded without affecting CooldownTimeSpan or
                        // ShieldId.
                        source.SkipField();
                    }
                    break;
            }
        }

        // A message with no fields yields a new CoolDownItem whose properties hold their
        // constructor values.
        if (obj == null)
        {
            ProtoBuf.ProtoReader.NoteObject((obj = new SollaRix.Services.Containers.Credentials.CoolDownItem()), source);
        }


        return obj;
    }


    #endregion

    #endregion


    #region Utilities for SollaRix.Services.Containers.Credentials.EncryptionConfigContainer



    #region Write

    /// <summary>
    /// Writes four fields in order: DebugMessage as 1, EncryptSecretKey as 2, OpResult as 3 and
    /// UseEncryption as 4. The numbering differs from ChatMessagesListContainer, where DebugMessage
    /// is field 2, so field numbers cannot be copied between types.
    /// </summary>
    private static void Write(SollaRix.Services.Containers.Credentials.EncryptionConfigContainer obj, ProtoBuf.ProtoWriter dest)
    {

        if (obj.GetType() != typeof(SollaRix.Services.Containers.Credentials.EncryptionConfigContainer))
        {
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(SollaRix.Services.Containers.Credentials.EncryptionConfigContainer), obj.GetType());
        }


        var debugMessage_local =  obj.DebugMessage;
        if (debugMessage_local != null)
        {
            System.String debugMessage = debugMessage_local;

            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, dest);
            ProtoBuf.ProtoWriter.WriteString(debugMessage, dest);
        }


        // Handled like DebugMessage: sent whenever it is non-null, with nothing here altering the
        // string before it is written.
        var encryptSecretKey_local =  obj.EncryptSecretKey;
        if (encryptSecretKey_local != null)
        {
            System.String encryptSecretKey = encryptSecretKey_local;

            ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, dest);
            ProtoBuf.ProtoWriter.WriteString(encryptSecretKey, dest);
        }



        // Uses the same integer table as the other OpResult writers, but under field 3 of this
        // message, and omits a default value.
        SollaRix.Services.Enums.Network.OperationResult opResult = obj.OpResult; // opResult enum
        if (opResult != default) 
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, dest);
            switch (opResult) {
                case SollaRix.Services.Enums.Network.OperationResult.Nop: ProtoBuf.ProtoWriter.WriteInt32(0, dest); break;
                case SollaRix.Services.Enums.Network.OperationResult.Ok: ProtoBuf.ProtoWriter.WriteInt32(1, dest); break;
                case SollaRix.Services.Enums.Network.OperationResult.Error: ProtoBuf.ProtoWriter.WriteInt32(2, dest); break;
                case SollaRix.Services.Enums.Network.OperationResult.Warning: ProtoBuf.ProtoWriter.WriteInt32(3, dest); break;
                default: ProtoBuf.ProtoWriter.ThrowEnumException(dest, opResult); break;
            }
        }



        bool useEncryption = obj.UseEncryption;
        // Only true is written. false is the default and produces no field, so a reader building a
        // new instance sees false by its absence.
        if (useEncryption)  // EncryptionConfigContainer.UseEncryption != default
        { 
            ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteBoolean(useEncryption, dest);
        }
    }


    #endregion

    #region Read

    /// <summary>
    /// Merges fields 1 to 4 into obj or into a new instance. The string cases skip null results,
    /// while the enum and bool cases assign their property whenever the field is present.
    /// </summary>
    private static SollaRix.Services.Containers.Credentials.EncryptionConfigContainer Read(SollaRix.Services.Containers.Credentials.EncryptionConfigContainer obj, ProtoBuf.ProtoReader source)
    {
        SollaRix.Services.Enums.Network.OperationResult opResult = default;

        for (int fieldNumber = source.ReadFieldHeader(); fieldNumber > 0; fieldNumber = source.ReadFieldHeader())
        {
            switch (fieldNumber) {
                case 1:
                    {

                        if (obj == null)
                        {
                            ProtoBuf.ProtoReader.NoteObject((obj = new SollaRix.Services.Containers.Credentials.EncryptionConfigContainer()), source);
                        }

                        string debugMessage = source.ReadString();
                        if (debugMessage != null)
                        {
                            obj.DebugMessage = debugMessage;
                        }
                    }
                    break;
                case 2:
                    {

                        if (obj == null)
                        {
                            ProtoBuf.ProtoReader.NoteObject((obj = new SollaRix.Services.Containers.Credentials.EncryptionConfigContainer()), source);
                        }

                        // A null result leaves any EncryptSecretKey already on a supplied obj
                        // unchanged.
                        string encryptSecretKey = source.ReadString();
                        if (encryptSecretKey != null)
                        {
                            obj.EncryptSecretKey = encryptSecretKey;
                        }
                    }
                    break;
                case 3:
                    {

                        if (obj == null)
                        {
                            ProtoBuf.ProtoReader.NoteObject((obj = new SollaRix.Services.Containers.Credentials.EncryptionConfigContainer()), source);
                        }
                        // Decoded with the same 0 to 3 table as the chat container's reader. A
                        // value outside that range raises an error.
                        int opResultValue = source.ReadInt32();
                        switch (opResultValue) {
                            case 0: opResult = SollaRix.Services.Enums.Network.OperationResult.Nop; break;
                            case 1: opResult = SollaRix.Services.Enums.Network.OperationResult.Ok; break;
                            case 2: opResult = SollaRix.Services.Enums.Network.OperationResult.Error; break;
                            case 3: opResult = SollaRix.Services.Enums.Network.OperationResult.Warning; break;
                            default: source.ThrowEnumException(typeof(SollaRix.Services.Enums.Network.OperationResult), opResultValue); break;
                        }
                        obj.OpResult = opResult;
                        break;
                    }
                case 4:
                    {

                        if (obj == null)
                        {
                            ProtoBuf.ProtoReader.NoteObject((obj = new SollaRix.Services.Containers.Credentials.EncryptionConfigContainer()), source);
                        }

                        // ReadBoolean decodes the varint written by WriteBoolean. An explicit
                        // false in the stream overwrites a true already present on obj.
                        bool useEncryption = source.ReadBoolean();
                        obj.UseEncryption = useEncryption;


                    }
                    break;
                default:
                    {

                        if (obj == null)
                        {
                            ProtoBuf.ProtoReader.NoteObject((obj = new SollaRix.Services.Containers.Credentials.EncryptionConfigContainer()), source);
                        }

                        // Skipping keeps the reader positioned at the next header, which the loop
                        // then reads.
                        source.SkipField();
                    }
                    break;
            }
        }

        // Guarantees a non-null result even when the sub-message was empty.
        if (obj == null)
        {
            ProtoBuf.ProtoReader.NoteObject((obj = new SollaRix.Services.Containers.Credentials.EncryptionConfigContainer()), source);
        }


        return obj;
    }


    #endregion

    #endregion


    #region Utilities for SollaRix.Services.Containers.Credentials.IdentityContainer



    #region Write

    /// <summary>
    /// Writes ten fields in ascending order: four strings as 1 to 4, Id as 5, three enums as 6 to
    /// 8, RaidTimeRemains as 9 and Token as 10. Each field is emitted only when it differs from its
    /// default.
    /// </summary>
    private static void Write(SollaRix.Services.Containers.Credentials.IdentityContainer obj, ProtoBuf.ProtoWriter dest)
    {

        if (obj.GetType() != typeof(SollaRix.Services.Containers.Credentials.IdentityContainer))
        {
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(SollaRix.Services.Containers.Credentials.IdentityContainer), obj.GetType());
        }


        // String fields 1 to 4 all follow the same rule: a null string is omitted, and any other
        // value is written length-prefixed.
        var clientUrl_local =  obj.ClientUrl;
        if (clientUrl_local != null)
        {
            System.String clientUrl = clientUrl_local;

            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, dest);
            ProtoBuf.ProtoWriter.WriteString(clientUrl, dest);
        }


        var clientVersion_local =  obj.ClientVersion;
        if (clientVersion_local != null)
        {
            System.String clientVersion = clientVersion_local;

            ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, dest);
            ProtoBuf.ProtoWriter.WriteString(clientVersion, dest);
        }


        var debugMessage_local =  obj.DebugMessage;
        if (debugMessage_local != null)
        {
            System.String debugMessage = debugMessage_local;

            ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, dest);
            ProtoBuf.ProtoWriter.WriteString(debugMessage, dest);
        }


        var deviceId_local =  obj.DeviceId;
        if (deviceId_local != null)
        {
            System.String deviceId = deviceId_local;

            ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.String, dest);
            ProtoBuf.ProtoWriter.WriteString(deviceId, dest);
        }


        // An Id of 0 is not written, so the receiver cannot tell 0 apart from a value that was
        // never set.
        int id = obj.Id;
        if (id != default)  // IdentityContainer.Id != default
        { 
            ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(id, dest);
        }



        // The login outcome has its own nine-entry table, from Success as 0 through
        // IncorrectClientPlatform as 8. Reordering these cases changes the wire contract and must
        // be matched in Read.
        SollaRix.Services.Enums.Credentials.PlayerLoginResult loginResult = obj.LoginResult; // loginResult enum
        // A result equal to the enum's default (numeric zero) is omitted, as with the other enum
        // fields.
        if (loginResult != default) 
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.Variant, dest);
            switch (loginResult) {
                case SollaRix.Services.Enums.Credentials.PlayerLoginResult.Success: ProtoBuf.ProtoWriter.WriteInt32(0, dest); break;
                case SollaRix.Services.Enums.Credentials.PlayerLoginResult.Banned: ProtoBuf.ProtoWriter.WriteInt32(1, dest); break;
                case SollaRix.Services.Enums.Credentials.PlayerLoginResult.AlreadyLogin: ProtoBuf.ProtoWriter.WriteInt32(2, dest); break;
                case SollaRix.Services.Enums.Credentials.PlayerLoginResult.InvalidPassword: ProtoBuf.ProtoWriter.WriteInt32(3, dest); break;
                case SollaRix.Services.Enums.Credentials.PlayerLoginResult.PlayerNotFound: ProtoBuf.ProtoWriter.WriteInt32(4, dest); break;
                case SollaRix.Services.Enums.Credentials.PlayerLoginResult.PlayerUnderAttack: ProtoBuf.ProtoWriter.WriteInt32(5, dest); break;
                case SollaRix.Services.Enums.Credentials.PlayerLoginResult.AttackEnded: ProtoBuf.ProtoWriter.WriteInt32(6, dest); break;
                case SollaRix.Services.Enums.Credentials.PlayerLoginResult.IncorrectClientVersion: ProtoBuf.ProtoWriter.WriteInt32(7, dest); break;
                case SollaRix.Services.Enums.Credentials.PlayerLoginResult.IncorrectClientPlatform: ProtoBuf.ProtoWriter.WriteInt32(8, dest); break;
                default: ProtoBuf.ProtoWriter.ThrowEnumException(dest, loginResult); break;
            }
        }



        SollaRix.Services.Enums.Network.OperationResult opResult = obj.OpResult; // opResult enum
        if (opResult != default) 
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(7, ProtoBuf.WireType.Variant, dest);
            switch (opResult) {
                case SollaRix.Services.Enums.Network.OperationResult.Nop: ProtoBuf.ProtoWriter.WriteInt32(0, dest); break;
                case SollaRix.Services.Enums.Network.OperationResult.Ok: ProtoBuf.ProtoWriter.WriteInt32(1, dest); break;
                case SollaRix.Services.Enums.Network.OperationResult.Error: ProtoBuf.ProtoWriter.WriteInt32(2, dest); break;
                case SollaRix.Services.Enums.Network.OperationResult.Warning: ProtoBuf.ProtoWriter.WriteInt32(3, dest); break;
                default: ProtoBuf.ProtoWriter.ThrowEnumException(dest, opResult); break;
            }
        }



        // The platform table maps None to 0, Dev to 1, IOS to 2 and Android to 3. An undefined
        // value raises an error instead of being sent.
        SollaRix.Services.Enums.Platform platform = obj.Platform; // platform enum
        if (platform != default) 
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(8, ProtoBuf.WireType.Variant, dest);
            switch (platform) {
                case SollaRix.Services.Enums.Platform.None: ProtoBuf.ProtoWriter.WriteInt32(0, dest); break;
                case SollaRix.Services.Enums.Platform.Dev: ProtoBuf.ProtoWriter.WriteInt32(1, dest); break;
                case SollaRix.Services.Enums.Platform.IOS: ProtoBuf.ProtoWriter.WriteInt32(2, dest); break;
                case SollaRix.Services.Enums.Platform.Android: ProtoBuf.ProtoWriter.WriteInt32(3, dest); break;
                default: ProtoBuf.ProtoWriter.ThrowEnumException(dest, platform); break;
            }
        }



        // Sent as a nested TimeSpan message under field 9. TimeSpan.Zero is omitted.
        System.TimeSpan raidTimeRemains = obj.RaidTimeRemains;
        if (raidTimeRemains != default)  // IdentityContainer.RaidTimeRemains != default
        { 
            ProtoBuf.ProtoWriter.WriteFieldHeader(9, ProtoBuf.WireType.String, dest);
            ProtoBuf.BclHelpers.WriteTimeSpan(raidTimeRemains, dest);
        }




        // This int is unrelated to the SubItemToken values used for nested messages. It is written
        // as a plain varint under field 10 and skipped when it is 0.
        int token = obj.Token;
        if (token != default)  // IdentityContainer.Token != default
        { 
            ProtoBuf.ProtoWriter.WriteFieldHeader(10, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(token, dest);
        }
    }


    #endregion

    #region Read

    /// <summary>
    /// Declares one enum local per enum field up front, and each is filled by its own switch before
    /// being assigned. The other cases copy the decoded value straight onto obj.
    /// </summary>
    private static SollaRix.Services.Containers.Credentials.IdentityContainer Read(SollaRix.Services.Containers.Credentials.IdentityContainer obj, ProtoBuf.ProtoReader source)
    {
        SollaRix.Services.Enums.Credentials.PlayerLoginResult loginResult = default;
        SollaRix.Services.Enums.Network.OperationResult opResult = default;
        SollaRix.Services.Enums.Platform platform = default;

        for (int fieldNumber = source.ReadFieldHeader(); fieldNumber > 0; fieldNumber = source.ReadFieldHeader())
        {
            switch (fieldNumber) {
                case 1:
                    {

                        if (obj == null)
                        {
                            ProtoBuf.ProtoReader.NoteObject((obj = new SollaRix.Services.Containers.Credentials.IdentityContainer()), source);
                        }

                        // Applies to fields 1 to 4 alike: a null result never clears the property
                        // on a supplied obj.
                        string clientUrl = source.ReadString();
                        if (clientUrl != null)
                        {
                            obj.ClientUrl = clientUrl;
                        }
                    }
                    break;
                case 2:
                    {

                        if (obj == null)
                        {
                            ProtoBuf.ProtoReader.NoteObject((obj = new SollaRix.Services.Containers.Credentials.IdentityContainer()), source);
                        }

                        string clientVersion = source.ReadString();
                        if (clientVersion != null)
                        {
                            obj.ClientVersion = clientVersion;
                        }
                    }
                    break;
                case 3:
                    {

                        if (obj == null)
                        {
                            ProtoBuf.ProtoReader.NoteObject((obj = new SollaRix.Services.Containers.Credentials.IdentityContainer()), source);
                        }

                        string debugMessage = source.ReadString();
                        if (debugMessage != null)
                        {
                            obj.DebugMessage = debugMessage;
                        }
                    }
                    break;
                case 4:
                    {

                        if (obj == null)
                        {
                            ProtoBuf.ProtoReader.NoteObject((obj = new SollaRix.Services.Containers.Credentials.IdentityContainer()), source);
                        }

                        string deviceId = source.ReadString();
                        if (deviceId != null)
                        {
                            obj.DeviceId = deviceId;
                        }
                    }
                    break;
                case 5:
                    {

                        if (obj == null)
                        {
                            ProtoBuf.ProtoReader.NoteObject((obj = new SollaRix.Services.Containers.Credentials.IdentityContainer()), source);
                        }

                        // Assigned without a zero check, so an explicit 0 in the stream replaces
                        // any Id already on obj.
                        int id = source.ReadInt32();
                        obj.Id = id;


                    }
                    break;
                case 6:
                    {

                        if (obj == null)
                        {
                            ProtoBuf.ProtoReader.NoteObject((obj = new SollaRix.Services.Containers.Credentials.IdentityContainer()), source);
                        }
                        // For example, wire value 3 becomes InvalidPassword and 8 becomes
                        // IncorrectClientPlatform. A value of 9, or any negative value, raises an
                        // error and aborts the whole read.
                        int loginResultValue = source.ReadInt32();
                        switch (loginResultValue) {
                            case 0: loginResult = SollaRix.Services.Enums.Credentials.PlayerLoginResult.Success; break;
                            case 1: loginResult = SollaRix.Services.Enums.Credentials.PlayerLoginResult.Banned; break;
                            case 2: loginResult = SollaRix.Services.Enums.Credentials.PlayerLoginResult.AlreadyLogin; break;
                            case 3: loginResult = SollaRix.Services.Enums.Credentials.PlayerLoginResult.InvalidPassword; break;
                            case 4: loginResult = SollaRix.Services.Enums.Credentials.PlayerLoginResult.PlayerNotFound; break;
                            case 5: loginResult = SollaRix.Services.Enums.Credentials.PlayerLoginResult.PlayerUnderAttack; break;
                            case 6: loginResult = SollaRix.Services.Enums.Credentials.PlayerLoginResult.AttackEnded; break;
                            case 7: loginResult = SollaRix.Services.Enums.Credentials.PlayerLoginResult.IncorrectClientVersion; break;
                            case 8: loginResult = SollaRix.Services.Enums.Credentials.PlayerLoginResult.IncorrectClientPlatform; break;
                            default: source.ThrowEnumException(typeof(SollaRix.Services.Enums.Credentials.PlayerLoginResult), loginResultValue); break;
                        }
                        obj.LoginResult = loginResult;
                        break;
                    }
                case 7:
                    {

                        if (obj == null)
                        {
                            ProtoBuf.ProtoReader.NoteObject((obj = new SollaRix.Services.Containers.Credentials.IdentityContainer()), source);
                        }
                        int opResultValue = source.ReadInt32();
                        switch (opResultValue) {
                            case 0: opResult = SollaRix.Services.Enums.Network.OperationResult.Nop; break;
                            case 1: opResult = SollaRix.Services.Enums.Network.OperationResult.Ok; break;
                            case 2: opResult = SollaRix.Services.Enums.Network.OperationResult.Error; break;
                            case 3: opResult = SollaRix.Services.Enums.Network.OperationResult.Warning; break;
                            default: source.ThrowEnumException(typeof(SollaRix.Services.Enums.Network.OperationResult), opResultValue); break;
                        }
                        obj.OpResult = opResult;
                        break;
                    }
                case 8:
                    {

                        if (obj == null)
                        {
                            ProtoBuf.ProtoReader.NoteObject((obj = new SollaRix.Services.Containers.Credentials.IdentityContainer()), source);
                        }
                        // The wire value 2 becomes IOS and 3 becomes Android. This table must stay
                        // in step with the one in Write.
                        int platformValue = source.ReadInt32();
                        switch (platformValue) {
                            case 0: platform = SollaRix.Services.Enums.Platform.None; break;
                            case 1: platform = SollaRix.Services.Enums.Platform.Dev; break;
                            case 2: platform = SollaRix.Services.Enums.Platform.IOS; break;
                            case 3: platform = SollaRix.Services.Enums.Platform.Android; break;
                            default: source.ThrowEnumException(typeof(SollaRix.Services.Enums.Platform), platformValue); break;
                        }
                        obj.Platform = platform;
                        break;
                    }
                case 9:
                    {

                        if (obj == null)
                        {
                            ProtoBuf.ProtoReader.NoteObject((obj = new SollaRix.Services.Containers.Credentials.IdentityContainer()), source);
                        }

                        // Reads the nested TimeSpan message that WriteTimeSpan produced under
                        // field 9.
                        System.TimeSpan raidTimeRemains = ProtoBuf.BclHelpers.ReadTimeSpan(source);
                        obj.RaidTimeRemains = raidTimeRemains;


                    }
                    break;
                case 10:
                    {

                        if (obj == null)
                        {
                            ProtoBuf.ProtoReader.NoteObject((obj = new SollaRix.Services.Containers.Credentials.IdentityContainer()), source);
                        }

                        // The Token wire value is a varint int32, so a negative token arrives
                        // through the same ten-byte encoding used when it was written.
                        int token = source.ReadInt32();
                        obj.Token = token;


                    }
                    break;
                default:
                    {

                        if (obj == null)
                        {
                            ProtoBuf.ProtoReader.NoteObject((obj = new SollaRix.Services.Containers.Credentials.IdentityContainer()), source);
                        }

                        // Unknown fields are skipped here too, so IdentityContainer streams that
                        // carry extra field numbers still decode their fields 1 to 10.
                        source.SkipField();
                    }
                    break;
            }
        }

        // A login message with no fields yields an IdentityContainer holding only its constructor
        // values, never null.
        if (obj == null)
        {
            ProtoBuf.ProtoReader.NoteObject((obj = new SollaRix.Services.Containers.Credentials.IdentityContainer()), source);
        }


        return obj;
    }


    #endregion

    #endregion
}
