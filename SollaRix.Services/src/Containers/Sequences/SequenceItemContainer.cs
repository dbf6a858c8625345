/*
 * Carries one entry of a sequence: the tower building it refers to, a quantity, its position, a
 * tower house level, a maximum upgrade level and a TbTypes value, plus a debug message and an
 * operation result. It is plain settable data; nothing here orders entries by SequenceIndex,
 * bounds the levels or checks that TbType agrees with TowerBuildingId.
 */
using System;
using ProtoBuf;
using SollaRix.Services.Enums.Network;
using SollaRix.Services.Enums.TowerBuildings;
using SollaRix.Services.Interfaces;

namespace SollaRix.Services.Containers.Sequences
{
    /// <summary>
    /// protobuf tags come from the property names in alphabetical order, not from the order in
    /// which the fields are declared: DebugMessage 1, Id 2, MaxUpgradeLevel 3, OpResult 4, Quantity
    /// 5, SequenceIndex 6, TbType 7, TowerBuildingId 8, TowerHouseLevel 9.
    /// </summary>
    [Serializable][ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class SequenceItemContainer : IContainer
    {
        #region Private Fields

        /// <summary>
        /// The private field names matter to [Serializable] binary serialization, which matches
        /// fields by name, so renaming a field breaks data already stored that way.
        /// </summary>
        private string _debugMessage;

        private OperationResult _opResult;

        private int _id;

        private int _towerBuildingId;

        /// <summary>
        /// No lower bound is kept, so zero or negative quantities are stored as given.
        /// </summary>
        private int _quantity;

        private int _sequenceIndex;

        private int _towerHouseLevel;

        private int _maxUpgradeLevel;

        private TbTypes _tbType;

        #endregion

        #region Accessors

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

        public int TowerBuildingId
        {
            get
            {
                return _towerBuildingId;
            }

            set
            {
                _towerBuildingId = value;
            }
        }

        public int Quantity
        {
            get
            {
                return _quantity;
            }

            set
            {
                _quantity = value;
            }
        }

        public int SequenceIndex
        {
            get
            {
                return _sequenceIndex;
            }

            set
            {
                _sequenceIndex = value;
            }
        }

        public int TowerHouseLevel
        {
            get
            {
                return _towerHouseLevel;
            }

            set
            {
                _towerHouseLevel = value;
            }
        }

        public int MaxUpgradeLevel
        {
            get
            {
                return _maxUpgradeLevel;
            }

            set
            {
                _maxUpgradeLevel = value;
            }
        }

        public TbTypes TbType
        {
            get
            {
                return _tbType;
            }

            set
            {
                _tbType = value;
            }
        }

        #endregion
    }
}
