/*
 * Sends boost requests to the server and turns the replies that arrive under
 * OperationTypes.BoostProcess into events. Start and info requests are first passed to
 * NetworkLogic.Proxy.Push and are only sent when it returns true. The matching reply case calls
 * Proxy.Pull with the same operation type and sub-operation byte, and for starts with the same
 * comparison. Check requests skip that gate, and the finished, check and cancel replies raise
 * their events without any Pull. Each reply is deserialized, checked with
 * NetworkLog.ValidateOpResult and then handed to subscribers.
 */
using System;
using System.Diagnostics;
using Lidgren.Network;
using SollaRix.Services;
using SollaRix.Services.Containers.Boost;
using SollaRix.Services.Containers.TowerBuildings.Completed;
using SollaRix.Services.Containers.TowerBuildings.Develop;
using SollaRix.Services.Enums;
using SollaRix.Services.Enums.Network;
using SollaRix.Client.Extensions;
using SollaRix.Client.Network.Proxy;
using SollaRix.Services.Enums.Boost;

namespace SollaRix.Client.Network.Handlers
{
    /// <summary>
    /// Handles replies for every boost sub-operation; all of them travel under
    /// OperationTypes.BoostProcess and are told apart by the leading sub-operation byte.
    /// </summary>
    public sealed class BoostProcessHandler : INetworkHandler
    {
        public event Action<TbBoostChangeContainer> BoostStartResponse;
        public event Action<TbBoostChangeContainer> BoostCancelResponse;
        public event Action<TbBoostChangeContainer> CheckBoostResponse;
        public event Action<TbBoostChangeContainer> BoostFinishedResponse;
        public event Action<TbBoostInfoContainer> GetBoostInfoResponse;


        OperationTypes INetworkHandler.OperationType
        {
            get { return OperationTypes.BoostProcess; }
        }

        void INetworkHandler.OperationResponse(Lidgren.Network.NetIncomingMessage inc)
        {
            // The sub-operation byte is read before the try block, so a failure here is not routed
            // to NetworkLog.HandlerException. Every case after it reads the body that follows this
            // byte.
            var mineDevelopOperationType = (BoostOpTypes)inc.ReadByte();

            try
            {
                switch (mineDevelopOperationType)
                {
                    case BoostOpTypes.TbBoost:
                        var response = NetworkLogic.GetObject<TbBoostChangeContainer>(inc);
                        NetworkLog.ValidateOpResult(response, mineDevelopOperationType);
                        // Pull uses the same key and TbBoostComparison as the Push in StartBoost,
                        // so the reply releases the pending start that has the same ids. For
                        // example, a request for catalog 5 and client 12 is matched by a reply
                        // carrying 5 and 12.
                        NetworkLogic.Proxy.Pull(OperationTypes.BoostProcess, (byte) BoostOpTypes.TbBoost, response, TbBoostComparison);
                        BoostStartResponse.SafeInvoke(response);
                        break;
                    case BoostOpTypes.TbBoostFinished:
                        var boostFinishedResponse = NetworkLogic.GetObject<TbBoostChangeContainer>(inc);
                        NetworkLog.ValidateOpResult(boostFinishedResponse, mineDevelopOperationType);
                        BoostFinishedResponse.SafeInvoke(boostFinishedResponse);
                        break;
                    
                    case BoostOpTypes.TbCheckBoost:
                        var checkBoostResponse = NetworkLogic.GetObject<TbBoostChangeContainer>(inc);
                        NetworkLog.ValidateOpResult(checkBoostResponse, mineDevelopOperationType);
                        CheckBoostResponse.SafeInvoke(checkBoostResponse);
                        break;
                    case BoostOpTypes.GetBoostInfo:
                        var getResponse = NetworkLogic.GetObject<TbBoostInfoContainer>(inc);
                        NetworkLog.ValidateOpResult(getResponse, mineDevelopOperationType);
                        // This Pull has no payload or comparison, matching the bare Push in
                        // GetBoostInfo.
                        NetworkLogic.Proxy.Pull(OperationTypes.BoostProcess, (byte) BoostOpTypes.GetBoostInfo);
                        GetBoostInfoResponse.SafeInvoke(getResponse);
                        break;
                    case BoostOpTypes.BoostHasBeenCanceled:
                        var boostCancelResponse = NetworkLogic.GetObject<TbBoostChangeContainer>(inc);
                        NetworkLog.ValidateOpResult(boostCancelResponse, mineDevelopOperationType);
                        BoostCancelResponse.SafeInvoke(boostCancelResponse);
                        break;
                    default:
                        UnityEngine.Debug.LogError("Unhadled BoostOpTypes." + mineDevelopOperationType);
                        break;
                }
            }
            catch (Exception e)
            {
                // Any exception thrown while deserializing, validating or running a subscriber
                // ends up here, tagged with the sub-operation, instead of escaping the handler.
                NetworkLog.HandlerException(mineDevelopOperationType, e);
            }
        }


        public void StartBoost(int catalogId, int clientId)
        {
            var request = new TbBoostChangeContainer()
            {
                TbCatalogId = catalogId,
                TbClientId = clientId
            };
            // Push decides whether the request goes out: when it returns false, nothing is sent
            // and no event follows.
            if (NetworkLogic.Proxy.Push(OperationTypes.BoostProcess, (byte) BoostOpTypes.TbBoost, request, TbBoostComparison))
            {
                NetworkLogic.SendToServer(NetDeliveryMethod.ReliableOrdered, OperationTypes.BoostProcess, (byte) BoostOpTypes.TbBoost, request);
            }
        }

        public void GetBoostInfo()
        {
            if (NetworkLogic.Proxy.Push(OperationTypes.BoostProcess, (byte) BoostOpTypes.GetBoostInfo))
            {
                NetworkLogic.SendToServer(NetDeliveryMethod.ReliableOrdered, OperationTypes.BoostProcess, (byte)BoostOpTypes.GetBoostInfo);
            }
        }

        public void CheckBoost(int catalogId, int clientId)
        {
            // This request is sent without Push, so repeated calls each send one, and the
            // TbCheckBoost reply has no pending entry to release.
            NetworkLogic.SendToServer(NetDeliveryMethod.ReliableOrdered, OperationTypes.BoostProcess, (byte)BoostOpTypes.TbCheckBoost,
                new TbBoostChangeContainer() { TbCatalogId = catalogId, TbClientId = clientId});
        }

        private static bool TbBoostComparison(TbBoostChangeContainer c1, TbBoostChangeContainer c2)
        {
            // Both ids must match. Every other field of the two containers is ignored.
            return c1.TbCatalogId.Equals(c2.TbCatalogId) && c1.TbClientId.Equals(c2.TbClientId);
        }
    }
}
