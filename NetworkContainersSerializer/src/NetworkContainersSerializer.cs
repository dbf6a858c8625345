/*
 * Serializes and deserializes the game's network container types in the protobuf wire format by
 * extending protobuf-net's TypeModel with static Write and Read methods per type. A static table
 * gives each supported type an integer key. Each Write method first rejects any runtime subtype,
 * then emits fields in ascending field-number order, leaving out null strings, null lists and zero
 * numbers or enums. Each Read method loops over field headers until the message ends, copies known
 * fields onto the given instance (creating one on first use where the method allows it) and skips
 * unknown fields. Nested items are framed with sub-item tokens around a call to the item type's
 * own Write overload.
 */
using System;
using System.Collections.Generic;
using SollaRix.Services.Containers.Boost;

public sealed partial class NetworkContainersSerializer : global::ProtoBuf.Meta.TypeModel {
    
    /// <summary>
    /// Maps every listed container, value, enum and interface type to an integer key. It is filled
    /// once by the static constructor, which the runtime runs before the class is first used.
    /// </summary>
    private static readonly System.Collections.Generic.Dictionary<System.Type, int> knownTypes;
    
    public NetworkContainersSerializer() {
    }
    
    /// <summary>
    /// Runs once per application domain. Dictionary.Add throws on a repeated key, so listing one
    /// type twice would make this initializer fail with a TypeInitializationException and leave the
    /// whole serializer unusable.
    /// </summary>
    static NetworkContainersSerializer() {
        // The capacity of 153 equals the number of Add calls below, so the table does not have to
        // grow while it is being filled.
        knownTypes = new System.Collections.Generic.Dictionary<System.Type, int>(153);
        // The Android, Dev and iOS inapp containers all take 44, the same key
        // InappDataContainerBase receives further down. Keys are unique per type but not per
        // value, so four types resolve to one number.
        knownTypes.Add(typeof(global::SollaRix.Services.Containers.Inapps.AndroidInappDataContainer), 44);
        knownTypes.Add(typeof(global::SollaRix.Services.Containers.Inapps.DevInappDataContainer), 44);
        knownTypes.Add(typeof(global::SollaRix.Services.Containers.Inapps.IosInappDataContainer), 44);
        // The three replay command containers share 64 with ReplayRaidCommandContainerBase, the
        // same grouping as the inapp types above.
        knownTypes.Add(typeof(global::SollaRix.Services.Containers.Raid.Replay.Commands.ReplayRaidChangeChampionCommandContainer), 64);
        knownTypes.Add(typeof(global::SollaRix.Services.Containers.Raid.Replay.Commands.ReplayRaidExitCommandContainer), 64);
        knownTypes.Add(typeof(global::SollaRix.Services.Containers.Raid.Replay.Commands.ReplayRaidInputCommandContainer), 64);
        // From here the keys climb by one in list order, from 6 for BaseContainer to 152 for
        // IUltimateDataContainer, reusing 44 and 64 at the positions of the two shared entries.
        knownTypes.Add(typeof(global::SollaRix.Services.Containers.BaseContainer), 6);
        knownTypes.Add(typeof(global::SollaRix.Services.Containers.Boost.TbBoostChangeContainer), 7);
        knownTypes.Add(typeof(global::SollaRix.Services.Containers.Boost.TbBoostInfoContainer), 8);
        knownTypes.Add(typeof(global::SollaRix.Services.Containers.Boost.TbBoostInfoItemContainer), 9);
        knownTypes.Add(typeof(global::SollaRix.Services.Containers.Champions.ChampionControllerSettingsContainer), 10);
        knownTypes.Add(typeof(global::SollaRix.Services.Containers.Champions.ChampionGraveLocationContainer), 11);
        knownTypes.Add(typeof(global::SollaRix.Services.Containers.Champions.ChampionGraveLocationsListContainer), 12);
        knownTypes.Add(typeof(global::SollaRix.Services.Containers.Champions.ChampionGravesHarvestContainer), 13);
        knownTypes.Add(typeof(global::SollaRix.Services.Containers.Champions.ChampionsCatalogContainer), 14);
        knownTypes.Add(typeof(global::SollaRix.Services.Containers.Champions.ChampionsCatalogEntryContainer), 15);
        knownTypes.Add(typeof(global::SollaRix.Services.Containers.Champions.ChampionTypeContainer), 16);
        knownTypes.Add(typeof(global::SollaRix.Services.Containers.Champions.ChampionTypesListContainer), 17);
        knownTypes.Add(typeof(global::SollaRix.Services.Containers.Champions.PlayerChampionBuildingContainer), 18);
        knownTypes.Add(typeof(global::SollaRix.Services.Containers.Champions.PlayerChampionContainer), 19);
        knownTypes.Add(typeof(global::SollaRix.Services.Containers.Champions.PlayerChampionsBuildingsContainer), 20);
        knownTypes.Add(typeof(global::SollaRix.Services.Containers.Champions.PlayerChampionsContainer), 21);
        knownTypes.Add(typeof(global::SollaRix.Services.Containers.Chat.ChatMessageContainer), 22);
        knownTypes.Add(typeof(global::SollaRix.Services.Containers.Chat.ChatMessagesListContainer), 23);
        knownTypes.Add(typeof(global::SollaRix.Services.Containers.Credentials.CoolDownItem), 24);
        knownTypes.Add(typeof(global::SollaRix.Services.Containers.Credentials.EncryptionConfigContainer), 25);
        knownTypes.Add(typeof(global::SollaRix.Services.Containers.Credentials.IdentityContainer), 26);
        knownTypes.Add(typeof(global::SollaRix.Services.Containers.Credentials.PlayerContainer), 27);
        knownTypes.Add(typeof(global::SollaRix.Services.Containers.Credentials.ReconnectRequestContainer), 28);
        knownTypes.Add(typeof(global::SollaRix.Services.Containers.Credentials.ReconnectResponseContainer), 29);
        knownTypes.Add(typeof(global::SollaRix.Services.Containers.Credentials.SetPushTokenContainer), 30);
        knownTypes.Add(typeof(global::SollaRix.Services.Containers.Credentials.UpdateProfileContainer), 31);
        knownTypes.Add(typeof(global::SollaRix.Services.Containers.Debug.BoostInfoItemContainer), 32);
        knownTypes.Add(typeof(global::SollaRix.Services.Containers.Debug.OnlineInfoItemContainer), 33);
        knownTypes.Add(typeof(global::SollaRix.Services.Containers.Debug.ResProdactionInfoItemContainer), 34);
        knownTypes.Add(typeof(global::SollaRix.Services.Containers.Debug.ServiceInfoContainer), 35);
        knownTypes.Add(typeof(global::SollaRix.Services.Containers.Debug.TowerBuildingsInfoItemContainer), 36);
        knownTypes.Add(typeof(global::SollaRix.Services.Containers.EmptyContainer), 37);
        knownTypes.Add(typeof(global::SollaRix.Services.Containers.Environment.EnvironmentContainer), 38);
        knownTypes.Add(typeof(global::SollaRix.Services.Containers.Events.EventItemContainer), 39);
        knownTypes.Add(typeof(global::SollaRix.Services.Containers.Events.EventListContainer), 40);
        knownTypes.Add(typeof(global::SollaRix.Services.Containers.Events.Raid.EventRaidInfoContainer), 41);
        knownTypes.Add(typeof(global::SollaRix.Services.Containers.Gems.GemsOperationContainer), 42);
        knownTypes.Add(typeof(global::SollaRix.Services.Containers.Gems.GemsResourcePurchaseContainer), 43);
        knownTypes.Add(typeof(global::SollaRix.Services.Containers.Inapps.InappDataContainerBase), 44);
        knownTypes.Add(typeof(global::SollaRix.Services.Containers.Inapps.VerifyInappContainer), 45);
        knownTypes.Add(typeof(global::SollaRix.Services.Containers.LeaderBoards.PlayerItemContainer), 46);
        knownTypes.Add(typeof(global::SollaRix.Services.Containers.LeaderBoards.PlayersListContainer), 47);
        knownTypes.Add(typeof(global::SollaRix.Services.Containers.LeaderBoards.PlayerToViewRequestContainer), 48);
        knownTypes.Add(typeof(global::SollaRix.Services.Containers.Maps.CommonMapContainer), 49);
        knownTypes.Add(typeof(global::SollaRix.Services.Containers.Maps.MapContainer), 50);
        knownTypes.Add(typeof(global::SollaRix.Services.Containers.Maps.MapGeneralInfoContainer), 51);
        knownTypes.Add(typeof(global::SollaRix.Services.Containers.Maps.MapListContainer), 52);
        knownTypes.Add(typeof(global::SollaRix.Services.Containers.Maps.MapNamesListContainer), 53);
        knownTypes.Add(typeof(global::SollaRix.Services.Containers.OpponentElection.OpponentQueryContainer), 54);
        knownTypes.Add(typeof(global::SollaRix.Services.Containers.Packet), 55);
        knownTypes.Add(typeof(global::SollaRix.Services.Containers.PacketCmdItem), 56);
        knownTypes.Add(typeof(global::SollaRix.Services.Containers.Raid.ChampionGraveContainer), 57);
        knownTypes.Add(typeof(global::SollaRix.Services.Containers.Raid.InstantEnergyRestoreContainer), 58);
        knownTypes.Add(typeof(global::SollaRix.Services.Containers.Raid.Maps.PlayerRaidMapContainer), 59);
        knownTypes.Add(typeof(global::SollaRix.Services.Containers.Raid.Maps.PveRaidMapContainer), 60);
        knownTypes.Add(typeof(global::SollaRix.Services.Containers.Raid.Maps.ReplayRaidMapContainer), 61);
        knownTypes.Add(typeof(global::SollaRix.Services.Containers.Raid.RaidReplayRequestContainer), 62);
        knownTypes.Add(typeof(global::SollaRix.Services.Containers.Raid.RaidStartContainer), 63);
        knownTypes.Add(typeof(global::SollaRix.Services.Containers.Raid.Replay.Commands.ReplayRaidCommandContainerBase), 64);
        knownTypes.Add(typeof(global::SollaRix.Services.Containers.Raid.Replay.ReplayCommandFramesListContainer), 65);
        knownTypes.Add(typeof(global::SollaRix.Services.Containers.Raid.Replay.ReplayCommandsFrameContainer), 66);
        knownTypes.Add(typeof(global::SollaRix.Services.Containers.Raid.Replay.ReplayPlayerInfoContainer), 67);
        knownTypes.Add(typeof(global::SollaRix.Services.Containers.Raid.Replay.ReplayResourcesItemContainer), 68);
        knownTypes.Add(typeof(global::SollaRix.Services.Containers.Raid.Replay.ReplayResourcesListContainer), 69);
        knownTypes.Add(typeof(global::SollaRix.Services.Containers.Raid.RobberryContainer), 70);
        knownTypes.Add(typeof(global::SollaRix.Services.Containers.Raid.SpentEnergyContainer), 71);
        knownTypes.Add(typeof(global::SollaRix.Services.Containers.Raid.StructureDamageContainer), 72);
        knownTypes.Add(typeof(global::SollaRix.Services.Containers.Raid.TotalRaidContainer), 73);
        knownTypes.Add(typeof(global::SollaRix.Services.Containers.References.Chars.TowerBuildingCharInfoContainer), 74);
        knownTypes.Add(typeof(global::SollaRix.Services.Containers.References.Chars.TowerBuildingCharItemContainer), 75);
        knownTypes.Add(typeof(global::SollaRix.Services.Containers.References.CommonProperties.CommonPropertEntryContainer), 76);
        knownTypes.Add(typeof(global::SollaRix.Services.Containers.References.CommonProperties.CommonPropertyListContainer), 77);
        knownTypes.Add(typeof(global::SollaRix.Services.Containers.References.DesignDataContainer), 78);
        knownTypes.Add(typeof(global::SollaRix.Services.Containers.References.Gems.GemResSigmentItemContainer), 79);
        knownTypes.Add(typeof(global::SollaRix.Services.Containers.References.Gems.GemResSigmentsInfoContainer), 80);
        knownTypes.Add(typeof(global::SollaRix.Services.Containers.References.Gems.GemTimeSigmentItemContainer), 81);
        knownTypes.Add(typeof(global::SollaRix.Services.Containers.References.Gems.GemTimeSigmentsInfoContainer), 82);
        knownTypes.Add(typeof(global::SollaRix.Services.Containers.References.LevelsExperience.LevelsExperienceEntryContainer), 83);
        knownTypes.Add(typeof(global::SollaRix.Services.Containers.References.LevelsExperience.LevelsExperienceListContainer), 84);
        knownTypes.Add(typeof(global::SollaRix.Services.Containers.References.Raid.StorageRobberyLimitEntryContainer), 85);
        knownTypes.Add(typeof(global::SollaRix.Services.Containers.References.Raid.StorageRobberyLimitListContainer), 86);
        knownTypes.Add(typeof(global::SollaRix.Services.Containers.References.Shield.ShieldEntryContainer), 87);
        knownTypes.Add(typeof(global::SollaRix.Services.Containers.References.Shield.ShieldListContainer), 88);
        knownTypes.Add(typeof(global::SollaRix.Services.Containers.Sequences.SequenceItemContainer), 89);
        knownTypes.Add(typeof(global::SollaRix.Services.Containers.Sequences.SequenceItemListContainer), 90);
        knownTypes.Add(typeof(global::SollaRix.Services.Containers.Shield.ShieldProcessContainer), 91);
        knownTypes.Add(typeof(global::SollaRix.Services.Containers.TowerBuildings.Catalog.TbCatalogItemContainer), 92);
        knownTypes.Add(typeof(global::SollaRix.Services.Containers.TowerBuildings.Catalog.TbCatalogItemListContainer), 93);
        knownTypes.Add(typeof(global::SollaRix.Services.Containers.TowerBuildings.Completed.TbBuiltContainer), 94);
        knownTypes.Add(typeof(global::SollaRix.Services.Containers.TowerBuildings.Completed.TBBuiltListContainer), 95);
        knownTypes.Add(typeof(global::SollaRix.Services.Containers.TowerBuildings.Damage.StructuresDamageListContainer), 96);
        knownTypes.Add(typeof(global::SollaRix.Services.Containers.TowerBuildings.Develop.TBDevContainer), 97);
        knownTypes.Add(typeof(global::SollaRix.Services.Containers.TowerBuildings.Develop.TBDevListContainer), 98);
        knownTypes.Add(typeof(global::SollaRix.Services.Containers.TowerBuildings.Develop.TBDevProccesContainer), 99);
        knownTypes.Add(typeof(global::SollaRix.Services.Containers.TowerBuildings.Develop.TBMoveContainer), 100);
        knownTypes.Add(typeof(global::SollaRix.Services.Containers.TowerBuildings.Develop.TbMultiDevProcessContainer), 101);
        knownTypes.Add(typeof(global::SollaRix.Services.Containers.TowerBuildings.States.TbStateEntry), 102);
        knownTypes.Add(typeof(global::SollaRix.Services.Containers.TowerBuildings.States.TbStatesInfo), 103);
        knownTypes.Add(typeof(global::SollaRix.Services.Containers.Traps.BallistaMissileContainer), 104);
        knownTypes.Add(typeof(global::SollaRix.Services.Containers.Traps.BallistaTrapContainer), 105);
        knownTypes.Add(typeof(global::SollaRix.Services.Containers.Traps.CoalsTrapContainer), 106);
        knownTypes.Add(typeof(global::SollaRix.Services.Containers.Traps.DiscthrowerMissileContainer), 107);
        knownTypes.Add(typeof(global::SollaRix.Services.Containers.Traps.DiscthrowerTrapContainer), 108);
        knownTypes.Add(typeof(global::SollaRix.Services.Containers.Traps.ElectroshockersTrapContainer), 109);
        knownTypes.Add(typeof(global::SollaRix.Services.Containers.Traps.FlametowerTrapContainer), 110);
        knownTypes.Add(typeof(global::SollaRix.Services.Containers.Traps.FloorminesTrapContainer), 111);
        knownTypes.Add(typeof(global::SollaRix.Services.Containers.Traps.HiddenarrowsTrapContainer), 112);
        knownTypes.Add(typeof(global::SollaRix.Services.Containers.Traps.HiddenspikesTrapContainer), 113);
        knownTypes.Add(typeof(global::SollaRix.Services.Containers.Traps.ThreadmillTrapContainer), 114);
        knownTypes.Add(typeof(global::SollaRix.Services.Containers.Traps.TrapsDataCatalogContainer), 115);
        knownTypes.Add(typeof(global::SollaRix.Services.Containers.Traps.TrapsDataCatalogEntryContainer), 116);
        knownTypes.Add(typeof(global::SollaRix.Services.Containers.Traps.WallminesTrapContainer), 117);
        knownTypes.Add(typeof(global::SollaRix.Services.Containers.Ultimates.BombContainer), 118);
        knownTypes.Add(typeof(global::SollaRix.Services.Containers.Ultimates.DashContainer), 119);
        knownTypes.Add(typeof(global::SollaRix.Services.Containers.Ultimates.DestructiveLeapContainer), 120);
        knownTypes.Add(typeof(global::SollaRix.Services.Containers.Ultimates.DisruptingRoarContainer), 121);
        knownTypes.Add(typeof(global::SollaRix.Services.Containers.Ultimates.FlightContainer), 122);
        knownTypes.Add(typeof(global::SollaRix.Services.Containers.Ultimates.InvisibilityContainer), 123);
        knownTypes.Add(typeof(global::SollaRix.Services.Containers.Ultimates.RageContainer), 124);
        knownTypes.Add(typeof(global::SollaRix.Services.Containers.Ultimates.ShieldBlockContainer), 125);
        knownTypes.Add(typeof(global::SollaRix.Services.Containers.Ultimates.ShieldRushContainer), 126);
        knownTypes.Add(typeof(global::SollaRix.Services.Containers.Ultimates.SnawBallContainer), 127);
        knownTypes.Add(typeof(global::SollaRix.Services.Containers.Ultimates.TimeDilationContainer), 128);
        knownTypes.Add(typeof(global::SollaRix.Services.Containers.Ultimates.UltimatesDataCatalogEntryContainer), 129);
        knownTypes.Add(typeof(global::SollaRix.Services.GameResources), 130);
        // Plain value types such as IntVector2 take keys here, just like the container classes.
        knownTypes.Add(typeof(global::SollaRix.Services.IntVector2), 131);
        knownTypes.Add(typeof(global::SollaRix.Services.MapFormats.v1.Map), 132);
        knownTypes.Add(typeof(global::SollaRix.Services.MapFormats.v2Migration.Map), 133);
        knownTypes.Add(typeof(global::SollaRix.Services.MapFormats.v3.Map), 134);
        knownTypes.Add(typeof(global::SollaRix.Services.MapFormats.v4.Map), 135);
        knownTypes.Add(typeof(global::SollaRix.Services.Pointer), 136);
        knownTypes.Add(typeof(global::SollaRix.Services.Structure), 137);
        knownTypes.Add(typeof(global::SollaRix.Services.Tile), 138);
        // Enum types are keyed as well, starting at 139. OperationResult is the enum whose values
        // 1 to 3 the Write methods below encode as field 2.
        knownTypes.Add(typeof(global::SollaRix.Services.Enums.Network.OperationResult), 139);
        knownTypes.Add(typeof(global::SollaRix.Services.Enums.Credentials.PlayerLoginResult), 140);
        knownTypes.Add(typeof(global::SollaRix.Services.Enums.Platform), 141);
        knownTypes.Add(typeof(global::SollaRix.Services.Enums.Player.PlayerTypes), 142);
        knownTypes.Add(typeof(global::SollaRix.Services.Enums.Credentials.ReconnectResult), 143);
        knownTypes.Add(typeof(global::SollaRix.Services.Enums.Events.EventTypes), 144);
        // Interfaces also get keys, e.g. IContainer takes 145 and the trap and ultimate interfaces
        // take 151 and 152 at the end.
        knownTypes.Add(typeof(global::SollaRix.Services.Interfaces.IContainer), 145);
        knownTypes.Add(typeof(global::SollaRix.Services.Enums.ResourceTypes), 146);
        knownTypes.Add(typeof(global::SollaRix.Services.Enums.Network.OperationTypes), 147);
        knownTypes.Add(typeof(global::SollaRix.Services.Enums.TowerBuildings.TbTypes), 148);
        knownTypes.Add(typeof(global::SollaRix.Services.Enums.TowerBuildings.TbOperations), 149);
        knownTypes.Add(typeof(global::SollaRix.Services.Enums.TowerBuildings.TbDevelopResultTypes), 150);
        knownTypes.Add(typeof(global::SollaRix.Services.Containers.Traps.ITrapDataContainer), 151);
        knownTypes.Add(typeof(global::SollaRix.Services.Containers.Ultimates.IUltimateDataContainer), 152);
    }
    
    /// <summary>
    /// Writes a BaseContainer as field 1 (DebugMessage) and field 2 (OpResult), in that order. A
    /// container with a null DebugMessage and OpResult 0 produces no bytes at all, which is a valid
    /// empty protobuf message.
    /// </summary>
    private static void Write(global::SollaRix.Services.Containers.BaseContainer container, global::ProtoBuf.ProtoWriter writer) {
        // Compares Type objects by reference, so an instance of any subclass fails even though it
        // is a BaseContainer, and each runtime type must go to its own overload. A null container
        // throws a NullReferenceException on GetType before anything is written.
        if ((object)((object)container).GetType() != (object)typeof(global::SollaRix.Services.Containers.BaseContainer)) {
            global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::SollaRix.Services.Containers.BaseContainer), ((object)container).GetType());
        }
        string debugMessage = container.DebugMessage;
        // A null DebugMessage is omitted entirely rather than written as an empty string. A reader
        // merging into an existing object then leaves that object's DebugMessage untouched.
        if ((debugMessage == null)) {
        }
        else {
            // Field 1 with the length-delimited String wire type gives the tag byte 0x0A ((1 << 3)
            // | 2), followed by the byte length and the UTF-8 bytes.
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writer);
            global::ProtoBuf.ProtoWriter.WriteString(debugMessage, writer);
        }
        global::SollaRix.Services.Enums.Network.OperationResult opResult = container.OpResult;
        // Zero, the enum default, is treated as "not set" and skipped. Zero therefore never
        // appears on the wire from this writer.
        if ((opResult != default(global::SollaRix.Services.Enums.Network.OperationResult))) {
            // Field 2 as a varint has the tag byte 0x10. For OpResult 2 the complete field is the
            // two bytes 0x10 0x02.
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, writer);
            // The switch acts as a whitelist. Only 1, 2 and 3 reach the writer, and each is
            // written as that same number.
            switch (((int)(opResult))) {
                case 1:
                    global::ProtoBuf.ProtoWriter.WriteInt32(1, writer);
                    break;
                case 2:
                    global::ProtoBuf.ProtoWriter.WriteInt32(2, writer);
                    break;
                case 3:
                    global::ProtoBuf.ProtoWriter.WriteInt32(3, writer);
                    break;
                // Any other nonzero value, e.g. (OperationResult)7 produced by a cast, goes to
                // ThrowEnumException. That happens after the field header has already been
                // written, so the output is left with a dangling header.
                default:
                    global::ProtoBuf.ProtoWriter.ThrowEnumException(writer, opResult);
                    break;
            }
        }
        else {
        }
    }
    
    /// <summary>
    /// Reads fields into an existing BaseContainer and returns the same instance. Unlike the
    /// TbBoostChangeContainer reader, this one never constructs a BaseContainer. A null container
    /// throws a cannot-create error on the first field, or after the loop if the message is empty.
    /// </summary>
    private static global::SollaRix.Services.Containers.BaseContainer Read(global::SollaRix.Services.Containers.BaseContainer container, global::ProtoBuf.ProtoReader reader) {
        int fieldNumber;
        // ReadFieldHeader returns the next field number, and returns 0 once the current message is
        // exhausted, which ends the loop.
        while (((fieldNumber = reader.ReadFieldHeader()) > 0)) {
            if ((fieldNumber == 1)) {
                // The target is checked before the value is read, so a missing instance is
                // reported as a cannot-create error instead of a NullReferenceException on
                // assignment.
                if ((container == null)) {
                    global::ProtoBuf.Meta.TypeModel.ThrowCannotCreateInstance(typeof(global::SollaRix.Services.Containers.BaseContainer));
                }
                string debugMessage = reader.ReadString();
                if ((debugMessage != null)) {
                    // If field 1 appears more than once in the stream, each occurrence is assigned
                    // in turn, so the last one wins.
                    container.DebugMessage = debugMessage;
                }
                continue;
            }
            if ((fieldNumber == 2)) {
                if ((container == null)) {
                    global::ProtoBuf.Meta.TypeModel.ThrowCannotCreateInstance(typeof(global::SollaRix.Services.Containers.BaseContainer));
                }
                // Unlike the writer, the reader accepts 0 as well as 1 to 3. An explicit zero sent
                // by another encoder resets OpResult to its default, while a value such as 5
                // throws.
                int opResultValue = reader.ReadInt32();
                switch (opResultValue) {
                    case 0:
                    case 1:
                    case 2:
                    case 3:
                        break;
                    default:
                        reader.ThrowEnumException(typeof(global::SollaRix.Services.Enums.Network.OperationResult), opResultValue);
                        break;
                }
                // The cast runs only after the switch has validated the number. An out-of-range
                // value throws first and is never stored.
                container.OpResult = (global::SollaRix.Services.Enums.Network.OperationResult)opResultValue;
                continue;
            }
            // An unknown field number, for example field 3 arriving at a BaseContainer, is passed
            // over whole by SkipField according to its wire type, so parsing continues with the
            // next header.
            if ((container == null)) {
                global::ProtoBuf.Meta.TypeModel.ThrowCannotCreateInstance(typeof(global::SollaRix.Services.Containers.BaseContainer));
            }
            reader.SkipField();
        }
        // Covers the empty message. With no fields the loop never runs, so a null container still
        // throws here instead of null being returned.
        if ((container == null)) {
            global::ProtoBuf.Meta.TypeModel.ThrowCannotCreateInstance(typeof(global::SollaRix.Services.Containers.BaseContainer));
        }
        return container;
    }
    
    /// <summary>
    /// Carries the same exact-type check and the same fields 1 and 2 as the BaseContainer writer,
    /// then adds two int fields, 3 and 4.
    /// </summary>
    private static void Write(global::SollaRix.Services.Containers.Boost.TbBoostChangeContainer container, global::ProtoBuf.ProtoWriter writer) {
        if ((object)((object)container).GetType() != (object)typeof(global::SollaRix.Services.Containers.Boost.TbBoostChangeContainer)) {
            global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::SollaRix.Services.Containers.Boost.TbBoostChangeContainer), ((object)container).GetType());
        }
        string debugMessage = container.DebugMessage;
        if ((debugMessage == null)) {
        }
        else {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writer);
            global::ProtoBuf.ProtoWriter.WriteString(debugMessage, writer);
        }
        global::SollaRix.Services.Enums.Network.OperationResult opResult = container.OpResult;
        if ((opResult != default(global::SollaRix.Services.Enums.Network.OperationResult))) {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, writer);
            switch (((int)(opResult))) {
                case 1:
                    global::ProtoBuf.ProtoWriter.WriteInt32(1, writer);
                    break;
                case 2:
                    global::ProtoBuf.ProtoWriter.WriteInt32(2, writer);
                    break;
                case 3:
                    global::ProtoBuf.ProtoWriter.WriteInt32(3, writer);
                    break;
                default:
                    global::ProtoBuf.ProtoWriter.ThrowEnumException(writer, opResult);
                    break;
            }
        }
        else {
        }
        // A zero catalog id is omitted, so zero and absent look the same on the wire. With
        // TbCatalogId 5 the field is written as 0x18 0x05, where 0x18 is (3 << 3) | 0.
        int tbCatalogId = container.TbCatalogId;
        if ((tbCatalogId != default(int))) {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, writer);
            global::ProtoBuf.ProtoWriter.WriteInt32(tbCatalogId, writer);
        }
        else {
        }
        // Field 4 has the tag byte 0x20. WriteInt32 follows the protobuf int32 encoding, so a
        // negative id is sign-extended to a ten-byte varint.
        int tbClientId = container.TbClientId;
        if ((tbClientId != default(int))) {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, writer);
            global::ProtoBuf.ProtoWriter.WriteInt32(tbClientId, writer);
        }
        else {
        }
    }
    
    /// <summary>
    /// Unlike the BaseContainer reader, this one tolerates a null container. It creates the
    /// instance lazily the first time any field, known or unknown, is seen, or after the loop for
    /// an empty message, so the result is never null.
    /// </summary>
    private static global::SollaRix.Services.Containers.Boost.TbBoostChangeContainer Read(global::SollaRix.Services.Containers.Boost.TbBoostChangeContainer container, global::ProtoBuf.ProtoReader reader) {
        int fieldNumber;
        while (((fieldNumber = reader.ReadFieldHeader()) > 0)) {
            if ((fieldNumber == 1)) {
                if ((container == null)) {
                    global::SollaRix.Services.Containers.Boost.TbBoostChangeContainer created = new global::SollaRix.Services.Containers.Boost.TbBoostChangeContainer();
                    // NoteObject registers the newly created instance with the reader before any
                    // of its fields are filled. Every lazy-creation block in this method repeats
                    // the same three steps.
                    global::ProtoBuf.ProtoReader.NoteObject(created, reader);
                    container = created;
                }
                string debugMessage = reader.ReadString();
                if ((debugMessage != null)) {
                    container.DebugMessage = debugMessage;
                }
                continue;
            }
            if ((fieldNumber == 2)) {
                if ((container == null)) {
                    global::SollaRix.Services.Containers.Boost.TbBoostChangeContainer created = new global::SollaRix.Services.Containers.Boost.TbBoostChangeContainer();
                    global::ProtoBuf.ProtoReader.NoteObject(created, reader);
                    container = created;
                }
                // Uses the same 0-to-3 whitelist as the BaseContainer reader, so values outside it
                // throw before reaching the container.
                int opResultValue = reader.ReadInt32();
                switch (opResultValue) {
                    case 0:
                    case 1:
                    case 2:
                    case 3:
                        break;
                    default:
                        reader.ThrowEnumException(typeof(global::SollaRix.Services.Enums.Network.OperationResult), opResultValue);
                        break;
                }
                container.OpResult = (global::SollaRix.Services.Enums.Network.OperationResult)opResultValue;
                continue;
            }
            if ((fieldNumber == 3)) {
                if ((container == null)) {
                    global::SollaRix.Services.Containers.Boost.TbBoostChangeContainer created = new global::SollaRix.Services.Containers.Boost.TbBoostChangeContainer();
                    global::ProtoBuf.ProtoReader.NoteObject(created, reader);
                    container = created;
                }
                // Any int32 is accepted without a range check. An explicit 0 on the wire
                // overwrites a previous nonzero id, even though this writer never emits 0.
                int tbCatalogId = reader.ReadInt32();
                container.TbCatalogId = tbCatalogId;
                continue;
            }
            if ((fieldNumber == 4)) {
                if ((container == null)) {
                    global::SollaRix.Services.Containers.Boost.TbBoostChangeContainer created = new global::SollaRix.Services.Containers.Boost.TbBoostChangeContainer();
                    global::ProtoBuf.ProtoReader.NoteObject(created, reader);
                    container = created;
                }
                // Field 4 is handled exactly like field 3, with no cross-check between the client
                // id and the catalog id.
                int tbClientId = reader.ReadInt32();
                container.TbClientId = tbClientId;
                continue;
            }
            // Unknown fields still trigger creation, so a message holding only unknown fields
            // returns a fresh default instance rather than null.
            if ((container == null)) {
                global::SollaRix.Services.Containers.Boost.TbBoostChangeContainer created = new global::SollaRix.Services.Containers.Boost.TbBoostChangeContainer();
                global::ProtoBuf.ProtoReader.NoteObject(created, reader);
                container = created;
            }
            reader.SkipField();
        }
        // Reached for an empty message with a null target, in which case the caller still gets a
        // new default TbBoostChangeContainer.
        if ((container == null)) {
            global::SollaRix.Services.Containers.Boost.TbBoostChangeContainer created = new global::SollaRix.Services.Containers.Boost.TbBoostChangeContainer();
            global::ProtoBuf.ProtoReader.NoteObject(created, reader);
            container = created;
        }
        // When an instance was passed in, that same instance is returned, and any field absent
        // from the stream keeps its previous value. For example, an existing TbCatalogId of 9
        // survives a message that omits field 3.
        return container;
    }

    /// <summary>
    /// Writes the shared fields 1 and 2, then the TbBoostInfoItems list as repeated field 3. It
    /// applies the same exact-type rule, so a subclass instance is rejected.
    /// </summary>
    private static void Write(global::SollaRix.Services.Containers.Boost.TbBoostInfoContainer container, global::ProtoBuf.ProtoWriter writer) {
        if ((object)((object)container).GetType() != (object)typeof(global::SollaRix.Services.Containers.Boost.TbBoostInfoContainer)) {
            global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::SollaRix.Services.Containers.Boost.TbBoostInfoContainer), ((object)container).GetType());
        }
        string debugMessage = container.DebugMessage;
        if ((debugMessage == null)) {
        }
        else {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writer);
            global::ProtoBuf.ProtoWriter.WriteString(debugMessage, writer);
        }

        global::SollaRix.Services.Enums.Network.OperationResult opResult = container.OpResult;

        // The OpResult handling matches the other writers, including skipping zero and
        // whitelisting 1 to 3.
        if ((opResult != default(global::SollaRix.Services.Enums.Network.OperationResult))) {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, writer);

            switch (((int)(opResult))) {
                case 1:
                    global::ProtoBuf.ProtoWriter.WriteInt32(1, writer);
                    break;
                case 2:
                    global::ProtoBuf.ProtoWriter.WriteInt32(2, writer);
                    break;
                case 3:
                    global::ProtoBuf.ProtoWriter.WriteInt32(3, writer);
                    break;
                default:
                    global::ProtoBuf.ProtoWriter.ThrowEnumException(writer, opResult);
                    break;
            }
        }
        else {
        }

        // The short type name resolves through the using directive for the Boost namespace and
        // names the same type as the fully qualified form below.
        List<TbBoostInfoItemContainer> tbBoostInfoItems = container.TbBoostInfoItems;

        // A null list and an empty list both emit nothing for field 3, so a reader cannot tell
        // them apart.
        if ((tbBoostInfoItems == null)) {
        } else {
            List<global::SollaRix.Services.Containers.Boost.TbBoostInfoItemContainer> tbBoostInfoItemContainers = tbBoostInfoItems;

            // Each element gets its own field-3 header rather than one packed block. Two items
            // produce two separate length-delimited entries, in list order.
            foreach (SollaRix.Services.Containers.Boost.TbBoostInfoItemContainer item in tbBoostInfoItemContainers) {
                // The tag byte here is 0x1A ((3 << 3) | 2), because each item is a nested message
                // carried as length-delimited data.
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, writer);
                // StartSubItem opens a length-delimited frame for the item. The returned token
                // ties it to the matching EndSubItem, which completes the frame with the item's
                // length. The three calls must stay paired and in this order, or the enclosing
                // message is left malformed.
                global::ProtoBuf.SubItemToken subItemToken = global::ProtoBuf.ProtoWriter.StartSubItem(item, writer);
                // Overload resolution on the static type TbBoostInfoItemContainer selects that
                // type's Write method, which writes the item's own fields inside the open frame.
                Write(item, writer);
                // Closes the frame opened for this item before the next header is written. Nesting
                // frames across items would corrupt the lengths.
                global::ProtoBuf.ProtoWriter.EndSubItem(subItemToken, writer);
            }
        }
    }
}
