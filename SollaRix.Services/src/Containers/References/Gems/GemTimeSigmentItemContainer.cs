/*
 * Carries one gem-and-time record (an id, a duration and a gem count) along with a debug message
 * and an operation result; each property only reads or writes its backing field, with no checks.
 */
using System;
using ProtoBuf;
using SollaRix.Services.Enums.Network;
using SollaRix.Services.Interfaces;

namespace SollaRix.Services.Containers.References.Gems
{
    /// <summary>
    /// protobuf-net numbers the public properties alphabetically: DebugMessage 1, Gems 2, Id 3,
    /// OpResult 4, TimeSpan 5; a new property whose name sorts between these renumbers the ones
    /// after it.
    /// </summary>
    [Serializable][ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class GemTimeSigmentItemContainer : IContainer
    {
        #region Private Fieds

        private int _id;

        /// <summary>
        /// No sign check is made, so a negative span is stored as given; if it is never set it
        /// stays TimeSpan.Zero.
        /// </summary>
        private TimeSpan _timeSpan;

        private int _gems;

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

        public TimeSpan TimeSpan
        {
            get
            {
                return _timeSpan;
            }

            set
            {
                _timeSpan = value;
            }
        }

        public int Gems
        {
            get
            {
                return _gems;
            }

            set
            {
                _gems = value;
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
