/*
 * Reports which player owns a tower building and its EstimatedFinish span, which ToString labels
 * "ready after", with the shared DebugMessage and OpResult.
 */
using System;
using ProtoBuf;
using SollaRix.Services.Enums.Network;
using SollaRix.Services.Interfaces;

namespace SollaRix.Services.Containers.Debug
{
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    [Serializable]
    public class TowerBuildingsInfoItemContainer : IContainer
    {
        private int mPlayerTowerBuildingId;
        private string mPlayerNickName;
        private TimeSpan mEstimatedFinish;

        public int PlayerTowerBuildingId
        {
            get { return mPlayerTowerBuildingId; }
            set { mPlayerTowerBuildingId = value; }
        }

        public string PlayerNickName
        {
            get { return mPlayerNickName; }
            set { mPlayerNickName = value; }
        }

        public TimeSpan EstimatedFinish
        {
            get { return mEstimatedFinish; }
            set { mEstimatedFinish = value; }
        }

        public string DebugMessage
        {
            get;
            set;
        }

        public OperationResult OpResult
        {
            get;
            set;
        }

        /// <summary>
        /// Formats the nickname, id and EstimatedFinish in that order. A null nickname prints as
        /// nothing, so id 3 with one hour left gives "Player:; building id:3; ready
        /// after:01:00:00".
        /// </summary>
        public override string ToString()
        {
            return String.Format("Player:{0}; building id:{1}; ready after:{2}", PlayerNickName,
                                                                                 PlayerTowerBuildingId,
                                                                                 EstimatedFinish);
        }
    }
}
