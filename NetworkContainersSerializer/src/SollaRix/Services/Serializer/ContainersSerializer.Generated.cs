/*
 * Chooses how to write one value to a protobuf-net ProtoWriter from an integer key that stands for
 * the value's type, as the Serialize override of this TypeModel. The key is range-checked,
 * narrowed to char and matched in a switch. Each case casts value to one type and hands it, with
 * dest, to the Write overload for that type, which does the writing. No fields are read or set, so
 * calls share nothing but the writer passed in. The Container, Enums, Interfaces and MapFormats
 * aliases below are the prefixes that the case lines cast through.
 */
using System;
using Container = SollaRix.Services.Containers;
using ProtoBuf.Meta;
using Enums = SollaRix.Services.Enums;
using Interfaces = SollaRix.Services.Interfaces;
using MapFormats = SollaRix.Services.MapFormats;
using SollaRix.Services;

    /// <summary type="SollaRix.Services.Serializer.ContainersSerializer">
    /// General serialization class for containers.
    /// </summary>
    public sealed partial class NetworkContainersSerializer : TypeModel
    {
        #region IContainersSerializer

        /// <summary>
        /// Writes value with the writer that belongs to key. The key alone picks the writer, and
        /// value must be an instance of the type listed for that key. A key with no case writes
        /// nothing and raises no error, so unknown kinds are skipped rather than rejected.
        /// </summary>
        protected override void Serialize(int key, object value, ProtoBuf.ProtoWriter dest)
        {
            // Both bounds are needed because key is an int, while char.MinValue is 0 and
            // char.MaxValue is 65535, so -1 and 65536 both return here. Without this check, the
            // narrowing cast below would wrap in an unchecked context. For example, 65601 would
            // become 65 ('A') and write a ReplayCommandFramesListContainer for a key that has no
            // case of its own.
            if (key < char.MinValue || key > char.MaxValue)
            {
                // An out-of-range key leaves dest untouched, the same outcome as an in-range key
                // that has no case.
                return;
            }

            // The cast loses nothing here because the check above kept key within char range.
            char type = (char)key;
            // Cases run from '\x00' to '\x98', keys 0 to 152 with no gaps. Keys 153 to 65535 match
            // nothing and fall through. Each case casts value to its listed type, so a value of
            // another type throws InvalidCastException instead of being written. The Write
            // overload is chosen by that cast type, not by the runtime type of value.
            switch (type)
            {
                // Keys are char codes, and the written form of a case is only notation. Each key
                // must stay paired with the same type, because a key moved to another case sends
                // the same value to a different cast and writer.
                case '\x00': Write((Container.Inapps.AndroidInappDataContainer)value, dest); break;
                // Keys 0 to 2 are the three platform inapp types. InappDataContainerBase has the
                // separate key ',' (44), so the key alone decides whether the platform overload or
                // the base overload runs.
                case '\x01': Write((Container.Inapps.DevInappDataContainer)value, dest); break;
                case '\x02': Write((Container.Inapps.IosInappDataContainer)value, dest); break;
                // Keys 3 to 5 hold the replay raid commands, and ReplayRaidCommandContainerBase
                // sits at '@' (64). Key 5 reaches the input-command overload. Key 64 reaches the
                // base overload, and only for a value that converts to that base type by
                // reference.
                case '\x03': Write((Container.Raid.Replay.Commands.ReplayRaidChangeChampionCommandContainer)value, dest); break;
                case '\x04': Write((Container.Raid.Replay.Commands.ReplayRaidExitCommandContainer)value, dest); break;
                case '\x05': Write((Container.Raid.Replay.Commands.ReplayRaidInputCommandContainer)value, dest); break;
                // Base types have keys of their own. A derived instance sent with this key is
                // passed to the BaseContainer overload, not to the overload of its own type.
                case '\x06': Write((Container.BaseContainer)value, dest); break;
                // Keys 7 to 9 are the three boost containers. Each has its own key, so changing
                // one of these labels changes the meaning of that number for every caller that
                // passes it.
                case '\x07': Write((Container.Boost.TbBoostChangeContainer)value, dest); break;
                case '\x08': Write((Container.Boost.TbBoostInfoContainer)value, dest); break;
                case '\x09': Write((Container.Boost.TbBoostInfoItemContainer)value, dest); break;
                // Hexadecimal labels read in base 16, so the Champions run '\x0a' to '\x15' is
                // keys 10 to 21. '\x10' is key 16 (ChampionTypeContainer), not key 10.
                case '\x0a': Write((Container.Champions.ChampionControllerSettingsContainer)value, dest); break;
                case '\x0b': Write((Container.Champions.ChampionGraveLocationContainer)value, dest); break;
                case '\x0c': Write((Container.Champions.ChampionGraveLocationsListContainer)value, dest); break;
                case '\x0d': Write((Container.Champions.ChampionGravesHarvestContainer)value, dest); break;
                case '\x0e': Write((Container.Champions.ChampionsCatalogContainer)value, dest); break;
                case '\x0f': Write((Container.Champions.ChampionsCatalogEntryContainer)value, dest); break;
                case '\x10': Write((Container.Champions.ChampionTypeContainer)value, dest); break;
                case '\x11': Write((Container.Champions.ChampionTypesListContainer)value, dest); break;
                case '\x12': Write((Container.Champions.PlayerChampionBuildingContainer)value, dest); break;
                case '\x13': Write((Container.Champions.PlayerChampionContainer)value, dest); break;
                case '\x14': Write((Container.Champions.PlayerChampionsBuildingsContainer)value, dest); break;
                case '\x15': Write((Container.Champions.PlayerChampionsContainer)value, dest); break;
                // '\x16' is key 22 and '\x17' is key 23, the chat message and its list.
                case '\x16': Write((Container.Chat.ChatMessageContainer)value, dest); break;
                case '\x17': Write((Container.Chat.ChatMessagesListContainer)value, dest); break;
                // Keys 24 to 31 are the Credentials types. '\x1f' (31) is the last
                // control-character label before the labels switch to printable characters.
                case '\x18': Write((Container.Credentials.CoolDownItem)value, dest); break;
                case '\x19': Write((Container.Credentials.EncryptionConfigContainer)value, dest); break;
                case '\x1a': Write((Container.Credentials.IdentityContainer)value, dest); break;
                case '\x1b': Write((Container.Credentials.PlayerContainer)value, dest); break;
                case '\x1c': Write((Container.Credentials.ReconnectRequestContainer)value, dest); break;
                case '\x1d': Write((Container.Credentials.ReconnectResponseContainer)value, dest); break;
                case '\x1e': Write((Container.Credentials.SetPushTokenContainer)value, dest); break;
                case '\x1f': Write((Container.Credentials.UpdateProfileContainer)value, dest); break;
                // ' ' is 0x20, key 32. From here to '~' the keys are written as printable
                // characters that stand only for their codes, so '0' is key 48 and 'A' is key 65,
                // not a digit or a letter.
                case ' ': Write((Container.Debug.BoostInfoItemContainer)value, dest); break;
                // Keys 32 to 36 (' ' to '$') are the Debug info types, the first run written with
                // printable labels.
                case '!': Write((Container.Debug.OnlineInfoItemContainer)value, dest); break;
                case '"': Write((Container.Debug.ResProdactionInfoItemContainer)value, dest); break;
                case '#': Write((Container.Debug.ServiceInfoContainer)value, dest); break;
                case '$': Write((Container.Debug.TowerBuildingsInfoItemContainer)value, dest); break;
                case '%': Write((Container.EmptyContainer)value, dest); break;
                // '&' is key 38 and casts to EnvironmentContainer. The next key, 39, is the
                // escaped quote.
                case '&': Write((Container.Environment.EnvironmentContainer)value, dest); break;
                // '\'' is key 39. The backslash only escapes the quote.
                case '\'': Write((Container.Events.EventItemContainer)value, dest); break;
                // '(' is key 40 and ')' is key 41. ')' reaches a type one namespace deeper,
                // Events.Raid, through the same Container alias.
                case '(': Write((Container.Events.EventListContainer)value, dest); break;
                case ')': Write((Container.Events.Raid.EventRaidInfoContainer)value, dest); break;
                // Keys 42 and 43 ('*' and '+') are the gems operation and purchase containers.
                case '*': Write((Container.Gems.GemsOperationContainer)value, dest); break;
                case '+': Write((Container.Gems.GemsResourcePurchaseContainer)value, dest); break;
                // ',' is key 44. A platform inapp container sent with this key goes to the
                // InappDataContainerBase overload, and only if it converts to that base type. With
                // keys 0 to 2, it goes to its own overload.
                case ',': Write((Container.Inapps.InappDataContainerBase)value, dest); break;
                case '-': Write((Container.Inapps.VerifyInappContainer)value, dest); break;
                case '.': Write((Container.LeaderBoards.PlayerItemContainer)value, dest); break;
                case '/': Write((Container.LeaderBoards.PlayersListContainer)value, dest); break;
                case '0': Write((Container.LeaderBoards.PlayerToViewRequestContainer)value, dest); break;
                // Keys 49 to 53 ('1' to '5') are the Maps containers. Their cast targets differ
                // from the MapFormats Map types at keys 132 to 135, so a map-related value is
                // written by whichever overload its key selects.
                case '1': Write((Container.Maps.CommonMapContainer)value, dest); break;
                case '2': Write((Container.Maps.MapContainer)value, dest); break;
                case '3': Write((Container.Maps.MapGeneralInfoContainer)value, dest); break;
                case '4': Write((Container.Maps.MapListContainer)value, dest); break;
                case '5': Write((Container.Maps.MapNamesListContainer)value, dest); break;
                case '6': Write((Container.OpponentElection.OpponentQueryContainer)value, dest); break;
                // Packet is key 55 ('7') and PacketCmdItem is key 56 ('8'). The keys are adjacent
                // but separate, so a PacketCmdItem sent with 55 passes the Packet cast only if it
                // converts to Packet by reference.
                case '7': Write((Container.Packet)value, dest); break;
                case '8': Write((Container.PacketCmdItem)value, dest); break;
                // '9' is key 57 and ':' is key 58. The digit labels end here, so key 9 belongs to
                // '\x09' (TbBoostInfoItemContainer), not to this case.
                case '9': Write((Container.Raid.ChampionGraveContainer)value, dest); break;
                case ':': Write((Container.Raid.InstantEnergyRestoreContainer)value, dest); break;
                case ';': Write((Container.Raid.Maps.PlayerRaidMapContainer)value, dest); break;
                case '<': Write((Container.Raid.Maps.PveRaidMapContainer)value, dest); break;
                case '=': Write((Container.Raid.Maps.ReplayRaidMapContainer)value, dest); break;
                case '>': Write((Container.Raid.RaidReplayRequestContainer)value, dest); break;
                case '?': Write((Container.Raid.RaidStartContainer)value, dest); break;
                case '@': Write((Container.Raid.Replay.Commands.ReplayRaidCommandContainerBase)value, dest); break;
                // Worked example: key 65 narrows to 'A' and casts to
                // ReplayCommandFramesListContainer. Key 66 ('B') is the single frame type.
                case 'A': Write((Container.Raid.Replay.ReplayCommandFramesListContainer)value, dest); break;
                case 'B': Write((Container.Raid.Replay.ReplayCommandsFrameContainer)value, dest); break;
                case 'C': Write((Container.Raid.Replay.ReplayPlayerInfoContainer)value, dest); break;
                case 'D': Write((Container.Raid.Replay.ReplayResourcesItemContainer)value, dest); break;
                case 'E': Write((Container.Raid.Replay.ReplayResourcesListContainer)value, dest); break;
                case 'F': Write((Container.Raid.RobberryContainer)value, dest); break;
                case 'G': Write((Container.Raid.SpentEnergyContainer)value, dest); break;
                case 'H': Write((Container.Raid.StructureDamageContainer)value, dest); break;
                case 'I': Write((Container.Raid.TotalRaidContainer)value, dest); break;
                // Keys 74 to 88 ('J' to 'X') are the References tables. In most pairs, the list or
                // info type takes the key after its entry or item type. For example, 'S' (83) is
                // LevelsExperienceEntryContainer and 'T' (84) is its list. 'J' and 'K' run the
                // other way.
                case 'J': Write((Container.References.Chars.TowerBuildingCharInfoContainer)value, dest); break;
                case 'K': Write((Container.References.Chars.TowerBuildingCharItemContainer)value, dest); break;
                case 'L': Write((Container.References.CommonProperties.CommonPropertEntryContainer)value, dest); break;
                case 'M': Write((Container.References.CommonProperties.CommonPropertyListContainer)value, dest); break;
                case 'N': Write((Container.References.DesignDataContainer)value, dest); break;
                case 'O': Write((Container.References.Gems.GemResSigmentItemContainer)value, dest); break;
                case 'P': Write((Container.References.Gems.GemResSigmentsInfoContainer)value, dest); break;
                case 'Q': Write((Container.References.Gems.GemTimeSigmentItemContainer)value, dest); break;
                case 'R': Write((Container.References.Gems.GemTimeSigmentsInfoContainer)value, dest); break;
                case 'S': Write((Container.References.LevelsExperience.LevelsExperienceEntryContainer)value, dest); break;
                case 'T': Write((Container.References.LevelsExperience.LevelsExperienceListContainer)value, dest); break;
                case 'U': Write((Container.References.Raid.StorageRobberyLimitEntryContainer)value, dest); break;
                case 'V': Write((Container.References.Raid.StorageRobberyLimitListContainer)value, dest); break;
                case 'W': Write((Container.References.Shield.ShieldEntryContainer)value, dest); break;
                case 'X': Write((Container.References.Shield.ShieldListContainer)value, dest); break;
                // 'Y' (89) and 'Z' (90) are the sequence item and its list, the last uppercase
                // labels.
                case 'Y': Write((Container.Sequences.SequenceItemContainer)value, dest); break;
                case 'Z': Write((Container.Sequences.SequenceItemListContainer)value, dest); break;
                // '[' is key 91 and sits between 'Z' (90) and the backslash at 92.
                case '[': Write((Container.Shield.ShieldProcessContainer)value, dest); break;
                // '\\' is a single backslash, key 92.
                case '\\': Write((Container.TowerBuildings.Catalog.TbCatalogItemContainer)value, dest); break;
                case ']': Write((Container.TowerBuildings.Catalog.TbCatalogItemListContainer)value, dest); break;
                case '^': Write((Container.TowerBuildings.Completed.TbBuiltContainer)value, dest); break;
                case '_': Write((Container.TowerBuildings.Completed.TBBuiltListContainer)value, dest); break;
                // '`' is the backtick, key 96, and 'a' follows as 97. The lowercase labels run on
                // to 'z' at 122.
                case '`': Write((Container.TowerBuildings.Damage.StructuresDamageListContainer)value, dest); break;
                case 'a': Write((Container.TowerBuildings.Develop.TBDevContainer)value, dest); break;
                case 'b': Write((Container.TowerBuildings.Develop.TBDevListContainer)value, dest); break;
                case 'c': Write((Container.TowerBuildings.Develop.TBDevProccesContainer)value, dest); break;
                case 'd': Write((Container.TowerBuildings.Develop.TBMoveContainer)value, dest); break;
                case 'e': Write((Container.TowerBuildings.Develop.TbMultiDevProcessContainer)value, dest); break;
                case 'f': Write((Container.TowerBuildings.States.TbStateEntry)value, dest); break;
                case 'g': Write((Container.TowerBuildings.States.TbStatesInfo)value, dest); break;
                // Keys 104 to 117 ('h' to 'u') are the Traps types. A value whose type also
                // implements ITrapDataContainer can be written either with its own key here or
                // with key 151, each through a different overload.
                case 'h': Write((Container.Traps.BallistaMissileContainer)value, dest); break;
                case 'i': Write((Container.Traps.BallistaTrapContainer)value, dest); break;
                case 'j': Write((Container.Traps.CoalsTrapContainer)value, dest); break;
                case 'k': Write((Container.Traps.DiscthrowerMissileContainer)value, dest); break;
                case 'l': Write((Container.Traps.DiscthrowerTrapContainer)value, dest); break;
                case 'm': Write((Container.Traps.ElectroshockersTrapContainer)value, dest); break;
                case 'n': Write((Container.Traps.FlametowerTrapContainer)value, dest); break;
                case 'o': Write((Container.Traps.FloorminesTrapContainer)value, dest); break;
                case 'p': Write((Container.Traps.HiddenarrowsTrapContainer)value, dest); break;
                case 'q': Write((Container.Traps.HiddenspikesTrapContainer)value, dest); break;
                case 'r': Write((Container.Traps.ThreadmillTrapContainer)value, dest); break;
                case 's': Write((Container.Traps.TrapsDataCatalogContainer)value, dest); break;
                case 't': Write((Container.Traps.TrapsDataCatalogEntryContainer)value, dest); break;
                case 'u': Write((Container.Traps.WallminesTrapContainer)value, dest); break;
                // Keys 118 to 129 ('v' to '\x81') are the Ultimates types. Key 152 takes any value
                // implementing IUltimateDataContainer through that interface's overload instead.
                case 'v': Write((Container.Ultimates.BombContainer)value, dest); break;
                case 'w': Write((Container.Ultimates.DashContainer)value, dest); break;
                case 'x': Write((Container.Ultimates.DestructiveLeapContainer)value, dest); break;
                case 'y': Write((Container.Ultimates.DisruptingRoarContainer)value, dest); break;
                case 'z': Write((Container.Ultimates.FlightContainer)value, dest); break;
                case '{': Write((Container.Ultimates.InvisibilityContainer)value, dest); break;
                case '|': Write((Container.Ultimates.RageContainer)value, dest); break;
                case '}': Write((Container.Ultimates.ShieldBlockContainer)value, dest); break;
                case '~': Write((Container.Ultimates.ShieldRushContainer)value, dest); break;
                // '\x7f' is key 127. Past '~' the keys go back to escape form, continuing through
                // '\x80' (128).
                case '\x7f': Write((Container.Ultimates.SnawBallContainer)value, dest); break;
                // '\x80' is key 128, just past ASCII. As a C# char it is simply code 128, so
                // matching it involves no text encoding.
                case '\x80': Write((Container.Ultimates.TimeDilationContainer)value, dest); break;
                case '\x81': Write((Container.Ultimates.UltimatesDataCatalogEntryContainer)value, dest); break;
                // GameResources (130), IntVector2 (131), Pointer (136), Structure (137) and Tile
                // (138) come from SollaRix.Services through the plain using directive, not through
                // an alias.
                case '\x82': Write((GameResources)value, dest); break;
                case '\x83': Write((IntVector2)value, dest); break;
                // Keys 132 to 135 are the Map types of MapFormats v1, v2Migration, v3 and v4. Each
                // version is a separate cast target, so the key names the version written. For
                // example, key 132 works only for a value that converts to MapFormats.v1.Map.
                case '\x84': Write((MapFormats.v1.Map)value, dest); break;
                case '\x85': Write((MapFormats.v2Migration.Map)value, dest); break;
                case '\x86': Write((MapFormats.v3.Map)value, dest); break;
                case '\x87': Write((MapFormats.v4.Map)value, dest); break;
                case '\x88': Write((Pointer)value, dest); break;
                case '\x89': Write((Structure)value, dest); break;
                case '\x8a': Write((Tile)value, dest); break;
                // Keys 139 to 150 cast to types under the Enums alias, with the IContainer key 145
                // among them. For example, key 142 is '\x8e' and casts to PlayerTypes.
                case '\x8b': Write((Enums.Network.OperationResult)value, dest); break;
                case '\x8c': Write((Enums.Credentials.PlayerLoginResult)value, dest); break;
                case '\x8d': Write((Enums.Platform)value, dest); break;
                case '\x8e': Write((Enums.Player.PlayerTypes)value, dest); break;
                case '\x8f': Write((Enums.Credentials.ReconnectResult)value, dest); break;
                case '\x90': Write((Enums.Events.EventTypes)value, dest); break;
                // Interface keys ('\x91', '\x97', '\x98') cast to the interface, so any
                // implementing type passes the cast and reaches the interface overload.
                case '\x91': Write((Interfaces.IContainer)value, dest); break;
                case '\x92': Write((Enums.ResourceTypes)value, dest); break;
                case '\x93': Write((Enums.Network.OperationTypes)value, dest); break;
                case '\x94': Write((Enums.TowerBuildings.TbTypes)value, dest); break;
                case '\x95': Write((Enums.TowerBuildings.TbOperations)value, dest); break;
                case '\x96': Write((Enums.TowerBuildings.TbDevelopResultTypes)value, dest); break;
                // Key 151 ('\x97') accepts any value whose type implements ITrapDataContainer.
                // That includes types that also have their own key from 104 to 117, so which Write
                // overload runs depends on the key chosen, not on the value.
                case '\x97': Write((Container.Traps.ITrapDataContainer)value, dest); break;
                // '\x98' is key 152, the highest key handled. A new type added after it would take
                // '\x99' (153), which falls through and writes nothing until a case is added for
                // it.
                case '\x98': Write((Container.Ultimates.IUltimateDataContainer)value, dest); break;
            }
        }

        #endregion
    }
