/*
 * Converts four message containers to and from the protobuf wire format using protobuf-net's
 * ProtoWriter and ProtoReader: SetPushTokenContainer, UpdateProfileContainer,
 * BoostInfoItemContainer and OnlineInfoItemContainer. Each container has a static Write and Read
 * pair that must agree on the field number and wire type of every property, because the bytes
 * carry only those numbers and no names. Write emits fields in ascending number order and skips
 * any value equal to its type's default. Read accepts fields in any order, creates the instance
 * lazily when none is passed in, and skips unknown field numbers. The methods are static and keep
 * no state between calls.
 */
using System.CodeDom.Compiler;
using ProtoBuf;
using ProtoBuf.Meta;



#pragma warning disable CS1591

        public sealed partial class NetworkContainersSerializer : TypeModel
        {
            /// <summary>
            /// Writes up to four fields, 1 to 4, each only when it differs from its type's default.
            /// An instance whose strings are null and whose OpResult is 0 therefore produces a
            /// message of zero bytes. The item must not be null, since GetType() is called on it
            /// before anything else.
            /// </summary>
            private static void Write(global::SollaRix.Services.Containers.Credentials.SetPushTokenContainer item, global::ProtoBuf.ProtoWriter dest)
            {
                // Exact-type check: an instance of a class derived from SetPushTokenContainer is
                // refused through ThrowUnexpectedSubtype. It is not written as the base type,
                // which would drop whatever the derived class adds.
                if((object)item.GetType() != (object)typeof(global::SollaRix.Services.Containers.Credentials.SetPushTokenContainer)) TypeModel.ThrowUnexpectedSubtype(typeof(global::SollaRix.Services.Containers.Credentials.SetPushTokenContainer), item.GetType());
                string ck0 = item.@DebugMessage;
                // Worked header: field 1 with wire type String (2) encodes as (1 << 3) | 2 = 10,
                // followed by the byte length and the string bytes. A null DebugMessage is
                // skipped, but an empty string is still written, with length 0.
                if (ck0 != default(string)) { ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest); ProtoWriter.WriteString(ck0, dest); }
                string ck1 = item.@DeviceId;
                if (ck1 != default(string)) { ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest); ProtoWriter.WriteString(ck1, dest); }
                global::SollaRix.Services.Enums.Network.OperationResult key2 = item.@OpResult;
                // OpResult at its default value 0 is never written. A reader then leaves OpResult
                // as the new or passed-in instance already holds it, which is 0 for a fresh
                // instance.
                if (key2 != default(global::SollaRix.Services.Enums.Network.OperationResult))
                {
                    // The header for field 3 goes out before the value is checked, so it is
                    // already in the output when the switch below rejects a value.
                    ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, dest);
                    // Only the values 0 to 3 are mapped to wire integers. Any other number cast
                    // into the enum, such as (OperationResult)7, reaches ThrowEnumException and is
                    // not written.
                    switch (key2)
                    {
                        case (global::SollaRix.Services.Enums.Network.OperationResult)0: ProtoWriter.WriteInt32((int)0, dest); break;
                        case (global::SollaRix.Services.Enums.Network.OperationResult)1: ProtoWriter.WriteInt32((int)1, dest); break;
                        case (global::SollaRix.Services.Enums.Network.OperationResult)2: ProtoWriter.WriteInt32((int)2, dest); break;
                        case (global::SollaRix.Services.Enums.Network.OperationResult)3: ProtoWriter.WriteInt32((int)3, dest); break;
                        default: ProtoWriter.ThrowEnumException(dest, key2); break;
                    };
                }
                string pk0 = item.@PushToken;
                // PushToken is field 4 and follows the same rule as the other strings: null is
                // skipped, while an empty string is written with length 0.
                if (pk0 != default(string)) { ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.String, dest); ProtoWriter.WriteString(pk0, dest); }
            }
            /// <summary>
            /// Fills a SetPushTokenContainer from the reader. If item is null, a new instance is
            /// created on the first field, or after the loop when the message holds no fields. If
            /// item is not null, it is updated in place: fields present on the wire overwrite its
            /// properties, and absent fields leave them as they were.
            /// </summary>
            private static global::SollaRix.Services.Containers.Credentials.SetPushTokenContainer Read(global::SollaRix.Services.Containers.Credentials.SetPushTokenContainer item, global::ProtoBuf.ProtoReader source)
            {
                int fieldNumber;
                // ReadFieldHeader returns the next field number, and 0 when the message ends,
                // which stops the loop. Fields may arrive in any order. A number that appears
                // twice is applied twice, so the last occurrence wins.
                while ((fieldNumber = source.ReadFieldHeader()) > 0) switch (fieldNumber)
                    {
                        // Every case repeats the create-if-null guard because any field may be the
                        // first one read. NoteObject hands the fresh instance to the reader before
                        // any of its properties are set.
                        case 1: if (item == default(global::SollaRix.Services.Containers.Credentials.SetPushTokenContainer)) { global::SollaRix.Services.Containers.Credentials.SetPushTokenContainer obj0 = new global::SollaRix.Services.Containers.Credentials.SetPushTokenContainer(); ProtoReader.NoteObject(obj0, source); item = obj0; }
                            string ck0 = source.ReadString();
                            // Because of the null check, a null result from ReadString never
                            // clears a DebugMessage that the passed-in item already had.
                            if (ck0 != default(string)) { item.@DebugMessage = ck0; }
                            continue;
                        case 2: if (item == default(global::SollaRix.Services.Containers.Credentials.SetPushTokenContainer)) { global::SollaRix.Services.Containers.Credentials.SetPushTokenContainer obj1 = new global::SollaRix.Services.Containers.Credentials.SetPushTokenContainer(); ProtoReader.NoteObject(obj1, source); item = obj1; }
                            string ck1 = source.ReadString();
                            if (ck1 != default(string)) { item.@DeviceId = ck1; }
                            continue;
                        case 3: if (item == default(global::SollaRix.Services.Containers.Credentials.SetPushTokenContainer)) { global::SollaRix.Services.Containers.Credentials.SetPushTokenContainer obj2 = new global::SollaRix.Services.Containers.Credentials.SetPushTokenContainer(); ProtoReader.NoteObject(obj2, source); item = obj2; }
                            // The enum arrives as a plain int32 varint. The switch below accepts
                            // exactly the same four values, 0 to 3, that the Write method can
                            // emit.
                            int key2 = source.ReadInt32();
                            global::SollaRix.Services.Enums.Network.OperationResult val2;
                            switch (key2)
                            {
                                case 0: val2 = (global::SollaRix.Services.Enums.Network.OperationResult)0; break;
                                case 1: val2 = (global::SollaRix.Services.Enums.Network.OperationResult)1; break;
                                case 2: val2 = (global::SollaRix.Services.Enums.Network.OperationResult)2; break;
                                case 3: val2 = (global::SollaRix.Services.Enums.Network.OperationResult)3; break;
                                // An unknown number, for example 9 sent by a peer with a longer
                                // enum, is reported through ThrowEnumException. The return of
                                // default runs only if that call comes back, and then the caller
                                // receives null instead of a partly filled object.
                                default: source.ThrowEnumException(typeof(global::SollaRix.Services.Enums.Network.OperationResult), key2); return default;
                            };
                            val2 = (global::SollaRix.Services.Enums.Network.OperationResult)val2;
                            item.@OpResult = val2;
                            continue;
                        case 4: if (item == default(global::SollaRix.Services.Containers.Credentials.SetPushTokenContainer)) { global::SollaRix.Services.Containers.Credentials.SetPushTokenContainer obj3 = new global::SollaRix.Services.Containers.Credentials.SetPushTokenContainer(); ProtoReader.NoteObject(obj3, source); item = obj3; }
                            string pk0 = source.ReadString();
                            if (pk0 != default(string)) { item.@PushToken = pk0; }
                            continue;
                        // Any field number other than 1 to 4 is read past with SkipField, which
                        // consumes the field according to its wire type so the next header lines
                        // up. The break leaves only the switch, and the while loop then reads the
                        // next header.
                        default: if (item == default(global::SollaRix.Services.Containers.Credentials.SetPushTokenContainer)) { global::SollaRix.Services.Containers.Credentials.SetPushTokenContainer obj4 = new global::SollaRix.Services.Containers.Credentials.SetPushTokenContainer(); ProtoReader.NoteObject(obj4, source); item = obj4; }
                            source.SkipField();
                            break;
                    }
                // For an empty message the loop body never runs. This last guard still returns a
                // new instance with every property at its constructor value, so a successful read
                // never yields null.
                if (item == default(global::SollaRix.Services.Containers.Credentials.SetPushTokenContainer)) { global::SollaRix.Services.Containers.Credentials.SetPushTokenContainer obj5 = new global::SollaRix.Services.Containers.Credentials.SetPushTokenContainer(); ProtoReader.NoteObject(obj5, source); item = obj5; }
                return item;
            }
            /// <summary>
            /// Writes five fields, 1 to 5, in order, each omitted at its default value:
            /// DebugMessage, Id, Login, OpResult and ProfileState. The item must not be null, since
            /// its properties are read directly.
            /// </summary>
            private static void Write(global::SollaRix.Services.Containers.Credentials.UpdateProfileContainer item, global::ProtoBuf.ProtoWriter dest)
            {
                string ck0 = item.@DebugMessage;
                if (ck0 != default(string)) { ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest); ProtoWriter.WriteString(ck0, dest); }
                int ck1 = item.@Id;
                // Id is written only when it is non-zero, so an Id of 0 and a missing Id read back
                // the same. Worked example: Id 300 gives header (2 << 3) | 0 = 16, then the varint
                // bytes 0xAC 0x02. A negative Id is non-zero and is written; as an int32 varint it
                // takes ten bytes.
                if (ck1 != 0)
                {
                    ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
                    ProtoWriter.WriteInt32(ck1, dest);
                }
                string lk2 = item.@Login;
                // Login is field 3 on this container, so the same property name could carry a
                // different number on another container.
                if (lk2 != default(string)) { ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, dest); ProtoWriter.WriteString(lk2, dest); }
                global::SollaRix.Services.Enums.Network.OperationResult key3 = item.@OpResult;
                // OpResult is field 4 here, whereas SetPushTokenContainer uses field 3. Field
                // numbers are chosen per container, and the matching Read must use the same ones.
                if (key3 != default(global::SollaRix.Services.Enums.Network.OperationResult))
                {
                    ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, dest);
                    switch (key3)
                    {
                        case (global::SollaRix.Services.Enums.Network.OperationResult)0: ProtoWriter.WriteInt32((int)0, dest); break;
                        case (global::SollaRix.Services.Enums.Network.OperationResult)1: ProtoWriter.WriteInt32((int)1, dest); break;
                        case (global::SollaRix.Services.Enums.Network.OperationResult)2: ProtoWriter.WriteInt32((int)2, dest); break;
                        case (global::SollaRix.Services.Enums.Network.OperationResult)3: ProtoWriter.WriteInt32((int)3, dest); break;
                        default: ProtoWriter.ThrowEnumException(dest, key3); break;
                    };
                }
                // ProfileState is a plain int written as field 5 with header byte (5 << 3) | 0 =
                // 40. It is omitted when it equals 0.
                int psk4 = item.@ProfileState;
                if (psk4 != 0)
                {
                    ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Variant, dest);
                    ProtoWriter.WriteInt32(psk4, dest);
                }
            }
            /// <summary>
            /// Reads an UpdateProfileContainer with the same rules as the reader above. It creates
            /// the instance lazily when item is null, merges into an existing item, lets a repeated
            /// field's last value win, and skips unknown numbers. Field numbers 1 to 5 mirror the
            /// Write method.
            /// </summary>
            private static global::SollaRix.Services.Containers.Credentials.UpdateProfileContainer Read(global::SollaRix.Services.Containers.Credentials.UpdateProfileContainer item, global::ProtoBuf.ProtoReader source)
            {
                int fieldNumber;
                while ((fieldNumber = source.ReadFieldHeader()) > 0) switch (fieldNumber)
                    {
                        case 1: if (item == default(global::SollaRix.Services.Containers.Credentials.UpdateProfileContainer)) { global::SollaRix.Services.Containers.Credentials.UpdateProfileContainer obj0 = new global::SollaRix.Services.Containers.Credentials.UpdateProfileContainer(); ProtoReader.NoteObject(obj0, source); item = obj0; }
                            string ck0 = source.ReadString();
                            if (ck0 != default(string)) { item.@DebugMessage = ck0; }
                            continue;
                        case 2: if (item == default(global::SollaRix.Services.Containers.Credentials.UpdateProfileContainer)) { global::SollaRix.Services.Containers.Credentials.UpdateProfileContainer obj1 = new global::SollaRix.Services.Containers.Credentials.UpdateProfileContainer(); ProtoReader.NoteObject(obj1, source); item = obj1; }
                            int ck1 = source.ReadInt32();
                            // Integer fields are assigned with no check. An explicit 0 on the wire
                            // resets Id, even though this class's Write never sends a zero Id.
                            item.@Id = ck1;
                            continue;
                        case 3: if (item == default(global::SollaRix.Services.Containers.Credentials.UpdateProfileContainer)) { global::SollaRix.Services.Containers.Credentials.UpdateProfileContainer obj2 = new global::SollaRix.Services.Containers.Credentials.UpdateProfileContainer(); ProtoReader.NoteObject(obj2, source); item = obj2; }
                            string lk2 = source.ReadString();
                            if (lk2 != default(string)) { item.@Login = lk2; }
                            continue;
                        case 4: if (item == default(global::SollaRix.Services.Containers.Credentials.UpdateProfileContainer)) { global::SollaRix.Services.Containers.Credentials.UpdateProfileContainer obj3 = new global::SollaRix.Services.Containers.Credentials.UpdateProfileContainer(); ProtoReader.NoteObject(obj3, source); item = obj3; }
                            int key3 = source.ReadInt32();
                            global::SollaRix.Services.Enums.Network.OperationResult val3;
                            switch (key3)
                            {
                                case 0: val3 = (global::SollaRix.Services.Enums.Network.OperationResult)0; break;
                                case 1: val3 = (global::SollaRix.Services.Enums.Network.OperationResult)1; break;
                                case 2: val3 = (global::SollaRix.Services.Enums.Network.OperationResult)2; break;
                                case 3: val3 = (global::SollaRix.Services.Enums.Network.OperationResult)3; break;
                                // An OpResult outside 0 to 3 is handled as in the other readers:
                                // ThrowEnumException is called, and default, meaning null, is
                                // returned if that call comes back.
                                default: source.ThrowEnumException(typeof(global::SollaRix.Services.Enums.Network.OperationResult), key3); return default;
                            };
                            val3 = (global::SollaRix.Services.Enums.Network.OperationResult)val3;
                            item.@OpResult = val3;
                            continue;
                        case 5: if (item == default(global::SollaRix.Services.Containers.Credentials.UpdateProfileContainer)) { global::SollaRix.Services.Containers.Credentials.UpdateProfileContainer obj4 = new global::SollaRix.Services.Containers.Credentials.UpdateProfileContainer(); ProtoReader.NoteObject(obj4, source); item = obj4; }
                            int psk4 = source.ReadInt32();
                            // ProfileState is stored exactly as read, with no range check, so any
                            // int32 value is accepted.
                            item.@ProfileState = psk4;
                            continue;
                        // Field numbers 6 and up, and any other unknown number, are skipped
                        // without changing the item.
                        default: if (item == default(global::SollaRix.Services.Containers.Credentials.UpdateProfileContainer)) { global::SollaRix.Services.Containers.Credentials.UpdateProfileContainer obj5 = new global::SollaRix.Services.Containers.Credentials.UpdateProfileContainer(); ProtoReader.NoteObject(obj5, source); item = obj5; }
                            source.SkipField();
                            break;
                    }
                // An empty message still returns a new instance with every property at its
                // constructor value.
                if (item == default(global::SollaRix.Services.Containers.Credentials.UpdateProfileContainer)) { global::SollaRix.Services.Containers.Credentials.UpdateProfileContainer obj6 = new global::SollaRix.Services.Containers.Credentials.UpdateProfileContainer(); ProtoReader.NoteObject(obj6, source); item = obj6; }
                return item;
            }
            /// <summary>
            /// Writes six fields. The two nullable DateTime properties are written only when they
            /// have a value, using BclHelpers.WriteDateTime. Their headers use WireType.String, the
            /// length-delimited type, because that helper writes the time as a nested message.
            /// </summary>
            private static void Write(global::SollaRix.Services.Containers.Debug.BoostInfoItemContainer item, global::ProtoBuf.ProtoWriter dest)
            {
                // Exact-type check: an instance of a derived class is refused through
                // ThrowUnexpectedSubtype instead of being written as BoostInfoItemContainer.
                if((object)item.GetType() != (object)typeof(global::SollaRix.Services.Containers.Debug.BoostInfoItemContainer)) TypeModel.ThrowUnexpectedSubtype(typeof(global::SollaRix.Services.Containers.Debug.BoostInfoItemContainer), item.GetType());
                global::System.DateTime? ck0 = item.@BoostEnd;
                // A null BoostEnd is omitted. The cast to DateTime depends on the check before it,
                // because casting a null DateTime? throws.
                if (ck0 != default(global::System.DateTime?)) { ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest); ProtoBuf.BclHelpers.WriteDateTime((global::System.DateTime)ck0, dest); }
                global::System.DateTime? ck1 = item.@BoostStart;
                // BoostStart is field 2 and follows the same rule: written when it has a value,
                // omitted when it is null.
                if (ck1 != default(global::System.DateTime?)) { ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest); ProtoBuf.BclHelpers.WriteDateTime((global::System.DateTime)ck1, dest); }
                string ck2 = item.@DebugMessage;
                if (ck2 != default(string)) { ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, dest); ProtoWriter.WriteString(ck2, dest); }
                global::SollaRix.Services.Enums.Network.OperationResult key3 = item.@OpResult;
                // OpResult is field 4 on this container. The value 0 is omitted, and values
                // outside 0 to 3 go to ThrowEnumException.
                if (key3 != default(global::SollaRix.Services.Enums.Network.OperationResult))
                {
                    ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, dest);
                    switch (key3)
                    {
                        case (global::SollaRix.Services.Enums.Network.OperationResult)0: ProtoWriter.WriteInt32((int)0, dest); break;
                        case (global::SollaRix.Services.Enums.Network.OperationResult)1: ProtoWriter.WriteInt32((int)1, dest); break;
                        case (global::SollaRix.Services.Enums.Network.OperationResult)2: ProtoWriter.WriteInt32((int)2, dest); break;
                        case (global::SollaRix.Services.Enums.Network.OperationResult)3: ProtoWriter.WriteInt32((int)3, dest); break;
                        default: ProtoWriter.ThrowEnumException(dest, key3); break;
                    };
                }
                int ck5 = item.@PlayerId;
                // PlayerId is written as field 5, with header byte 40, only when it is non-zero.
                if (ck5 != 0)
                {
                    ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Variant, dest);
                    ProtoWriter.WriteInt32(ck5, dest);
                }
                int ptbIk6 = item.@PlayerTowerBuildingId;
                // PlayerTowerBuildingId is field 6, with header byte (6 << 3) | 0 = 48. A value of
                // 0 is not written.
                if (ptbIk6 != 0)
                {
                    ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.Variant, dest);
                    ProtoWriter.WriteInt32(ptbIk6, dest);
                }
            }
            /// <summary>
            /// Reads a BoostInfoItemContainer for field numbers 1 to 6. It creates the instance
            /// lazily when item is null and merges into an existing item.
            /// </summary>
            private static global::SollaRix.Services.Containers.Debug.BoostInfoItemContainer Read(global::SollaRix.Services.Containers.Debug.BoostInfoItemContainer item, global::ProtoBuf.ProtoReader source)
            {
                int fieldNumber;
                while ((fieldNumber = source.ReadFieldHeader()) > 0) switch (fieldNumber)
                    {
                        case 1: if (item == default(global::SollaRix.Services.Containers.Debug.BoostInfoItemContainer)) { global::SollaRix.Services.Containers.Debug.BoostInfoItemContainer obj0 = new global::SollaRix.Services.Containers.Debug.BoostInfoItemContainer(); ProtoReader.NoteObject(obj0, source); item = obj0; }
                            // ReadDateTime returns a DateTime, which is stored as a DateTime?.
                            // Once field 1 appears, BoostEnd always has a value. A missing field
                            // leaves the property as it was rather than setting it to null.
                            global::System.DateTime? ck0 = ProtoBuf.BclHelpers.ReadDateTime(source);
                            item.@BoostEnd = ck0;
                            continue;
                        case 2: if (item == default(global::SollaRix.Services.Containers.Debug.BoostInfoItemContainer)) { global::SollaRix.Services.Containers.Debug.BoostInfoItemContainer obj1 = new global::SollaRix.Services.Containers.Debug.BoostInfoItemContainer(); ProtoReader.NoteObject(obj1, source); item = obj1; }
                            // BoostStart is filled in the same way from field 2, so it stays
                            // unchanged when field 2 is absent.
                            global::System.DateTime? ck1 = ProtoBuf.BclHelpers.ReadDateTime(source);
                            item.@BoostStart = ck1;
                            continue;
                        case 3: if (item == default(global::SollaRix.Services.Containers.Debug.BoostInfoItemContainer)) { global::SollaRix.Services.Containers.Debug.BoostInfoItemContainer obj2 = new global::SollaRix.Services.Containers.Debug.BoostInfoItemContainer(); ProtoReader.NoteObject(obj2, source); item = obj2; }
                            string ck2 = source.ReadString();
                            if (ck2 != default(string)) { item.@DebugMessage = ck2; }
                            continue;
                        case 4: if (item == default(global::SollaRix.Services.Containers.Debug.BoostInfoItemContainer)) { global::SollaRix.Services.Containers.Debug.BoostInfoItemContainer obj3 = new global::SollaRix.Services.Containers.Debug.BoostInfoItemContainer(); ProtoReader.NoteObject(obj3, source); item = obj3; }
                            int key3 = source.ReadInt32();
                            global::SollaRix.Services.Enums.Network.OperationResult val3;
                            switch (key3)
                            {
                                case 0: val3 = (global::SollaRix.Services.Enums.Network.OperationResult)0; break;
                                case 1: val3 = (global::SollaRix.Services.Enums.Network.OperationResult)1; break;
                                case 2: val3 = (global::SollaRix.Services.Enums.Network.OperationResult)2; break;
                                case 3: val3 = (global::SollaRix.Services.Enums.Network.OperationResult)3; break;
                                // An unknown OpResult number is handled as in the other readers:
                                // ThrowEnumException is called, and null is returned if that call
                                // comes back.
                                default: source.ThrowEnumException(typeof(global::SollaRix.Services.Enums.Network.OperationResult), key3); return default;
                            };
                            val3 = (global::SollaRix.Services.Enums.Network.OperationResult)val3;
                            item.@OpResult = val3;
                            continue;
                        case 5: if (item == default(global::SollaRix.Services.Containers.Debug.BoostInfoItemContainer)) { global::SollaRix.Services.Containers.Debug.BoostInfoItemContainer obj4 = new global::SollaRix.Services.Containers.Debug.BoostInfoItemContainer(); ProtoReader.NoteObject(obj4, source); item = obj4; }
                            int ck5 = source.ReadInt32();
                            item.@PlayerId = ck5;
                            continue;
                        case 6: if (item == default(global::SollaRix.Services.Containers.Debug.BoostInfoItemContainer)) { global::SollaRix.Services.Containers.Debug.BoostInfoItemContainer obj5 = new global::SollaRix.Services.Containers.Debug.BoostInfoItemContainer(); ProtoReader.NoteObject(obj5, source); item = obj5; }
                            int ptbIk6 = source.ReadInt32();
                            // PlayerTowerBuildingId is taken as read, and a 0 on the wire
                            // overwrites an existing value.
                            item.@PlayerTowerBuildingId = ptbIk6;
                            continue;
                        // Numbers outside 1 to 6 are skipped with SkipField, which keeps the
                        // reader aligned on the next field.
                        default: if (item == default(global::SollaRix.Services.Containers.Debug.BoostInfoItemContainer)) { global::SollaRix.Services.Containers.Debug.BoostInfoItemContainer obj6 = new global::SollaRix.Services.Containers.Debug.BoostInfoItemContainer(); ProtoReader.NoteObject(obj6, source); item = obj6; }
                            source.SkipField();
                            break;
                    }
                // An empty message still returns a new instance with every property at its
                // constructor value.
                if (item == default(global::SollaRix.Services.Containers.Debug.BoostInfoItemContainer)) { global::SollaRix.Services.Containers.Debug.BoostInfoItemContainer obj7 = new global::SollaRix.Services.Containers.Debug.BoostInfoItemContainer(); ProtoReader.NoteObject(obj7, source); item = obj7; }
                return item;
            }
            /// <summary>
            /// Writes twelve fields of mixed kinds: strings, a DateTime, the enum, an int, five
            /// long counters, a double and a long identifier. All except LastEntryDateTime are
            /// omitted at their default value.
            /// </summary>
            private static void Write(global::SollaRix.Services.Containers.Debug.OnlineInfoItemContainer item, global::ProtoBuf.ProtoWriter dest)
            {
                // Exact-type check: an instance of a derived class is refused through
                // ThrowUnexpectedSubtype.
                if((object)item.GetType() != (object)typeof(global::SollaRix.Services.Containers.Debug.OnlineInfoItemContainer)) TypeModel.ThrowUnexpectedSubtype(typeof(global::SollaRix.Services.Containers.Debug.OnlineInfoItemContainer), item.GetType());
                string ck0 = item.@DebugMessage;
                if (ck0 != default(string)) { ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest); ProtoWriter.WriteString(ck0, dest); }
                // LastEntryDateTime is a non-nullable DateTime and has no default check. Field 2
                // is therefore written on every call, even when the value is default(DateTime).
                global::System.DateTime ldtk1 = item.@LastEntryDateTime;
                ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest); ProtoBuf.BclHelpers.WriteDateTime(ldtk1, dest);
                string nk2 = item.@NickName;
                // NickName is field 3. Null is skipped, while an empty string is written with
                // length 0.
                if (nk2 != default(string)) { ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, dest); ProtoWriter.WriteString(nk2, dest); }
                global::SollaRix.Services.Enums.Network.OperationResult key3 = item.@OpResult;
                // OpResult is field 4 here, with the same rules as the other Write methods: 0 is
                // omitted, and values outside 0 to 3 go to ThrowEnumException.
                if (key3 != default(global::SollaRix.Services.Enums.Network.OperationResult))
                {
                    ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, dest);
                    switch (key3)
                    {
                        case (global::SollaRix.Services.Enums.Network.OperationResult)0: ProtoWriter.WriteInt32((int)0, dest); break;
                        case (global::SollaRix.Services.Enums.Network.OperationResult)1: ProtoWriter.WriteInt32((int)1, dest); break;
                        case (global::SollaRix.Services.Enums.Network.OperationResult)2: ProtoWriter.WriteInt32((int)2, dest); break;
                        case (global::SollaRix.Services.Enums.Network.OperationResult)3: ProtoWriter.WriteInt32((int)3, dest); break;
                        default: ProtoWriter.ThrowEnumException(dest, key3); break;
                    };
                }
                int ck4 = item.@PlayerId;
                if (ck4 != 0)
                {
                    ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Variant, dest);
                    ProtoWriter.WriteInt32(ck4, dest);
                }
                // The long counters are written as Variant int64 only when they are non-zero.
                // Worked example: ReceivedBytes 1000 gives header (6 << 3) | 0 = 48, then the
                // varint bytes 0xE8 0x07.
                long rck5 = item.@ReceivedBytes;
                if (rck5 != 0L)
                {
                    ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.Variant, dest);
                    ProtoWriter.WriteInt64(rck5, dest);
                }
                long rck6 = item.@ReceivedPackets;
                if (rck6 != 0L)
                {
                    ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.Variant, dest);
                    ProtoWriter.WriteInt64(rck6, dest);
                }
                // RemoteTime uses wire type Fixed64. Its header is (8 << 3) | 1 = 65, followed by
                // exactly eight bytes for the double. Because -0.0 == 0.0 is true, negative zero
                // is skipped like 0.0. NaN compares unequal to 0.0, so NaN is written.
                double rtk7 = item.@RemoteTime;
                if (rtk7 != 0.0)
                {
                    ProtoWriter.WriteFieldHeader(8, global::ProtoBuf.WireType.Fixed64, dest);
                    ProtoWriter.WriteDouble(rtk7, dest);
                }
                // RemoteUniqueIdentifier is field 9 and is written as a long varint only when it
                // is non-zero.
                long ruk8 = item.@RemoteUniqueIdentifier;
                if (ruk8 != 0L)
                {
                    ProtoWriter.WriteFieldHeader(9, global::ProtoBuf.WireType.Variant, dest);
                    ProtoWriter.WriteInt64(ruk8, dest);
                }
                // Fields 10 to 12 hold three more counters, each written only when it is non-zero.
                long rMk9 = item.@ResentMessages;
                if (rMk9 != 0L)
                {
                    ProtoWriter.WriteFieldHeader(10, global::ProtoBuf.WireType.Variant, dest);
                    ProtoWriter.WriteInt64(rMk9, dest);
                }
                long sBk10 = item.@SentBytes;
                if (sBk10 != 0L)
                {
                    ProtoWriter.WriteFieldHeader(11, global::ProtoBuf.WireType.Variant, dest);
                    ProtoWriter.WriteInt64(sBk10, dest);
                }
                long sPk11 = item.@SentPackets;
                if (sPk11 != 0L)
                {
                    ProtoWriter.WriteFieldHeader(12, global::ProtoBuf.WireType.Variant, dest);
                    ProtoWriter.WriteInt64(sPk11, dest);
                }
            }
            /// <summary>
            /// Reads an OnlineInfoItemContainer for field numbers 1 to 12. It creates the instance
            /// lazily when item is null, merges into an existing item, and lets a repeated field's
            /// last value win.
            /// </summary>
            private static global::SollaRix.Services.Containers.Debug.OnlineInfoItemContainer Read(global::SollaRix.Services.Containers.Debug.OnlineInfoItemContainer item, global::ProtoBuf.ProtoReader source)
            {
                int fieldNumber;
                while ((fieldNumber = source.ReadFieldHeader()) > 0) switch (fieldNumber)
                    {
                        case 1: if (item == default(global::SollaRix.Services.Containers.Debug.OnlineInfoItemContainer)) { global::SollaRix.Services.Containers.Debug.OnlineInfoItemContainer obj0 = new global::SollaRix.Services.Containers.Debug.OnlineInfoItemContainer(); ProtoReader.NoteObject(obj0, source); item = obj0; }
                            string ck0 = source.ReadString();
                            if (ck0 != default(string)) { item.@DebugMessage = ck0; }
                            continue;
                        case 2: if (item == default(global::SollaRix.Services.Containers.Debug.OnlineInfoItemContainer)) { global::SollaRix.Services.Containers.Debug.OnlineInfoItemContainer obj1 = new global::SollaRix.Services.Containers.Debug.OnlineInfoItemContainer(); ProtoReader.NoteObject(obj1, source); item = obj1; }
                            // Because the Write method always sends field 2, a message from it
                            // always sets LastEntryDateTime. A message without field 2 leaves the
                            // property unchanged.
                            global::System.DateTime ldtk1 = ProtoBuf.BclHelpers.ReadDateTime(source);
                            item.@LastEntryDateTime = ldtk1;
                            continue;
                        case 3: if (item == default(global::SollaRix.Services.Containers.Debug.OnlineInfoItemContainer)) { global::SollaRix.Services.Containers.Debug.OnlineInfoItemContainer obj2 = new global::SollaRix.Services.Containers.Debug.OnlineInfoItemContainer(); ProtoReader.NoteObject(obj2, source); item = obj2; }
                            string nk2 = source.ReadString();
                            if (nk2 != default(string)) { item.@NickName = nk2; }
                            continue;
                        case 4: if (item == default(global::SollaRix.Services.Containers.Debug.OnlineInfoItemContainer)) { global::SollaRix.Services.Containers.Debug.OnlineInfoItemContainer obj3 = new global::SollaRix.Services.Containers.Debug.OnlineInfoItemContainer(); ProtoReader.NoteObject(obj3, source); item = obj3; }
                            int key3 = source.ReadInt32();
                            global::SollaRix.Services.Enums.Network.OperationResult val3;
                            switch (key3)
                            {
                                case 0: val3 = (global::SollaRix.Services.Enums.Network.OperationResult)0; break;
                                case 1: val3 = (global::SollaRix.Services.Enums.Network.OperationResult)1; break;
                                case 2: val3 = (global::SollaRix.Services.Enums.Network.OperationResult)2; break;
                                case 3: val3 = (global::SollaRix.Services.Enums.Network.OperationResult)3; break;
                                // An unknown OpResult number is handled as in the other readers:
                                // ThrowEnumException is called, and null is returned if that call
                                // comes back.
                                default: source.ThrowEnumException(typeof(global::SollaRix.Services.Enums.Network.OperationResult), key3); return default;
                            };
                            val3 = (global::SollaRix.Services.Enums.Network.OperationResult)val3;
                            item.@OpResult = val3;
                            continue;
                        case 5: if (item == default(global::SollaRix.Services.Containers.Debug.OnlineInfoItemContainer)) { global::SollaRix.Services.Containers.Debug.OnlineInfoItemContainer obj4 = new global::SollaRix.Services.Containers.Debug.OnlineInfoItemContainer(); ProtoReader.NoteObject(obj4, source); item = obj4; }
                            int ck5 = source.ReadInt32();
                            item.@PlayerId = ck5;
                            continue;
                        case 6: if (item == default(global::SollaRix.Services.Containers.Debug.OnlineInfoItemContainer)) { global::SollaRix.Services.Containers.Debug.OnlineInfoItemContainer obj5 = new global::SollaRix.Services.Containers.Debug.OnlineInfoItemContainer(); ProtoReader.NoteObject(obj5, source); item = obj5; }
                            // The counters are read as int64 varints to match the Write method. An
                            // explicit 0 on the wire resets the property to 0.
                            long rck6 = source.ReadInt64();
                            item.@ReceivedBytes = rck6;
                            continue;
                        case 7: if (item == default(global::SollaRix.Services.Containers.Debug.OnlineInfoItemContainer)) { global::SollaRix.Services.Containers.Debug.OnlineInfoItemContainer obj6 = new global::SollaRix.Services.Containers.Debug.OnlineInfoItemContainer(); ProtoReader.NoteObject(obj6, source); item = obj6; }
                            long rck7 = source.ReadInt64();
                            item.@ReceivedPackets = rck7;
                            continue;
                        case 8: if (item == default(global::SollaRix.Services.Containers.Debug.OnlineInfoItemContainer)) { global::SollaRix.Services.Containers.Debug.OnlineInfoItemContainer obj7 = new global::SollaRix.Services.Containers.Debug.OnlineInfoItemContainer(); ProtoReader.NoteObject(obj7, source); item = obj7; }
                            // Field 8 is read as a double, matching the Fixed64 encoding that the
                            // Write method uses for RemoteTime.
                            double rtk8 = source.ReadDouble();
                            item.@RemoteTime = rtk8;
                            continue;
                        case 9: if (item == default(global::SollaRix.Services.Containers.Debug.OnlineInfoItemContainer)) { global::SollaRix.Services.Containers.Debug.OnlineInfoItemContainer obj8 = new global::SollaRix.Services.Containers.Debug.OnlineInfoItemContainer(); ProtoReader.NoteObject(obj8, source); item = obj8; }
                            long ruk9 = source.ReadInt64();
                            item.@RemoteUniqueIdentifier = ruk9;
                            continue;
                        case 10: if (item == default(global::SollaRix.Services.Containers.Debug.OnlineInfoItemContainer)) { global::SollaRix.Services.Containers.Debug.OnlineInfoItemContainer obj9 = new global::SollaRix.Services.Containers.Debug.OnlineInfoItemContainer(); ProtoReader.NoteObject(obj9, source); item = obj9; }
                            long rMk10 = source.ReadInt64();
                            item.@ResentMessages = rMk10;
                            continue;
                        case 11: if (item == default(global::SollaRix.Services.Containers.Debug.OnlineInfoItemContainer)) { global::SollaRix.Services.Containers.Debug.OnlineInfoItemContainer obj10 = new global::SollaRix.Services.Containers.Debug.OnlineInfoItemContainer(); ProtoReader.NoteObject(obj10, source); item = obj10; }
                            long sBk11 = source.ReadInt64();
                            item.@SentBytes = sBk11;
                            continue;
                        case 12: if (item == default(global::SollaRix.Services.Containers.Debug.OnlineInfoItemContainer)) { global::SollaRix.Services.Containers.Debug.OnlineInfoItemContainer obj11 = new global::SollaRix.Services.Containers.Debug.OnlineInfoItemContainer(); ProtoReader.NoteObject(obj11, source); item = obj11; }
                            long sPk12 = source.ReadInt64();
                            item.@SentPackets = sPk12;
                            continue;
                        // Numbers outside 1 to 12 are skipped with SkipField.
                        default: if (item == default(global::SollaRix.Services.Containers.Debug.OnlineInfoItemContainer)) { global::SollaRix.Services.Containers.Debug.OnlineInfoItemContainer obj12 = new global::SollaRix.Services.Containers.Debug.OnlineInfoItemContainer(); ProtoReader.NoteObject(obj12, source); item = obj12; }
                            source.SkipField();
                            break;
                    }
                // An empty message still returns a new instance with every property at its
                // constructor value, including LastEntryDateTime.
                if (item == default(global::SollaRix.Services.Containers.Debug.OnlineInfoItemContainer)) { global::SollaRix.Services.Containers.Debug.OnlineInfoItemContainer obj13 = new global::SollaRix.Services.Containers.Debug.OnlineInfoItemContainer(); ProtoReader.NoteObject(obj13, source); item = obj13; }
                return item;
            }
        }



#pragma warning restore CS1591
