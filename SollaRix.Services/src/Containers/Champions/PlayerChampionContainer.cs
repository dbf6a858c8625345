/*
 * Carries one player champion's preparation state as a protobuf-net message. With
 * ImplicitFields.AllPublic every public property is serialized, and tags follow the alphabetical
 * order of member names, so renaming or adding a property shifts the wire format for both sides.
 */
namespace SollaRix.Services.Containers.Champions {
    using System;
    using ProtoBuf;
    using SollaRix.Services.Enums.Network;
    using SollaRix.Services.Interfaces;

    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public sealed class PlayerChampionContainer : IContainer {
        public Guid TransactionId { get; set; }
        public Int32 Id { get; set; }
        public Int32 CatalogId { get; set; }
        public Int32 PreparationTavern { get; set; }
        public Int32 PlayerTowerBuildingId { get; set; }
        public Int32 TowerBuildingId { get; set; }
        /// <summary>
        /// Preparation is described by a start moment, elapsed and remaining spans and a finished
        /// flag. Nothing here keeps them consistent, so whoever fills the container must set them
        /// together.
        /// </summary>
        public DateTime PreparationStart { get; set; }
        public Boolean PreparationFinished { get; set; }
        public TimeSpan PreparationTimeElapsed { get; set; }
        public TimeSpan PreparationTimeRemains { get; set; }
        public Boolean TopUpMissingResources { get; set; }
        public Boolean InstantlyReady { get; set; }
        public String DebugMessage { get; set; }
        public OperationResult OpResult { get; set; }
    }
}
