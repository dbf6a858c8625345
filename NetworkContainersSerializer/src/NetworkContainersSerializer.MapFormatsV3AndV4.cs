/*
 * Reads and writes map objects in the protobuf wire format by hand, using protobuf-net's
 * ProtoReader and ProtoWriter inside a TypeModel subclass that serializes each type through
 * overloaded static Read and Write methods chosen by argument type. The readers walk field headers
 * one at a time, create the target map only when the first field arrives, append repeated entries
 * to whatever arrays the map already holds, and skip field numbers they do not know. Nested
 * structures, tiles, pointers and vectors go to other Read and Write overloads, each wrapped in a
 * start/end sub-item token pair. The writers emit fields 1 to 8 in ascending order. The
 * v2Migration and v3 maps share every field number, with v2Migration Name and v3 MapName both at
 * field 2.
 */
using System;
using ProtoBuf;
using ProtoBuf.Meta;
using SollaRix.Services;
using SollaRix.Services.MapFormats.v3;
using SollaRix.Services.MapFormats.v4;
using SollaRix.Services.MapFormats.v2Migration;

public sealed partial class NetworkContainersSerializer : TypeModel
{
    /// <summary>
    /// Builds or fills a v2Migration map from the current message or sub-item. The caller may pass
    /// a map to merge into, or null to have one created. Every path assigns obj before returning,
    /// so the result is not null even for an empty message. Each case delegates nested values to
    /// the matching overload, and the surrounding StartSubItem/EndSubItem pair bounds what that
    /// overload may read.
    /// </summary>
    private static global::SollaRix.Services.MapFormats.v2Migration.Map Read(global::SollaRix.Services.MapFormats.v2Migration.Map obj, ProtoReader reader)
    {
        int fieldNumber;
        // ReadFieldHeader returns 0 at the end of the current message or sub-item. Any positive
        // value is a field number to dispatch on, so the loop consumes exactly one field, or one
        // run of a repeated field, per pass.
        while ((fieldNumber = reader.ReadFieldHeader()) > 0)
        {
            switch (fieldNumber)
            {
                case 1:
                {
                    // Each case creates the map on demand, so no instance exists until a field is
                    // seen. NoteObject registers the new instance with the reader before any
                    // nested item is read. The same three lines recur in every case because any
                    // field may be the first one in the data.
                    if (obj == null)
                    {
                        global::SollaRix.Services.MapFormats.v2Migration.Map newMap = new global::SollaRix.Services.MapFormats.v2Migration.Map();
                        ProtoReader.NoteObject(newMap, reader);
                        obj = newMap;
                    }
                    // Capturing the current array first lets this run be appended to what the
                    // caller's map or an earlier run of field 1 already holds, instead of
                    // replacing it.
                    global::SollaRix.Services.Structure[] buildings = obj.Buildings;
                    global::System.Collections.Generic.List<global::SollaRix.Services.Structure> list = new global::System.Collections.Generic.List<global::SollaRix.Services.Structure>();
                    // Keeps the field number of this run so that TryReadFieldHeader below consumes
                    // a following header only when it is field 1 again. Any other header is left
                    // for the outer loop to read and dispatch.
                    fieldNumber = reader.FieldNumber;
                    do
                    {
                        // Each building is its own length-delimited sub-item. Passing
                        // default(Structure) makes the Structure overload build a fresh object for
                        // every element rather than merging into a shared one. EndSubItem then
                        // closes that element before the next header is tried.
                        SubItemToken token = ProtoReader.StartSubItem(reader);
                        global::SollaRix.Services.Structure building = Read(default(global::SollaRix.Services.Structure), reader);
                        ProtoReader.EndSubItem(token, reader);
                        list.Add(building);
                    }
                    while (reader.TryReadFieldHeader(fieldNumber));
                    // The existing length decides where new entries start. For example, if
                    // Buildings already holds 2 structures and this run reads 3, existing is 2,
                    // the new array has 5 slots, the old entries fill indices 0 to 1 and the new
                    // ones 2 to 4.
                    int existing;
                    if (buildings != null)
                    {
                        existing = buildings.Length;
                    }
                    else
                    {
                        existing = 0;
                    }
                    // A new array is allocated on every run, so the previous array object is not
                    // modified; the property is simply pointed at the combined copy.
                    global::SollaRix.Services.Structure[] array = new global::SollaRix.Services.Structure[existing + list.Count];
                    if (existing != 0)
                    {
                        buildings.CopyTo(array, 0);
                    }
                    list.CopyTo(array, existing);
                    // The property is assigned only after the whole run is read, so a failure
                    // partway through a run leaves Buildings as it was before this case.
                    obj.Buildings = array;
                    break;
                }
                case 2:
                {
                    if (obj == null)
                    {
                        global::SollaRix.Services.MapFormats.v2Migration.Map newMap = new global::SollaRix.Services.MapFormats.v2Migration.Map();
                        ProtoReader.NoteObject(newMap, reader);
                        obj = newMap;
                    }
                    // The string is assigned only when ReadString returns non-null, so a null
                    // result keeps whatever Name the map already had. An empty string is still
                    // assigned.
                    string name = reader.ReadString();
                    if (name != null)
                    {
                        obj.Name = name;
                    }
                    break;
                }
                case 3:
                {
                    if (obj == null)
                    {
                        global::SollaRix.Services.MapFormats.v2Migration.Map newMap = new global::SollaRix.Services.MapFormats.v2Migration.Map();
                        ProtoReader.NoteObject(newMap, reader);
                        obj = newMap;
                    }
                    // The current Size is handed to the IntVector2 overload as its starting value,
                    // and whatever that overload returns replaces the property.
                    IntVector2 size = obj.Size;
                    SubItemToken token = ProtoReader.StartSubItem(reader);
                    IntVector2 readSize = Read(size, reader);
                    ProtoReader.EndSubItem(token, reader);
                    obj.Size = readSize;
                    break;
                }
                case 4:
                {
                    if (obj == null)
                    {
                        global::SollaRix.Services.MapFormats.v2Migration.Map newMap = new global::SollaRix.Services.MapFormats.v2Migration.Map();
                        ProtoReader.NoteObject(newMap, reader);
                        obj = newMap;
                    }
                    string skyboxType = reader.ReadString();
                    if (skyboxType != null)
                    {
                        obj.SkyboxType = skyboxType;
                    }
                    break;
                }
                case 5:
                {
                    if (obj == null)
                    {
                        global::SollaRix.Services.MapFormats.v2Migration.Map newMap = new global::SollaRix.Services.MapFormats.v2Migration.Map();
                        ProtoReader.NoteObject(newMap, reader);
                        obj = newMap;
                    }
                    // StartPosition at field 5 follows the same pattern as Size at field 3. The
                    // old value goes in, and the returned vector is stored back.
                    IntVector2 startPosition = obj.StartPosition;
                    SubItemToken token = ProtoReader.StartSubItem(reader);
                    IntVector2 readStartPosition = Read(startPosition, reader);
                    ProtoReader.EndSubItem(token, reader);
                    obj.StartPosition = readStartPosition;
                    break;
                }
                case 6:
                {
                    if (obj == null)
                    {
                        global::SollaRix.Services.MapFormats.v2Migration.Map newMap = new global::SollaRix.Services.MapFormats.v2Migration.Map();
                        ProtoReader.NoteObject(newMap, reader);
                        obj = newMap;
                    }
                    // Tiles at field 6 use the same append-on-repeat scheme as buildings, but each
                    // element is decoded through the Tile overload.
                    global::SollaRix.Services.Tile[] tiles = obj.Tiles;
                    global::System.Collections.Generic.List<global::SollaRix.Services.Tile> list = new global::System.Collections.Generic.List<global::SollaRix.Services.Tile>();
                    fieldNumber = reader.FieldNumber;
                    do
                    {
                        SubItemToken token = ProtoReader.StartSubItem(reader);
                        global::SollaRix.Services.Tile tile = Read(default(global::SollaRix.Services.Tile), reader);
                        ProtoReader.EndSubItem(token, reader);
                        list.Add(tile);
                    }
                    while (reader.TryReadFieldHeader(fieldNumber));
                    int existing;
                    if (tiles != null)
                    {
                        existing = tiles.Length;
                    }
                    else
                    {
                        existing = 0;
                    }
                    global::SollaRix.Services.Tile[] array = new global::SollaRix.Services.Tile[existing + list.Count];
                    if (existing != 0)
                    {
                        tiles.CopyTo(array, 0);
                    }
                    list.CopyTo(array, existing);
                    obj.Tiles = array;
                    break;
                }
                case 7:
                {
                    if (obj == null)
                    {
                        global::SollaRix.Services.MapFormats.v2Migration.Map newMap = new global::SollaRix.Services.MapFormats.v2Migration.Map();
                        ProtoReader.NoteObject(newMap, reader);
                        obj = newMap;
                    }
                    // Traps are read with the same Structure overload as buildings, but field 7
                    // keeps them in their own array, so the two lists never mix.
                    global::SollaRix.Services.Structure[] traps = obj.Traps;
                    global::System.Collections.Generic.List<global::SollaRix.Services.Structure> list = new global::System.Collections.Generic.List<global::SollaRix.Services.Structure>();
                    fieldNumber = reader.FieldNumber;
                    do
                    {
                        SubItemToken token = ProtoReader.StartSubItem(reader);
                        global::SollaRix.Services.Structure trap = Read(default(global::SollaRix.Services.Structure), reader);
                        ProtoReader.EndSubItem(token, reader);
                        list.Add(trap);
                    }
                    while (reader.TryReadFieldHeader(fieldNumber));
                    int existing;
                    if (traps != null)
                    {
                        existing = traps.Length;
                    }
                    else
                    {
                        existing = 0;
                    }
                    global::SollaRix.Services.Structure[] array = new global::SollaRix.Services.Structure[existing + list.Count];
                    if (existing != 0)
                    {
                        traps.CopyTo(array, 0);
                    }
                    list.CopyTo(array, existing);
                    obj.Traps = array;
                    break;
                }
                case 8:
                {
                    if (obj == null)
                    {
                        global::SollaRix.Services.MapFormats.v2Migration.Map newMap = new global::SollaRix.Services.MapFormats.v2Migration.Map();
                        ProtoReader.NoteObject(newMap, reader);
                        obj = newMap;
                    }
                    // Waypoints at field 8 are decoded through the Pointer overload and appended
                    // the same way. Passing default(Pointer) gives each element a fresh object.
                    global::SollaRix.Services.Pointer[] wayPoints = obj.WayPoints;
                    global::System.Collections.Generic.List<global::SollaRix.Services.Pointer> list = new global::System.Collections.Generic.List<global::SollaRix.Services.Pointer>();
                    fieldNumber = reader.FieldNumber;
                    do
                    {
                        SubItemToken token = ProtoReader.StartSubItem(reader);
                        global::SollaRix.Services.Pointer wayPoint = Read(default(global::SollaRix.Services.Pointer), reader);
                        ProtoReader.EndSubItem(token, reader);
                        list.Add(wayPoint);
                    }
                    while (reader.TryReadFieldHeader(fieldNumber));
                    int existing;
                    if (wayPoints != null)
                    {
                        existing = wayPoints.Length;
                    }
                    else
                    {
                        existing = 0;
                    }
                    global::SollaRix.Services.Pointer[] array = new global::SollaRix.Services.Pointer[existing + list.Count];
                    if (existing != 0)
                    {
                        wayPoints.CopyTo(array, 0);
                    }
                    list.CopyTo(array, existing);
                    obj.WayPoints = array;
                    break;
                }
                // Fields outside 1 to 8 are skipped according to their wire type, so data carrying
                // extra fields still loads. The map is created first, so a message holding only
                // unknown fields still returns an instance.
                default:
                    if (obj == null)
                    {
                        global::SollaRix.Services.MapFormats.v2Migration.Map newMap = new global::SollaRix.Services.MapFormats.v2Migration.Map();
                        ProtoReader.NoteObject(newMap, reader);
                        obj = newMap;
                    }
                    reader.SkipField();
                    break;
            }
        }
        // Reached only when the loop never ran, that is, when the message had no fields at all,
        // such as a zero-length sub-item. A new, registered map is returned, so callers never get
        // null back.
        if (obj == null)
        {
            global::SollaRix.Services.MapFormats.v2Migration.Map newMap = new global::SollaRix.Services.MapFormats.v2Migration.Map();
            ProtoReader.NoteObject(newMap, reader);
            obj = newMap;
        }
        return obj;
    }

    /// <summary>
    /// Writes a v3 map as fields 1 to 8 in ascending order. Null strings and arrays are left out
    /// entirely, and an empty array writes nothing either, so on reading both come back as whatever
    /// a fresh map holds. Size and StartPosition are written every time with no null check. v3Map
    /// itself is dereferenced directly, so it must not be null.
    /// </summary>
    private static void Write(global::SollaRix.Services.MapFormats.v3.Map v3Map, ProtoWriter writer)
    {
        // One token variable is reused for every sub-item. This works because each StartSubItem is
        // closed by its EndSubItem before the next one starts.
        SubItemToken token;
        global::SollaRix.Services.Structure[] buildings = v3Map.Buildings;
        if (buildings != null)
        {
            for (int i = 0; i < buildings.Length; i++)
            {
                global::SollaRix.Services.Structure value = buildings[i];
                // Every element gets its own field-1 header with WireType.String, the
                // length-delimited wire type used for nested messages. This produces the unpacked
                // repeated form that the readers' TryReadFieldHeader loop consumes run by run.
                ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
                // No instance is passed to StartSubItem. The returned token must go to EndSubItem
                // after the element is written, which completes the length-delimited item; the
                // element order in the array is kept on the wire.
                token = ProtoWriter.StartSubItem(null, writer);
                Write(value, writer);
                ProtoWriter.EndSubItem(token, writer);
            }
        }
        // MapName goes to field 2. That is the same number the v2Migration reader stores into
        // Name, so a v3 map read through that reader keeps its name there.
        string mapName = v3Map.MapName;
        if (mapName != null)
        {
            ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
            ProtoWriter.WriteString(mapName, writer);
        }
        IntVector2 size = v3Map.Size;
        // Size has no null check and no default test, so field 3 is present in every written v3
        // map, even when the vector holds default values.
        ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
        token = ProtoWriter.StartSubItem(null, writer);
        Write(size, writer);
        ProtoWriter.EndSubItem(token, writer);
        string skyboxType = v3Map.SkyboxType;
        if (skyboxType != null)
        {
            ProtoWriter.WriteFieldHeader(4, WireType.String, writer);
            ProtoWriter.WriteString(skyboxType, writer);
        }
        IntVector2 startPosition = v3Map.StartPosition;
        // StartPosition is always written at field 5, like Size, as a nested IntVector2 message.
        ProtoWriter.WriteFieldHeader(5, WireType.String, writer);
        token = ProtoWriter.StartSubItem(null, writer);
        Write(startPosition, writer);
        ProtoWriter.EndSubItem(token, writer);
        global::SollaRix.Services.Tile[] tiles = v3Map.Tiles;
        if (tiles != null)
        {
            for (int i = 0; i < tiles.Length; i++)
            {
                global::SollaRix.Services.Tile tile = tiles[i];
                // Tiles are written through the Tile overload at field 6, one header per element,
                // matching the Tile decoding done by both readers in this class.
                ProtoWriter.WriteFieldHeader(6, WireType.String, writer);
                token = ProtoWriter.StartSubItem(null, writer);
                Write(tile, writer);
                ProtoWriter.EndSubItem(token, writer);
            }
        }
        global::SollaRix.Services.Structure[] traps = v3Map.Traps;
        if (traps != null)
        {
            for (int i = 0; i < traps.Length; i++)
            {
                global::SollaRix.Services.Structure value2 = traps[i];
                // Traps share the Structure writer with buildings but use field 7, which is what
                // lets the readers tell the two arrays apart.
                ProtoWriter.WriteFieldHeader(7, WireType.String, writer);
                token = ProtoWriter.StartSubItem(null, writer);
                Write(value2, writer);
                ProtoWriter.EndSubItem(token, writer);
            }
        }
        global::SollaRix.Services.Pointer[] wayPoints = v3Map.WayPoints;
        if (wayPoints != null)
        {
            for (int i = 0; i < wayPoints.Length; i++)
            {
                global::SollaRix.Services.Pointer item = wayPoints[i];
                // Waypoints close the message at field 8. After the last element nothing else is
                // written, so the caller's EndSubItem or stream end marks the end of the map.
                ProtoWriter.WriteFieldHeader(8, WireType.String, writer);
                token = ProtoWriter.StartSubItem(null, writer);
                Write(item, writer);
                ProtoWriter.EndSubItem(token, writer);
            }
        }
    }

    /// <summary>
    /// Reads a v3 map with the same lazy creation, append-on-repeat and skip-unknown behaviour as
    /// the v2Migration reader, storing field 2 in MapName. Its field numbers and element overloads
    /// match the v3 writer field for field. A map written and read back into a fresh target
    /// therefore keeps its arrays in wire order, while entries already present in a caller-supplied
    /// target stay in front.
    /// </summary>
    private static global::SollaRix.Services.MapFormats.v3.Map Read(global::SollaRix.Services.MapFormats.v3.Map obj, ProtoReader reader)
    {
        int fieldNumber;
        while ((fieldNumber = reader.ReadFieldHeader()) > 0)
        {
            switch (fieldNumber)
            {
                // Each case repeats the null check, because the first field in the data may be any
                // of them, and the instance must exist before its property is read.
                case 1:
                {
                    if (obj == null)
                    {
                        global::SollaRix.Services.MapFormats.v3.Map newMap = new global::SollaRix.Services.MapFormats.v3.Map();
                        ProtoReader.NoteObject(newMap, reader);
                        obj = newMap;
                    }
                    global::SollaRix.Services.Structure[] buildings = obj.Buildings;
                    global::System.Collections.Generic.List<global::SollaRix.Services.Structure> list = new global::System.Collections.Generic.List<global::SollaRix.Services.Structure>();
                    // If the data splits field 1 into two runs with other fields in between, this
                    // case runs once per run. The second run is appended after the first, so wire
                    // order is kept.
                    fieldNumber = reader.FieldNumber;
                    do
                    {
                        SubItemToken token = ProtoReader.StartSubItem(reader);
                        global::SollaRix.Services.Structure building = Read(default(global::SollaRix.Services.Structure), reader);
                        ProtoReader.EndSubItem(token, reader);
                        list.Add(building);
                    }
                    while (reader.TryReadFieldHeader(fieldNumber));
                    // For example, on a fresh map Buildings may be null; existing is then 0,
                    // nothing is copied, and a run of 4 entries yields a 4-element array.
                    int existing;
                    if (buildings != null)
                    {
                        existing = buildings.Length;
                    }
                    else
                    {
                        existing = 0;
                    }
                    global::SollaRix.Services.Structure[] array = new global::SollaRix.Services.Structure[existing + list.Count];
                    if (existing != 0)
                    {
                        buildings.CopyTo(array, 0);
                    }
                    list.CopyTo(array, existing);
                    obj.Buildings = array;
                    break;
                }
                case 2:
                {
                    if (obj == null)
                    {
                        global::SollaRix.Services.MapFormats.v3.Map newMap = new global::SollaRix.Services.MapFormats.v3.Map();
                        ProtoReader.NoteObject(newMap, reader);
                        obj = newMap;
                    }
                    // A null result leaves MapName as it was, so merging into an existing map does
                    // not clear its name.
                    string mapName = reader.ReadString();
                    if (mapName != null)
                    {
                        obj.MapName = mapName;
                    }
                    break;
                }
                case 3:
                {
                    if (obj == null)
                    {
                        global::SollaRix.Services.MapFormats.v3.Map newMap = new global::SollaRix.Services.MapFormats.v3.Map();
                        ProtoReader.NoteObject(newMap, reader);
                        obj = newMap;
                    }
                    // The existing Size is passed to the IntVector2 overload and replaced by its
                    // result. The StartSubItem/EndSubItem pair limits that overload to this
                    // field's bytes.
                    IntVector2 size = obj.Size;
                    SubItemToken token = ProtoReader.StartSubItem(reader);
                    IntVector2 readSize = Read(size, reader);
                    ProtoReader.EndSubItem(token, reader);
                    obj.Size = readSize;
                    break;
                }
                case 4:
                {
                    if (obj == null)
                    {
                        global::SollaRix.Services.MapFormats.v3.Map newMap = new global::SollaRix.Services.MapFormats.v3.Map();
                        ProtoReader.NoteObject(newMap, reader);
                        obj = newMap;
                    }
                    string skyboxType = reader.ReadString();
                    if (skyboxType != null)
                    {
                        obj.SkyboxType = skyboxType;
                    }
                    break;
                }
                case 5:
                {
                    if (obj == null)
                    {
                        global::SollaRix.Services.MapFormats.v3.Map newMap = new global::SollaRix.Services.MapFormats.v3.Map();
                        ProtoReader.NoteObject(newMap, reader);
                        obj = newMap;
                    }
                    // StartPosition is decoded the same way as Size, and the result is stored back
                    // even if it equals the old value.
                    IntVector2 startPosition = obj.StartPosition;
                    SubItemToken token = ProtoReader.StartSubItem(reader);
                    IntVector2 readStartPosition = Read(startPosition, reader);
                    ProtoReader.EndSubItem(token, reader);
                    obj.StartPosition = readStartPosition;
                    break;
                }
                case 6:
                {
                    if (obj == null)
                    {
                        global::SollaRix.Services.MapFormats.v3.Map newMap = new global::SollaRix.Services.MapFormats.v3.Map();
                        ProtoReader.NoteObject(newMap, reader);
                        obj = newMap;
                    }
                    // Tiles are read through the Tile overload here, the same element type the v3
                    // writer uses for field 6.
                    global::SollaRix.Services.Tile[] tiles = obj.Tiles;
                    global::System.Collections.Generic.List<global::SollaRix.Services.Tile> list = new global::System.Collections.Generic.List<global::SollaRix.Services.Tile>();
                    fieldNumber = reader.FieldNumber;
                    do
                    {
                        SubItemToken token = ProtoReader.StartSubItem(reader);
                        global::SollaRix.Services.Tile tile = Read(default(global::SollaRix.Services.Tile), reader);
                        ProtoReader.EndSubItem(token, reader);
                        list.Add(tile);
                    }
                    while (reader.TryReadFieldHeader(fieldNumber));
                    int existing;
                    if (tiles != null)
                    {
                        existing = tiles.Length;
                    }
                    else
                    {
                        existing = 0;
                    }
                    global::SollaRix.Services.Tile[] array = new global::SollaRix.Services.Tile[existing + list.Count];
                    if (existing != 0)
                    {
                        tiles.CopyTo(array, 0);
                    }
                    list.CopyTo(array, existing);
                    obj.Tiles = array;
                    break;
                }
                case 7:
                {
                    if (obj == null)
                    {
                        global::SollaRix.Services.MapFormats.v3.Map newMap = new global::SollaRix.Services.MapFormats.v3.Map();
                        ProtoReader.NoteObject(newMap, reader);
                        obj = newMap;
                    }
                    // Traps are collected into their own list and appended to the existing Traps
                    // array, independent of Buildings, even though both hold Structure values.
                    global::SollaRix.Services.Structure[] traps = obj.Traps;
                    global::System.Collections.Generic.List<global::SollaRix.Services.Structure> list = new global::System.Collections.Generic.List<global::SollaRix.Services.Structure>();
                    fieldNumber = reader.FieldNumber;
                    do
                    {
                        SubItemToken token = ProtoReader.StartSubItem(reader);
                        global::SollaRix.Services.Structure trap = Read(default(global::SollaRix.Services.Structure), reader);
                        ProtoReader.EndSubItem(token, reader);
                        list.Add(trap);
                    }
                    while (reader.TryReadFieldHeader(fieldNumber));
                    int existing;
                    if (traps != null)
                    {
                        existing = traps.Length;
                    }
                    else
                    {
                        existing = 0;
                    }
                    global::SollaRix.Services.Structure[] array = new global::SollaRix.Services.Structure[existing + list.Count];
                    if (existing != 0)
                    {
                        traps.CopyTo(array, 0);
                    }
                    list.CopyTo(array, existing);
                    obj.Traps = array;
                    break;
                }
                case 8:
                {
                    if (obj == null)
                    {
                        global::SollaRix.Services.MapFormats.v3.Map newMap = new global::SollaRix.Services.MapFormats.v3.Map();
                        ProtoReader.NoteObject(newMap, reader);
                        obj = newMap;
                    }
                    // Waypoints are appended in the order they appear, after any already present
                    // in the target map.
                    global::SollaRix.Services.Pointer[] wayPoints = obj.WayPoints;
                    global::System.Collections.Generic.List<global::SollaRix.Services.Pointer> list = new global::System.Collections.Generic.List<global::SollaRix.Services.Pointer>();
                    fieldNumber = reader.FieldNumber;
                    do
                    {
                        SubItemToken token = ProtoReader.StartSubItem(reader);
                        global::SollaRix.Services.Pointer wayPoint = Read(default(global::SollaRix.Services.Pointer), reader);
                        ProtoReader.EndSubItem(token, reader);
                        list.Add(wayPoint);
                    }
                    while (reader.TryReadFieldHeader(fieldNumber));
                    int existing;
                    if (wayPoints != null)
                    {
                        existing = wayPoints.Length;
                    }
                    else
                    {
                        existing = 0;
                    }
                    global::SollaRix.Services.Pointer[] array = new global::SollaRix.Services.Pointer[existing + list.Count];
                    if (existing != 0)
                    {
                        wayPoints.CopyTo(array, 0);
                    }
                    list.CopyTo(array, existing);
                    obj.WayPoints = array;
                    break;
                }
                // Unknown field numbers are skipped by wire type, so a v3 map can be read from
                // data with extra fields. SkipField still needs a valid wire type in the header.
                default:
                    if (obj == null)
                    {
                        global::SollaRix.Services.MapFormats.v3.Map newMap = new global::SollaRix.Services.MapFormats.v3.Map();
                        ProtoReader.NoteObject(newMap, reader);
                        obj = newMap;
                    }
                    reader.SkipField();
                    break;
            }
        }
        // Only reached for a message with no fields; the fresh map keeps whatever its constructor
        // set, since no property was assigned.
        if (obj == null)
        {
            global::SollaRix.Services.MapFormats.v3.Map newMap = new global::SollaRix.Services.MapFormats.v3.Map();
            ProtoReader.NoteObject(newMap, reader);
            obj = newMap;
        }
        return obj;
    }

    /// <summary>
    /// Writes a v4 map using the same field numbers, wire types and order as the v3 writer, with
    /// Name at field 2. Null strings and arrays are omitted, and Size and StartPosition are always
    /// written. v4Map is dereferenced without a check, so it must not be null.
    /// </summary>
    private static void Write(global::SollaRix.Services.MapFormats.v4.Map v4Map, ProtoWriter writer)
    {
        SubItemToken token;
        global::SollaRix.Services.Structure[] buildings = v4Map.Buildings;
        if (buildings != null)
        {
            for (int i = 0; i < buildings.Length; i++)
            {
                global::SollaRix.Services.Structure value = buildings[i];
                ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
                token = ProtoWriter.StartSubItem(null, writer);
                Write(value, writer);
                ProtoWriter.EndSubItem(token, writer);
            }
        }
        // Name is written only when non-null. An empty string still produces a field-2 entry with
        // zero length.
        string name = v4Map.Name;
        if (name != null)
        {
            ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
            ProtoWriter.WriteString(name, writer);
        }
        // Size is written unconditionally at field 3 as a nested IntVector2 message, exactly as in
        // the v3 writer.
        IntVector2 size = v4Map.Size;
        ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
        token = ProtoWriter.StartSubItem(null, writer);
        Write(size, writer);
        ProtoWriter.EndSubItem(token, writer);
        string skyboxType = v4Map.SkyboxType;
        if (skyboxType != null)
        {
            ProtoWriter.WriteFieldHeader(4, WireType.String, writer);
            ProtoWriter.WriteString(skyboxType, writer);
        }
        IntVector2 startPosition = v4Map.StartPosition;
        ProtoWriter.WriteFieldHeader(5, WireType.String, writer);
        token = ProtoWriter.StartSubItem(null, writer);
        Write(startPosition, writer);
        ProtoWriter.EndSubItem(token, writer);
        // In v4 the Tiles property holds Structure values, so each field-6 entry here is produced
        // by the Structure overload rather than the Tile one the v3 writer uses.
        global::SollaRix.Services.Structure[] tiles = v4Map.Tiles;
        if (tiles != null)
        {
            for (int i = 0; i < tiles.Length; i++)
            {
                global::SollaRix.Services.Structure tile = tiles[i];
                ProtoWriter.WriteFieldHeader(6, WireType.String, writer);
                token = ProtoWriter.StartSubItem(null, writer);
                Write(tile, writer);
                ProtoWriter.EndSubItem(token, writer);
            }
        }
        // Traps are written at field 7 through the Structure overload, one header and sub-item per
        // element, in array order.
        global::SollaRix.Services.Structure[] traps = v4Map.Traps;
        if (traps != null)
        {
            for (int i = 0; i < traps.Length; i++)
            {
                global::SollaRix.Services.Structure value2 = traps[i];
                ProtoWriter.WriteFieldHeader(7, WireType.String, writer);
                token = ProtoWriter.StartSubItem(null, writer);
                Write(value2, writer);
                ProtoWriter.EndSubItem(token, writer);
            }
        }
        // Waypoints are written last at field 8 through the Pointer overload. A null or empty
        // array writes nothing for this field.
        global::SollaRix.Services.Pointer[] wayPoints = v4Map.WayPoints;
        if (wayPoints != null)
        {
            for (int i = 0; i < wayPoints.Length; i++)
            {
                global::SollaRix.Services.Pointer item = wayPoints[i];
                ProtoWriter.WriteFieldHeader(8, WireType.String, writer);
                token = ProtoWriter.StartSubItem(null, writer);
                Write(item, writer);
                ProtoWriter.EndSubItem(token, writer);
            }
        }
    }
}
