/*
 * Wraps an array of shield entries with a status message and an operation result, for
 * serialization by protobuf-net and by [Serializable]-based formatters.
 */
using System;
using SollaRix.Services.Enums.Network;
using SollaRix.Services.Interfaces;
using ProtoBuf;
namespace SollaRix.Services.Containers.References.Shield
{
    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class ShieldListContainer : IContainer
    {
        /// <summary>
        /// The backing fields are private, so protobuf-net skips them and serializes the public
        /// properties instead; the getter and setter hand the array over by reference without
        /// copying it.
        /// </summary>
        private ShieldEntryContainer[] _ShieldEntryContainers;
        public ShieldEntryContainer[] ShieldEntryContainers
        {
            get { return _ShieldEntryContainers; }
            set { _ShieldEntryContainers = value; }
        }
        /// <summary>
        /// 状态报告信息
        /// </summary>
        private string _DebugMessage;
        public string DebugMessage
        {
            get { return _DebugMessage; }
            set { _DebugMessage = value; }
        }
        /// <summary>
        /// 操作结果
        /// </summary>
        private OperationResult _OpResult;
        public OperationResult OpResult
        {
            get { return _OpResult; }
            set { _OpResult = value; }
        }
    }
}
