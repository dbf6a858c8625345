/*
 * Gathers a debug snapshot of the service as four lists, one each of boost, tower building, online
 * player and resource generator info items, plus DebugMessage and OpResult. Each item is
 * serialized as a nested message.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using SollaRix.Services.Enums.Network;
using SollaRix.Services.Interfaces;

namespace SollaRix.Services.Containers.Debug
{
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    [Serializable]
    public class ServiceInfoContainer : IContainer
    {
        /// <summary>
        /// None of the four lists is initialized, so a new instance holds null in all of them until
        /// the producer assigns them. Readers should handle null as well as empty lists.
        /// </summary>
        private List<BoostInfoItemContainer> mBoostInfo;
        private List<TowerBuildingsInfoItemContainer> mBuildingsInfo;
        private List<OnlineInfoItemContainer> mOnlineInfo;
        private List<ResProdactionInfoItemContainer> mResGeneratorsInfo;

        public List<BoostInfoItemContainer> BoostInfo
        {
            get { return mBoostInfo; }
            set { mBoostInfo = value; }
        }

        public List<TowerBuildingsInfoItemContainer> BuildingsInfo
        {
            get { return mBuildingsInfo; }
            set { mBuildingsInfo = value; }
        }

        public List<OnlineInfoItemContainer> OnlineInfo
        {
            get { return mOnlineInfo; }
            set { mOnlineInfo = value; }
        }

        public List<ResProdactionInfoItemContainer> ResGeneratorsInfo
        {
            get { return mResGeneratorsInfo; }
            set { mResGeneratorsInfo = value; }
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
    }
}
