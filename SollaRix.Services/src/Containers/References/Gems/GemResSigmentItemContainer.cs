/*
 * Carries one gem-and-resources record (an id, a resource amount and a gem count) along with a
 * debug message and an operation result, as plain settable data with no logic or validation.
 */
using System;
using ProtoBuf;
using SollaRix.Services.Enums.Network;
using SollaRix.Services.Interfaces;

namespace SollaRix.Services.Containers.References.Gems
{
    /// <summary>
    /// ImplicitFields.AllPublic gives the public properties protobuf tags by alphabetical name
    /// (DebugMessage 1, Gems 2, Id 3, OpResult 4, Resourses 5), so adding or renaming a property
    /// shifts the later tags and breaks data written before.
    /// </summary>
    [Serializable][ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class GemResSigmentItemContainer : IContainer
    {
        #region Private Fieds

        private int _id;

        /// <summary>
        /// Held as a long, unlike the int gem count, so amounts above 2,147,483,647 still fit.
        /// </summary>
        private long _resources;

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

        public long Resourses
        {
            get
            {
                return _resources;
            }

            set
            {
                _resources = value;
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
