/*
 * Holds the version string and current date-time of both server and client, alongside DebugMessage
 * and OpResult, so one message can carry both sides' version and clock.
 */
using System;
using ProtoBuf;
using SollaRix.Services.Enums.Network;
using SollaRix.Services.Interfaces;

namespace SollaRix.Services.Containers.Environment
{
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    [Serializable]
    public class EnvironmentContainer : IContainer
    {

        #region Explicit Interface Properties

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

        public string ServerVersion
        {
            get;
            set;
        }

        /// <summary>
        /// Nothing here converts the server and client times to a common zone. Any comparison
        /// between them depends on how each side sets them.
        /// </summary>
        public DateTime ServerDateTime
        {
            get;
            set;
        }

        public string ClientVersion
        {
            get;
            set;
        }

        public DateTime ClientDateTime
        {
            get;
            set;
        }
                
        #endregion Explicit Interface Properties
    }
}
