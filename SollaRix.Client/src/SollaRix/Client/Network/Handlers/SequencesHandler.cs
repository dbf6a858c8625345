/*
 * Fetches the sequences main table. GetTotalBin sends the GetSequencesMainTable code under the
 * Sequences category. The reply comes back through OperationResponse to
 * OnGetSequencesMainTableResponse, which deserializes it and raises GetTotalBinComplete.
 * Processing errors are caught and reported via NetworkLog.HandlerException.
 */
namespace SollaRix.Client.Network.Handlers
{
    using System;
    using Lidgren.Network;
    using SollaRix.Client.Extensions;
    using SollaRix.Services.Containers.Sequences;
    using SollaRix.Services.Enums.Sequences;
    
    public sealed class SequencesHandler : INetworkHandler
    {
        #region INetworkHandler

        SollaRix.Services.Enums.Network.OperationTypes INetworkHandler.OperationType 
        { get { return SollaRix.Services.Enums.Network.OperationTypes.Sequences; } }

        void INetworkHandler.OperationResponse(NetIncomingMessage inc)
        {
            SequenceOpTypes opType = (SequenceOpTypes)inc.ReadByte();
            try
            {
                switch (opType)
                {
                    case SequenceOpTypes.GetSequencesMainTable:
                        OnGetSequencesMainTableResponse(inc);
                        break;
                    default:
                        // Unknown codes are only logged as a warning here, where the other
                        // handlers log an error.
                        UnityEngine.Debug.LogWarning("Unhandled SequenceOpTypes." + opType);
                        break;
                }
            }
            catch (Exception e)
            {
                NetworkLog.HandlerException(opType, e);
            }
        }

        #endregion

        #region Events
        /// <summary>
        /// Named after the request method rather than the operation code; it fires even when
        /// OpResult is not Ok.
        /// </summary>
        public event Action<SequenceItemListContainer> GetTotalBinComplete;
        #endregion

        #region Methods
        public void GetTotalBin()
        {
            NetworkLogic.SendToServer(NetDeliveryMethod.ReliableOrdered, (byte)SollaRix.Services.Enums.Network.OperationTypes.Sequences, (byte)SequenceOpTypes.GetSequencesMainTable);
        }

        void OnGetSequencesMainTableResponse(NetIncomingMessage inc)
        {
            SequenceItemListContainer seqList = NetworkLogic.GetObject<SequenceItemListContainer>(inc);
            // The result is checked inline and only logged, so subscribers receive the container
            // whether or not the operation succeeded.
            if (seqList.OpResult != SollaRix.Services.Enums.Network.OperationResult.Ok)
            {
                UnityEngine.Debug.LogError(string.Format("OperationResult.{0}: {1}", seqList.OpResult, seqList.DebugMessage));
            }
            GetTotalBinComplete.SafeInvoke(seqList);
        }
        #endregion
    }
}
