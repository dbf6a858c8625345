/*
 * Carries one shield definition (an id, a title, a gem price, how long the shield lasts and its
 * cooldown) along with a debug message and an operation result. Each property reads or writes one
 * backing field directly, with no validation, so negative prices or spans pass through unchanged.
 */
using System;
using ProtoBuf;
using SollaRix.Services.Enums.Network;
using SollaRix.Services.Interfaces;

namespace SollaRix.Services.Containers.References.Shield
{
    /// <summary>
    /// Under ImplicitFields.AllPublic the tags follow name order: CooldownSpan 1, DebugMessage 2,
    /// DurationSpan 3, Id 4, OpResult 5, PriceInGems 6, Title 7; renaming any property can reorder
    /// them.
    /// </summary>
    [Serializable, ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class ShieldEntryContainer : IContainer
    {
        #region Private Fields

        private int _id;

        /// <summary>
        /// Null until set, since nothing initialises it.
        /// </summary>
        private string _title;

        /// <summary>
        /// An int count of gems; no range rule is applied here.
        /// </summary>
        private int _priceInGems;

        /// <summary>
        /// Both spans default to TimeSpan.Zero when unset.
        /// </summary>
        private TimeSpan _durationSpan;

        private TimeSpan _cooldownSpan;
  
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

        public string Title
        {
            get
            {
                return _title;
            }

            set
            {
                _title = value;
            }
        }

        public int PriceInGems
        {
            get
            {
                return _priceInGems;
            }

            set
            {
                _priceInGems = value;
            }
        }

        public TimeSpan DurationSpan
        {
            get
            {
                return _durationSpan;
            }

            set
            {
                _durationSpan = value;
            }
        }

        public TimeSpan CooldownSpan
        {
            get
            {
                return _cooldownSpan;
            }

            set
            {
                _cooldownSpan = value;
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
