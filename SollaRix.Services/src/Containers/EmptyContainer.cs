/*
 * Serves as a payload with no data of its own, carrying only DebugMessage and OpResult, for
 * exchanges where only the outcome and an optional message need to travel.
 */
using System;
using ProtoBuf;
using SollaRix.Services.Enums.Network;
using SollaRix.Services.Interfaces;

namespace SollaRix.Services.Containers
{
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    [Serializable]
    public class EmptyContainer : IContainer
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

        #endregion Explicit Interface Properties
    }
}
