/*
 * Client side of the reference-data requests. Each public method sends two bytes, the References
 * category and then a sub-operation code, reliably and in order. OperationResponse reads the
 * sub-operation code from the reply, deserializes the matching container and raises the matching
 * event. Replies are tied to requests only by that code, so a caller needs to subscribe before
 * sending a request or the reply goes unseen. Exceptions thrown while deserializing, validating or
 * inside a subscriber are caught and passed to NetworkLog.HandlerException instead of propagating
 * to the caller.
 */
namespace SollaRix.Client.Network.Handlers
{
    using System;
    using SollaRix.Client.Extensions;
    using Lidgren.Network;
    using SollaRix.Services.Containers.References.Gems;
    using SollaRix.Services.Containers.References.Raid;
    using SollaRix.Services.Containers.References.Chars;
    using SollaRix.Services.Containers.References.Shield;
    using SollaRix.Services.Containers.References.CommonProperties;
    using SollaRix.Services.Containers.Traps;

    public sealed class ReferencesHandler : INetworkHandler
    {
        /// <summary>
        /// Starts with an empty handler, so it is non-null from construction. Unlike the other
        /// events, it hands subscribers only the catalog's Entries array, so they never see the
        /// container's OpResult.
        /// </summary>
        public event Action<TrapsDataCatalogEntryContainer[]> GotTrapsCatalogContainer = a => { };

        #region INetworkHandler

        /// <summary>
        /// The category this handler covers; the request methods below send the same value as their
        /// first byte.
        /// </summary>
        SollaRix.Services.Enums.Network.OperationTypes INetworkHandler.OperationType 
        { get { return SollaRix.Services.Enums.Network.OperationTypes.References; } }

        void INetworkHandler.OperationResponse(NetIncomingMessage inc)
        {
            // Read outside the try block, so a failure reading this byte is not routed to
            // HandlerException. The byte is cast without a range check, and values with no case
            // fall to the default branch.
            SollaRix.Services.Enums.References.ReferencesOpTypes opType = (SollaRix.Services.Enums.References.ReferencesOpTypes) inc.ReadByte();
            try
            {
                switch (opType)
                {
                    case SollaRix.Services.Enums.References.ReferencesOpTypes.GetGemResourceSigments:
                        GemResSigmentsInfoContainer gemResSigmentsInfo = NetworkLogic.GetObject<GemResSigmentsInfoContainer>(inc);
                        // A non-Ok result is only logged and the event is still raised, so
                        // subscribers must check OpResult themselves.
                        if (gemResSigmentsInfo.OpResult != SollaRix.Services.Enums.Network.OperationResult.Ok)
                            UnityEngine.Debug.LogError(string.Format("ReferencesOpTypes.{0}: OperationResult.{1} {2}", 
                                opType, gemResSigmentsInfo.OpResult, gemResSigmentsInfo.DebugMessage));

                        GetReferenceResourcesForGemsResponse.SafeInvoke(gemResSigmentsInfo);
                            break;
                    case SollaRix.Services.Enums.References.ReferencesOpTypes.GetGemTimeSigments:
                        GemTimeSigmentsInfoContainer gemSigmentsInfo = NetworkLogic.GetObject<GemTimeSigmentsInfoContainer>(inc);
                        if (gemSigmentsInfo.OpResult != SollaRix.Services.Enums.Network.OperationResult.Ok)
                            UnityEngine.Debug.LogError(string.Format("ReferencesOpTypes.{0}: OperationResult.{1} {2}", 
                                opType, gemSigmentsInfo.OpResult, gemSigmentsInfo.DebugMessage));

                        GetReferenceTimesForGemsResponse.SafeInvoke(gemSigmentsInfo);
                            break;
                    case SollaRix.Services.Enums.References.ReferencesOpTypes.GetStoragesLimits:
                        StorageRobberyLimitListContainer srlLimits = NetworkLogic.GetObject<StorageRobberyLimitListContainer>(inc);
                        if (srlLimits.OpResult != SollaRix.Services.Enums.Network.OperationResult.Ok)
                            UnityEngine.Debug.LogError(string.Format("ReferencesOpTypes.{0}: OperationResult.{1} {2}",
                                opType, srlLimits.OpResult, srlLimits.DebugMessage));
                        
                        GetStoragesLimitsResponse.SafeInvoke(srlLimits);
                            break;
                    case SollaRix.Services.Enums.References.ReferencesOpTypes.GetCharsInTowerBuildings:
                        var cVoc = NetworkLogic.GetObject<TowerBuildingCharInfoContainer>(inc);
                        // From here on, the result check goes through NetworkLog.ValidateOpResult
                        // instead of an inline log. The event is raised once that call returns.
                        NetworkLog.ValidateOpResult(cVoc, SollaRix.Services.Enums.References.ReferencesOpTypes.GetCharsInTowerBuildings);

                        GetCharsInTowerBuildingsResponse.SafeInvoke(cVoc);
                        break;
                    case SollaRix.Services.Enums.References.ReferencesOpTypes.GetShields:
                        var shields = NetworkLogic.GetObject<ShieldListContainer>(inc);
                        NetworkLog.ValidateOpResult(shields, SollaRix.Services.Enums.References.ReferencesOpTypes.GetShields);

                        GetShieldsResponse.SafeInvoke(shields);
                        break;
                    case SollaRix.Services.Enums.References.ReferencesOpTypes.GetCommonProperties:
                        var properties = NetworkLogic.GetObject<CommonPropertyListContainer>(inc);
                        NetworkLog.ValidateOpResult(properties, opType);

                        GetCommonPropertiesResponse.SafeInvoke(properties);
                        break;
                    case SollaRix.Services.Enums.References.ReferencesOpTypes.GetTrapsCatalog:
                        var trapsCatalog = NetworkLogic.GetObject<TrapsDataCatalogContainer>(inc);
                        NetworkLog.ValidateOpResult(trapsCatalog, SollaRix.Services.Enums.References.ReferencesOpTypes.GetTrapsCatalog);

                        // Only Entries reaches subscribers; if GetObject returned null, reading
                        // Entries would throw and land in the catch below.
                        if (GotTrapsCatalogContainer != null)
                            GotTrapsCatalogContainer(trapsCatalog.Entries);
                        break;
                    default:
                        // Codes without a case are logged as errors and the rest of the message is
                        // left unread.
                        UnityEngine.Debug.LogError(string.Format("Unhandled ReferencesOpTypes.{0}", opType));
                        break;
                }
            }
            catch (Exception e)
            {
                // Receives the sub-operation code that was being handled, together with the
                // exception from any step after the code was read.
                NetworkLog.HandlerException(opType, e);
            }

        }

        #endregion

        #region Events

        /// <summary>
        /// Raised for GetGemResourceSigments replies, including ones whose OpResult is not Ok.
        /// </summary>
        public event Action<GemResSigmentsInfoContainer> GetReferenceResourcesForGemsResponse;

        public event Action<GemTimeSigmentsInfoContainer> GetReferenceTimesForGemsResponse;

        public event Action<StorageRobberyLimitListContainer> GetStoragesLimitsResponse;

        public event Action<TowerBuildingCharInfoContainer> GetCharsInTowerBuildingsResponse;

        public event Action<ShieldListContainer> GetShieldsResponse;

        public event Action<CommonPropertyListContainer> GetCommonPropertiesResponse;

        #endregion

        #region Methods

        /// <summary>
        /// Request methods carry no payload beyond the two codes. ReliableOrdered makes Lidgren
        /// resend lost messages and deliver them in send order.
        /// </summary>
        public void GetReferenceResourcesForGems()
        {
            NetworkLogic.SendToServer(NetDeliveryMethod.ReliableOrdered, 
                (byte)SollaRix.Services.Enums.Network.OperationTypes.References, 
                (byte)SollaRix.Services.Enums.References.ReferencesOpTypes.GetGemResourceSigments);
        }

        public void GetReferenceTimesForGems()
        {
            NetworkLogic.SendToServer(NetDeliveryMethod.ReliableOrdered, 
                (byte)SollaRix.Services.Enums.Network.OperationTypes.References, 
                (byte)SollaRix.Services.Enums.References.ReferencesOpTypes.GetGemTimeSigments);
        }

        public void GetStoragesLimits()
        {
            NetworkLogic.SendToServer(NetDeliveryMethod.ReliableOrdered,
                (byte)SollaRix.Services.Enums.Network.OperationTypes.References,
                (byte)SollaRix.Services.Enums.References.ReferencesOpTypes.GetStoragesLimits);
        }

        public void GetCharsInTowerBuildings()
        {
            NetworkLogic.SendToServer(NetDeliveryMethod.ReliableOrdered,
                (byte)SollaRix.Services.Enums.Network.OperationTypes.References,
                (byte)SollaRix.Services.Enums.References.ReferencesOpTypes.GetCharsInTowerBuildings);
        }

        public void GetShields()
        {
            NetworkLogic.SendToServer(NetDeliveryMethod.ReliableOrdered,
                (byte)SollaRix.Services.Enums.Network.OperationTypes.References,
                (byte)SollaRix.Services.Enums.References.ReferencesOpTypes.GetShields);
        }

        public void GetCommonProperties()
        {
            NetworkLogic.SendToServer(NetDeliveryMethod.ReliableOrdered,
                (byte)SollaRix.Services.Enums.Network.OperationTypes.References,
                (byte)SollaRix.Services.Enums.References.ReferencesOpTypes.GetCommonProperties);
        }

        /// <summary>
        /// The reply arrives through GotTrapsCatalogContainer, not through an event named like the
        /// other responses.
        /// </summary>
        public void GetTrapsCatalog()
        {
            NetworkLogic.SendToServer(NetDeliveryMethod.ReliableOrdered,
                (byte)SollaRix.Services.Enums.Network.OperationTypes.References,
                (byte)SollaRix.Services.Enums.References.ReferencesOpTypes.GetTrapsCatalog);
        }
        #endregion
    }
}
