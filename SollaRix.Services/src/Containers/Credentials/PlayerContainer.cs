/*
 * Snapshot of a player's profile sent as one protobuf-net message: progress, the three currencies,
 * tower house level and capacities, moderation state, raw map bytes, and the shield and energy
 * parameters. Implicit tags follow alphabetical member order, so renaming a property breaks
 * compatibility with peers built on the old contract.
 */
namespace SollaRix.Services.Containers.Credentials {
    using System;
    using System.Collections.Generic;
    using ProtoBuf;
    using SollaRix.Services.Enums.Network;
    using SollaRix.Services.Enums.Player;
    using SollaRix.Services.Interfaces;

    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class PlayerContainer : IContainer {
        public Int32 Id { get; set; }
        public String Login { get; set; }
        public Int32 Experience { get; set; }
        public Int32 Rating { get; set; }
        public DateTime RegistrationDate { get; set; }
        public DateTime LastEntryDate { get; set; }
        public Int32 CurrentLevel { get; set; }
        public Int32 Gold { get; set; }
        public Int32 Mana { get; set; }
        public Int32 Crystals { get; set; }
        /// <summary>
        /// Both nullable members here and SilenceTo below are left out of the message when null, so
        /// a reader sees null rather than zero or a default date.
        /// </summary>
        public Int32? ClanId { get; set; }
        public Boolean PermanentBan { get; set; }
        public DateTime? SilenceTo { get; set; }
        /// <summary>
        /// The map travels as opaque bytes; this container neither checks nor interprets their
        /// layout, and a null array is simply not written.
        /// </summary>
        public Byte[] Map { get; set; }
        public Int32 TowerHouseLevel { get; set; }
        public Int32 TowerHouseGoldCapacity { get; set; }
        public Int32 TowerHouseManaCapacity { get; set; }
        public Int32 ProfileState { get; set; }
        public PlayerTypes PlayerType { get; set; }

        #region Параметры щита
        /// <summary>
        /// Щит. Количество часов, на которое еще щит установлен
        /// </summary>
        public TimeSpan ShieldRemains { get; set; }

        /// <summary>
        /// Энергия
        /// </summary>
        public Single Energy { get; set; }

        /// <summary>
        /// Время последнего снятия отчисления энергии
        /// </summary>
        public DateTime LastEnergyUpdateTime { get; set; }

        /// <summary>
        /// The list has no initializer, so after deserialization it stays null when no cooldown
        /// items were sent; readers must check it before iterating.
        /// </summary>
        public List<CoolDownItem> ShieldCooldownRemainsList { get; set; }
        #endregion // Параметры щита

        public String DebugMessage { get; set; }
        public OperationResult OpResult { get; set; }
    }
}
