/*
 * Carries one level-to-experience pairing with a debug message and an operation result, as
 * settable data with no logic; nothing here links levels to experience amounts or checks one
 * against the other.
 */
using System;
using ProtoBuf;
using SollaRix.Services.Enums.Network;
using SollaRix.Services.Interfaces;

namespace SollaRix.Services.Containers.References.LevelsExperience
{
    /// <summary>
    /// Public properties get protobuf tags by alphabetical name: DebugMessage 1, Experience 2,
    /// Level 3, OpResult 4.
    /// </summary>
    [Serializable][ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class LevelsExperienceEntryContainer : IContainer
    {
        #region Private Fieds
        
        private int _level;

        /// <summary>
        /// A long, so experience totals beyond the int range still fit; if it is never set it reads
        /// 0, as the level does.
        /// </summary>
        private long _experience;
        
        private string _debugMessage;

        /// <summary>
        /// Unset, this holds the enum's default zero value.
        /// </summary>
        private OperationResult _opResult;

        #endregion

        #region Accessors

        public int Level
        {
            get
            {
                return _level;
            }

            set
            {
                _level = value;
            }
        }

        public long Experience
        {
            get
            {
                return _experience;
            }

            set
            {
                _experience = value;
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
