/*
 * Sends in-app purchase data for server verification and reports the outcome per product. Verify
 * builds an Android-style data container and sends it on the World channel. When the VerifyInapp
 * reply arrives, OperationResponse splits it by OpResult into onVerifySuccess or onVerifyFail, and
 * each event gets the product id carried back in the reply's InappData.Item.
 */
using System;
using Lidgren.Network;
using SollaRix.Client.Extensions;
using SollaRix.Services.Containers.Inapps;
using SollaRix.Services.Enums.Inapps;
using SollaRix.Services.Enums.Network;
using UnityEngine;

namespace SollaRix.Client.Network.Handlers
{
    /// <summary>
    /// Обработчик операций, связанных с пакетом запросов покупок внутриигровой валюты
    /// </summary>
    public sealed class InappHandler : INetworkHandler
    {
        OperationTypes INetworkHandler.OperationType
        {
            get { return OperationTypes.Inapp; }
        }

        public event Action<string> onVerifySuccess;

        public event Action<string> onVerifyFail;

        void INetworkHandler.OperationResponse(NetIncomingMessage inc)
        {
            // The op byte is read before the try, so a failure reading it is not caught here.
            // Everything after it is caught and logged through HandlerException, including a reply
            // whose InappData is null, because reading .Item then throws.
            var operationType = (InappOpType) inc.ReadByte();
            try
            {
                switch (operationType)
                {
                    case InappOpType.VerifyInapp:
                        var resultContainer = NetworkLogic.GetObject<VerifyInappContainer>(inc);
                        NetworkLog.ValidateOpResult(resultContainer, operationType);
                        if (resultContainer.OpResult == OperationResult.Ok)
                        {
                            onVerifySuccess.SafeInvoke(resultContainer.InappData.Item);
                        }
                        else
                        {
                            onVerifyFail.SafeInvoke(resultContainer.InappData.Item);
                        }
                        break;
                    default:
                        // Unknown op bytes are logged as Unity errors, and neither verification
                        // event is raised.
                        Debug.LogError("Unhandled InappOpType: " + operationType);
                        break;
                }
            }
            catch (Exception ex)
            {
                NetworkLog.HandlerException(operationType, ex);
            }
        }

        /// <summary>
        /// productId is sent as the container's Item, which the reply carries back, so the answer
        /// can be matched to its purchase. receipt is not sent: data and signature are.
        /// </summary>
        public void Verify(string productId, string receipt, string signature, string data)
        {
            var container = new VerifyInappContainer()
                {
                    InappData = CreateDataContainer(productId, receipt, signature, data)
                };
            NetworkLogic.SendToServer(NetDeliveryMethod.ReliableOrdered, (byte)OperationTypes.Inapp,
                (byte)InappOpType.VerifyInapp,
                container,
                Channels.World);
        }

        /// <summary>
        /// Always builds an AndroidInappDataContainer, with Receipt filled from the data argument
        /// and Signature from the signature argument.
        /// </summary>
        private static InappDataContainerBase CreateDataContainer(string item, string receipt, string signature, string data)
        {
            return new AndroidInappDataContainer()
                {
                    Item = item,
                    Receipt = data, 
                    Signature = signature
                };
        }
    }
}
