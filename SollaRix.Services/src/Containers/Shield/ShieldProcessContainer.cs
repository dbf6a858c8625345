/*
 * Carries only an id, together with a debug message and an operation result, as plain settable
 * data with no behaviour of its own.
 */
using System;
using ProtoBuf;
using SollaRix.Services.Enums.Network;
using SollaRix.Services.Interfaces;

namespace SollaRix.Services.Containers.Shield
{
    /// <summary>
    /// Public properties become protobuf tags in name order: DebugMessage 1, Id 2, OpResult 3.
    /// </summary>
    [Serializable][ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class ShieldProcessContainer : IContainer
    {
        #region Private Fields

        /// <summary>
        /// Defaults to 0 when never set, and nothing here tells an unset id apart from an id of 0.
        /// </summary>
        private int _id;

        private string _debugMessage;

        private OperationResult _opResult;

        #endregion

        #region Accessors

        public int Id
        {
            get
            {
                return _id;
            }

            set
            {
                _id = value;
            }
        }

        public string DebugMessage
        {
            get
            {
                return _debugMessage;
            }

            set
            {
                _debugMessage = value;
            }
        }

        public OperationResult OpResult
        {
            get
            {
                return _opResult;
            }

            set
            {
                _opResult = value;
            }
        }

        #endregion
    }
}
