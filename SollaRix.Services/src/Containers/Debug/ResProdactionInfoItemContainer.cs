/*
 * Describes the production state of one player tower building for a debug report: stored amount,
 * capacity, a boosted flag and a generation time span, plus the shared DebugMessage and OpResult.
 */
using System;
using ProtoBuf;
using SollaRix.Services.Enums.Network;
using SollaRix.Services.Interfaces;

namespace SollaRix.Services.Containers.Debug
{
    /// <summary>
    /// protobuf-net serializes only the public properties here. The private m-fields are written
    /// and read through those properties.
    /// </summary>
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    [Serializable]
    public class ResProdactionInfoItemContainer : IContainer
    {
        private int mPlayerTowerBuildingId;
        private long mAmount;
        private bool mIsBoosted;
        private long mCapacity;
        private TimeSpan mGenTimeSpan;

        public int PlayerTowerBuildingId
        {
            get { return mPlayerTowerBuildingId; }
            set { mPlayerTowerBuildingId = value; }
        }

        public long Amount
        {
            get { return mAmount; }
            set { mAmount = value; }
        }

        public bool IsBoosted
        {
            get { return mIsBoosted; }
            set { mIsBoosted = value; }
        }

        public long Capacity
        {
            get { return mCapacity; }
            set { mCapacity = value; }
        }

        public TimeSpan GenTimeSpan
        {
            get { return mGenTimeSpan; }
            set { mGenTimeSpan = value; }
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
        /// Builds a one-line summary that leaves out Capacity and prints GenTimeSpan under the
        /// label NextGenTimeSpan. For id 7, amount 120, a span of five and a half minutes and a
        /// boost, it yields "PlayerTbId:7; Amount:120; NextGenTimeSpan:00:05:30; IsBoosted:True".
        /// </summary>
        public override string ToString()
        {
            return String.Format("PlayerTbId:{0}; Amount:{1}; NextGenTimeSpan:{2}; IsBoosted:{3}", PlayerTowerBuildingId,
                                                                                                    Amount,
                                                                                                    GenTimeSpan,
                                                                                                    IsBoosted);
        }
    }
}
