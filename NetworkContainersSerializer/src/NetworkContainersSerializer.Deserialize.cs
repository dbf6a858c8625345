/*
 * Routes protobuf-net deserialization for this type model by type key. Deserialize takes an
 * integer key, an existing instance or null, and a ProtoReader, and passes the instance and reader
 * to the Read overload bound to that key. Keys 0 to 152 each name one container, map-format, enum
 * or interface type, and any other key returns null. Keys 130, 131, 136 to 144 and 146 to 150 go
 * through the small Read helpers at the bottom, which swap a null instance for default(T) before
 * the typed call. Every other key casts the instance directly. Results come back as object, so a
 * value-type result arrives boxed.
 */
using System;
using ProtoBuf.Meta;
using SollaRix.Services.Containers;
using SollaRix.Services.Containers.Inapps;
using SollaRix.Services.Containers.Credentials;
using SollaRix.Services.Containers.Events;
using SollaRix.Services.Containers.Champions;
using SollaRix.Services.Containers.Environment;
using SollaRix.Services.Containers.Boost;
using SollaRix.Services.Containers.Debug;
using SollaRix.Services.Containers.Gems;
using SollaRix.Services.Containers.Maps;
using SollaRix.Services.Containers.LeaderBoards;
using SollaRix.Services.Containers.Raid;
using SollaRix.Services.Containers.Raid.Maps;
using SollaRix.Services.Containers.Raid.Replay;
using SollaRix.Services.Containers.Raid.Replay.Commands;
using SollaRix.Services.Containers.References;
using SollaRix.Services.Containers.References.Chars;
using SollaRix.Services.Containers.References.CommonProperties;
using SollaRix.Services.Containers.References.Gems;
using SollaRix.Services.Containers.References.LevelsExperience;
using SollaRix.Services.Containers.References.Raid;
using SollaRix.Services.Containers.References.Shield;
using SollaRix.Services.Containers.OpponentElection;
using SollaRix.Services.Containers.Sequences;
using SollaRix.Services.Containers.Shield;
using SollaRix.Services.Containers.TowerBuildings.Catalog;
using SollaRix.Services.Containers.TowerBuildings.Completed;
using SollaRix.Services.Containers.TowerBuildings.Damage;
using SollaRix.Services.Containers.TowerBuildings.Develop;
using SollaRix.Services.Containers.TowerBuildings.States;
using SollaRix.Services.Containers.Traps;
using SollaRix.Services.Containers.Ultimates;
using SollaRix.Services.Enums;
using SollaRix.Services.Enums.Network;
using SollaRix.Services.Enums.Credentials;
using SollaRix.Services.Enums.Events;
using SollaRix.Services.Enums.Player;
using SollaRix.Services.Enums.TowerBuildings;
using SollaRix.Services.Interfaces;
using Environment = System.Environment;
using SollaRix.Services;

  public sealed partial class NetworkContainersSerializer : global::ProtoBuf.Meta.TypeModel
  {
        /// <summary>
        /// protobuf-net calls this override with the key of the type it is about to read. The
        /// method reads nothing itself: it only picks the overload. Its return is exactly what that
        /// overload returns, or null for an unrecognised key.
        /// </summary>
        protected override object Deserialize(int key, object value, global::ProtoBuf.ProtoReader source)
        {
            // Each case casts value to one fixed type, so a non-null value whose runtime type
            // doesn't fit the key throws InvalidCastException before any data is read. The numbers
            // here decide which type each key means, so renumbering a case changes how that key is
            // read.
            switch (key)
            {
                // Overload choice depends only on the key, never on the runtime type of value. Key
                // 44 with an AndroidInappDataContainer instance still calls the
                // InappDataContainerBase overload, because the cast fixes the compile-time type.
                case 0: return Read((global::SollaRix.Services.Containers.Inapps.AndroidInappDataContainer)value, source);
                case 1: return Read((global::SollaRix.Services.Containers.Inapps.DevInappDataContainer)value, source);
                case 2: return Read((global::SollaRix.Services.Containers.Inapps.IosInappDataContainer)value, source);
                // Keys 3 to 5 and key 64 have the same split between concrete replay command
                // containers and their base type ReplayRaidCommandContainerBase.
                case 3: return Read((global::SollaRix.Services.Containers.Raid.Replay.Commands.ReplayRaidChangeChampionCommandContainer)value, source);
                case 4: return Read((global::SollaRix.Services.Containers.Raid.Replay.Commands.ReplayRaidExitCommandContainer)value, source);
                case 5: return Read((global::SollaRix.Services.Containers.Raid.Replay.Commands.ReplayRaidInputCommandContainer)value, source);
                // Casting null to a class type such as BaseContainer just yields null, so
                // direct-cast cases need no null check and the overload simply receives a null
                // instance.
                case 6: return Read((global::SollaRix.Services.Containers.BaseContainer)value, source);
                case 7: return Read((global::SollaRix.Services.Containers.Boost.TbBoostChangeContainer)value, source);
                case 8: return Read((global::SollaRix.Services.Containers.Boost.TbBoostInfoContainer)value, source);
                case 9: return Read((global::SollaRix.Services.Containers.Boost.TbBoostInfoItemContainer)value, source);
                case 10: return Read((global::SollaRix.Services.Containers.Champions.ChampionControllerSettingsContainer)value, source);
                case 11: return Read((global::SollaRix.Services.Containers.Champions.ChampionGraveLocationContainer)value, source);
                case 12: return Read((global::SollaRix.Services.Containers.Champions.ChampionGraveLocationsListContainer)value, source);
                case 13: return Read((global::SollaRix.Services.Containers.Champions.ChampionGravesHarvestContainer)value, source);
                case 14: return Read((global::SollaRix.Services.Containers.Champions.ChampionsCatalogContainer)value, source);
                case 15: return Read((global::SollaRix.Services.Containers.Champions.ChampionsCatalogEntryContainer)value, source);
                case 16: return Read((global::SollaRix.Services.Containers.Champions.ChampionTypeContainer)value, source);
                case 17: return Read((global::SollaRix.Services.Containers.Champions.ChampionTypesListContainer)value, source);
                case 18: return Read((global::SollaRix.Services.Containers.Champions.PlayerChampionBuildingContainer)value, source);
                case 19: return Read((global::SollaRix.Services.Containers.Champions.PlayerChampionContainer)value, source);
                case 20: return Read((global::SollaRix.Services.Containers.Champions.PlayerChampionsBuildingsContainer)value, source);
                case 21: return Read((global::SollaRix.Services.Containers.Champions.PlayerChampionsContainer)value, source);
                // The Chat namespace has no using directive above. Every case spells out its
                // global:: qualified name, so the switch compiles regardless of which namespaces
                // are imported.
                case 22: return Read((global::SollaRix.Services.Containers.Chat.ChatMessageContainer)value, source);
                case 23: return Read((global::SollaRix.Services.Containers.Chat.ChatMessagesListContainer)value, source);
                case 24: return Read((global::SollaRix.Services.Containers.Credentials.CoolDownItem)value, source);
                case 25: return Read((global::SollaRix.Services.Containers.Credentials.EncryptionConfigContainer)value, source);
                case 26: return Read((global::SollaRix.Services.Containers.Credentials.IdentityContainer)value, source);
                case 27: return Read((global::SollaRix.Services.Containers.Credentials.PlayerContainer)value, source);
                case 28: return Read((global::SollaRix.Services.Containers.Credentials.ReconnectRequestContainer)value, source);
                case 29: return Read((global::SollaRix.Services.Containers.Credentials.ReconnectResponseContainer)value, source);
                case 30: return Read((global::SollaRix.Services.Containers.Credentials.SetPushTokenContainer)value, source);
                case 31: return Read((global::SollaRix.Services.Containers.Credentials.UpdateProfileContainer)value, source);
                case 32: return Read((global::SollaRix.Services.Containers.Debug.BoostInfoItemContainer)value, source);
                case 33: return Read((global::SollaRix.Services.Containers.Debug.OnlineInfoItemContainer)value, source);
                case 34: return Read((global::SollaRix.Services.Containers.Debug.ResProdactionInfoItemContainer)value, source);
                case 35: return Read((global::SollaRix.Services.Containers.Debug.ServiceInfoContainer)value, source);
                case 36: return Read((global::SollaRix.Services.Containers.Debug.TowerBuildingsInfoItemContainer)value, source);
                case 37: return Read((global::SollaRix.Services.Containers.EmptyContainer)value, source);
                case 38: return Read((global::SollaRix.Services.Containers.Environment.EnvironmentContainer)value, source);
                case 39: return Read((global::SollaRix.Services.Containers.Events.EventItemContainer)value, source);
                case 40: return Read((global::SollaRix.Services.Containers.Events.EventListContainer)value, source);
                case 41: return Read((global::SollaRix.Services.Containers.Events.Raid.EventRaidInfoContainer)value, source);
                case 42: return Read((global::SollaRix.Services.Containers.Gems.GemsOperationContainer)value, source);
                case 43: return Read((global::SollaRix.Services.Containers.Gems.GemsResourcePurchaseContainer)value, source);
                case 44: return Read((global::SollaRix.Services.Containers.Inapps.InappDataContainerBase)value, source);
                case 45: return Read((global::SollaRix.Services.Containers.Inapps.VerifyInappContainer)value, source);
                case 46: return Read((global::SollaRix.Services.Containers.LeaderBoards.PlayerItemContainer)value, source);
                case 47: return Read((global::SollaRix.Services.Containers.LeaderBoards.PlayersListContainer)value, source);
                case 48: return Read((global::SollaRix.Services.Containers.LeaderBoards.PlayerToViewRequestContainer)value, source);
                case 49: return Read((global::SollaRix.Services.Containers.Maps.CommonMapContainer)value, source);
                case 50: return Read((global::SollaRix.Services.Containers.Maps.MapContainer)value, source);
                case 51: return Read((global::SollaRix.Services.Containers.Maps.MapGeneralInfoContainer)value, source);
                case 52: return Read((global::SollaRix.Services.Containers.Maps.MapListContainer)value, source);
                case 53: return Read((global::SollaRix.Services.Containers.Maps.MapNamesListContainer)value, source);
                case 54: return Read((global::SollaRix.Services.Containers.OpponentElection.OpponentQueryContainer)value, source);
                case 55: return Read((global::SollaRix.Services.Containers.Packet)value, source);
                case 56: return Read((global::SollaRix.Services.Containers.PacketCmdItem)value, source);
                case 57: return Read((global::SollaRix.Services.Containers.Raid.ChampionGraveContainer)value, source);
                case 58: return Read((global::SollaRix.Services.Containers.Raid.InstantEnergyRestoreContainer)value, source);
                case 59: return Read((global::SollaRix.Services.Containers.Raid.Maps.PlayerRaidMapContainer)value, source);
                case 60: return Read((global::SollaRix.Services.Containers.Raid.Maps.PveRaidMapContainer)value, source);
                case 61: return Read((global::SollaRix.Services.Containers.Raid.Maps.ReplayRaidMapContainer)value, source);
                case 62: return Read((global::SollaRix.Services.Containers.Raid.RaidReplayRequestContainer)value, source);
                case 63: return Read((global::SollaRix.Services.Containers.Raid.RaidStartContainer)value, source);
                case 64: return Read((global::SollaRix.Services.Containers.Raid.Replay.Commands.ReplayRaidCommandContainerBase)value, source);
                case 65: return Read((global::SollaRix.Services.Containers.Raid.Replay.ReplayCommandFramesListContainer)value, source);
                case 66: return Read((global::SollaRix.Services.Containers.Raid.Replay.ReplayCommandsFrameContainer)value, source);
                case 67: return Read((global::SollaRix.Services.Containers.Raid.Replay.ReplayPlayerInfoContainer)value, source);
                case 68: return Read((global::SollaRix.Services.Containers.Raid.Replay.ReplayResourcesItemContainer)value, source);
                case 69: return Read((global::SollaRix.Services.Containers.Raid.Replay.ReplayResourcesListContainer)value, source);
                case 70: return Read((global::SollaRix.Services.Containers.Raid.RobberryContainer)value, source);
                case 71: return Read((global::SollaRix.Services.Containers.Raid.SpentEnergyContainer)value, source);
                case 72: return Read((global::SollaRix.Services.Containers.Raid.StructureDamageContainer)value, source);
                case 73: return Read((global::SollaRix.Services.Containers.Raid.TotalRaidContainer)value, source);
                case 74: return Read((global::SollaRix.Services.Containers.References.Chars.TowerBuildingCharInfoContainer)value, source);
                case 75: return Read((global::SollaRix.Services.Containers.References.Chars.TowerBuildingCharItemContainer)value, source);
                case 76: return Read((global::SollaRix.Services.Containers.References.CommonProperties.CommonPropertEntryContainer)value, source);
                case 77: return Read((global::SollaRix.Services.Containers.References.CommonProperties.CommonPropertyListContainer)value, source);
                case 78: return Read((global::SollaRix.Services.Containers.References.DesignDataContainer)value, source);
                case 79: return Read((global::SollaRix.Services.Containers.References.Gems.GemResSigmentItemContainer)value, source);
                case 80: return Read((global::SollaRix.Services.Containers.References.Gems.GemResSigmentsInfoContainer)value, source);
                case 81: return Read((global::SollaRix.Services.Containers.References.Gems.GemTimeSigmentItemContainer)value, source);
                case 82: return Read((global::SollaRix.Services.Containers.References.Gems.GemTimeSigmentsInfoContainer)value, source);
                case 83: return Read((global::SollaRix.Services.Containers.References.LevelsExperience.LevelsExperienceEntryContainer)value, source);
                case 84: return Read((global::SollaRix.Services.Containers.References.LevelsExperience.LevelsExperienceListContainer)value, source);
                case 85: return Read((global::SollaRix.Services.Containers.References.Raid.StorageRobberyLimitEntryContainer)value, source);
                case 86: return Read((global::SollaRix.Services.Containers.References.Raid.StorageRobberyLimitListContainer)value, source);
                case 87: return Read((global::SollaRix.Services.Containers.References.Shield.ShieldEntryContainer)value, source);
                case 88: return Read((global::SollaRix.Services.Containers.References.Shield.ShieldListContainer)value, source);
                case 89: return Read((global::SollaRix.Services.Containers.Sequences.SequenceItemContainer)value, source);
                case 90: return Read((global::SollaRix.Services.Containers.Sequences.SequenceItemListContainer)value, source);
                case 91: return Read((global::SollaRix.Services.Containers.Shield.ShieldProcessContainer)value, source);
                case 92: return Read((global::SollaRix.Services.Containers.TowerBuildings.Catalog.TbCatalogItemContainer)value, source);
                case 93: return Read((global::SollaRix.Services.Containers.TowerBuildings.Catalog.TbCatalogItemListContainer)value, source);
                case 94: return Read((global::SollaRix.Services.Containers.TowerBuildings.Completed.TbBuiltContainer)value, source);
                case 95: return Read((global::SollaRix.Services.Containers.TowerBuildings.Completed.TBBuiltListContainer)value, source);
                case 96: return Read((global::SollaRix.Services.Containers.TowerBuildings.Damage.StructuresDamageListContainer)value, source);
                case 97: return Read((global::SollaRix.Services.Containers.TowerBuildings.Develop.TBDevContainer)value, source);
                case 98: return Read((global::SollaRix.Services.Containers.TowerBuildings.Develop.TBDevListContainer)value, source);
                case 99: return Read((global::SollaRix.Services.Containers.TowerBuildings.Develop.TBDevProccesContainer)value, source);
                case 100: return Read((global::SollaRix.Services.Containers.TowerBuildings.Develop.TBMoveContainer)value, source);
                case 101: return Read((global::SollaRix.Services.Containers.TowerBuildings.Develop.TbMultiDevProcessContainer)value, source);
                case 102: return Read((global::SollaRix.Services.Containers.TowerBuildings.States.TbStateEntry)value, source);
                case 103: return Read((global::SollaRix.Services.Containers.TowerBuildings.States.TbStatesInfo)value, source);
                case 104: return Read((global::SollaRix.Services.Containers.Traps.BallistaMissileContainer)value, source);
                case 105: return Read((global::SollaRix.Services.Containers.Traps.BallistaTrapContainer)value, source);
                case 106: return Read((global::SollaRix.Services.Containers.Traps.CoalsTrapContainer)value, source);
                case 107: return Read((global::SollaRix.Services.Containers.Traps.DiscthrowerMissileContainer)value, source);
                case 108: return Read((global::SollaRix.Services.Containers.Traps.DiscthrowerTrapContainer)value, source);
                case 109: return Read((global::SollaRix.Services.Containers.Traps.ElectroshockersTrapContainer)value, source);
                case 110: return Read((global::SollaRix.Services.Containers.Traps.FlametowerTrapContainer)value, source);
                case 111: return Read((global::SollaRix.Services.Containers.Traps.FloorminesTrapContainer)value, source);
                case 112: return Read((global::SollaRix.Services.Containers.Traps.HiddenarrowsTrapContainer)value, source);
                case 113: return Read((global::SollaRix.Services.Containers.Traps.HiddenspikesTrapContainer)value, source);
                case 114: return Read((global::SollaRix.Services.Containers.Traps.ThreadmillTrapContainer)value, source);
                case 115: return Read((global::SollaRix.Services.Containers.Traps.TrapsDataCatalogContainer)value, source);
                case 116: return Read((global::SollaRix.Services.Containers.Traps.TrapsDataCatalogEntryContainer)value, source);
                case 117: return Read((global::SollaRix.Services.Containers.Traps.WallminesTrapContainer)value, source);
                case 118: return Read((global::SollaRix.Services.Containers.Ultimates.BombContainer)value, source);
                case 119: return Read((global::SollaRix.Services.Containers.Ultimates.DashContainer)value, source);
                case 120: return Read((global::SollaRix.Services.Containers.Ultimates.DestructiveLeapContainer)value, source);
                case 121: return Read((global::SollaRix.Services.Containers.Ultimates.DisruptingRoarContainer)value, source);
                case 122: return Read((global::SollaRix.Services.Containers.Ultimates.FlightContainer)value, source);
                case 123: return Read((global::SollaRix.Services.Containers.Ultimates.InvisibilityContainer)value, source);
                case 124: return Read((global::SollaRix.Services.Containers.Ultimates.RageContainer)value, source);
                case 125: return Read((global::SollaRix.Services.Containers.Ultimates.ShieldBlockContainer)value, source);
                case 126: return Read((global::SollaRix.Services.Containers.Ultimates.ShieldRushContainer)value, source);
                case 127: return Read((global::SollaRix.Services.Containers.Ultimates.SnawBallContainer)value, source);
                case 128: return Read((global::SollaRix.Services.Containers.Ultimates.TimeDilationContainer)value, source);
                case 129: return Read((global::SollaRix.Services.Containers.Ultimates.UltimatesDataCatalogEntryContainer)value, source);
                // Keys 130 and 131 use helpers instead of a direct cast. If the target is a value
                // type, unboxing a null object throws NullReferenceException, so each helper tests
                // for null first.
                case 130: return ReadGameResources(value, source);
                case 131: return ReadIntVector2(value, source);
                // Keys 132 to 135 are four different types, all called Map, in the v1,
                // v2Migration, v3 and v4 namespaces under MapFormats. Full qualification keeps the
                // casts unambiguous. Each type gets its own key and overload, so data read under
                // key 132 never goes through the v4 reader.
                case 132: return Read((global::SollaRix.Services.MapFormats.v1.Map)value, source);
                case 133: return Read((global::SollaRix.Services.MapFormats.v2Migration.Map)value, source);
                case 134: return Read((global::SollaRix.Services.MapFormats.v3.Map)value, source);
                case 135: return Read((global::SollaRix.Services.MapFormats.v4.Map)value, source);
                // Keys 136 to 144 all use the null-checking helpers. They cover the Pointer,
                // Structure and Tile types as well as the types from the Enums namespaces.
                case 136: return ReadPointer(value, source);
                case 137: return ReadStructure(value, source);
                case 138: return ReadTile(value, source);
                case 139: return ReadOperationResult(value, source);
                case 140: return ReadPlayerLoginResult(value, source);
                case 141: return ReadPlatform(value, source);
                case 142: return ReadPlayerTypes(value, source);
                case 143: return ReadReconnectResult(value, source);
                case 144: return ReadEventTypes(value, source);
                // Key 145 casts straight to the IContainer interface, so no helper is needed: an
                // interface cast keeps null as null and accepts any implementing instance. Keys
                // 151 and 152 do the same for ITrapDataContainer and IUltimateDataContainer.
                case 145: return Read((global::SollaRix.Services.Interfaces.IContainer)value, source);
                case 146: return ReadResourceTypes(value, source);
                case 147: return ReadOperationTypes(value, source);
                case 148: return ReadTbTypes(value, source);
                case 149: return ReadTbOperations(value, source);
                case 150: return ReadTbDevelopResultTypes(value, source);
                case 151: return Read((global::SollaRix.Services.Containers.Traps.ITrapDataContainer)value, source);
                case 152: return Read((global::SollaRix.Services.Containers.Ultimates.IUltimateDataContainer)value, source);
                // An unknown key such as 153 or -1 is not treated as an error here. The method
                // returns null without touching source, so the caller receives a null object.
                default: return null;
            }
        }

        /// <summary>
        /// Reached only through key 130. It is static and independent of model state: it unwraps
        /// the boxed argument and returns the typed Read's result as object. Example:
        /// Deserialize(130, null, reader) arrives here with a null value, so the second path calls
        /// Read(default(GameResources), reader).
        /// </summary>
        internal static object ReadGameResources(object value, global::ProtoBuf.ProtoReader source)
        {
            // The null test has to come before the cast. If GameResources is a value type,
            // (GameResources)null throws rather than producing a default.
            if (value != null)
            {
                return Read((global::SollaRix.Services.GameResources)value, source);
            }
            return Read(default(global::SollaRix.Services.GameResources), source);
        }

        /// <summary>
        /// Reached through key 131. A non-null value must already be an IntVector2. No conversion
        /// from other vector or numeric types is attempted, so anything else throws
        /// InvalidCastException.
        /// </summary>
        internal static object ReadIntVector2(object value, global::ProtoBuf.ProtoReader source)
        {
            if (value != null)
            {
                return Read((global::SollaRix.Services.IntVector2)value, source);
            }
            // For a struct, default(IntVector2) has every field at its zero value. That is the
            // starting state the typed Read sees when no instance was supplied.
            return Read(default(global::SollaRix.Services.IntVector2), source);
        }

        /// <summary>
        /// Reached through key 136. Example: Deserialize(136, existingPointer, reader) takes the
        /// first branch, so the typed Read starts from the supplied Pointer rather than from a
        /// default one.
        /// </summary>
        internal static object ReadPointer(object value, global::ProtoBuf.ProtoReader source)
        {
            if (value != null)
            {
                return Read((global::SollaRix.Services.Pointer)value, source);
            }
            // A boxed default Pointer is still a non-null object and takes the branch above. Only
            // an actual null reaches this line.
            return Read(default(global::SollaRix.Services.Pointer), source);
        }

        /// <summary>
        /// Reached through key 137. It has the same shape as the other helpers, differing only in
        /// the type used for the cast and for default.
        /// </summary>
        internal static object ReadStructure(object value, global::ProtoBuf.ProtoReader source)
        {
            if (value != null)
            {
                // If Structure is a value type, unboxing yields a copy. Whatever the typed Read
                // changes is then visible only through the returned object, and value itself stays
                // as it was.
                return Read((global::SollaRix.Services.Structure)value, source);
            }
            return Read(default(global::SollaRix.Services.Structure), source);
        }

        /// <summary>
        /// Reached through key 138. Like the other helpers it is internal static, so code in the
        /// same assembly can read a Tile without going through the key switch.
        /// </summary>
        internal static object ReadTile(object value, global::ProtoBuf.ProtoReader source)
        {
            if (value != null)
            {
                return Read((global::SollaRix.Services.Tile)value, source);
            }
            // Passing default(Tile) gives the typed Read an instance to start from even when
            // protobuf-net supplied none.
            return Read(default(global::SollaRix.Services.Tile), source);
        }

        /// <summary>
        /// Reached through key 139, the first of the helpers for types from the Enums namespaces.
        /// </summary>
        internal static object ReadOperationResult(object value, global::ProtoBuf.ProtoReader source)
        {
            if (value != null)
            {
                return Read((global::SollaRix.Services.Enums.Network.OperationResult)value, source);
            }
            // When OperationResult is an enum, default(OperationResult) is numerically 0, whether
            // or not the enum declares a member with that value.
            return Read(default(global::SollaRix.Services.Enums.Network.OperationResult), source);
        }

        /// <summary>
        /// Reached through key 140. The typed Read's result is returned as object, so for an enum
        /// the caller gets a boxed PlayerLoginResult and must unbox it to that exact type.
        /// </summary>
        internal static object ReadPlayerLoginResult(object value, global::ProtoBuf.ProtoReader source)
        {
            if (value != null)
            {
                return Read((global::SollaRix.Services.Enums.Credentials.PlayerLoginResult)value, source);
            }
            return Read(default(global::SollaRix.Services.Enums.Credentials.PlayerLoginResult), source);
        }

        /// <summary>
        /// Reached through key 141. The two branches differ only in the first argument: the cast
        /// value when one is present, default(Platform) when it is null. The reader is passed
        /// through unchanged in both.
        /// </summary>
        internal static object ReadPlatform(object value, global::ProtoBuf.ProtoReader source)
        {
            if (value != null)
            {
                return Read((global::SollaRix.Services.Enums.Platform)value, source);
            }
            return Read(default(global::SollaRix.Services.Enums.Platform), source);
        }

        /// <summary>
        /// Reached through key 142. PlayerTypes comes from the Enums.Player namespace, which the
        /// using directives import, yet the full name is still spelled out as in every other case.
        /// </summary>
        internal static object ReadPlayerTypes(object value, global::ProtoBuf.ProtoReader source)
        {
            if (value != null)
            {
                return Read((global::SollaRix.Services.Enums.Player.PlayerTypes)value, source);
            }
            return Read(default(global::SollaRix.Services.Enums.Player.PlayerTypes), source);
        }

        /// <summary>
        /// Reached through key 143. It is one of two helpers for types in Enums.Credentials,
        /// alongside PlayerLoginResult at key 140.
        /// </summary>
        internal static object ReadReconnectResult(object value, global::ProtoBuf.ProtoReader source)
        {
            if (value != null)
            {
                return Read((global::SollaRix.Services.Enums.Credentials.ReconnectResult)value, source);
            }
            return Read(default(global::SollaRix.Services.Enums.Credentials.ReconnectResult), source);
        }

        /// <summary>
        /// Reached through key 144, the last helper before key 145, the interface case that the
        /// switch handles directly.
        /// </summary>
        internal static object ReadEventTypes(object value, global::ProtoBuf.ProtoReader source)
        {
            if (value != null)
            {
                return Read((global::SollaRix.Services.Enums.Events.EventTypes)value, source);
            }
            return Read(default(global::SollaRix.Services.Enums.Events.EventTypes), source);
        }

        /// <summary>
        /// Reached through key 146, the first key after the IContainer interface. The
        /// null-to-default rule is the same as in every other helper.
        /// </summary>
        internal static object ReadResourceTypes(object value, global::ProtoBuf.ProtoReader source)
        {
            if (value != null)
            {
                return Read((global::SollaRix.Services.Enums.ResourceTypes)value, source);
            }
            return Read(default(global::SollaRix.Services.Enums.ResourceTypes), source);
        }

        /// <summary>
        /// Reached through key 147. It shares the Enums.Network namespace with OperationResult at
        /// key 139, but each type has its own key and helper.
        /// </summary>
        internal static object ReadOperationTypes(object value, global::ProtoBuf.ProtoReader source)
        {
            if (value != null)
            {
                return Read((global::SollaRix.Services.Enums.Network.OperationTypes)value, source);
            }
            return Read(default(global::SollaRix.Services.Enums.Network.OperationTypes), source);
        }

        /// <summary>
        /// Reached through key 148, the first of three helpers for types in Enums.TowerBuildings,
        /// covering keys 148 to 150.
        /// </summary>
        internal static object ReadTbTypes(object value, global::ProtoBuf.ProtoReader source)
        {
            if (value != null)
            {
                return Read((global::SollaRix.Services.Enums.TowerBuildings.TbTypes)value, source);
            }
            return Read(default(global::SollaRix.Services.Enums.TowerBuildings.TbTypes), source);
        }

        /// <summary>
        /// Reached through key 149. Example: Deserialize(149, null, reader) skips the cast and
        /// calls Read(default(TbOperations), reader).
        /// </summary>
        internal static object ReadTbOperations(object value, global::ProtoBuf.ProtoReader source)
        {
            if (value != null)
            {
                return Read((global::SollaRix.Services.Enums.TowerBuildings.TbOperations)value, source);
            }
            return Read(default(global::SollaRix.Services.Enums.TowerBuildings.TbOperations), source);
        }

        /// <summary>
        /// Reached through key 150, the highest helper key. Key 151 after it is an interface cast
        /// made directly in the switch.
        /// </summary>
        internal static object ReadTbDevelopResultTypes(object value, global::ProtoBuf.ProtoReader source)
        {
            if (value != null)
            {
                return Read((global::SollaRix.Services.Enums.TowerBuildings.TbDevelopResultTypes)value, source);
            }
            // With no instance supplied, the typed Read begins from default(TbDevelopResultTypes),
            // which is 0 if the type is an enum.
            return Read(default(global::SollaRix.Services.Enums.TowerBuildings.TbDevelopResultTypes), source);
        }
  }
