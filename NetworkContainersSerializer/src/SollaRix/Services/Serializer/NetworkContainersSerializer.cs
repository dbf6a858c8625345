/*
 * Converts four container types to and from the protobuf wire format, using one static Write
 * overload and one static Read overload per type on top of protobuf-net's ProtoWriter and
 * ProtoReader. Each Write emits the object's properties as numbered fields, and the matching Read
 * uses those same numbers in its switch. The numbers follow the alphabetical order of the property
 * names, so a shared property gets a different number in each container: DebugMessage is 2, 1, 2
 * and 2. The two list containers nest their items as length-delimited sub-messages, and the item
 * overloads handle those items. No state is shared, because the writer or reader is passed into
 * every call.
 */
using System;
using ProtoBuf;
using System.Collections.Generic;
  public sealed partial class NetworkContainersSerializer : ProtoBuf.Meta.TypeModel
  {
    /// <summary>
    /// Writes the fields in ascending order from 1 to 14. Values equal to 0, false, null,
    /// TimeSpan.Zero or Guid.Empty are left out, so after a read those properties keep the fresh
    /// object's defaults. PreparationStart is the one field emitted unconditionally. Unlike the
    /// buildings and chat overloads, this one has no exact-type check, so an instance of a derived
    /// type is written with only these fields.
    /// </summary>
    private static void Write(global::SollaRix.Services.Containers.Champions.PlayerChampionContainer ___obj, global::ProtoBuf.ProtoWriter dest)
    {
      // The local named tail carries CatalogId. A value of 0 emits nothing at all, neither a
      // header nor a value.
      var tail = ___obj.CatalogId;
      if (tail != 0)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32(tail, dest);
      }
      
      // A null string is left out, and Read also ignores a null string, so the property stays as
      // constructed.
      var debugMessage = ___obj.DebugMessage;
      if (debugMessage != null)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
        global::ProtoBuf.ProtoWriter.WriteString(debugMessage, dest);
      }
      
      var id = ___obj.Id;
      if (id != 0)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32(id, dest);
      }
      
      var instantlyReady = ___obj.InstantlyReady;
      if (instantlyReady != false)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteBoolean(instantlyReady, dest);
      }
      
      // OpResult is sent as a varint whose integer comes from the switch below, not from the
      // enum's numeric value.
      var opResult = ___obj.OpResult;
      // The enum member whose numeric value is zero is never written. A reader that finds no field
      // 5 leaves OpResult at that zero value.
      if (opResult != default(global::SollaRix.Services.Enums.Network.OperationResult))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, WireType.Variant, dest);
        // The mapping is Nop to 0, Ok to 1, Error to 2 and Warning to 3. Read casts the integer
        // straight back to the enum, so a round trip holds only while those members keep these
        // numeric values. Any other value, such as a cast from an out-of-range integer, throws
        // through ThrowEnumException.
        switch(opResult)
        {
          case global::SollaRix.Services.Enums.Network.OperationResult.Nop:
            global::ProtoBuf.ProtoWriter.WriteInt32(0, dest);
            break;
          case global::SollaRix.Services.Enums.Network.OperationResult.Ok:
            global::ProtoBuf.ProtoWriter.WriteInt32(1, dest);
            break;
          case global::SollaRix.Services.Enums.Network.OperationResult.Error:
            global::ProtoBuf.ProtoWriter.WriteInt32(2, dest);
            break;
          case global::SollaRix.Services.Enums.Network.OperationResult.Warning:
            global::ProtoBuf.ProtoWriter.WriteInt32(3, dest);
            break;
          default:
            global::ProtoBuf.ProtoWriter.ThrowEnumException(dest, opResult);
            break;
        }
      }
      
      var playerTowerBuildingId = ___obj.PlayerTowerBuildingId;
      if (playerTowerBuildingId != 0)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32(playerTowerBuildingId, dest);
      }
      
      var preparationFinished = ___obj.PreparationFinished;
      if (preparationFinished != false)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(7, WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteBoolean(preparationFinished, dest);
      }
      
      // PreparationStart has no default check, so field 8 is written even when it holds
      // default(DateTime).
      var preparationStart = ___obj.PreparationStart;
      // BclHelpers encodes a DateTime as a nested length-delimited message, which is why the
      // header uses WireType.String rather than Variant.
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(8, WireType.String, dest);
      global::ProtoBuf.BclHelpers.WriteDateTime(preparationStart, dest);
      
      var preparationTavern = ___obj.PreparationTavern;
      if (preparationTavern != 0)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(9, WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32(preparationTavern, dest);
      }
      
      var preparationTimeElapsed = ___obj.PreparationTimeElapsed;
      // An elapsed time of TimeSpan.Zero is left out. Any non-zero span, including a negative one,
      // is written as a nested BclHelpers message.
      if(preparationTimeElapsed != System.TimeSpan.Zero)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(10, WireType.String, dest);
        global::ProtoBuf.BclHelpers.WriteTimeSpan(preparationTimeElapsed, dest);
      }
      
      var preparationTimeRemains = ___obj.PreparationTimeRemains;
      if(preparationTimeRemains != System.TimeSpan.Zero)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(11, WireType.String, dest);
        global::ProtoBuf.BclHelpers.WriteTimeSpan(preparationTimeRemains, dest);
      }
      
      // Like the other booleans, only true is written, as the varint 1.
      var topUpMissingResources = ___obj.TopUpMissingResources;
      if (topUpMissingResources != false)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(12, WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteBoolean(topUpMissingResources, dest);
      }
      
      var towerBuildingId = ___obj.TowerBuildingId;
      if (towerBuildingId != 0)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(13, WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32(towerBuildingId, dest);
      }
      
      var transactionId = ___obj.TransactionId;
      // Guid.Empty is left out. Any other Guid goes through BclHelpers as a length-delimited
      // field.
      if(transactionId != System.Guid.Empty)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(14, WireType.String, dest);
        global::ProtoBuf.BclHelpers.WriteGuid(transactionId, dest);
      }
      
      
    }
    /// <summary>
    /// Reads fields until the current message or sub-item ends, and dispatches each one on its
    /// field number. If a caller passes an existing object, the fields that are present overwrite
    /// its properties and the absent ones keep their current values. If the caller passes null, the
    /// instance is created on the first field, or at the end when there are no fields. The result
    /// is never null.
    /// </summary>
    private static global::SollaRix.Services.Containers.Champions.PlayerChampionContainer Read(global::SollaRix.Services.Containers.Champions.PlayerChampionContainer ___value, global::ProtoBuf.ProtoReader source)
    {
      int num;
      // ReadFieldHeader returns 0 at the end of the stream or at the end of the enclosing
      // sub-item, and that ends the loop.
      while ((num = source.ReadFieldHeader()) > 0)
      {
        switch (num)
        {
          
          case 1:
            // The instance is created lazily and registered with the reader through NoteObject
            // before any property is set. Every case repeats this step, so the order in which
            // fields arrive does not matter.
            if (___value == null) { ___value = new global::SollaRix.Services.Containers.Champions.PlayerChampionContainer(); global::ProtoBuf.ProtoReader.NoteObject(___value, source); }
            ___value.CatalogId = source.ReadInt32();
            break;
          
          case 2:
            if (___value == null) { ___value = new global::SollaRix.Services.Containers.Champions.PlayerChampionContainer(); global::ProtoBuf.ProtoReader.NoteObject(___value, source); }
            var debugMessage = source.ReadString();
            // A null result does not overwrite the current DebugMessage.
            if(debugMessage != null) ___value.DebugMessage = debugMessage;
            break;
          
          case 3:
            if (___value == null) { ___value = new global::SollaRix.Services.Containers.Champions.PlayerChampionContainer(); global::ProtoBuf.ProtoReader.NoteObject(___value, source); }
            ___value.Id = source.ReadInt32();
            break;
          
          case 4:
            if (___value == null) { ___value = new global::SollaRix.Services.Containers.Champions.PlayerChampionContainer(); global::ProtoBuf.ProtoReader.NoteObject(___value, source); }
            ___value.InstantlyReady = source.ReadBoolean();
            break;
          
          case 5:
            if (___value == null) { ___value = new global::SollaRix.Services.Containers.Champions.PlayerChampionContainer(); global::ProtoBuf.ProtoReader.NoteObject(___value, source); }
            
            // The varint is cast straight to the enum. The switch then only validates the result:
            // each known member is assigned to itself unchanged.
            var opResult = (global::SollaRix.Services.Enums.Network.OperationResult)source.ReadInt32();
            switch (opResult)
            {
                case global::SollaRix.Services.Enums.Network.OperationResult.Nop:
                    opResult = global::SollaRix.Services.Enums.Network.OperationResult.Nop;
                    break;
                case global::SollaRix.Services.Enums.Network.OperationResult.Ok:
                    opResult = global::SollaRix.Services.Enums.Network.OperationResult.Ok;
                    break;
                case global::SollaRix.Services.Enums.Network.OperationResult.Error:
                    opResult = global::SollaRix.Services.Enums.Network.OperationResult.Error;
                    break;
                case global::SollaRix.Services.Enums.Network.OperationResult.Warning:
                    opResult = global::SollaRix.Services.Enums.Network.OperationResult.Warning;
                    break;
                default:
                    // An integer outside Nop, Ok, Error and Warning throws, for example a 7 sent
                    // by a newer peer. OpResult is then not assigned.
                    source.ThrowEnumException(typeof(global::SollaRix.Services.Enums.Network.OperationResult), (int)opResult);
                    break;
            }
            ___value.OpResult = opResult;
            break;
          
          case 6:
            if (___value == null) { ___value = new global::SollaRix.Services.Containers.Champions.PlayerChampionContainer(); global::ProtoBuf.ProtoReader.NoteObject(___value, source); }
            ___value.PlayerTowerBuildingId = source.ReadInt32();
            break;
          
          case 7:
            if (___value == null) { ___value = new global::SollaRix.Services.Containers.Champions.PlayerChampionContainer(); global::ProtoBuf.ProtoReader.NoteObject(___value, source); }
            ___value.PreparationFinished = source.ReadBoolean();
            break;
          
          case 8:
            if (___value == null) { ___value = new global::SollaRix.Services.Containers.Champions.PlayerChampionContainer(); global::ProtoBuf.ProtoReader.NoteObject(___value, source); }
            // This reads the nested DateTime message that Write emits unconditionally as field 8.
            var preparationStart = global::ProtoBuf.BclHelpers.ReadDateTime(source);
            ___value.PreparationStart = preparationStart;
            break;
          
          case 9:
            if (___value == null) { ___value = new global::SollaRix.Services.Containers.Champions.PlayerChampionContainer(); global::ProtoBuf.ProtoReader.NoteObject(___value, source); }
            ___value.PreparationTavern = source.ReadInt32();
            break;
          
          case 10:
            if (___value == null) { ___value = new global::SollaRix.Services.Containers.Champions.PlayerChampionContainer(); global::ProtoBuf.ProtoReader.NoteObject(___value, source); }
            // If field 10 is absent, PreparationTimeElapsed keeps its value. For a new object that
            // is the constructor's value, which matches the Zero that Write leaves out only if the
            // constructor leaves it at default.
            var preparationTimeElapsed = global::ProtoBuf.BclHelpers.ReadTimeSpan(source);
            ___value.PreparationTimeElapsed = preparationTimeElapsed;
            break;
          
          case 11:
            if (___value == null) { ___value = new global::SollaRix.Services.Containers.Champions.PlayerChampionContainer(); global::ProtoBuf.ProtoReader.NoteObject(___value, source); }
            var preparationTimeRemains = global::ProtoBuf.BclHelpers.ReadTimeSpan(source);
            ___value.PreparationTimeRemains = preparationTimeRemains;
            break;
          
          case 12:
            if (___value == null) { ___value = new global::SollaRix.Services.Containers.Champions.PlayerChampionContainer(); global::ProtoBuf.ProtoReader.NoteObject(___value, source); }
            ___value.TopUpMissingResources = source.ReadBoolean();
            break;
          
          case 13:
            if (___value == null) { ___value = new global::SollaRix.Services.Containers.Champions.PlayerChampionContainer(); global::ProtoBuf.ProtoReader.NoteObject(___value, source); }
            ___value.TowerBuildingId = source.ReadInt32();
            break;
          
          case 14:
            if (___value == null) { ___value = new global::SollaRix.Services.Containers.Champions.PlayerChampionContainer(); global::ProtoBuf.ProtoReader.NoteObject(___value, source); }
            var transactionId = global::ProtoBuf.BclHelpers.ReadGuid(source);
            ___value.TransactionId = transactionId;
            break;
          
          // Unknown field numbers still create the instance, and SkipField then discards their
          // payload, whatever its wire type. This lets a message carrying extra fields be read
          // without error.
          default:
            if (___value == null) { ___value = new global::SollaRix.Services.Containers.Champions.PlayerChampionContainer(); global::ProtoBuf.ProtoReader.NoteObject(___value, source); }
            source.SkipField();
            break;
        }
      }
      // Empty input, or a sub-item with no fields, still yields a new, registered instance with
      // every property at its constructor default.
      if (___value == null) { ___value = new global::SollaRix.Services.Containers.Champions.PlayerChampionContainer(); global::ProtoBuf.ProtoReader.NoteObject(___value, source); }
      return ___value;
    }
    /// <summary>
    /// Writes DebugMessage as field 1, OpResult as field 2 and each entry of TbChars as a repeated
    /// field 3. The exact-type check runs before anything reaches the writer.
    /// </summary>
    private static void Write(global::SollaRix.Services.Containers.Champions.PlayerChampionsBuildingsContainer ___obj, global::ProtoBuf.ProtoWriter dest)
    {
      // Only the exact type passes. A derived instance throws through ThrowUnexpectedSubtype
      // rather than being written without its extra data.
      if (___obj.GetType() != typeof(global::SollaRix.Services.Containers.Champions.PlayerChampionsBuildingsContainer))
        global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::SollaRix.Services.Containers.Champions.PlayerChampionsBuildingsContainer), ___obj.GetType());
      
      var debugMessage = ___obj.DebugMessage;
      if (debugMessage != null)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
        global::ProtoBuf.ProtoWriter.WriteString(debugMessage, dest);
      }
      
      var opResult = ___obj.OpResult;
      if (opResult != default(global::SollaRix.Services.Enums.Network.OperationResult))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
        switch(opResult)
        {
          case global::SollaRix.Services.Enums.Network.OperationResult.Nop:
            global::ProtoBuf.ProtoWriter.WriteInt32(0, dest);
            break;
          case global::SollaRix.Services.Enums.Network.OperationResult.Ok:
            global::ProtoBuf.ProtoWriter.WriteInt32(1, dest);
            break;
          case global::SollaRix.Services.Enums.Network.OperationResult.Error:
            global::ProtoBuf.ProtoWriter.WriteInt32(2, dest);
            break;
          case global::SollaRix.Services.Enums.Network.OperationResult.Warning:
            global::ProtoBuf.ProtoWriter.WriteInt32(3, dest);
            break;
          default:
            global::ProtoBuf.ProtoWriter.ThrowEnumException(dest, opResult);
            break;
        }
      }
      
      var tbChars = ___obj.TbChars;
      if (tbChars != null)
      {
        // A collection is written as one field-3 entry per element, not as a packed block. A null
        // TbChars writes nothing, and so does an empty one.
        foreach (var item in tbChars)
        {
          // Null elements are dropped silently. For example, [a, null, b] produces two entries and
          // reads back as a two-element array, so indexes shift.
          if (item == null) continue;
          global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, WireType.String, dest);
          // StartSubItem opens a length-delimited frame and returns a token. EndSubItem must
          // receive that same token after the nested Write so the frame's length is filled in
          // correctly.
          var token = global::ProtoBuf.ProtoWriter.StartSubItem(item, dest);
          // Overload resolution on the element type picks the Write that fills the frame.
          Write(item, dest);
          global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
        }
      }
      
      
    }
    /// <summary>
    /// Reads the buildings container. Repeated TbChars entries are appended to the existing array,
    /// never replaced.
    /// </summary>
    private static global::SollaRix.Services.Containers.Champions.PlayerChampionsBuildingsContainer Read(global::SollaRix.Services.Containers.Champions.PlayerChampionsBuildingsContainer ___value, global::ProtoBuf.ProtoReader source)
    {
      int num;
      while ((num = source.ReadFieldHeader()) > 0)
      {
        switch (num)
        {
          
          case 1:
            if (___value == null) { ___value = new global::SollaRix.Services.Containers.Champions.PlayerChampionsBuildingsContainer(); global::ProtoBuf.ProtoReader.NoteObject(___value, source); }
            var debugMessage = source.ReadString();
            if(debugMessage != null) ___value.DebugMessage = debugMessage;
            break;
          
          case 2:
            if (___value == null) { ___value = new global::SollaRix.Services.Containers.Champions.PlayerChampionsBuildingsContainer(); global::ProtoBuf.ProtoReader.NoteObject(___value, source); }
            
            var opResult = (global::SollaRix.Services.Enums.Network.OperationResult)source.ReadInt32();
            switch (opResult)
            {
                case global::SollaRix.Services.Enums.Network.OperationResult.Nop:
                    opResult = global::SollaRix.Services.Enums.Network.OperationResult.Nop;
                    break;
                case global::SollaRix.Services.Enums.Network.OperationResult.Ok:
                    opResult = global::SollaRix.Services.Enums.Network.OperationResult.Ok;
                    break;
                case global::SollaRix.Services.Enums.Network.OperationResult.Error:
                    opResult = global::SollaRix.Services.Enums.Network.OperationResult.Error;
                    break;
                case global::SollaRix.Services.Enums.Network.OperationResult.Warning:
                    opResult = global::SollaRix.Services.Enums.Network.OperationResult.Warning;
                    break;
                default:
                    source.ThrowEnumException(typeof(global::SollaRix.Services.Enums.Network.OperationResult), (int)opResult);
                    break;
            }
            ___value.OpResult = opResult;
            break;
          
          case 3:
            if (___value == null) { ___value = new global::SollaRix.Services.Containers.Champions.PlayerChampionsBuildingsContainer(); global::ProtoBuf.ProtoReader.NoteObject(___value, source); }
            var existingTbChars = ___value.TbChars;
            global::SollaRix.Services.Containers.Champions.PlayerChampionBuildingContainer[] mergedTbChars;
            var readTbChars = new List<global::SollaRix.Services.Containers.Champions.PlayerChampionBuildingContainer>();
            // The current field number is saved so the loop below can keep consuming adjacent
            // entries with the same number.
            var fieldNumber = source.FieldNumber;
            // Each pass reads one nested item inside its own StartSubItem/EndSubItem pair. Passing
            // null makes the item reader allocate a fresh object for every entry.
            do {
              var token = global::ProtoBuf.ProtoReader.StartSubItem(source);
              var item = Read((global::SollaRix.Services.Containers.Champions.PlayerChampionBuildingContainer)null, source);
              global::ProtoBuf.ProtoReader.EndSubItem(token, source);
              readTbChars.Add(item);
            } while(source.TryReadFieldHeader(fieldNumber));
            var previousTbChars = existingTbChars;
            // This is a worked example of the merge. With 2 existing elements and 3 newly read
            // ones, the new array has length 5: old elements go in slots 0 and 1, new ones in
            // slots 2 to 4. With no existing array, the length is simply the read count.
            var previousLength = previousTbChars == null ? 0 : previousTbChars.Length;
            mergedTbChars = new global::SollaRix.Services.Containers.Champions.PlayerChampionBuildingContainer[previousLength + readTbChars.Count];
            if (previousLength != 0)
            {
              existingTbChars.CopyTo(mergedTbChars, 0);
            }
            // The new items go after the existing ones. A second, non-adjacent run of field 3
            // enters this case again and appends once more.
            readTbChars.CopyTo(mergedTbChars, previousLength);
            var tbChars = mergedTbChars;
            // The merged array is always a new allocation, so this null check always passes. The
            // property receives a different array instance from the one it held.
            if(tbChars != null) ___value.TbChars = tbChars;
            break;
          
          default:
            if (___value == null) { ___value = new global::SollaRix.Services.Containers.Champions.PlayerChampionsBuildingsContainer(); global::ProtoBuf.ProtoReader.NoteObject(___value, source); }
            source.SkipField();
            break;
        }
      }
      if (___value == null) { ___value = new global::SollaRix.Services.Containers.Champions.PlayerChampionsBuildingsContainer(); global::ProtoBuf.ProtoReader.NoteObject(___value, source); }
      return ___value;
    }
    /// <summary>
    /// Writes each non-null element of Champions as a repeated field 1 in its own sub-message, then
    /// DebugMessage and OpResult. There is no exact-type check in this overload.
    /// </summary>
    private static void Write(global::SollaRix.Services.Containers.Champions.PlayerChampionsContainer ___obj, global::ProtoBuf.ProtoWriter dest)
    {
      var champions = ___obj.Champions;
      if (champions != null)
      {
        foreach (var item in champions)
        {
          if (item == null) continue;
          global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
          var token = global::ProtoBuf.ProtoWriter.StartSubItem(item, dest);
          // Each element is framed between StartSubItem and EndSubItem and filled by the Write
          // overload for its element type.
          Write(item, dest);
          global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
        }
      }
      
      var debugMessage = ___obj.DebugMessage;
      if (debugMessage != null)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
        global::ProtoBuf.ProtoWriter.WriteString(debugMessage, dest);
      }
      
      var opResult = ___obj.OpResult;
      // This is the same zero-value rule as in the other containers, but here OpResult is field 3.
      if (opResult != default(global::SollaRix.Services.Enums.Network.OperationResult))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, WireType.Variant, dest);
        switch(opResult)
        {
          case global::SollaRix.Services.Enums.Network.OperationResult.Nop:
            global::ProtoBuf.ProtoWriter.WriteInt32(0, dest);
            break;
          case global::SollaRix.Services.Enums.Network.OperationResult.Ok:
            global::ProtoBuf.ProtoWriter.WriteInt32(1, dest);
            break;
          case global::SollaRix.Services.Enums.Network.OperationResult.Error:
            global::ProtoBuf.ProtoWriter.WriteInt32(2, dest);
            break;
          case global::SollaRix.Services.Enums.Network.OperationResult.Warning:
            global::ProtoBuf.ProtoWriter.WriteInt32(3, dest);
            break;
          default:
            global::ProtoBuf.ProtoWriter.ThrowEnumException(dest, opResult);
            break;
        }
      }
      
      
    }
    /// <summary>
    /// Reads the champions list container. The merge logic is the same as for TbChars, applied to
    /// field 1.
    /// </summary>
    private static global::SollaRix.Services.Containers.Champions.PlayerChampionsContainer Read(global::SollaRix.Services.Containers.Champions.PlayerChampionsContainer ___value, global::ProtoBuf.ProtoReader source)
    {
      int num;
      while ((num = source.ReadFieldHeader()) > 0)
      {
        switch (num)
        {
          
          case 1:
            if (___value == null) { ___value = new global::SollaRix.Services.Containers.Champions.PlayerChampionsContainer(); global::ProtoBuf.ProtoReader.NoteObject(___value, source); }
            var existingChampions = ___value.Champions;
            global::SollaRix.Services.Containers.Champions.PlayerChampionContainer[] mergedChampions;
            var readChampions = new List<global::SollaRix.Services.Containers.Champions.PlayerChampionContainer>();
            // TryReadFieldHeader only advances when the next header carries this number. Otherwise
            // it leaves the header for the outer loop to read.
            var fieldNumber = source.FieldNumber;
            do {
              var token = global::ProtoBuf.ProtoReader.StartSubItem(source);
              // Each champion is read by the PlayerChampionContainer Read above with a null start
              // value, so it always comes back as a new, non-null object.
              var item = Read((global::SollaRix.Services.Containers.Champions.PlayerChampionContainer)null, source);
              global::ProtoBuf.ProtoReader.EndSubItem(token, source);
              readChampions.Add(item);
            } while(source.TryReadFieldHeader(fieldNumber));
            var previousChampions = existingChampions;
            // For example, if Champions already holds 1 element and 4 arrive, the result has 5:
            // the old element at index 0 and the new ones at indexes 1 to 4.
            var previousLength = previousChampions == null ? 0 : previousChampions.Length;
            mergedChampions = new global::SollaRix.Services.Containers.Champions.PlayerChampionContainer[previousLength + readChampions.Count];
            if (previousLength != 0)
            {
              existingChampions.CopyTo(mergedChampions, 0);
            }
            readChampions.CopyTo(mergedChampions, previousLength);
            var champions = mergedChampions;
            // Assigning the merged array replaces the reference held by Champions. Any code still
            // holding the old array keeps seeing the old contents.
            if(champions != null) ___value.Champions = champions;
            break;
          
          case 2:
            if (___value == null) { ___value = new global::SollaRix.Services.Containers.Champions.PlayerChampionsContainer(); global::ProtoBuf.ProtoReader.NoteObject(___value, source); }
            var debugMessage = source.ReadString();
            if(debugMessage != null) ___value.DebugMessage = debugMessage;
            break;
          
          case 3:
            if (___value == null) { ___value = new global::SollaRix.Services.Containers.Champions.PlayerChampionsContainer(); global::ProtoBuf.ProtoReader.NoteObject(___value, source); }
            
            var opResult = (global::SollaRix.Services.Enums.Network.OperationResult)source.ReadInt32();
            switch (opResult)
            {
                case global::SollaRix.Services.Enums.Network.OperationResult.Nop:
                    opResult = global::SollaRix.Services.Enums.Network.OperationResult.Nop;
                    break;
                case global::SollaRix.Services.Enums.Network.OperationResult.Ok:
                    opResult = global::SollaRix.Services.Enums.Network.OperationResult.Ok;
                    break;
                case global::SollaRix.Services.Enums.Network.OperationResult.Error:
                    opResult = global::SollaRix.Services.Enums.Network.OperationResult.Error;
                    break;
                case global::SollaRix.Services.Enums.Network.OperationResult.Warning:
                    opResult = global::SollaRix.Services.Enums.Network.OperationResult.Warning;
                    break;
                default:
                    source.ThrowEnumException(typeof(global::SollaRix.Services.Enums.Network.OperationResult), (int)opResult);
                    break;
            }
            ___value.OpResult = opResult;
            break;
          
          default:
            if (___value == null) { ___value = new global::SollaRix.Services.Containers.Champions.PlayerChampionsContainer(); global::ProtoBuf.ProtoReader.NoteObject(___value, source); }
            source.SkipField();
            break;
        }
      }
      if (___value == null) { ___value = new global::SollaRix.Services.Containers.Champions.PlayerChampionsContainer(); global::ProtoBuf.ProtoReader.NoteObject(___value, source); }
      return ___value;
    }
    /// <summary>
    /// Writes the chat container with the same null and default-omission rules. DropDateTime, field
    /// 3, is always emitted, and the exact-type check runs first.
    /// </summary>
    private static void Write(global::SollaRix.Services.Containers.Chat.ChatMessageContainer ___obj, global::ProtoBuf.ProtoWriter dest)
    {
      // Derived chat message types are rejected before any field is written.
      if (___obj.GetType() != typeof(global::SollaRix.Services.Containers.Chat.ChatMessageContainer))
        global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::SollaRix.Services.Containers.Chat.ChatMessageContainer), ___obj.GetType());
      
      var chatMessage = ___obj.ChatMessage;
      if (chatMessage != null)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
        global::ProtoBuf.ProtoWriter.WriteString(chatMessage, dest);
      }
      
      var debugMessage = ___obj.DebugMessage;
      if (debugMessage != null)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
        global::ProtoBuf.ProtoWriter.WriteString(debugMessage, dest);
      }
      
      // As with PreparationStart, no default check applies, so field 3 is present in every written
      // chat message.
      var dropDateTime = ___obj.DropDateTime;
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, WireType.String, dest);
      global::ProtoBuf.BclHelpers.WriteDateTime(dropDateTime, dest);
      
      var opResult = ___obj.OpResult;
      if (opResult != default(global::SollaRix.Services.Enums.Network.OperationResult))
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, WireType.Variant, dest);
        switch(opResult)
        {
          case global::SollaRix.Services.Enums.Network.OperationResult.Nop:
            global::ProtoBuf.ProtoWriter.WriteInt32(0, dest);
            break;
          case global::SollaRix.Services.Enums.Network.OperationResult.Ok:
            global::ProtoBuf.ProtoWriter.WriteInt32(1, dest);
            break;
          case global::SollaRix.Services.Enums.Network.OperationResult.Error:
            global::ProtoBuf.ProtoWriter.WriteInt32(2, dest);
            break;
          case global::SollaRix.Services.Enums.Network.OperationResult.Warning:
            global::ProtoBuf.ProtoWriter.WriteInt32(3, dest);
            break;
          default:
            global::ProtoBuf.ProtoWriter.ThrowEnumException(dest, opResult);
            break;
        }
      }
      
      // PlayerNickname is the highest field number, 5, and a null nickname writes nothing.
      var playerNickname = ___obj.PlayerNickname;
      if (playerNickname != null)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, WireType.String, dest);
        global::ProtoBuf.ProtoWriter.WriteString(playerNickname, dest);
      }
      
      
    }
    /// <summary>
    /// Reads the chat container. Null strings do not overwrite existing values, and unknown fields
    /// are skipped.
    /// </summary>
    private static global::SollaRix.Services.Containers.Chat.ChatMessageContainer Read(global::SollaRix.Services.Containers.Chat.ChatMessageContainer ___value, global::ProtoBuf.ProtoReader source)
    {
      int num;
      while ((num = source.ReadFieldHeader()) > 0)
      {
        switch (num)
        {
          
          case 1:
            if (___value == null) { ___value = new global::SollaRix.Services.Containers.Chat.ChatMessageContainer(); global::ProtoBuf.ProtoReader.NoteObject(___value, source); }
            var chatMessage = source.ReadString();
            if(chatMessage != null) ___value.ChatMessage = chatMessage;
            break;
          
          case 2:
            if (___value == null) { ___value = new global::SollaRix.Services.Containers.Chat.ChatMessageContainer(); global::ProtoBuf.ProtoReader.NoteObject(___value, source); }
            var debugMessage = source.ReadString();
            if(debugMessage != null) ___value.DebugMessage = debugMessage;
            break;
          
          case 3:
            if (___value == null) { ___value = new global::SollaRix.Services.Containers.Chat.ChatMessageContainer(); global::ProtoBuf.ProtoReader.NoteObject(___value, source); }
            // This decodes the nested DateTime message from field 3 and assigns it
            // unconditionally.
            var dropDateTime = global::ProtoBuf.BclHelpers.ReadDateTime(source);
            ___value.DropDateTime = dropDateTime;
            break;
          
          case 4:
            if (___value == null) { ___value = new global::SollaRix.Services.Containers.Chat.ChatMessageContainer(); global::ProtoBuf.ProtoReader.NoteObject(___value, source); }
            
            var opResult = (global::SollaRix.Services.Enums.Network.OperationResult)source.ReadInt32();
            switch (opResult)
            {
                case global::SollaRix.Services.Enums.Network.OperationResult.Nop:
                    opResult = global::SollaRix.Services.Enums.Network.OperationResult.Nop;
                    break;
                case global::SollaRix.Services.Enums.Network.OperationResult.Ok:
                    opResult = global::SollaRix.Services.Enums.Network.OperationResult.Ok;
                    break;
                case global::SollaRix.Services.Enums.Network.OperationResult.Error:
                    opResult = global::SollaRix.Services.Enums.Network.OperationResult.Error;
                    break;
                case global::SollaRix.Services.Enums.Network.OperationResult.Warning:
                    opResult = global::SollaRix.Services.Enums.Network.OperationResult.Warning;
                    break;
                default:
                    source.ThrowEnumException(typeof(global::SollaRix.Services.Enums.Network.OperationResult), (int)opResult);
                    break;
            }
            // The value is assigned only after validation. An out-of-range integer throws first
            // and leaves the previous OpResult in place.
            ___value.OpResult = opResult;
            break;
          
          case 5:
            if (___value == null) { ___value = new global::SollaRix.Services.Containers.Chat.ChatMessageContainer(); global::ProtoBuf.ProtoReader.NoteObject(___value, source); }
            var playerNickname = source.ReadString();
            if(playerNickname != null) ___value.PlayerNickname = playerNickname;
            break;
          
          default:
            if (___value == null) { ___value = new global::SollaRix.Services.Containers.Chat.ChatMessageContainer(); global::ProtoBuf.ProtoReader.NoteObject(___value, source); }
            source.SkipField();
            break;
        }
      }
      // A chat message with no fields still returns a registered, default-constructed container
      // rather than null.
      if (___value == null) { ___value = new global::SollaRix.Services.Containers.Chat.ChatMessageContainer(); global::ProtoBuf.ProtoReader.NoteObject(___value, source); }
      return ___value;
    }
  }
