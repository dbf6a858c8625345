/*
 * Protobuf-net message describing the boost window of one player's tower building, with nullable
 * start and end times and a readable text form.
 */
using System;
using ProtoBuf;
using SollaRix.Services.Enums.Network;
using SollaRix.Services.Interfaces;


namespace SollaRix.Services.Containers.Debug
{
    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class BoostInfoItemContainer : IContainer
    {
        public int PlayerTowerBuildingId { get; set; }
        public DateTime? BoostStart { get; set; }
        public DateTime? BoostEnd { get; set; }
        public int PlayerId { get; set; }
        public string DebugMessage { get; set; }
        public OperationResult OpResult { get; set; }

        /// <summary>
        /// A null BoostStart or BoostEnd formats as empty text: for player 7, building 3 and no
        /// start, the result reads "boost from  to" followed by the end time.
        /// </summary>
        public override string ToString()
        {
            return string.Format("Player id:{0}; building id:{1}; boost from {2} to {3}",
                this.PlayerId, this.PlayerTowerBuildingId, this.BoostStart, this.BoostEnd);
        }
    }
}
