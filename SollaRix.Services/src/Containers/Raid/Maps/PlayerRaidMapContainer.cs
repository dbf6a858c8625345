/*
 * Describes a raid map together with its player: the player's id, login, rating, level and
 * optional clan id, the gold and mana on the map, and the layout as a nested CommonMapContainer.
 * Both this message and the nested map carry their own debug message and operation result.
 */
using ProtoBuf;
using SollaRix.Services.Containers.Maps;
using SollaRix.Services.Enums.Network;
using SollaRix.Services.Interfaces;
using System;

namespace SollaRix.Services.Containers.Raid.Maps
{
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic), Serializable]
    public sealed class PlayerRaidMapContainer : IContainer
    {
        private int m_playerId;

        private string m_playerLogin;

        private int m_playerRating;

        private int m_playerLevel;

        /// <summary>
        /// Nullable, so a player with no clan is sent as null; protobuf-net then writes nothing for
        /// this member.
        /// </summary>
        private int? m_playerClanId;

        private int m_mapGold;

        private int m_mapMana;

        /// <summary>
        /// The layout is nested whole, so its own OpResult and DebugMessage are separate from the
        /// ones on this container.
        /// </summary>
        private CommonMapContainer m_commonMap;

        private string m_debugMessage;

        private OperationResult m_opResult;

        public int PlayerId { get => m_playerId; set => m_playerId = value; }
        public string PlayerLogin { get => m_playerLogin; set => m_playerLogin = value; }
        public int PlayerRating { get => m_playerRating; set => m_playerRating = value; }
        public int PlayerLevel { get => m_playerLevel; set => m_playerLevel = value; }
        public int? PlayerClanId { get => m_playerClanId; set => m_playerClanId = value; }
        public int MapGold { get => m_mapGold; set => m_mapGold = value; }
        public int MapMana { get => m_mapMana; set => m_mapMana = value; }
        public CommonMapContainer CommonMap { get => m_commonMap; set => m_commonMap = value; }
        public string DebugMessage { get => m_debugMessage; set => m_debugMessage = value; }
        public OperationResult OpResult { get => m_opResult; set => m_opResult = value; }
    }
}
