/*
 * Holds one game-wide constant as an id, type name, value and description, all stored as strings,
 * together with a debug message and operation result. The binary formatter reads the private
 * fields, while protobuf-net reads the public properties and numbers their tags implicitly by
 * member name order, so renaming or adding a public member can shift those tags.
 */
using System;
using ProtoBuf;

namespace SollaRix.Services.Containers.References.CommonProperties {
    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    /// <summary>
    /// Контейнер для базовых игровых констант
    /// </summary>
    public class CommonPropertEntryContainer : Interfaces.IContainer {

        private string _id;
        private string _propType;
        private string _propValue;
        private string _propDesc;

        #region Properties

        public string Id { get { return _id; } set { _id = value; } }
        public string PropType { get { return _propType; } set { _propType = value; } }
        /// <summary>
        /// PropValue is kept as text whatever PropType says, and the class never parses or converts
        /// it, so callers must turn it into a typed value themselves.
        /// </summary>
        public string PropValue { get { return _propValue; } set { _propValue = value; } }
        public string PropDesc { get { return _propDesc; } set { _propDesc = value; } }

        #region Debug

        private string _debugMessage;
        /// <summary>
        /// Отладочная информация о причинах попадания в данное состояние
        /// </summary>
        public string DebugMessage {
            get {
                return _debugMessage;
            }
            set {
                _debugMessage = value;
            }
        }
        #endregion

        private Enums.Network.OperationResult _opResult;
        public Enums.Network.OperationResult OpResult {
            get {
                return _opResult;
            }
            set {
                _opResult = value;
            }
        }

        #endregion

    }
}
