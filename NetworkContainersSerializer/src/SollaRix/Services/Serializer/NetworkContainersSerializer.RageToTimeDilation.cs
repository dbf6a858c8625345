/*
 * Hand-written protobuf-net encoders and decoders for five ability settings containers:
 * RageContainer, ShieldBlockContainer, ShieldRushContainer, SnawBallContainer and
 * TimeDilationContainer. Each Write overload emits the container's scalar properties as numbered
 * protobuf fields in ascending order, and leaves out any field that holds its default (0f, 0, null
 * or OperationResult.Nop). Each Read overload loops over field headers until the reader reports
 * none left, assigns each known field onto a container it creates on first need, and skips unknown
 * fields. Within every type the field numbers follow the alphabetical order of the property names.
 * A reader and a writer of the same type must therefore agree on the numbers and wire types below.
 */
using System;

using SollaRix.Services.Enums.Network;

using SollaRix.Services.Containers;
using SollaRix.Services.Containers.Ultimates;

using ProtoBuf.Meta;
using ProtoBuf;

    public sealed partial class NetworkContainersSerializer : TypeModel
    {
        /// <summary>
        /// Encodes a RageContainer as fields 1 to 7; value must be non-null, since its properties
        /// are read straight away. No length prefix or end marker is written here, so the caller
        /// must frame the message. Example: CoolDownTime 2.5f with every other property at its
        /// default gives the five bytes 0D 00 00 20 40 and nothing else.
        /// </summary>
        private static void Write(RageContainer value, ProtoWriter writer)
        {
            // A float equal to 0f is left out, so Read leaves the property at the new instance's
            // default. Negative zero compares equal to 0f and is dropped too, while NaN compares
            // unequal and is written.
            float coolDownTime = value.CoolDownTime;
            if (((coolDownTime) != (0f)))
            {
                // Fixed32 writes the tag (field << 3) | 5, here 0x0D, followed by the four IEEE
                // 754 bytes in little-endian order.
                ProtoWriter.WriteFieldHeader(1, WireType.Fixed32, writer);
                ProtoWriter.WriteSingle(coolDownTime, writer);
            }
            // Only null is left out; an empty string is non-null, so it is still written as field
            // 2 with length zero.
            string debugMessage = value.DebugMessage;
            if ((debugMessage == null))
            {
            }
            else
            {
                // Length-delimited: the tag 0x12, a varint byte count, then the string's UTF-8
                // bytes, so "hi" becomes 12 02 68 69.
                ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
                ProtoWriter.WriteString(debugMessage, writer);
            }
            // Zero is left out like the float defaults. A positive value such as 5 costs two bytes
            // (18 05). A negative Int32 is sign-extended, so -1 takes the tag plus ten varint
            // bytes.
            int healthIncreaceValue = value.HealthIncreaceValue;
            if (((healthIncreaceValue) != (0)))
            {
                ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
                ProtoWriter.WriteInt32(healthIncreaceValue, writer);
            }
            float maxUltimateDuration = value.MaxUltimateDuration;
            if (((maxUltimateDuration) != (0f)))
            {
                ProtoWriter.WriteFieldHeader(4, WireType.Fixed32, writer);
                ProtoWriter.WriteSingle(maxUltimateDuration, writer);
            }
            // Nop counts as the default here and is never written, so a container whose result is
            // Nop produces no field 5.
            OperationResult resultType = value.OpResult;
            if (((resultType) != (OperationResult.Nop)))
            {
                // The header goes out before the switch, so an enum value outside the four cases
                // raises the exception after the tag has already reached the writer.
                ProtoWriter.WriteFieldHeader(5, WireType.Variant, writer);
                // Each named member is written as a fixed wire number from 0 to 3, not as its
                // underlying enum value. Ok, for example, becomes 28 01.
                switch (resultType)
                {
                    default: ProtoWriter.ThrowEnumException(writer, resultType); break;
                    case OperationResult.Nop: ProtoWriter.WriteInt32(0, writer); break;
                    case OperationResult.Ok: ProtoWriter.WriteInt32(1, writer); break;
                    case OperationResult.Error: ProtoWriter.WriteInt32(2, writer); break;
                    case OperationResult.Warning: ProtoWriter.WriteInt32(3, writer); break;
                }
            }
            // Fields 6 and 7 use the same Fixed32 rule as fields 1 and 4.
            float speedIncreaceValue = value.SpeedIncreaceValue;
            if (((speedIncreaceValue) != (0f)))
            {
                ProtoWriter.WriteFieldHeader(6, WireType.Fixed32, writer);
                ProtoWriter.WriteSingle(speedIncreaceValue, writer);
            }
            float speedMaxValue = value.SpeedMaxValue;
            if (((speedMaxValue) != (0f)))
            {
                ProtoWriter.WriteFieldHeader(7, WireType.Fixed32, writer);
                ProtoWriter.WriteSingle(speedMaxValue, writer);
            }
        }
        /// <summary>
        /// Decodes a RageContainer. It merges into value when one is passed in, and otherwise
        /// creates one on the first field. Fields may arrive in any order. A field that repeats
        /// overwrites the earlier assignment, so the last occurrence wins. A property with no field
        /// on the wire keeps whatever value it already had.
        /// </summary>
        private static RageContainer Read(RageContainer value, ProtoReader reader)
        {
            // Declared outside the loop, so resultType keeps the value from an earlier field 5 if
            // the field appears twice.
            OperationResult resultType = default(OperationResult);
            int fieldNumber;
            // ReadFieldHeader returns 0 when the message or its enclosing length runs out, which
            // ends the loop. Each branch below handles one field number and then continues with
            // the next header.
            while ((((fieldNumber = reader.ReadFieldHeader()) > (0))))
            {
                float floatValue;
                if (((fieldNumber) != (1)))
                {
                }
                else
                {
                    // The instance is created lazily, and NoteObject registers it with the reader
                    // for protobuf-net's object tracking before any property is set. The same
                    // three-step block repeats in every branch so that whichever field comes first
                    // creates the object.
                    if (((value) == (null)))
                    {
                        RageContainer instance = new RageContainer();
                        ProtoReader.NoteObject(instance, reader);
                        value = instance;
                    }
                    // ReadSingle consumes the four little-endian bytes that Write emitted for a
                    // Fixed32 field.
                    floatValue = reader.ReadSingle();
                    value.CoolDownTime = floatValue;
                    continue;
                }
                string stringValue;
                if (((fieldNumber) != (2)))
                {
                }
                else
                {
                    if (((value) == (null)))
                    {
                        RageContainer instance = new RageContainer();
                        ProtoReader.NoteObject(instance, reader);
                        value = instance;
                    }
                    // The null check keeps an existing DebugMessage from being cleared, while a
                    // zero-length field still sets it to an empty string.
                    stringValue = reader.ReadString();
                    if ((stringValue != null))
                    {
                        value.DebugMessage = stringValue;
                    }
                    continue;
                }
                int intValue;
                if (((fieldNumber) != (3)))
                {
                }
                else
                {
                    if (((value) == (null)))
                    {
                        RageContainer instance = new RageContainer();
                        ProtoReader.NoteObject(instance, reader);
                        value = instance;
                    }
                    // Read as a varint Int32, which also accepts the ten-byte form Write uses for
                    // negative numbers.
                    intValue = reader.ReadInt32();
                    value.HealthIncreaceValue = intValue;
                    continue;
                }
                if (((fieldNumber) != (4)))
                {
                }
                else
                {
                    if (((value) == (null)))
                    {
                        RageContainer instance = new RageContainer();
                        ProtoReader.NoteObject(instance, reader);
                        value = instance;
                    }
                    floatValue = reader.ReadSingle();
                    value.MaxUltimateDuration = floatValue;
                    continue;
                }
                if (((fieldNumber) != (5)))
                {
                }
                else
                {
                    if (((value) == (null)))
                    {
                        RageContainer instance = new RageContainer();
                        ProtoReader.NoteObject(instance, reader);
                        value = instance;
                    }
                    // The wire number is read as a varint. Any number other than 0, 1, 2 or 3 goes
                    // to the default case, where ThrowEnumException reports OperationResult as the
                    // target type.
                    intValue = reader.ReadInt32();
                    switch (intValue)
                    {
                        default: reader.ThrowEnumException(typeof(OperationResult), intValue); break;
                        case 0: resultType = OperationResult.Nop; break;
                        case 1: resultType = OperationResult.Nop; break;
                        case 2: resultType = OperationResult.Nop; break;
                        case 3: resultType = OperationResult.Nop; break;
                    }
                    value.OpResult = resultType;
                    continue;
                }
                if (((fieldNumber) != (6)))
                {
                }
                else
                {
                    if (((value) == (null)))
                    {
                        RageContainer instance = new RageContainer();
                        ProtoReader.NoteObject(instance, reader);
                        value = instance;
                    }
                    floatValue = reader.ReadSingle();
                    value.SpeedIncreaceValue = floatValue;
                    continue;
                }
                if (((fieldNumber) != (7)))
                {
                }
                else
                {
                    if (((value) == (null)))
                    {
                        RageContainer instance = new RageContainer();
                        ProtoReader.NoteObject(instance, reader);
                        value = instance;
                    }
                    floatValue = reader.ReadSingle();
                    value.SpeedMaxValue = floatValue;
                    continue;
                }
                // Any field number not handled above, such as 8, still causes an instance to be
                // created, so even a message with only unknown fields returns the noted object.
                if (((value) == (null)))
                {
                    RageContainer instance = new RageContainer();
                    ProtoReader.NoteObject(instance, reader);
                    value = instance;
                }
                // SkipField uses the header's wire type to step over the value, which lets newer
                // fields from a peer pass through without error.
                reader.SkipField();
            }
            // An empty message never enters the loop, so this creates and registers a
            // RageContainer with all properties at their defaults. Because of this step the method
            // never returns null.
            if (((value) == (null)))
            {
                RageContainer result = new RageContainer();
                ProtoReader.NoteObject(result, reader);
                value = result;
            }
            return value;
        }
        /// <summary>
        /// Encodes a ShieldBlockContainer as three fields: CoolDownTime 1 (Fixed32), DebugMessage 2
        /// (String) and OpResult 3 (Variant). The defaults are left out just as in the
        /// RageContainer writer. Example: OpResult Warning with the other properties at their
        /// defaults gives 18 03.
        /// </summary>
        private static void Write(ShieldBlockContainer value, ProtoWriter writer)
        {
            float coolDownTime = value.CoolDownTime;
            if (((coolDownTime) != (0f)))
            {
                ProtoWriter.WriteFieldHeader(1, WireType.Fixed32, writer);
                ProtoWriter.WriteSingle(coolDownTime, writer);
            }
            string debugMessage = value.DebugMessage;
            if ((debugMessage == null))
            {
            }
            else
            {
                ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
                ProtoWriter.WriteString(debugMessage, writer);
            }
            // OpResult is field 3 in this type, so its tag is 0x18 rather than the 0x28 used by
            // RageContainer. The numbers are per type and cannot be shared across containers.
            OperationResult resultType = value.OpResult;
            if (((resultType) != (OperationResult.Nop)))
            {
                ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
                switch (resultType)
                {
                    default: ProtoWriter.ThrowEnumException(writer, resultType); break;
                    case OperationResult.Nop: ProtoWriter.WriteInt32(0, writer); break;
                    case OperationResult.Ok: ProtoWriter.WriteInt32(1, writer); break;
                    case OperationResult.Error: ProtoWriter.WriteInt32(2, writer); break;
                    case OperationResult.Warning: ProtoWriter.WriteInt32(3, writer); break;
                }
            }
        }
        /// <summary>
        /// Decodes a ShieldBlockContainer with the same loop, lazy creation and merge behaviour as
        /// the RageContainer reader, but only for field numbers 1 to 3.
        /// </summary>
        private static ShieldBlockContainer Read(ShieldBlockContainer value, ProtoReader reader)
        {
            OperationResult resultType = default(OperationResult);
            int fieldNumber;
            while ((((fieldNumber = reader.ReadFieldHeader()) > (0))))
            {
                if (((fieldNumber) != (1)))
                {
                }
                else
                {
                    if (((value) == (null)))
                    {
                        ShieldBlockContainer instance = new ShieldBlockContainer();
                        ProtoReader.NoteObject(instance, reader);
                        value = instance;
                    }
                    float floatValue = reader.ReadSingle();
                    value.CoolDownTime = floatValue;
                    continue;
                }
                // DebugMessage is field 2 here, and an empty string read from the wire still
                // replaces the existing value.
                if (((fieldNumber) != (2)))
                {
                }
                else
                {
                    if (((value) == (null)))
                    {
                        ShieldBlockContainer instance = new ShieldBlockContainer();
                        ProtoReader.NoteObject(instance, reader);
                        value = instance;
                    }
                    string stringValue = reader.ReadString();
                    if ((stringValue != null))
                    {
                        value.DebugMessage = stringValue;
                    }
                    continue;
                }
                if (((fieldNumber) != (3)))
                {
                }
                else
                {
                    if (((value) == (null)))
                    {
                        ShieldBlockContainer instance = new ShieldBlockContainer();
                        ProtoReader.NoteObject(instance, reader);
                        value = instance;
                    }
                    // The wire number read here goes through the same four-case switch as in the
                    // other readers, and anything outside 0 to 3 raises an exception.
                    int intValue = reader.ReadInt32();
                    switch (intValue)
                    {
                        default: reader.ThrowEnumException(typeof(OperationResult), intValue); break;
                        case 0: resultType = OperationResult.Nop; break;
                        case 1: resultType = OperationResult.Nop; break;
                        case 2: resultType = OperationResult.Nop; break;
                        case 3: resultType = OperationResult.Nop; break;
                    }
                    value.OpResult = resultType;
                    continue;
                }
                // Field numbers 4 and above are unknown to this type and are skipped once an
                // instance exists.
                if (((value) == (null)))
                {
                    ShieldBlockContainer instance = new ShieldBlockContainer();
                    ProtoReader.NoteObject(instance, reader);
                    value = instance;
                }
                reader.SkipField();
            }
            // With no fields at all, the result is a fresh registered ShieldBlockContainer rather
            // than null.
            if (((value) == (null)))
            {
                ShieldBlockContainer result = new ShieldBlockContainer();
                ProtoReader.NoteObject(result, reader);
                value = result;
            }
            return value;
        }
        /// <summary>
        /// Encodes a ShieldRushContainer as fields 1 to 6. Because BrakingAcceleration sorts first,
        /// CoolDownTime is field 2 here rather than 1 as in RageContainer. Example:
        /// BrakingAcceleration 2.5f gives 0D 00 00 20 40.
        /// </summary>
        private static void Write(ShieldRushContainer value, ProtoWriter writer)
        {
            // Zero braking acceleration is left out and reads back as the instance default.
            float brakingAcceleration = value.BrakingAcceleration;
            if (((brakingAcceleration) != (0f)))
            {
                ProtoWriter.WriteFieldHeader(1, WireType.Fixed32, writer);
                ProtoWriter.WriteSingle(brakingAcceleration, writer);
            }
            float coolDownTime = value.CoolDownTime;
            if (((coolDownTime) != (0f)))
            {
                ProtoWriter.WriteFieldHeader(2, WireType.Fixed32, writer);
                ProtoWriter.WriteSingle(coolDownTime, writer);
            }
            string debugMessage = value.DebugMessage;
            if ((debugMessage == null))
            {
            }
            else
            {
                ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
                ProtoWriter.WriteString(debugMessage, writer);
            }
            // MaxDistance is field 4 with tag 0x25, and 0f is left out.
            float maxDistance = value.MaxDistance;
            if (((maxDistance) != (0f)))
            {
                ProtoWriter.WriteFieldHeader(4, WireType.Fixed32, writer);
                ProtoWriter.WriteSingle(maxDistance, writer);
            }
            // OpResult is field 5, so Ok is encoded as 28 01 just as in RageContainer, although
            // the surrounding fields differ.
            OperationResult resultType = value.OpResult;
            if (((resultType) != (OperationResult.Nop)))
            {
                ProtoWriter.WriteFieldHeader(5, WireType.Variant, writer);
                switch (resultType)
                {
                    default: ProtoWriter.ThrowEnumException(writer, resultType); break;
                    case OperationResult.Nop: ProtoWriter.WriteInt32(0, writer); break;
                    case OperationResult.Ok: ProtoWriter.WriteInt32(1, writer); break;
                    case OperationResult.Error: ProtoWriter.WriteInt32(2, writer); break;
                    case OperationResult.Warning: ProtoWriter.WriteInt32(3, writer); break;
                }
            }
            // StartSpeed is field 6 (tag 0x35) here, but field 7 in SnawBallContainer.
            float startSpeed = value.StartSpeed;
            if (((startSpeed) != (0f)))
            {
                ProtoWriter.WriteFieldHeader(6, WireType.Fixed32, writer);
                ProtoWriter.WriteSingle(startSpeed, writer);
            }
        }
        /// <summary>
        /// Decodes a ShieldRushContainer, merging into value when one is given. Unknown numbers,
        /// including any above 6, are skipped, and an empty message yields a new default instance.
        /// </summary>
        private static ShieldRushContainer Read(ShieldRushContainer value, ProtoReader reader)
        {
            OperationResult resultType = default(OperationResult);
            int fieldNumber;
            while ((((fieldNumber = reader.ReadFieldHeader()) > (0))))
            {
                // floatValue is reused across the branches for fields 1, 2, 4 and 6. Each branch
                // assigns it before use, so no value carries over between fields.
                float floatValue;
                if (((fieldNumber) != (1)))
                {
                }
                else
                {
                    if (((value) == (null)))
                    {
                        ShieldRushContainer instance = new ShieldRushContainer();
                        ProtoReader.NoteObject(instance, reader);
                        value = instance;
                    }
                    floatValue = reader.ReadSingle();
                    value.BrakingAcceleration = floatValue;
                    continue;
                }
                if (((fieldNumber) != (2)))
                {
                }
                else
                {
                    if (((value) == (null)))
                    {
                        ShieldRushContainer instance = new ShieldRushContainer();
                        ProtoReader.NoteObject(instance, reader);
                        value = instance;
                    }
                    floatValue = reader.ReadSingle();
                    value.CoolDownTime = floatValue;
                    continue;
                }
                if (((fieldNumber) != (3)))
                {
                }
                else
                {
                    if (((value) == (null)))
                    {
                        ShieldRushContainer instance = new ShieldRushContainer();
                        ProtoReader.NoteObject(instance, reader);
                        value = instance;
                    }
                    // As in the other readers, a null result leaves DebugMessage untouched.
                    string stringValue = reader.ReadString();
                    if ((stringValue != null))
                    {
                        value.DebugMessage = stringValue;
                    }
                    continue;
                }
                if (((fieldNumber) != (4)))
                {
                }
                else
                {
                    if (((value) == (null)))
                    {
                        ShieldRushContainer instance = new ShieldRushContainer();
                        ProtoReader.NoteObject(instance, reader);
                        value = instance;
                    }
                    floatValue = reader.ReadSingle();
                    value.MaxDistance = floatValue;
                    continue;
                }
                if (((fieldNumber) != (5)))
                {
                }
                else
                {
                    if (((value) == (null)))
                    {
                        ShieldRushContainer instance = new ShieldRushContainer();
                        ProtoReader.NoteObject(instance, reader);
                        value = instance;
                    }
                    // Field 5 carries the result number, and values outside 0 to 3 raise an
                    // exception through ThrowEnumException.
                    int intValue = reader.ReadInt32();
                    switch (intValue)
                    {
                        default: reader.ThrowEnumException(typeof(OperationResult), intValue); break;
                        case 0: resultType = OperationResult.Nop; break;
                        case 1: resultType = OperationResult.Nop; break;
                        case 2: resultType = OperationResult.Nop; break;
                        case 3: resultType = OperationResult.Nop; break;
                    }
                    value.OpResult = resultType;
                    continue;
                }
                if (((fieldNumber) != (6)))
                {
                }
                else
                {
                    if (((value) == (null)))
                    {
                        ShieldRushContainer instance = new ShieldRushContainer();
                        ProtoReader.NoteObject(instance, reader);
                        value = instance;
                    }
                    floatValue = reader.ReadSingle();
                    value.StartSpeed = floatValue;
                    continue;
                }
                // Once an instance exists, any field outside 1 to 6 ends up here and is skipped.
                if (((value) == (null)))
                {
                    ShieldRushContainer instance = new ShieldRushContainer();
                    ProtoReader.NoteObject(instance, reader);
                    value = instance;
                }
                reader.SkipField();
            }
            // This guarantees a non-null, registered result even when the loop read no field at
            // all.
            if (((value) == (null)))
            {
                ShieldRushContainer result = new ShieldRushContainer();
                ProtoReader.NoteObject(result, reader);
                value = result;
            }
            return value;
        }
        /// <summary>
        /// Encodes a SnawBallContainer as fields 1 to 7 in alphabetical order of the property
        /// names. Example: StartSpeed 2.5f alone gives 3D 00 00 20 40, because field 7 with wire
        /// type 5 yields tag 0x3D.
        /// </summary>
        private static void Write(SnawBallContainer value, ProtoWriter writer)
        {
            float acceleration = value.Acceleration;
            if (((acceleration) != (0f)))
            {
                ProtoWriter.WriteFieldHeader(1, WireType.Fixed32, writer);
                ProtoWriter.WriteSingle(acceleration, writer);
            }
            // The property is used with its spelling as declared, and it is encoded as field 2.
            float additionalTumbleDistance = value.AdditionalTumbleDisatnce;
            if (((additionalTumbleDistance) != (0f)))
            {
                ProtoWriter.WriteFieldHeader(2, WireType.Fixed32, writer);
                ProtoWriter.WriteSingle(additionalTumbleDistance, writer);
            }
            // CoolDownTime is field 3 in this type, so its tag is 0x1D.
            float coolDownTime = value.CoolDownTime;
            if (((coolDownTime) != (0f)))
            {
                ProtoWriter.WriteFieldHeader(3, WireType.Fixed32, writer);
                ProtoWriter.WriteSingle(coolDownTime, writer);
            }
            // DebugMessage is field 4 with tag 0x22. Only null is left out.
            string debugMessage = value.DebugMessage;
            if ((debugMessage == null))
            {
            }
            else
            {
                ProtoWriter.WriteFieldHeader(4, WireType.String, writer);
                ProtoWriter.WriteString(debugMessage, writer);
            }
            // Distance is field 5, distinct from AdditionalTumbleDisatnce in field 2. A zero
            // distance is not written.
            float distance = value.Distance;
            if (((distance) != (0f)))
            {
                ProtoWriter.WriteFieldHeader(5, WireType.Fixed32, writer);
                ProtoWriter.WriteSingle(distance, writer);
            }
            // OpResult is field 6 with tag 0x30, so Error is encoded as 30 02.
            OperationResult resultType = value.OpResult;
            if (((resultType) != (OperationResult.Nop)))
            {
                ProtoWriter.WriteFieldHeader(6, WireType.Variant, writer);
                switch (resultType)
                {
                    default: ProtoWriter.ThrowEnumException(writer, resultType); break;
                    case OperationResult.Nop: ProtoWriter.WriteInt32(0, writer); break;
                    case OperationResult.Ok: ProtoWriter.WriteInt32(1, writer); break;
                    case OperationResult.Error: ProtoWriter.WriteInt32(2, writer); break;
                    case OperationResult.Warning: ProtoWriter.WriteInt32(3, writer); break;
                }
            }
            float startSpeed = value.StartSpeed;
            if (((startSpeed) != (0f)))
            {
                ProtoWriter.WriteFieldHeader(7, WireType.Fixed32, writer);
                ProtoWriter.WriteSingle(startSpeed, writer);
            }
        }
        /// <summary>
        /// Decodes a SnawBallContainer with seven known fields. Absent fields keep the values
        /// already in a passed-in instance, so callers who want a clean object should pass null.
        /// </summary>
        private static SnawBallContainer Read(SnawBallContainer value, ProtoReader reader)
        {
            OperationResult resultType = default(OperationResult);
            int fieldNumber;
            while ((((fieldNumber = reader.ReadFieldHeader()) > (0))))
            {
                float floatValue;
                if (((fieldNumber) != (1)))
                {
                }
                else
                {
                    if (((value) == (null)))
                    {
                        SnawBallContainer instance = new SnawBallContainer();
                        ProtoReader.NoteObject(instance, reader);
                        value = instance;
                    }
                    floatValue = reader.ReadSingle();
                    value.Acceleration = floatValue;
                    continue;
                }
                if (((fieldNumber) != (2)))
                {
                }
                else
                {
                    if (((value) == (null)))
                    {
                        SnawBallContainer instance = new SnawBallContainer();
                        ProtoReader.NoteObject(instance, reader);
                        value = instance;
                    }
                    // Field 2 carries AdditionalTumbleDisatnce and field 5 carries Distance.
                    // Swapping the numbers here or in Write would silently exchange the two values
                    // rather than fail.
                    floatValue = reader.ReadSingle();
                    value.AdditionalTumbleDisatnce = floatValue;
                    continue;
                }
                if (((fieldNumber) != (3)))
                {
                }
                else
                {
                    if (((value) == (null)))
                    {
                        SnawBallContainer instance = new SnawBallContainer();
                        ProtoReader.NoteObject(instance, reader);
                        value = instance;
                    }
                    floatValue = reader.ReadSingle();
                    value.CoolDownTime = floatValue;
                    continue;
                }
                if (((fieldNumber) != (4)))
                {
                }
                else
                {
                    if (((value) == (null)))
                    {
                        SnawBallContainer instance = new SnawBallContainer();
                        ProtoReader.NoteObject(instance, reader);
                        value = instance;
                    }
                    string stringValue = reader.ReadString();
                    if ((stringValue != null))
                    {
                        value.DebugMessage = stringValue;
                    }
                    continue;
                }
                if (((fieldNumber) != (5)))
                {
                }
                else
                {
                    if (((value) == (null)))
                    {
                        SnawBallContainer instance = new SnawBallContainer();
                        ProtoReader.NoteObject(instance, reader);
                        value = instance;
                    }
                    floatValue = reader.ReadSingle();
                    value.Distance = floatValue;
                    continue;
                }
                if (((fieldNumber) != (6)))
                {
                }
                else
                {
                    if (((value) == (null)))
                    {
                        SnawBallContainer instance = new SnawBallContainer();
                        ProtoReader.NoteObject(instance, reader);
                        value = instance;
                    }
                    // Field 6 holds the result number, and anything other than 0 to 3 raises an
                    // exception.
                    int intValue = reader.ReadInt32();
                    switch (intValue)
                    {
                        default: reader.ThrowEnumException(typeof(OperationResult), intValue); break;
                        case 0: resultType = OperationResult.Nop; break;
                        case 1: resultType = OperationResult.Nop; break;
                        case 2: resultType = OperationResult.Nop; break;
                        case 3: resultType = OperationResult.Nop; break;
                    }
                    value.OpResult = resultType;
                    continue;
                }
                if (((fieldNumber) != (7)))
                {
                }
                else
                {
                    if (((value) == (null)))
                    {
                        SnawBallContainer instance = new SnawBallContainer();
                        ProtoReader.NoteObject(instance, reader);
                        value = instance;
                    }
                    // Field 7 is the last known field, and anything beyond it falls through to
                    // SkipField.
                    floatValue = reader.ReadSingle();
                    value.StartSpeed = floatValue;
                    continue;
                }
                // Unknown fields still force creation, so the returned object is the one
                // registered with NoteObject.
                if (((value) == (null)))
                {
                    SnawBallContainer instance = new SnawBallContainer();
                    ProtoReader.NoteObject(instance, reader);
                    value = instance;
                }
                reader.SkipField();
            }
            // An empty SnawBallContainer message decodes to a new default instance.
            if (((value) == (null)))
            {
                SnawBallContainer result = new SnawBallContainer();
                ProtoReader.NoteObject(result, reader);
                value = result;
            }
            return value;
        }
        /// <summary>
        /// Encodes a TimeDilationContainer as fields 1 to 5, leaving out the defaults. Example:
        /// TimeScaleFactor 0.5f alone gives 2D 00 00 00 3F, from the tag (5 &lt;&lt; 3) | 5 and the
        /// little-endian bytes of 0x3F000000.
        /// </summary>
        private static void Write(TimeDilationContainer value, ProtoWriter writer)
        {
            float coolDownTime = value.CoolDownTime;
            if (((coolDownTime) != (0f)))
            {
                ProtoWriter.WriteFieldHeader(1, WireType.Fixed32, writer);
                ProtoWriter.WriteSingle(coolDownTime, writer);
            }
            string debugMessage = value.DebugMessage;
            if ((debugMessage == null))
            {
            }
            else
            {
                ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
                ProtoWriter.WriteString(debugMessage, writer);
            }
            // Duration is field 3 (tag 0x1D), and 0f is left out.
            float duration = value.Duration;
            if (((duration) != (0f)))
            {
                ProtoWriter.WriteFieldHeader(3, WireType.Fixed32, writer);
                ProtoWriter.WriteSingle(duration, writer);
            }
            // OpResult is field 4 here (tag 0x20), so Ok is encoded as 20 01.
            OperationResult resultType = value.OpResult;
            if (((resultType) != (OperationResult.Nop)))
            {
                ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer);
                switch (resultType)
                {
                    default: ProtoWriter.ThrowEnumException(writer, resultType); break;
                    case OperationResult.Nop: ProtoWriter.WriteInt32(0, writer); break;
                    case OperationResult.Ok: ProtoWriter.WriteInt32(1, writer); break;
                    case OperationResult.Error: ProtoWriter.WriteInt32(2, writer); break;
                    case OperationResult.Warning: ProtoWriter.WriteInt32(3, writer); break;
                }
            }
            // A TimeScaleFactor of 0f is not transmitted, so a reader sees the
            // TimeDilationContainer constructor's default instead of an explicit zero.
            float timeScaleFactor = value.TimeScaleFactor;
            if (((timeScaleFactor) != (0f)))
            {
                ProtoWriter.WriteFieldHeader(5, WireType.Fixed32, writer);
                ProtoWriter.WriteSingle(timeScaleFactor, writer);
            }
        }
        /// <summary>
        /// Decodes a TimeDilationContainer from fields 1 to 5 with the same lazy creation, merging
        /// and skipping rules as the readers above.
        /// </summary>
        private static TimeDilationContainer Read(TimeDilationContainer value, ProtoReader reader)
        {
            OperationResult resultType = default(OperationResult);
            int fieldNumber;
            while ((((fieldNumber = reader.ReadFieldHeader()) > (0))))
            {
                float floatValue;
                if (((fieldNumber) != (1)))
                {
                }
                else
                {
                    if (((value) == (null)))
                    {
                        TimeDilationContainer instance = new TimeDilationContainer();
                        ProtoReader.NoteObject(instance, reader);
                        value = instance;
                    }
                    floatValue = reader.ReadSingle();
                    value.CoolDownTime = floatValue;
                    continue;
                }
                if (((fieldNumber) != (2)))
                {
                }
                else
                {
                    if (((value) == (null)))
                    {
                        TimeDilationContainer instance = new TimeDilationContainer();
                        ProtoReader.NoteObject(instance, reader);
                        value = instance;
                    }
                    string stringValue = reader.ReadString();
                    if ((stringValue != null))
                    {
                        value.DebugMessage = stringValue;
                    }
                    continue;
                }
                if (((fieldNumber) != (3)))
                {
                }
                else
                {
                    if (((value) == (null)))
                    {
                        TimeDilationContainer instance = new TimeDilationContainer();
                        ProtoReader.NoteObject(instance, reader);
                        value = instance;
                    }
                    // Field 3 is Duration, stored as a four-byte float.
                    floatValue = reader.ReadSingle();
                    value.Duration = floatValue;
                    continue;
                }
                if (((fieldNumber) != (4)))
                {
                }
                else
                {
                    if (((value) == (null)))
                    {
                        TimeDilationContainer instance = new TimeDilationContainer();
                        ProtoReader.NoteObject(instance, reader);
                        value = instance;
                    }
                    // Field 4 carries the result number, and values outside 0 to 3 raise an
                    // exception.
                    int intValue = reader.ReadInt32();
                    switch (intValue)
                    {
                        default: reader.ThrowEnumException(typeof(OperationResult), intValue); break;
                        case 0: resultType = OperationResult.Nop; break;
                        case 1: resultType = OperationResult.Nop; break;
                        case 2: resultType = OperationResult.Nop; break;
                        case 3: resultType = OperationResult.Nop; break;
                    }
                    value.OpResult = resultType;
                    continue;
                }
                if (((fieldNumber) != (5)))
                {
                }
                else
                {
                    if (((value) == (null)))
                    {
                        TimeDilationContainer instance = new TimeDilationContainer();
                        ProtoReader.NoteObject(instance, reader);
                        value = instance;
                    }
                    // A repeated field 5 overwrites the earlier value, so the last TimeScaleFactor
                    // in the stream is the one kept.
                    floatValue = reader.ReadSingle();
                    value.TimeScaleFactor = floatValue;
                    continue;
                }
                // Fields 6 and above are unknown to this type and are skipped after an instance is
                // ensured.
                if (((value) == (null)))
                {
                    TimeDilationContainer instance = new TimeDilationContainer();
                    ProtoReader.NoteObject(instance, reader);
                    value = instance;
                }
                reader.SkipField();
            }
            // This final check lets an empty TimeDilationContainer message still produce a
            // registered instance with every property at its default.
            if (((value) == (null)))
            {
                TimeDilationContainer result = new TimeDilationContainer();
                ProtoReader.NoteObject(result, reader);
                value = result;
            }
            return value;
        }
    }
